/*
 * Persists one refresh token and its expiry in a file protected with Windows DPAPI for the current
 * user. Saving wraps the values in a TokenInfo, serializes it to JSON, protects the UTF-8 bytes
 * using 20 fresh random bytes as extra entropy, then writes the entropy followed by the
 * ciphertext. Loading splits off the first 20 bytes and reverses these steps. A missing file or
 * any failure during loading yields an empty TokenInfo instead of an exception.
 */
using Newtonsoft.Json;
using Evdanor.ApiAuthentication.Interfaces;
using Evdanor.ApiAuthentication.Models.TokenStorage;
using Evdanor.Logging.Interfaces;
using Evdanor.Logging.Models.Enums;
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Evdanor.ApiAuthentication;

public class TokenStorage : ITokenStorage
{
    #region Fields

    private readonly ILogger _log;
    private readonly string _file;

    /// <summary>
    /// Length of the entropy prefix; both writing and reading depend on it, so changing it makes
    /// existing files unreadable.
    /// </summary>
    const int IV_SIZE = 20;

    #endregion

    public TokenStorage(ILogger logger, string file)
    {
        _log = logger
                    ?? throw new Exception("ILogger not initialized!");

        _file = file
                    ?? throw new Exception("file not initialized!");
    }

    public void SaveTokens(string token, DateTime tokenExpirationTime)
    {
        _log.Info("SaveTokens()");

        var tokenInfo = new TokenInfo
        {
            RefreshToken = token,
            RefreshTokenExpirationTime = tokenExpirationTime
        };

        SaveTokens(tokenInfo);
    }

    private void SaveTokens(TokenInfo tokenInfo)
    {
        _log.Info("SaveTokens()");

        var jsonData = JsonConvert.SerializeObject(tokenInfo);
        var secureStorageData = Encrypt(jsonData);

        SaveToFile(secureStorageData, _file);
    }

    public TokenInfo LoadTokens()
    {
        _log.Info($"{nameof(LoadTokens)}( file: '{_file}' )");

        // Returned as is when the file is absent or loading fails, with a null token and a
        // DateTime.MinValue expiry.
        var tokenInfo = new TokenInfo();

        if (!File.Exists(_file))
            return tokenInfo;

        try
        {
            var secureStorageData = LoadFromFile(_file);
            var decryptedData = Decrypt(secureStorageData.Ciphertext, secureStorageData.IV);

            tokenInfo = JsonConvert.DeserializeObject<TokenInfo>(Encoding.UTF8.GetString(decryptedData));
        }
        catch (Exception ex)
        {
            // Catches a file shorter than 20 bytes, a file protected by another Windows user, or
            // corrupt JSON; the error is only logged.
            _log.Exception(ex);
        }

        return tokenInfo;
    }

    private void SaveToFile(SecureStorageData secureStorageData, string file)
    {
        _log.Info($"{nameof(SaveToFile)}( file: {file} )");

        // Combine IV and ciphertext into a single data stream
        var combinedData = secureStorageData.IV
                                .Concat(secureStorageData.Ciphertext);

        // The file holds the entropy in bytes 0-19 and the DPAPI blob after them, so a 250-byte
        // blob gives a 270-byte file.
        File.WriteAllBytes(file, combinedData.ToArray());
    }

    private SecureStorageData LoadFromFile(string file)
    {
        _log.Info($"{nameof(LoadFromFile)}( file: {file} )");

        byte[] combinedData = File.ReadAllBytes(file);

        // Extract IV and ciphertext from the combined data
        var iv = new byte[IV_SIZE];
        for (int i = 0; i < IV_SIZE; i++)
            iv[i] = combinedData[i];
        // A 270-byte file yields a 250-byte ciphertext array.
        var ciphertext = new byte[combinedData.Length - IV_SIZE];
        for (int i = 0; i < combinedData.Length - IV_SIZE; i++)
            ciphertext[i] = combinedData[i + IV_SIZE];

        return new SecureStorageData
                    {
                        IV = iv,
                        Ciphertext = ciphertext
                    };
    }

    private SecureStorageData Encrypt(string payload)
    {
        _log.Info($"{nameof(Encrypt)}()");

        var plaintext = Encoding.UTF8.GetBytes(payload);

        // Generate random IV
        var iv = new byte[IV_SIZE];
        // Fresh entropy is made for each save; Unprotect needs the same bytes, which is why they
        // are stored beside the ciphertext.
        iv = RandomNumberGenerator.GetBytes(iv.Length);

        // Encrypt the plaintext
        var ciphertext = ProtectedData.Protect(plaintext, iv, DataProtectionScope.CurrentUser);

        return new SecureStorageData
                    {
                        IV = iv,
                        Ciphertext = ciphertext
                    };
    }

    private byte[] Decrypt(byte[] ciphertext, byte[] entropy)
    {
        _log.Info($"{nameof(Decrypt)}()");

        // Decrypt the ciphertext
        return ProtectedData.Unprotect(ciphertext, entropy, DataProtectionScope.CurrentUser);
    }
}
