using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace CylaVan
{
    /// <summary>
    /// AES (CBC, PKCS7 padding) helpers.
    /// </summary>
    public static class tEncryptionServices
    {
        public static byte[] DoAESEncryptArray(byte[] AData, byte[] AKey, byte[] AIV)
        {
            using (Aes AAes = Aes.Create())
            using (ICryptoTransform AEncryptor = AAes.CreateEncryptor(AKey, AIV))
            {
                return DoTransform(AEncryptor, AData);
            }
        }

        public static byte[] DoAESDecryptArray(byte[] AData, byte[] AKey, byte[] AIV)
        {
            using (Aes AAes = Aes.Create())
            using (ICryptoTransform ADecryptor = AAes.CreateDecryptor(AKey, AIV))
            {
                return DoTransform(ADecryptor, AData);
            }
        }

        /// <summary>
        /// Encrypts the UTF-8 text with a key and IV derived from APassword (SHA-256 and MD5 of
        /// it), so the same text and password always give the same Base64 result.
        /// </summary>
        public static string DoEncryptString(string AText, string APassword)
        {
            byte[] APasswordBytes = Encoding.UTF8.GetBytes(APassword);
            byte[] AKey;
            byte[] AIV;
            using (SHA256 ASha = SHA256.Create())
                AKey = ASha.ComputeHash(APasswordBytes);
            using (MD5 AMd5 = MD5.Create())
                AIV = AMd5.ComputeHash(APasswordBytes);
            return Convert.ToBase64String(DoAESEncryptArray(Encoding.UTF8.GetBytes(AText), AKey, AIV));
        }

        private static byte[] DoTransform(ICryptoTransform ATransform, byte[] AData)
        {
            using (MemoryStream AStream = new MemoryStream())
            {
                using (CryptoStream ACrypto = new CryptoStream(AStream, ATransform, CryptoStreamMode.Write))
                {
                    ACrypto.Write(AData, 0, AData.Length);
                }
                return AStream.ToArray();
            }
        }
    }
}
