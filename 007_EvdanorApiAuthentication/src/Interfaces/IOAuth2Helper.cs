/*
 * Internal contract that OAuth2Helper implements, covering port choice, random data, SHA-256 and
 * base64url encoding.
 */
namespace Evdanor.ApiAuthentication.Interfaces;

internal interface IOAuth2Helper
{
    int GetRandomUnusedPort();

    string RandomDataBase64Url(uint length);

    byte[] Sha256(string inputString);

    string GenerateNonce(int length);

    string Base64UrlencodeNoPadding(byte[] buffer);
}
