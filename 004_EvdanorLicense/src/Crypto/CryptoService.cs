/*
 * Decrypts Base64 RSA cipher text with a private key and checks SHA-256 signatures with a separate
 * public key, both given as PEM text. Each key must be set through its setter before the matching
 * operation is used, otherwise that operation throws InvalidOperationException. The two keys are
 * kept in fields that every later call on the same instance uses.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using Evdanor.Crypto.Interfaces;
using Evdanor.Helper.Interfaces;
using Evdanor.Logging.Interfaces;

namespace Evdanor.Crypto
{
    /// <summary>
    /// RSA with PEM keys (PKCS#1 or PKCS#8 private keys, SubjectPublicKeyInfo or PKCS#1 public keys).
    /// Decryption uses PKCS#1 v1.5 padding, block by block when the cipher text is longer than one
    /// key length; signatures are SHA-256 with PKCS#1 v1.5 padding.
    /// </summary>
    public class CryptoService : ICryptoService
    {
        private readonly ILogger _log;
        private readonly IBase64Helper _base64Helper;

        private RSA _privateKey;
        private RSA _signPublicKey;

        public CryptoService(ILogger logger, IBase64Helper base64Helper)
        {
            _log = logger ?? throw new Exception($"{nameof(ILogger)} not initialized!");
            _base64Helper = base64Helper ?? throw new Exception($"{nameof(IBase64Helper)} not initialized!");
        }

        public void SetPrivateKey(string privateKeyPem)
        {
            // The field is assigned only after the import succeeds, so a PEM that fails to import
            // leaves any earlier key in place.
            _privateKey = ImportPem(privateKeyPem);
        }

        public string DecryptTextWithPrivateKey(string cipherText)
        {
            if (_privateKey == null)
            {
                throw new InvalidOperationException("private key not set");
            }

            byte[] cipherBytes = DecodeBase64(cipherText);
            // Each RSA cipher block is exactly one key length long: a 2048-bit key gives 256
            // bytes, so 512 bytes of cipher text are decrypted as two blocks, and their plain
            // parts are joined before the UTF-8 decoding.
            int blockSize = _privateKey.KeySize / 8;

            using (MemoryStream plain = new MemoryStream())
            {
                for (int offset = 0; offset < cipherBytes.Length; offset += blockSize)
                {
                    // Math.Min keeps the last block inside the array when the cipher length is not
                    // a multiple of the block size.
                    byte[] block = new byte[Math.Min(blockSize, cipherBytes.Length - offset)];
                    Array.Copy(cipherBytes, offset, block, 0, block.Length);
                    byte[] plainBlock = _privateKey.Decrypt(block, RSAEncryptionPadding.Pkcs1);
                    plain.Write(plainBlock, 0, plainBlock.Length);
                }

                return Encoding.UTF8.GetString(plain.ToArray());
            }
        }

        public void SetSignPublicKey(string publicKeyPem)
        {
            _signPublicKey = ImportPem(publicKeyPem);
        }

        public bool ValidateSignWithPublicKey(string data, string signature)
        {
            if (_signPublicKey == null)
            {
                throw new InvalidOperationException("sign public key not set");
            }

            byte[] signatureBytes;
            try
            {
                signatureBytes = DecodeBase64(signature);
            }
            catch (FormatException ex)
            {
                // Only malformed Base64 is reported as an invalid signature here. A null signature
                // still throws, because Trim is called on it.
                _log.Exception(ex);
                return false;
            }

            bool valid = _signPublicKey.VerifyData(Encoding.UTF8.GetBytes(data), signatureBytes,
                HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            _log.Result(valid, nameof(ValidateSignWithPublicKey));
            return valid;
        }

        private static RSA ImportPem(string pem)
        {
            RSA rsa = RSA.Create();
            rsa.ImportFromPem(pem);
            return rsa;
        }

        /// <summary>
        /// Accepts Base64 and Base64url (the signed offline token is Base64url).
        /// </summary>
        private static byte[] DecodeBase64(string value)
        {
            string base64 = value.Trim().Replace('-', '+').Replace('_', '/');
            // Padding example: 10 characters get (4 - 2) % 4 = 2 '=' signs to reach 12. 8
            // characters get (4 - 0) % 4 = 0, so input that is already padded is left unchanged.
            return Convert.FromBase64String(base64.PadRight(base64.Length + (4 - base64.Length % 4) % 4, '='));
        }
    }
}
