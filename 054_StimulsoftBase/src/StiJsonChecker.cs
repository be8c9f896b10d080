using System.IO;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Tells JSON files from others (XML) by their first character.
    /// </summary>
    public static class StiJsonChecker
    {
        /// <summary>
        /// Returns true when the file's first character, after a byte order mark and white space, opens a JSON
        /// object or array.
        /// </summary>
        public static bool IsValidJsonFile(string path)
        {
            var buffer = new byte[256];
            int count;
            using (var stream = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            {
                count = stream.Read(buffer, 0, buffer.Length);
            }

            var index = 0;
            if (count >= 3 && buffer[0] == 0xEF && buffer[1] == 0xBB && buffer[2] == 0xBF) index = 3;

            while (index < count && char.IsWhiteSpace((char)buffer[index])) index++;

            return index < count && (buffer[index] == (byte)'{' || buffer[index] == (byte)'[');
        }
    }
}
