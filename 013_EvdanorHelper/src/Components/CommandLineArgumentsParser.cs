/*
 * Marks registered command-line arguments as present and captures their values from a raw argument
 * array. Callers first fill CommandLineArgumentsList with the expected arguments, then call
 * ParseAll, then query with GetArgument or HasError. Tokens that match no registered name are
 * skipped.
 */
using Evdanor.Helper.Models;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Evdanor.Helper.Components
{
    public class CommandLineArgumentsParser
    {
        private readonly string[] _args;
        public List<CommandLineArgument> CommandLineArgumentsList { get; }

        public CommandLineArgumentsParser(string[] args)
        {
            _args = args;
            CommandLineArgumentsList = new List<CommandLineArgument>();
        }

        /// <summary>
        /// Each token is trimmed and compared with the registered names, both lowercased when
        /// ignoreCase is set. Only the first matching argument is marked.
        /// </summary>
        public void ParseAll(bool ignoreCase)
        {
            for (var i = 0; i < _args.Length; i++)
            {
                var argName = _args[i].Trim();
                if (ignoreCase)
                {
                    argName = argName.ToLower();
                }

                foreach (var argument in CommandLineArgumentsList)
                {
                    var name = argument.Name;
                    if (ignoreCase)
                    {
                        name = name.ToLower();
                    }
                    if (argName == name)
                    {
                        argument.Exists = true;
                        // A value-taking argument consumes the following token, and the ++i skips
                        // it so it is not read as a name. For {"-f", "a.txt"}, Value becomes
                        // "a.txt" and the loop ends. When the flag is the last token, Exists is
                        // set but Value is left unchanged.
                        if (argument.HasValue && i + 1 < _args.Length)
                        {
                            argument.Value = _args[++i];
                        }
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Never returns null: an id that is not in the list gets a new argument, which is not
        /// added to the list.
        /// </summary>
        public CommandLineArgument GetArgument(Enum id)
        {
            var result =
                CommandLineArgumentsList.FirstOrDefault(c => c.Id.Equals(id));
            if (result == null)
            {
                // return empty argument
                result = new CommandLineArgument(id, "", false, false);
            }

            return result;
        }

        /// <summary>
        /// This name comparison is case-sensitive, whatever ignoreCase was used in ParseAll.
        /// </summary>
        public CommandLineArgument GetArgument(string name)
        {
            var result =
                CommandLineArgumentsList.FirstOrDefault(c => c.Name.Equals(name));
            if (result == null)
            {
                // return empty argument
                result = new CommandLineArgument(name, false, false);
            }

            return result;
        }

        /// <summary>
        /// True when any non-optional argument was not found by ParseAll. With an empty list the
        /// result is false.
        /// </summary>
        public bool HasError()
        {
            var result = false;

            foreach (var argument in CommandLineArgumentsList)
            {
                if (!argument.IsOptional && !argument.Exists)
                {
                    result = true;
                }
            }
            return result;
        }
    }
}
