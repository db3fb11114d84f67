/*
 * Pairs the random entropy bytes (IV) with the protected ciphertext that is written beside them on
 * disk.
 */
namespace Evdanor.ApiAuthentication.Models.TokenStorage;

public class SecureStorageData
{
    public byte[] IV { get; set; }

    public byte[] Ciphertext { get; set; }
}
