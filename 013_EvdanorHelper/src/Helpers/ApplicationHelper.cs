/*
 * Static helpers for facts about the process and its assemblies: an assembly's directory with a
 * trailing separator, the current process id, and version details of the assembly that contains
 * this class. The Try variants wrap the lookups and report failure as false instead of throwing.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace Evdanor.Helper.Helpers
{
	public static class ApplicationHelper
	{
		public static String GetApplicationPath(Assembly? assembly)
		{
			if (assembly == null)
			{
				// A null assembly yields null without throwing, so TryGetApplicationPath then
				// returns true with a null path.
				return null;
			}
			String applicationDirectory = Path.GetDirectoryName(assembly.Location);
			Char directorySeparatorChar = Path.DirectorySeparatorChar;
			// The trailing separator lets callers append a file name directly, for example
			// "/opt/app" becomes "/opt/app/".
			return applicationDirectory + directorySeparatorChar;
		}

		public static Boolean TryGetApplicationPath(Assembly? assembly, out String applicationPath)
		{
			applicationPath = String.Empty;

			try
			{
				applicationPath = GetApplicationPath(assembly);
			}
			catch (Exception)
			{
				return false;
			}

			return true;
		}

		public static Int32 GetApplicationPid()
		{
			return Process.GetCurrentProcess().Id;
		}

		public static Boolean TryGetVersion(out Version assemblyVersion, out String assemblyInformationalVersion, out String platform)
		{
			assemblyVersion = new Version(0, 0, 0, 0);
			assemblyInformationalVersion = String.Empty;
			platform = String.Empty;

			try
			{
				// GetExecutingAssembly is the assembly that contains this helper, not the caller's
				// assembly.
				assemblyVersion = Assembly.GetExecutingAssembly().GetName().Version!;
				AssemblyInformationalVersionAttribute? assemblyInformationalVersionAttribute = (AssemblyInformationalVersionAttribute?) Assembly.GetExecutingAssembly().GetCustomAttributes(typeof(AssemblyInformationalVersionAttribute), false).FirstOrDefault();
				// Becomes null when the attribute is absent, even though the method still returns
				// true.
				assemblyInformationalVersion = assemblyInformationalVersionAttribute?.InformationalVersion;
				// Chosen only by process bitness, so any 64-bit process reports "x64".
				platform = Environment.Is64BitProcess ? "x64" : "x86";
				return true;
			}
			catch (Exception)
			{
				return false;
			}
		}
	}
}
