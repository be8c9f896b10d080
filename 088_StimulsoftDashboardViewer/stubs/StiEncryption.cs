// Stand-in: the program's own encryption (Stimulsoft.Base.StiEncryption), which also hides its strings.
// It is not written here (no decoder of hidden strings is made), so it refuses. The dashboard viewer calls it, when it
// loads, to check the name of the licence's user (only where a licence key is set; none ships).
using System;

namespace Stimulsoft.Base
{
    internal static class StiEncryption
    {
        public static string Decrypt(string text, string key)
        {
            throw new NotSupportedException("The program's encryption is not available here.");
        }
    }
}
