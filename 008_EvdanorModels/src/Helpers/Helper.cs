/*
 * Stateless reflection and text helpers. They find an enum type by full name among the loaded
 * assemblies, map enum members to and from their Description attribute text, test whether a string
 * parses as a regular expression, and list an object's property names with their current values.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Evdanor.Models.Helpers
{
    public static class Helper
    {
        /// <summary>
        /// Asks each assembly loaded in the current AppDomain for a type with this exact
        /// namespace-qualified name and returns the first enum found. A matching type that is not
        /// an enum is skipped, and no match returns null.
        /// </summary>
        public static Type GetEnumType(string enumName)
        {
            foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
            {
                Type type = assembly.GetType(enumName);
                if (type == null) continue;

                if (type.IsEnum)
                {
                    return type;
                }
            }

            return null;
        }

        public static T GetValueFromDescription<T>(string description)
        {
            Type enumType = typeof(T);

            if (!enumType.IsEnum)
            {
                throw new InvalidOperationException();
            }

            // A member with a Description attribute matches only its description text, and a
            // member without one matches only its name; both comparisons are case-sensitive. For
            // [Description("B")] A, the string "B" returns A but "A" does not.
            foreach (FieldInfo field in enumType.GetFields())
            {
                if (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
                {
                    if (attribute.Description == description)
                    {
                        return (T)field.GetValue(null);
                    }
                }
                else
                {
                    if (field.Name == description)
                    {
                        return (T)field.GetValue(null);
                    }
                }
            }

            // No match returns default(T), the enum's zero value, which callers cannot tell apart
            // from a real member with that value.
            return default(T);
        }

        public static string GetDescription(System.Enum value)
        {
            var type = value.GetType();
            var name = System.Enum.GetName(type, value);
            // GetName returns null for a value that no member defines, such as a combination of
            // flags, so that case returns null too.
            if (name == null)
            {
                return null;
            }

            var field = type.GetField(name);
            if (field == null)
            {
                return null;
            }

            if (Attribute.GetCustomAttribute(field, typeof(DescriptionAttribute)) is DescriptionAttribute attribute)
            {
                return attribute.Description;
            }

            return null;
        }

        public static bool IsValidRegex(string pattern)
        {
            if (string.IsNullOrEmpty(pattern)) return false;

            try
            {
                // Matching against empty input still parses the pattern, and a malformed pattern
                // throws ArgumentException.
                Regex.Match("", pattern);
            }
            catch (ArgumentException)
            {
                return false;
            }

            return (true);
        }

        public static List<KeyValuePair<string, object>> GetProperties(this object obj)
        {
            List<KeyValuePair<string, object>> props = new List<KeyValuePair<string, object>>();

            // Reads public properties through reflection, which does not promise any order. A null
            // obj throws from GetType.
            foreach (System.Reflection.PropertyInfo prop in obj.GetType().GetProperties())
            {
                props.Add(new KeyValuePair<string, object>(prop.Name, prop.GetValue(obj)));
            }

            return props;
        }
    }
}
