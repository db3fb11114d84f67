/*
 * Kinds of installed runtime, with Unknown first so it is the default value.
 */
namespace Evdanor.Helper.Installer.Models
{
    public enum RuntimePackageName
    {
        Unknown
        , DotNetCore
        , DotNetFramework
        , DotNetCoreAsp
    }
}
