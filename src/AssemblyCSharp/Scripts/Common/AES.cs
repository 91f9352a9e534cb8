using System;
using System.Security.Cryptography;
using System.Text;

namespace AssemblyCSharp.Scripts.Common
{
public static class AES
    {
        /// <summary>
        /// Key and IV are made from the key string, so the same value and key always give the same
        /// text.
        /// </summary>
        static Aes Create(string key)
        {
            Aes aes = Aes.Create();
            aes.Key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
            aes.IV = MD5.HashData(Encoding.UTF8.GetBytes(key));
            return aes;
        }
 
        public static string Encrypt(string value, string key)
        {
            using (Aes aes = Create(key))
            {
                byte[] bytes = aes.EncryptCbc(Encoding.UTF8.GetBytes(value), aes.IV);
                return Convert.ToBase64String(bytes);
            }
        }
 
        /// <summary>
        /// An empty or unreadable text gives string.Empty, so Game.Load falls back to its default.
        /// </summary>
        public static string Decrypt(string value, string key)
        {
            try
            {
                using (Aes aes = Create(key))
                {
                    byte[] bytes = aes.DecryptCbc(Convert.FromBase64String(value), aes.IV);
                    return Encoding.UTF8.GetString(bytes);
                }
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }
    }
}
