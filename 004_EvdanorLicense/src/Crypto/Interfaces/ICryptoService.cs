namespace Evdanor.Crypto.Interfaces
{
    /// <summary>
    /// RSA with PEM keys: decrypts with the private key and checks signatures with the signer's
    /// public key.
    /// </summary>
    public interface ICryptoService
    {
        void SetPrivateKey(string privateKeyPem);

        /// <summary>
        /// cipherText is Base64; the plain text is read as UTF-8.
        /// </summary>
        string DecryptTextWithPrivateKey(string cipherText);

        void SetSignPublicKey(string publicKeyPem);

        /// <summary>
        /// signature is the Base64 (or Base64url) SHA-256 RSA signature over the UTF-8 bytes of data.
        /// </summary>
        bool ValidateSignWithPublicKey(string data, string signature);
    }
}
