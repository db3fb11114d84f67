/*
 * Exposes five string constants under password names. Because they are const, each value is copied
 * into every assembly that reads it at compile time, so changing one means rebuilding those
 * callers too.
 */
namespace Evdanor.Config.Configuration
{
    public static class Passwords
    {
        public const string ADMIN_PASSWORD = "<ADMIN_PASSWORD>";
        public const string ZIP_PASSWORD = "<ZIP_PASSWORD>";
        public const string CRYPT_PASSWORD = "<CRYPT_PASSWORD>";
        public const string CRYPT_LICENSE_PASSWORD = @"<CRYPT_LICENSE_PASSWORD>";
        public const string LAUNCHER_PASSWORD = "<LAUNCHER_PASSWORD>";
    }
}
