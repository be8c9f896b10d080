// Stand-in: the encrypted form of a licence key, which the server writes when the licence server has
// activated a key. No key is made here and the licence server always refuses, so this refuses too.
using System;
using Stimulsoft.Base.Licenses;

namespace Stimulsoft.Server
{
    internal static class StiLicenseKeyEncryption
    {
        public static string EncryptToString(this StiLicenseKey licenseKey)
        {
            throw new NotSupportedException("No licence key is encrypted or stored here.");
        }
    }
}
