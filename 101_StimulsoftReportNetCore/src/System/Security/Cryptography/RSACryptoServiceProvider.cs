using System;

namespace Stimulsoft.System.Security.Cryptography
{
    /// <summary>
    /// Look-alike of the framework's RSACryptoServiceProvider over .NET's RSA: reads a public key from its XML and
    /// verifies a signature (the key size is the imported key's).
    /// </summary>
    public sealed class RSACryptoServiceProvider : IDisposable
    {
        private readonly global::System.Security.Cryptography.RSA rsa;

        public RSACryptoServiceProvider(int keySize)
        {
            rsa = global::System.Security.Cryptography.RSA.Create();
        }

        public void FromXmlString(string xml)
        {
            rsa.FromXmlString(xml);
        }

        public bool VerifyData(byte[] data, SHA1CryptoServiceProvider halg, byte[] signature)
        {
            return rsa.VerifyData(data, signature, global::System.Security.Cryptography.HashAlgorithmName.SHA1,
                global::System.Security.Cryptography.RSASignaturePadding.Pkcs1);
        }

        public void Dispose()
        {
            rsa.Dispose();
        }
    }
}
