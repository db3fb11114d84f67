using System;
using System.IO;
using System.Reflection;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;

namespace Evdanor.Helper.Helpers
{
    /// <summary>
    /// Reads embedded manifest resources, addressed by namespace and file name joined with a dot.
    /// </summary>
    public class ResourceFileUtil : IResourceFileUtil
    {
        private readonly ILogger _log;

        public ResourceFileUtil(ILogger logger)
        {
            _log = logger ?? throw new Exception("ILogger not initialized!");
        }

        /// <summary>
        /// Loads the content of an assembly resource.
        /// </summary>
        /// <param name="assembly">the currently running assembly</param>
        /// <param name="nameSpace">the namespace of the assembly</param>
        /// <param name="resourceFile">the whole file name</param>
        /// <param name="resourceContent">the output content</param>
        /// <returns>boolean on success of the operation</returns>
        public bool TryLoadResourceFile(Assembly assembly, string nameSpace, string resourceFile, out string resourceContent)
        {
            resourceContent = string.Empty;
            // Manifest resource names are the namespace plus the file name. For example, "App.Res"
            // and "a.json" give "App.Res.a.json".
            var resourceName = $"{nameSpace}.{resourceFile}";

            try
            {
                using (var resource = assembly.GetManifestResourceStream(resourceName))
                {
                    // A missing resource returns false without logging, and resourceContent stays
                    // an empty string.
                    if (resource == null)
                        return false;

                    // StreamReader detects the encoding from a byte order mark and otherwise reads
                    // UTF-8.
                    var rd = new StreamReader(resource);
                    resourceContent = rd.ReadToEnd();
                }
            }
            catch (Exception virtualException)
            {
                _log?.Exception(virtualException);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Loads the content of an assembly resource.
        /// </summary>
        /// <param name="assembly">the currently running assembly</param>
        /// <param name="nameSpace">the namespace of the assembly</param>
        /// <param name="resourceFile">the whole file name</param>
        /// <param name="resourceContent">the output content</param>
        /// <returns>boolean on success of the operation</returns>
        public bool TryLoadResourceFile(Assembly assembly, string nameSpace, string resourceFile, out byte[] resourceContent)
        {
            // On failure callers get an empty array, never null.
            resourceContent = new byte[] { };
            var resourceName = $"{nameSpace}.{resourceFile}";
            try
            {
                // This stream is not disposed. A missing resource throws here, so unlike the
                // string overload it is logged.
                var resource = assembly.GetManifestResourceStream(resourceName);

                if (resource == null)
                    throw new Exception("Failed to load assembly resource");

                resourceContent = new byte[resource.Length];
                // Stream.Read can return fewer bytes than requested, and the return value is not
                // checked.
                resource.Read(resourceContent, 0, resourceContent.Length);
            }
            catch (Exception virtualException)
            {
                _log?.Exception(virtualException);
                return false;
            }

            return true;
        }
    }
}
