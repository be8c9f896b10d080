using System;

#nullable disable

namespace Stimulsoft.Report.Design.Intellisense
{
    /// <summary>
    /// Finds and replaces text in the lines of a code document. A match lies on one line;
    /// a whole word match has no letter, digit or underscore on either side.
    /// </summary>
    public static class StiCodeSearch
    {
        #region struct Match
        public struct Match
        {
            public bool Found;
            public int Line;
            public int Column;
            public int Length;

            public Match(int line, int column, int length)
            {
                Found = true;
                Line = line;
                Column = column;
                Length = length;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Finds the first match at or after the position; with wrap, goes on from the start of
        /// the document up to the position.
        /// </summary>
        public static Match FindNext(StiCodeDocument document, string text, int line, int startColumn, bool matchCase, bool wholeWord, bool wrap)
        {
            if (document == null || string.IsNullOrEmpty(text)) return default;

            line = Math.Max(0, Math.Min(document.LineCount - 1, line));
            for (var index = line; index < document.LineCount; index++)
            {
                var column = FindInLine(document.GetLine(index), text, index == line ? startColumn : 0, matchCase, wholeWord);
                if (column >= 0) return new Match(index, column, text.Length);
            }

            if (wrap)
            {
                for (var index = 0; index <= line; index++)
                {
                    var column = FindInLine(document.GetLine(index), text, 0, matchCase, wholeWord);
                    if (column >= 0) return new Match(index, column, text.Length);
                }
            }
            return default;
        }

        /// <summary>
        /// Finds the last match that starts before the position; with wrap, goes on from the end
        /// of the document back to the position.
        /// </summary>
        public static Match FindPrevious(StiCodeDocument document, string text, int line, int startColumn, bool matchCase, bool wholeWord, bool wrap)
        {
            if (document == null || string.IsNullOrEmpty(text)) return default;

            line = Math.Max(0, Math.Min(document.LineCount - 1, line));
            for (var index = line; index >= 0; index--)
            {
                var column = FindLastInLine(document.GetLine(index), text, index == line ? startColumn : int.MaxValue, matchCase, wholeWord);
                if (column >= 0) return new Match(index, column, text.Length);
            }

            if (wrap)
            {
                for (var index = document.LineCount - 1; index >= line; index--)
                {
                    var column = FindLastInLine(document.GetLine(index), text, int.MaxValue, matchCase, wholeWord);
                    if (column >= 0) return new Match(index, column, text.Length);
                }
            }
            return default;
        }

        /// <summary>
        /// Replaces every match and returns how many were replaced.
        /// </summary>
        public static int ReplaceAll(StiCodeDocument document, string text, string replaceText, bool matchCase, bool wholeWord)
        {
            if (document == null || string.IsNullOrEmpty(text)) return 0;

            replaceText = replaceText ?? string.Empty;
            var count = 0;
            for (var index = 0; index < document.LineCount; index++)
            {
                var line = document.GetLine(index);
                var column = FindInLine(line, text, 0, matchCase, wholeWord);
                if (column < 0) continue;

                while (column >= 0)
                {
                    line = line.Substring(0, column) + replaceText + line.Substring(column + text.Length);
                    count++;
                    column = FindInLine(line, text, column + replaceText.Length, matchCase, wholeWord);
                }
                document.SetLine(index, line);
            }
            return count;
        }

        private static int FindInLine(string line, string text, int startColumn, bool matchCase, bool wholeWord)
        {
            var comparison = matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            var column = Math.Max(0, startColumn);
            while (column <= line.Length - text.Length)
            {
                column = line.IndexOf(text, column, comparison);
                if (column < 0) return -1;
                if (!wholeWord || IsWholeWord(line, column, text.Length)) return column;
                column++;
            }
            return -1;
        }

        private static int FindLastInLine(string line, string text, int beforeColumn, bool matchCase, bool wholeWord)
        {
            var comparison = matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase;
            var column = Math.Min(line.Length - text.Length, beforeColumn - 1);
            while (column >= 0)
            {
                if (string.Compare(line, column, text, 0, text.Length, comparison) == 0 &&
                    (!wholeWord || IsWholeWord(line, column, text.Length)))
                    return column;
                column--;
            }
            return -1;
        }

        private static bool IsWholeWord(string line, int column, int length)
        {
            var before = column == 0 || !IsWordChar(line[column - 1]);
            var after = column + length >= line.Length || !IsWordChar(line[column + length]);
            return before && after;
        }

        private static bool IsWordChar(char c)
        {
            return char.IsLetterOrDigit(c) || c == '_';
        }
        #endregion
    }
}
