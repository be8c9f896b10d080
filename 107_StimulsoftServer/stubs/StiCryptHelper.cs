// Stand-in: the program's own encryption helper (Stimulsoft.Base.StiCryptHelper), which also hides its
// strings. It is not written here (no decoder of hidden strings is made): encrypting and decrypting
// refuse, so the connection strings of data source items are not stored; MD5 is the plain hash.
using System;
using System.Security.Cryptography;
using System.Text;

namespace Stimulsoft.Base
{
    internal static class StiCryptHelper
    {
        public static string Encrypt(string text)
        {
            throw new NotSupportedException("The program's encryption is not available here.");
        }

        public static string Decrypt(string text)
        {
            throw new NotSupportedException("The program's encryption is not available here.");
        }

        public static string MD5(string text)
        {
            using (var md5 = System.Security.Cryptography.MD5.Create())
                return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(text ?? string.Empty))).Replace("-", string.Empty);
        }
    }
}
