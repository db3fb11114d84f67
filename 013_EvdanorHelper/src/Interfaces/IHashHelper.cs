/*
 * Contract for an MD5 hash of a string and SHA-256 hashes of bytes or a file.
 */
namespace Evdanor.Helper.Interfaces
{
    public interface IHashHelper
    {
        string Md5(string input);
        string Sha256(byte[] content);
        string Sha256File(string file);
    }
}
