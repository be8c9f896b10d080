using System;
using System.Security.Cryptography;

namespace Stimulsoft.Base.Crypto
{
    /// <summary>
    /// Stand-in for the library's own RSA, which the designers fall back on to check a licence's signature when the
    /// platform's RSA fails: no licence ships and none is made, so it verifies no signature (the trial mark stays).
    /// </summary>
    public sealed class RSA : IDisposable
    {
        public static HashAlgorithm GetHashAlgorithm(string name)
        {
            return name == "SHA256" ? SHA256.Create() : SHA1.Create();
        }

        public void SetPublic(byte[] modulus, byte[] exponent)
        {
        }

        public bool VerifyData(byte[] data, byte[] signature, HashAlgorithm hash)
        {
            return false;
        }

        public void Dispose()
        {
        }
    }
}
