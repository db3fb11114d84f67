/*
 * Contract for encoding a file's content as a Base64 string.
 */
namespace Evdanor.Helper.Interfaces
{
    public interface IBase64Helper
    {
        string Base64EncodeFile(string file);
    }
}
