using System;

namespace Stimulsoft.System.Security.Cryptography
{
    /// <summary>
    /// Look-alike of the framework's SHA1CryptoServiceProvider: names the SHA-1 hash of a signature check.
    /// </summary>
    public sealed class SHA1CryptoServiceProvider : IDisposable
    {
        public void Dispose()
        {
        }
    }
}
