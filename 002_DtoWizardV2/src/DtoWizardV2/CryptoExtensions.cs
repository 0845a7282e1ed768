/*
 * Decrypts values stored as "cipher-" followed by base64 data. The decoded bytes hold an AES
 * initialization vector followed by the ciphertext. The key is the UTF-8 bytes of a context key
 * forced to PATTERN's length. Text without the prefix is returned unchanged.
 */
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace DtoWizardV2
{
    public static class CryptoExtensions
    {
        private const string PATTERN = "PLACEHOLDER-KEY!";



        /// <summary>
        /// A longer key is cut to PATTERN's length. A shorter one is completed with PATTERN's own
        /// trailing characters, so "abc" becomes "abc" plus PATTERN from index 3 onward.
        /// </summary>
        private static string Get128bitKey(string key)
        {
            if (key.Length > PATTERN.Length)
            {
                key = key.Substring(0, PATTERN.Length);
            }
            else
            {
                key = key + PATTERN.Substring(key.Length);
            }

            return key;
        }

        public static string Decrypt(this string encryptedText, string contextKey = "")
        {
            if (encryptedText.StartsWith("cipher-"))
            {
                var text = encryptedText.Substring(7);
                // A null or empty context key falls back to the lowercased machine name.
                contextKey = string.IsNullOrEmpty(contextKey) ? Environment.MachineName.ToLower() : contextKey;
                var encryptedBytesWithIV = Convert.FromBase64String(text);

                using (var aes = Aes.Create())
                {
                    aes.Key = Encoding.UTF8.GetBytes(Get128bitKey(contextKey));

                    // AES blocks are 128 bits, so the first 16 bytes are the IV and the rest is
                    // ciphertext.
                    byte[] iv = new byte[aes.BlockSize / 8];
                    byte[] encryptedBytes = new byte[encryptedBytesWithIV.Length - iv.Length];

                    Buffer.BlockCopy(encryptedBytesWithIV, 0, iv, 0, iv.Length);
                    Buffer.BlockCopy(encryptedBytesWithIV, iv.Length, encryptedBytes, 0, encryptedBytes.Length);

                    aes.IV = iv;

                    var decryptor = aes.CreateDecryptor(aes.Key, aes.IV);
                    using (var msDecrypt = new MemoryStream())
                    {
                        using (var csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Write))
                        {
                            csDecrypt.Write(encryptedBytes, 0, encryptedBytes.Length);
                            csDecrypt.FlushFinalBlock();
                            byte[] decryptedBytes = msDecrypt.ToArray();
                            return Encoding.UTF8.GetString(decryptedBytes);
                        }
                    }
                }

            }

            return encryptedText;
        }



    }
}
