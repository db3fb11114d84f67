/*
 * Computes MD5 and SHA-256 digests of strings, byte arrays and files and renders them as
 * hexadecimal text, plus static helpers for HMAC-SHA256, ASCII encoding, hex output and base-36
 * conversion. Output case differs: Md5, Sha256 and Sha256File give uppercase hex, while Md5File,
 * HashEncode and ByteArrayToString give lowercase. The Try variants wrap the file hashes, log any
 * exception through the injected logger and return false with an empty hash instead of throwing.
 */
using System;
using System.IO;
using System.Numerics;
using System.Security.Cryptography;
using System.Text;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;

namespace Evdanor.Helper.Helpers;

public class HashHelper : IHashHelper
{
    private readonly ILogger _log;

    public HashHelper(ILogger logger)
    {
        _log = logger ?? throw new Exception("ILogger not initialized!");
    }

    /// <summary>
    /// Hasht input mit MD5 und gibt Hash als uppercase string zurück
    /// </summary>
    /// <param name="input"></param>
    /// <returns></returns>
    public string Md5(string input)
    {
        // Create new instance of md5 class
        using (MD5 md5 = MD5.Create())
        {
            // Convert input string to bytes
            byte[] inputBytes = Encoding.ASCII.GetBytes(input);

            // Hash bytes 
            byte[] hash = md5.ComputeHash(inputBytes);

            // Get result as string in hex
            StringBuilder sb = new StringBuilder();
            // Encoding.ASCII turns every non-ASCII character into '?', so such inputs hash as if
            // they held question marks.
            foreach (byte b in hash)
            {
                // X2 yields two uppercase hex digits per byte, so the 16-byte digest becomes 32
                // characters.
                sb.Append(b.ToString("X2"));
            }

            return sb.ToString();
        }
    }

    /// <summary>
    /// Hasht eine Datei mit MD5
    /// </summary>
    /// <param name="file"></param>
    /// <returns></returns>
    public string Md5File(string file)
    {
        using (MD5 md5 = MD5.Create())
        {
            using (FileStream stream = File.OpenRead(file))
            {
                byte[] hashBytes = md5.ComputeHash(stream);

                // BitConverter writes pairs joined by dashes; removing them and lowering gives 32
                // lowercase hex characters, unlike Md5.
                string hash = BitConverter.ToString(hashBytes).Replace("-", "").ToLowerInvariant();

                return hash;
            }
        }
    }

    /// <summary>
    /// Hasht eine Datei mit MD5
    /// </summary>
    /// <param name="file"></param>
    /// <param name="hash">restult hash for memory</param>
    /// <returns></returns>
    public bool TryMd5File(string file, out string hash)
    {
        // Set before the attempt so the out value is empty whenever false is returned.
        hash = string.Empty;

        try
        {
            hash = Md5File(file);

            return true;
        }
        catch (Exception e)
        {
            _log.Exception(e);

            return false;
        }
    }

    // https://docs.microsoft.com/en-US/dotnet/api/system.security.cryptography.sha256managed?view=net-5.0#examples
    public string Sha256(byte[] content)
    {
        SHA256Managed sha = new SHA256Managed();

        // Uppercase hex without dashes, 64 characters for the 32-byte digest.
        var result = BitConverter.ToString(sha.ComputeHash(content)).Replace("-", string.Empty);

        return result;
    }

    // https://docs.microsoft.com/en-US/dotnet/api/system.security.cryptography.sha256managed?view=net-5.0#examples
    public string Sha256File(string file)
    {
        using (var stream = File.OpenRead(file))
        {
            SHA256Managed sha = new SHA256Managed();

            var result = BitConverter.ToString(sha.ComputeHash(stream)).Replace("-", string.Empty);

            return result;
        }
    }

    public bool TrySha256File(string file, out string hash)
    {
        hash = string.Empty;

        try
        {
            hash = Sha256File(file);

            return true;
        }
        catch (Exception e)
        {
            _log.Exception(e);

            return false;
        }
    }

    // https://docs.microsoft.com/en-US/dotnet/standard/security/how-to-compute-the-hash-of-a-file
    public static byte[] HashHmac(byte[] key, byte[] message)
    {
        // Any key length is accepted; HMAC first hashes keys longer than the 64-byte block.
        var hash = new HMACSHA256(key);
        return hash.ComputeHash(message);
    }

    public static byte[] StringEncode(string text)
    {
        var encoding = new System.Text.ASCIIEncoding();
        return encoding.GetBytes(text);
    }

    public static string HashEncode(byte[] hash)
    {
        // Lowercase hex without dashes, the same text ByteArrayToString builds.
        return BitConverter.ToString(hash).Replace("-", "").ToLower();
    }

    public static string ByteArrayToString(byte[] ba)
    {
        StringBuilder hex = new StringBuilder(ba.Length * 2);
        foreach (byte b in ba)
            hex.AppendFormat("{0:x2}", b);
        return hex.ToString();
    }

    public static string ToBase36String(byte[] toConvert, bool bigEndian = false)
    {
        if (bigEndian)
        {
            // Array.Reverse works in place, so the caller's array stays reversed afterwards.
            Array.Reverse(toConvert);
        }

        // BigInteger reads the bytes as little-endian two's complement, so a set top bit in the
        // last byte makes the number negative.
        BigInteger bigNum = new BigInteger(toConvert);

        StringBuilder sb = new StringBuilder();
        // An all-zero or empty input skips the loop and returns an empty string.
        while (bigNum != 0)
        {
            bigNum = BigInteger.DivRem(bigNum, 36, out var remainder);
            // Math.Abs maps a negative remainder to its digit, so a negative number yields its
            // magnitude's digits with no sign; for the single byte 0x48, 72 gives remainder 0 then
            // 2, producing "20".
            sb.Insert(0, "0123456789abcdefghijklmnopqrstuvwxyz"[Math.Abs((int)remainder)]);
        }

        return sb.ToString();
    }
}
