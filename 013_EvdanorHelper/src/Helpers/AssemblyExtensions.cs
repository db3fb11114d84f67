using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Evdanor.Helper.Helpers
{
    public static class AssemblyExtensions
    {
        /// <summary>
        /// The types of the assembly that could be loaded; an assembly whose dependencies are
        /// missing gives the types that loaded instead of throwing.
        /// </summary>
        public static IEnumerable<Type> GetLoadableTypes(this Assembly assembly)
        {
            try
            {
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                return e.Types.Where(t => t != null);
            }
        }
    }
}
