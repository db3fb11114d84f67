/*
 * Describes one expected command-line argument: its name, whether it takes a value and whether it
 * is optional. Value and Exists are the only settable members.
 */
using System;

namespace Evdanor.Helper.Models
{
    public class CommandLineArgument
    {
        public Enum Id { get; }
        public string Name { get; }
        public string Value { get; set; }
        public bool HasValue { get; }
        public bool IsOptional { get; }
        public bool Exists { get; set; }

        /// <summary>
        /// Id stays null with this constructor; only the overload below sets an enum key.
        /// </summary>
        public CommandLineArgument(string name, bool hasValue, bool isOptional)
        {
            this.Name = name;
            this.HasValue = hasValue;
            this.IsOptional = isOptional;
        }
        public CommandLineArgument(Enum id, string name, bool hasValue, bool isOptional)
        {
            this.Id = id;
            this.Name = name;
            this.HasValue = hasValue;
            this.IsOptional = isOptional;
        }
    }
}
