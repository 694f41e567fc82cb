/*
 * AES helpers that turn a string into Base64 ciphertext and back, using CBC mode, PKCS7 padding, a
 * UTF-8 key and the same fixed IV in both directions. Both methods build the cipher identically,
 * so their settings must stay in step for decryption to succeed.
 */
namespace RalraRix
{
    using System;
    using System.Security.Cryptography;
    using System.Text;
    using System.IO;

    public class AES
    {
        // Key size 256
        // CBC Mode
        // PKCS7 Padding
        // Base64 encoding
        public static string AESEncrypt256(string Input, string key)
        {
            // The UTF-8 bytes of key become the key directly. A length other than 16, 24 or 32
            // bytes is rejected, and only 32 bytes gives the 256-bit size set here.
            RijndaelManaged aes = new RijndaelManaged();
            aes.KeySize = 256;
            aes.BlockSize = 128;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = Encoding.UTF8.GetBytes(key);
            // A fresh array of 16 zero bytes; decryption builds the same IV so the two sides
            // match.
            aes.IV = new byte[16];
            var encrypt = aes.CreateEncryptor(aes.Key, aes.IV);
            byte[] xBuff = null;
            using (var ms = new MemoryStream())
            {
                // Disposing the CryptoStream flushes the final padded block into ms, so ToArray
                // must come after this using block closes.
                using (var cs = new CryptoStream(ms, encrypt, CryptoStreamMode.Write))
                {
                    byte[] xXml = Encoding.UTF8.GetBytes(Input);
                    cs.Write(xXml, 0, xXml.Length);
                }
                xBuff = ms.ToArray();
            }
            return Convert.ToBase64String(xBuff);
        }

        public static string AESDecrypt256(string Input, string key)
        {
            RijndaelManaged aes = new RijndaelManaged();
            aes.KeySize = 256;
            aes.BlockSize = 128;
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;
            aes.Key = Encoding.UTF8.GetBytes(key);
            aes.IV = new byte[16];
            // Uses the Key and IV just assigned to the aes object.
            var decrypt = aes.CreateDecryptor();
            byte[] xBuff = null;
            // Invalid Base64 or padding that fails to verify lands in the catch and yields an
            // empty string rather than an exception.
            try
            {
                using (var ms = new MemoryStream())
                {
                    using (var cs = new CryptoStream(ms, decrypt, CryptoStreamMode.Write))
                    {
                        byte[] xXml = Convert.FromBase64String(Input);
                        cs.Write(xXml, 0, xXml.Length);
                    }
                    xBuff = ms.ToArray();
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
            return Encoding.UTF8.GetString(xBuff);
        }
    }
}
