/*
 * Encrypts and decrypts UTF-8 text with TripleDES and carries the result as Base64. The key is
 * derived from a password with an empty salt, and the IV is fixed, so the same text and password
 * always give the same output. The password helpers call the message methods with one built-in
 * password. Null or empty input returns an empty string in both directions.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace Evdanor.Config.Configuration
{
    public static class Cryptor
    {
        public static string EncryptMessage(string plainMessage, string password)
        {
            if (String.IsNullOrEmpty(plainMessage))
            {
                return String.Empty;
            }
            TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
            byte[] iv = new byte[8];
            des.IV = iv;
            PasswordDeriveBytes derivedEncryptionKey = new PasswordDeriveBytes(password, new byte[0]);
            // PasswordDeriveBytes with an empty salt turns the password into a 128-bit (16-byte)
            // key, so equal passwords always yield equal keys.
            des.Key = derivedEncryptionKey.CryptDeriveKey("RC2", "MD5", 128, new byte[8]);
            var ms = new MemoryStream(plainMessage.Length * 2);
            CryptoStream encStream = new CryptoStream(ms, des.CreateEncryptor(), CryptoStreamMode.Write);
            byte[] plainBytes = Encoding.UTF8.GetBytes(plainMessage);
            encStream.Write(plainBytes, 0, plainBytes.Length);
            // FlushFinalBlock writes the padded final block; without it, ms would miss the tail of
            // the ciphertext. Padding rounds the length up to a multiple of 8: for example, a
            // 5-byte message becomes 8 bytes, which is 12 Base64 characters.
            encStream.FlushFinalBlock();
            byte[] encryptedBytes = new byte[ms.Length];
            ms.Position = 0;
            ms.Read(encryptedBytes, 0, (int)ms.Length);
            encStream.Close();
            return Convert.ToBase64String(encryptedBytes);
        }

        public static string EncryptPassword(string plainPassword)
        {
            // Both helpers pass the same built-in password, so text from EncryptPassword is read
            // back by DecryptPassword.
            return EncryptMessage(plainPassword, "<encryption-password>");
        }
        public static string DecryptPassword(string encryptedPassword)
        {
            return DecryptMessage(encryptedPassword, "<encryption-password>");
        }
        public static string DecryptMessage(string encryptedBase64, string password)
        {
            if (String.IsNullOrEmpty(encryptedBase64))
            {
                return String.Empty;
            }
            TripleDESCryptoServiceProvider des = new TripleDESCryptoServiceProvider();
            byte[] iv = new byte[8];
            des.IV = iv;
            PasswordDeriveBytes derivedEncryptionKey = new PasswordDeriveBytes(password, new byte[0]);
            des.Key = derivedEncryptionKey.CryptDeriveKey("RC2", "MD5", 128, new byte[8]);
            // Input that is not valid Base64 throws FormatException here, and nothing in this
            // method catches it.
            byte[] encryptedBytes = Convert.FromBase64String(encryptedBase64);
            var ms = new MemoryStream(encryptedBase64.Length);
            CryptoStream encStream = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);
            encStream.Write(encryptedBytes, 0, encryptedBytes.Length);
            // With a different password or altered data, the padding check at this step may throw
            // CryptographicException.
            encStream.FlushFinalBlock();
            byte[] decryptedBytes = new byte[ms.Length];
            ms.Position = 0;
            ms.Read(decryptedBytes, 0, (int)ms.Length);
            encStream.Close();
            return Encoding.UTF8.GetString(decryptedBytes);
        }
    }
}
