/*
 * Supplies the random values, hashing and encoding an OAuth 2 desktop login needs: a free loopback
 * port, random base64url strings, SHA-256 hashes and alphanumeric nonces. The methods keep no
 * state and none depends on another except RandomDataBase64Url, which encodes through
 * Base64UrlencodeNoPadding.
 */
using Evdanor.ApiAuthentication.Interfaces;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;

namespace Evdanor.ApiAuthentication.Helper;

internal class OAuth2Helper : IOAuth2Helper
{
    /// <summary>
    /// Determines current free tcp port
    /// </summary>
    public int GetRandomUnusedPort()
    {
        // Port 0 lets the operating system pick a free port; the listener is stopped before
        // returning, so the port is only reported, not held.
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        var port = ((IPEndPoint)listener.LocalEndpoint).Port;

        listener.Stop();

        return port;
    }

    public string RandomDataBase64Url(uint length)
    {
        // Length is a byte count, not a character count: 32 bytes give 44 base64 characters, 43
        // once the padding is stripped.
        var bytes = RandomNumberGenerator.GetBytes((int)length);
        return Base64UrlencodeNoPadding(bytes);
    }

    public byte[] Sha256(string inputString) => SHA256.HashData(Encoding.ASCII.GetBytes(inputString));

    public string GenerateNonce(int length)
    {
        const string chars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
        var result = new StringBuilder();
        for (var i = 0; i < length; i++)
        {
            // The upper bound of GetInt32 is exclusive, so every draw picks one of all 62 letters
            // and digits.
            result.Append(chars[RandomNumberGenerator.GetInt32(0, chars.Length)]);
        }
        return result.ToString();
    }

    public string Base64UrlencodeNoPadding(byte[] buffer)
    {
        var base64 = Convert.ToBase64String(buffer);

        //Converts base64 to base64url.
        base64 = base64.Replace("+", "-");
        base64 = base64.Replace("/", "_");
        //Strips padding.
        base64 = base64.Replace("=", "");

        return base64;
    }
}
