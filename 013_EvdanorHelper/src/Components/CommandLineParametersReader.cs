/*
 * Reads key=value tokens from the argument array into a dictionary at construction, and answers
 * lookups with a default for missing keys. Keys are lowercased both when stored and when looked
 * up, unless case sensitivity was requested.
 */
using System;
using System.Collections.Generic;


namespace Evdanor.Helper.Components
{
    public class CommandLineParametersReader
    {
        private readonly string[] _args;
        private readonly Dictionary<string, string> _dict;
        private const char SEP_CHAR = '=';

        private bool CaseSensitive { get; }

        public CommandLineParametersReader(string[] args, bool isCaseSensitive = false)
        {
            _args = args ?? throw new Exception("args should not be null");
            CaseSensitive = isCaseSensitive;

            _dict = new Dictionary<string, string>();

            Process();
        }

        private void Process()
        {
            foreach (var arg in _args)
            {

                // Splitting into at most two parts keeps any later '=' in the value, so "a=b=c"
                // stores key "a" with value "b=c". Tokens without '=', or with an empty side such
                // as "key=", give one part and are skipped. A repeated key keeps its last value.
                var splits = arg.Trim().Split(new char[] { SEP_CHAR }, 2, StringSplitOptions.RemoveEmptyEntries);
                if (splits.Length > 1)
                {
                    var key = splits[0];
                    if (!CaseSensitive)
                    {
                        key = key.ToLower();
                    }

                    var value = splits[1];
                    _dict[key] = value;
                }
            }
        }

        /// <summary>
        /// Values are returned as stored, with their case kept.
        /// </summary>
        public string Get(string key, string defaultValue = "")
        {
            if (!CaseSensitive)
            {
                key = key.ToLower();
            }

            var value = defaultValue;
            if (!_dict.TryGetValue(key, out value))
            {
                return defaultValue;
            }

            return value;
        }
    }
}
