using System.Collections.Generic;

namespace Stimulsoft.Report.Design.Intellisense
{
    /// <summary>
    /// Splits a single line of expression source into the literal parts and the code parts.
    /// The scanner follows the code state across lines, so it knows whether a position is
    /// inside a code part.
    /// </summary>
    internal static class StiExpressionScanner
    {
        #region Methods

        /// <summary>
        /// Splits the line into segments, starting from the given code state and returning
        /// the resulting state through the inCode flag. The braces stay with the literal
        /// parts, so that nothing of the line is lost.
        /// </summary>
        public static List<Segment> SplitLine(string line, ref bool inCode)
        {
            var segments = new List<Segment>();
            if (string.IsNullOrEmpty(line))
                return segments;

            int segmentStart = 0;
            int i = 0;
            int length = line.Length;

            while (i < length)
            {
                char ch = line[i];

                if (!inCode)
                {
                    if (ch == '{')
                    {
                        inCode = true;
                        // The opening brace stays in the literal segment. For "a{b}c" starting
                        // outside code, the segments are "a{" (0,2), "b" (2,1, code) and "}c"
                        // (3,2).
                        segments.Add(new Segment(segmentStart, i + 1 - segmentStart, false));
                        segmentStart = i + 1;
                    }
                    i++;
                    continue;
                }

                // A brace inside a quoted literal does not end the code part. An unterminated
                // literal runs to the end of the line, and only inCode carries over to the next
                // line, not the quote.
                if (ch == '"' || ch == '\'')
                {
                    i = SkipLiteral(line, i, ch);
                    continue;
                }

                if (ch == '}')
                {
                    inCode = false;
                    segments.Add(new Segment(segmentStart, i - segmentStart, true));
                    // The closing brace begins the next literal segment, so no character is
                    // counted twice.
                    segmentStart = i;
                    i++;
                    continue;
                }

                i++;
            }

            // Text after the last brace forms a final segment with the current state, or the whole
            // line does when it has no brace. An empty line gives no segments and keeps the state.
            if (segmentStart < length)
                segments.Add(new Segment(segmentStart, length - segmentStart, inCode));

            return segments;
        }

        /// <summary>
        /// Returns the code state after the given line, without splitting it.
        /// </summary>
        public static bool Advance(string line, bool inCode)
        {
            if (string.IsNullOrEmpty(line))
                return inCode;

            int i = 0;
            int length = line.Length;

            while (i < length)
            {
                char ch = line[i];

                if (!inCode)
                {
                    if (ch == '{')
                        inCode = true;
                    i++;
                    continue;
                }

                if (ch == '"' || ch == '\'')
                {
                    i = SkipLiteral(line, i, ch);
                    continue;
                }

                if (ch == '}')
                {
                    inCode = false;
                    i++;
                    continue;
                }

                i++;
            }

            return inCode;
        }

        /// <summary>
        /// Returns whether the given position in the line is inside a code part.
        /// </summary>
        public static bool IsInCodeAt(string line, int column, bool inCode)
        {
            if (string.IsNullOrEmpty(line))
                return inCode;

            int length = line.Length;
            // Positions past the end are treated as the end of the line. The character at column
            // itself is not scanned.
            if (column > length)
                column = length;

            int i = 0;
            while (i < column)
            {
                char ch = line[i];

                if (!inCode)
                {
                    if (ch == '{')
                        inCode = true;
                    i++;
                    continue;
                }

                if (ch == '"' || ch == '\'')
                {
                    int end = SkipLiteral(line, i, ch);
                    // A position inside a quoted literal within code counts as code.
                    if (end > column)
                        return true;
                    i = end;
                    continue;
                }

                if (ch == '}')
                {
                    inCode = false;
                    i++;
                    continue;
                }

                i++;
            }

            return inCode;
        }

        private static int SkipLiteral(string line, int pos, char quote)
        {
            pos++;
            while (pos < line.Length)
            {
                char ch = line[pos];

                // A backslash skips the next character, so an escaped quote does not end the
                // literal.
                if (ch == '\\')
                {
                    pos += 2;
                    continue;
                }

                if (ch == quote)
                    return pos + 1;

                pos++;
            }

            return pos;
        }

        #endregion

        #region Entity

        internal struct Segment
        {
            public readonly int Start;

            public readonly int Length;

            public readonly bool IsCode;

            public Segment(int start, int length, bool isCode)
            {
                this.Start = start;
                this.Length = length;
                this.IsCode = isCode;
            }
        }

        #endregion
    }
}
