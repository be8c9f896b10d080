using System.IO;

namespace Stimulsoft.Base
{
    public static class StreamExt
    {
        /// <summary>
        /// The bytes of the stream from its position to its end (the image helpers read embedded resources with it).
        /// </summary>
        public static byte[] ReadAllBytes(this Stream stream)
        {
            using (var memoryStream = new MemoryStream())
            {
                stream.CopyTo(memoryStream);
                return memoryStream.ToArray();
            }
        }
    }
}
