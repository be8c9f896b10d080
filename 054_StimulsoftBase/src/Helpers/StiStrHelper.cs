using System.Collections.Generic;
using System.Text;

namespace Stimulsoft.Base.Helpers
{
    /// <summary>
    /// Helpers that split text on delimiters, either into new strings or into start and length
    /// pairs over the source text.
    /// </summary>
    public static class StiStrHelper
    {
        public static string[] Split(string value)
        {
            // One more part than delimiters: "a,b;c" has two delimiters and gives three parts. An
            // empty string gives one slot, left null.
            int count = 1;
            for (int index = 0; index < value.Length; index++)
            {
                if ((value[index] == ',') | (value[index] == ';')) count++;
            }

            string[] values = new string[count];
            int elementIndex = 0;
            var builder = new StringBuilder();
            for (int index = 0; index < value.Length; index++)
            {
                if ((value[index] == ',') | (value[index] == ';'))
                {
                    values[elementIndex] = builder.ToString();
                    builder = new StringBuilder();
                    elementIndex++;
                }
                else
                {
                    builder = builder.Append(value[index]);
                }
            }

            // A trailing delimiter leaves the last slot null rather than empty, so "a,b," gives
            // "a", "b", null; earlier empty parts come back as empty strings.
            if (builder.Length > 0) values[elementIndex] = builder.ToString();

            return values;
        }

        /// <summary>
        /// Splits the specified <see cref="string" /> into substrings seperated by the <see cref="char" /> delimiter.
        /// </summary>
        /// <param name="input">A <see cref="string" /> to split.</param>
        /// <param name="delimiter">Character delimiter.</param>
        /// <returns>Returns a list that contains substrings from the current instance that are delimited by the character <paramref name="delimiter" />.</returns>
        public static List<string> SplitFast(string input, char delimiter, bool dropEmpty = true)
        {
            var result = new List<string>();
            var currentIndex = 0;
            for (var i = 0; i < input.Length; i++)
            {
                if (input[i] == delimiter)
                {
                    var count = i - currentIndex;
                    if (!dropEmpty || count > 0) result.Add(input.Substring(currentIndex, count));
                    currentIndex = i + 1;
                }
            }
            // Only a trailing delimiter reaches here with currentIndex equal to the length, so
            // "a," keeps its empty last part when dropEmpty is false.
            if (!dropEmpty && currentIndex > 0 && currentIndex == input.Length) result.Add(string.Empty);
            // No delimiter was seen, or only one at index 0. In the latter case the whole input,
            // delimiter included, is added as well.
            if (currentIndex == 0) //The whole string is result. No splitted found
            {
                result.Add(input);
            }
            else if (currentIndex < input.Length) //Add last item if exists
            {
                result.Add(input.Substring(currentIndex));
            }
            return result;
        }

        /// <summary>
        /// Splits the specified part of the <see cref="string" /> into substrings seperated by the <see cref="char" /> delimiter.
        /// </summary>
        /// <param name="input">A <see cref="string" /> to split.</param>
        /// <param name="delimiter">Character delimiter.</param>
        /// <returns>Returns a list of start index and length pairs of the substrings that are delimited by the character <paramref name="delimiter" />.</returns>
        public static List<KeyValuePair<int, int>> SplitFast2(string input, char delimiter, int startIndex, int length, bool dropEmpty = true)
        {
            var result = new List<KeyValuePair<int, int>>();
            // Empty input or zero length returns no pairs even when dropEmpty is false. The range
            // must lie inside input.
            if (input.Length == 0 || length == 0) return result;
            var endIndex = startIndex + length;
            var currentIndex = startIndex;
            for (var i = startIndex; i < endIndex; i++)
            {
                if (input[i] == delimiter)
                {
                    var count = i - currentIndex;
                    if (!dropEmpty || count > 0) result.Add(new KeyValuePair<int, int>(currentIndex, count));
                    currentIndex = i + 1;
                }
            }
            // A trailing delimiter, or a range holding no delimiter-free text, adds a zero-length
            // pair at endIndex when empty parts are kept.
            if (!dropEmpty && currentIndex == endIndex) result.Add(new KeyValuePair<int, int>(endIndex, 0));
            if (currentIndex < endIndex) //Add last item if exists
            {
                result.Add(new KeyValuePair<int, int>(currentIndex, endIndex - currentIndex));
            }
            return result;
        }
    }
}
