/*
 * Obscures strings by XOR-ing their UTF-8 bytes with a repeating key, then Base64-encoding the
 * result. Decoding reverses both steps. Encode and Decode use Key, which comes from a new GUID
 * each run, so their output only round-trips within the same process. Encrypt and Decrypt take a
 * caller key instead.
 */
using System;
using System.Text;

namespace AssemblyCSharp.Scripts.Common
{
public static class BSF
    {
        public static byte[] Key = Guid.NewGuid().ToByteArray();
 
        public static string Encode(this string value)
        {
            byte[] bytes = Encode(Encoding.UTF8.GetBytes(value), Key);
            return Convert.ToBase64String(bytes);
        }
 
        public static string Decode(this string value)
        {
            byte[] bytes = Encode(Convert.FromBase64String(value), Key);
            return Encoding.UTF8.GetString(bytes);
        }
 
        public static string Encrypt(string value, string key)
        {
            byte[] bytes = Encode(Encoding.UTF8.GetBytes(value), Encoding.UTF8.GetBytes(key));
            return Convert.ToBase64String(bytes);
        }
 
        public static string Decrypt(string value, string key)
        {
            byte[] bytes = Encode(Convert.FromBase64String(value), Encoding.UTF8.GetBytes(key));
            return Encoding.UTF8.GetString(bytes);
        }
 
        /// <summary>
        /// XOR is its own inverse, so this one routine serves both directions. It overwrites the
        /// array it is given. The key index wraps: with a 3-byte key and 5 bytes, j runs 0,1,2,0,1.
        /// </summary>
        private static byte[] Encode(byte[] bytes, byte[] key)
        {
            int j = 0;
            for (int i = 0; i < bytes.Length; i++)
            {
                bytes[i] ^= key[j];
                if (++j == key.Length) j = 0;
            }
            
            return bytes;
        }
    }
}
