/*
 * Contract for reading an assembly's resource, by namespace and file name, into bytes.
 */
using System.Reflection;

namespace Evdanor.Helper.Interfaces
{
    public interface IResourceFileUtil
    {
        bool TryLoadResourceFile(Assembly assembly, string nameSpace, string resourceFile, out byte[] resourceContent);
    }
}
