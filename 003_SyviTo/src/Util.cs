/*
 * Hashes a file's contents with MD5. It reads md5.Hash after ComputeHash has consumed the stream
 * and returns the 16-byte digest as a 24-character Base64 string.
 */
using System;
using System.IO;
using System.Security.Cryptography;

namespace SyviTo
{
    public class Util
    {
        public static string CalculateMd5OfFile(string file)
        {
            FileInfo fileInfo = new(file);
            byte[]? hash = null;
            using (MD5 md5 = MD5.Create())
            {
                using (FileStream stream = fileInfo.OpenRead())
                {
                    md5.ComputeHash(stream);
                }

                hash = md5.Hash;
            }

            return (Convert.ToBase64String(hash));
        }
    }
}
