using System.Collections.Generic;

namespace Stimulsoft.Editor.Wpf.Helpers
{
    /// <summary>
    /// Line arithmetic of a text: where its lines start and how long their delimiters are ("\r\n", "\n" or "\r").
    /// </summary>
    public static class TextUtilities
    {
        /// <summary>
        /// Returns the offsets at which the lines of the text start; the first line starts at 0, and a text that
        /// ends with a delimiter has an empty last line.
        /// </summary>
        public static List<int> GetLineStarts(string text)
        {
            var starts = new List<int> { 0 };
            if (text == null) return starts;

            for (int index = 0; index < text.Length; index++)
            {
                int length = GetDelimiterLength(text, index);
                if (length > 0)
                {
                    index += length - 1;
                    starts.Add(index + 1);
                }
            }
            return starts;
        }

        /// <summary>
        /// Returns the length of the line delimiter that starts at the offset, or 0 where none starts.
        /// </summary>
        public static int GetDelimiterLength(string text, int offset)
        {
            if (text == null || offset < 0 || offset >= text.Length) return 0;
            char c = text[offset];
            if (c == '\n') return 1;
            if (c != '\r') return 0;
            return offset + 1 < text.Length && text[offset + 1] == '\n' ? 2 : 1;
        }

        /// <summary>
        /// Returns the white space (spaces and tabs) that the text holds from the offset on, up to the end.
        /// </summary>
        public static string GetLeadingWhitespace(string text, int offset, int end)
        {
            int index = offset;
            while (index < end && (text[index] == ' ' || text[index] == '\t')) index++;
            return text.Substring(offset, index - offset);
        }
    }
}
