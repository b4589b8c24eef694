/*
 * Two-way string contract in which Encrypt and Decrypt each map one string to another string.
 */
namespace KREG.Services.Interfaces
{
    public interface IEncryptionService
    {
        string Decrypt(string stringToDecrypt);
        string Encrypt(string stringToEncrypt);
    }
}
