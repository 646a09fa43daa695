/*
 * Encrypts text with DES and returns Base64. The key string's UTF-8 bytes become an 8-byte array,
 * which serves as both the key and the IV.
 */
namespace draribex.Public.Function
{
    using System;
    using System.IO;
    using System.Security.Cryptography;
    using System.Text;

    /// <summary>
    /// 字符串加密：DES(CBC)，密钥与向量取密钥串的前8个字节，结果为Base64
    /// </summary>
    public class EncryptDecryptString
    {
        public EncryptDecryptString()
        {
        }

        public string Encrypt(string nText, string nKey)
        {
            byte[] tKey = new byte[8];
            byte[] tKeyBytes = Encoding.UTF8.GetBytes(nKey);
            // A key longer than 8 bytes is cut to 8. A shorter one leaves the remaining bytes at
            // zero. A null key makes GetBytes throw.
            Array.Copy(tKeyBytes, tKey, Math.Min(8, tKeyBytes.Length));
            using (DES tDES = DES.Create())
            using (MemoryStream tStream = new MemoryStream())
            {
                using (CryptoStream tCrypto = new CryptoStream(tStream, tDES.CreateEncryptor(tKey, tKey), CryptoStreamMode.Write))
                {
                    byte[] tData = Encoding.UTF8.GetBytes(nText);
                    tCrypto.Write(tData, 0, tData.Length);
                }
                // Read only after the inner using has disposed the CryptoStream, because disposing
                // writes the final padded block. Reading earlier would drop it. The ciphertext
                // length is a multiple of 8 bytes.
                return Convert.ToBase64String(tStream.ToArray());
            }
        }
    }
}
