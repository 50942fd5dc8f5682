using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace HandyToolkit
{
    public static class Helpers
    {
        public static byte[] ComputeSHA256(string text)
        {
            using (SHA256 sha = SHA256.Create())
                return sha.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty));
        }

        /// <summary>True when the file name ends in one of the extensions (given without the dot).</summary>
        public static bool CheckExtension(string fileName, string[] extensions)
        {
            string extension = Path.GetExtension(fileName ?? string.Empty).TrimStart('.');
            return extensions.Any(item => string.Equals(item.TrimStart('.'), extension, StringComparison.OrdinalIgnoreCase));
        }
    }
}
