/*
 * Computes a 32-bit FNV-1a hash of a string's UTF-16 characters. A null string hashes to 0, and an
 * empty string hashes to the offset basis.
 */
namespace Stimulsoft.Database
{
    internal sealed class StiHash
    {
        #region Method
        static internal uint ComputeStringHash(string s)
        {
            uint hashResult = 0;
            if (s != null)
            {
                hashResult = 0x811C9DC5;
                for (int i = 0; i < s.Length; i++)
                {
                    // FNV-1a order: XOR the character in first, then multiply by the FNV prime.
                    // Multiplication wraps modulo 2^32 because the code uses unchecked uint
                    // arithmetic by default.
                    hashResult = ((uint)s[i] ^ hashResult) * 16777619;
                }
            }
            return hashResult;
        }
        #endregion
    }
}
