/*
 * Encrypts text with AES into Base64 and turns such Base64 back into text. Encrypt and Decrypt
 * each build a fresh Aes through CreateAes, which derives the same key and IV every time from the
 * constants below, so text encrypted in one run decrypts in any other.
 */
using KREG.Services.Interfaces;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace KREG.Services
{
    /// <summary>
    /// AES with a key derived from the program's own pass phrase; the encrypted text is Base64.
    /// Settings in App.config (user ids and passwords) must be encrypted with the same key.
    /// </summary>
    public class EncryptionService : IEncryptionService
    {
        private const string PassPhrase = "KREG-Provfiske-Registrering";
        private static readonly byte[] Salt = Encoding.UTF8.GetBytes("KREG.Services.Salt");

        public string Encrypt(string stringToEncrypt)
        {
            using (var aes = CreateAes())
            using (var output = new MemoryStream())
            {
                using (var crypto = new CryptoStream(output, aes.CreateEncryptor(), CryptoStreamMode.Write))
                {
                    var bytes = Encoding.UTF8.GetBytes(stringToEncrypt);
                    crypto.Write(bytes, 0, bytes.Length);
                }
                // Read only after the CryptoStream is disposed, because its disposal writes the
                // final padded block; reading inside the inner using would return the ciphertext
                // without that block.
                return Convert.ToBase64String(output.ToArray());
            }
        }

        public string Decrypt(string stringToDecrypt)
        {
            using (var aes = CreateAes())
            using (var crypto = new CryptoStream(new MemoryStream(Convert.FromBase64String(stringToDecrypt)), aes.CreateDecryptor(), CryptoStreamMode.Read))
            using (var reader = new StreamReader(crypto, Encoding.UTF8))
            {
                return reader.ReadToEnd();
            }
        }

        private static Aes CreateAes()
        {
            var aes = Aes.Create();
            // PBKDF2 with 10000 iterations; successive GetBytes calls continue one byte stream, so
            // the key is bytes 0 to 31 and the IV bytes 32 to 47.
            using (var key = new Rfc2898DeriveBytes(PassPhrase, Salt, 10000))
            {
                aes.Key = key.GetBytes(32);
                aes.IV = key.GetBytes(16);
            }
            return aes;
        }
    }
}
