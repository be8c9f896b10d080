// Stand-in: the program's own string encryption (Stimulsoft.Base.StiEncryption), which also hides its
// strings. It is not written here (no decoder of hidden strings is made), so it refuses; the MVC viewer
// calls it to encrypt the name of its localization in its URLs and to check the name of the licence's user.
using System;

namespace Stimulsoft.Base
{
    internal static class StiEncryption
    {
        public static string Encrypt(string text, string key)
        {
            throw new NotSupportedException("The program's encryption is not available here.");
        }

        public static string Decrypt(string text, string key)
        {
            throw new NotSupportedException("The program's encryption is not available here.");
        }
    }
}
