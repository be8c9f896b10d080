using System.IO;
using System.Security.Cryptography;

namespace Stimulsoft.Base
{
    /// <summary>
    /// The MD5 hash of bytes or of a stream (the check sums of stored files and resources).
    /// </summary>
    public static class StiMD5Helper
    {
        public static byte[] ComputeHash(byte[] bytes)
        {
            using (var md5 = MD5.Create())
                return md5.ComputeHash(bytes);
        }

        public static byte[] ComputeHash(Stream stream)
        {
            using (var md5 = MD5.Create())
                return md5.ComputeHash(stream);
        }
    }
}
