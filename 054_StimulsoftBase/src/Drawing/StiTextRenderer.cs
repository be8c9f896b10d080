using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Lays out text, with its html formatting tags where they are allowed, into lines and into runs
    /// of one font and one color that the output then draws.
    /// Tags: b/strong, i/em, u, s/strike, sub, sup, font (color, face, size in points), br, p, span, div;
    /// the style attribute of a tag: color, font-family, font-size (pt, px), font-weight, font-style, text-decoration;
    /// entities: &amp;nbsp; &amp;lt; &amp;gt; &amp;amp; &amp;quot; &amp;apos; and &amp;#NN;. Other tags are left out.
    /// </summary>
    public static class StiTextRenderer
    {
        #region class StiFontState
        /// <summary>
        /// A font of the laid out text; runs refer to it by their FontIndex.
        /// </summary>
        public class StiFontState
        {
            /// <summary>
            /// The font at scale 1.
            /// </summary>
            public Font FontBase { get; set; }

            /// <summary>
            /// The font at the scale of the output; null when the scale is 1.
            /// </summary>
            public Font FontScaled { get; set; }

            /// <summary>
            /// The height of a line of this font in the units of the graphics.
            /// </summary>
            public double LineHeight { get; set; }

            internal double Ascent;

            /// <summary>
            /// How far the baseline moves down (sub) or up (sup, negative).
            /// </summary>
            internal double Shift;
        }
        #endregion

        #region class LineInfo
        public class LineInfo
        {
            /// <summary>
            /// The first char of the line and the one after its last, in the laid out text.
            /// </summary>
            public int Begin { get; set; }

            public int End { get; set; }

            public string Text { get; set; }

            /// <summary>
            /// The width of each char of Text.
            /// </summary>
            public double[] Widths { get; set; }

            public double Width { get; set; }

            public double LineHeight { get; set; }

            public int IndexOfMaxFont { get; set; }

            /// <summary>
            /// The line is justified: each space takes JustifyOffset more.
            /// </summary>
            public bool NeedWidthAlign { get; set; }

            public double JustifyOffset { get; set; }

            public StiTextHorAlignment TextAlignment { get; set; }
        }
        #endregion

        #region class RunInfo
        /// <summary>
        /// Chars of one font and color on one line, placed relative to the top-left corner of the
        /// layout rectangle.
        /// </summary>
        public class RunInfo
        {
            public string Text { get; set; }

            public double XPos { get; set; }

            public double YPos { get; set; }

            public double[] Widths { get; set; }

            public Color TextColor { get; set; }

            public Color BackColor { get; set; }

            public int FontIndex { get; set; }
        }
        #endregion

        #region Fields
        /// <summary>
        /// Ends a text whose last line is justified too.
        /// </summary>
        public const string StiForceWidthAlignTag = "<forcewidthalign>";

        private static readonly Regex attributeRegex = new Regex("([\\w-]+)\\s*=\\s*(?:\"([^\"]*)\"|'([^']*)'|([^\\s>]+))");

        private struct StiChar
        {
            public char Char;
            public int State;
        }

        private class StiTagState
        {
            public string Face;
            public float Size;
            public FontStyle Style;
            public Color Color;
            public int Script; // -1 sub, 1 sup

            public StiTagState Clone()
            {
                return (StiTagState)MemberwiseClone();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the text without its tags, entities decoded, br and p as new lines.
        /// </summary>
        public static string GetPlainTextFromHtmlTags(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            var chars = Parse(text, true, null, Color.Empty, new List<StiTagState>());
            var sb = new StringBuilder(chars.Count);
            foreach (var ch in chars)
                sb.Append(ch.Char);

            return sb.ToString();
        }

        /// <summary>
        /// Turns the chars that tags give a meaning to into entities, so plain text can stand inside tags.
        /// </summary>
        public static string ConvertSymbolsToTags(string text)
        {
            return text?.Replace("&", "&amp;").Replace("<", "&lt;").Replace(">", "&gt;");
        }

        /// <summary>
        /// Lays the text out in the rectangle: fills runs with RunInfo and fonts with the StiFontState
        /// that the runs refer to. Positions are in the units of the graphics, relative to the top-left
        /// corner of the rectangle (turned by the angle: at 90 degrees the lines run along its height).
        /// The text options are those of the text as a whole; the other arguments already carry them.
        /// </summary>
        public static void DrawTextForOutput(Graphics g, string text, Font font, RectangleD rect, Color textColor, Color backColor,
            double lineSpacing, StiTextHorAlignment horAlignment, StiVertAlignment vertAlignment, bool wordWrap, bool rightToLeft,
            double scale, float angle, StringTrimming trimming, bool lineLimit, bool allowHtmlTags, IList runs, IList fonts,
            StiTextOptions textOptions = null)
        {
            if (string.IsNullOrEmpty(text))
                return;

            var forceWidthAlign = text.EndsWith(StiForceWidthAlignTag, StringComparison.Ordinal);
            if (forceWidthAlign)
                text = text.Substring(0, text.Length - StiForceWidthAlignTag.Length);

            var sin = Math.Abs(Math.Sin(angle * Math.PI / 180));
            var width = rect.Width * (1 - sin) + rect.Height * sin;
            var height = rect.Height * (1 - sin) + rect.Width * sin;

            #region Chars, fonts and widths
            var tagStates = new List<StiTagState>();
            var chars = Parse(text, allowHtmlTags, font, textColor, tagStates);

            var states = new List<StiFontState>();
            var fontIndexes = new int[tagStates.Count];
            var fontKeys = new Dictionary<string, int>();
            for (var index = 0; index < tagStates.Count; index++)
            {
                var tag = tagStates[index];
                var key = $"{tag.Face}|{tag.Size}|{tag.Style}|{tag.Script}";
                if (!fontKeys.TryGetValue(key, out fontIndexes[index]))
                {
                    fontIndexes[index] = fontKeys[key] = states.Count;
                    states.Add(CreateFontState(g, tag, font.Unit, scale));
                }
            }

            var widths = new double[chars.Count];
            var charWidths = new Dictionary<long, double>();
            using (var sf = (StringFormat)StringFormat.GenericTypographic.Clone())
            {
                sf.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
                for (var index = 0; index < chars.Count; index++)
                {
                    var ch = chars[index];
                    var fontIndex = fontIndexes[ch.State];
                    var key = ((long)fontIndex << 16) | ch.Char;
                    if (!charWidths.TryGetValue(key, out widths[index]))
                    {
                        var state = states[fontIndex];
                        widths[index] = charWidths[key] = g.MeasureString(ch.Char.ToString(), state.FontScaled ?? state.FontBase, PointF.Empty, sf).Width;
                    }
                }
            }
            #endregion

            #region Lines
            var lines = new List<LineInfo>();
            var start = 0;
            for (var index = 0; index <= chars.Count; index++)
            {
                if (index < chars.Count && chars[index].Char != '\n')
                    continue;

                // A paragraph: broken at the last space before the char that passes the width, or at that char.
                var lineBegin = start;
                var lastSpace = -1;
                double lineWidth = 0;
                for (var pos = start; pos < index; pos++)
                {
                    if (chars[pos].Char == ' ')
                    {
                        lastSpace = pos;
                    }
                    else if (wordWrap && pos > lineBegin && lineWidth + widths[pos] > width)
                    {
                        var breakPos = lastSpace > lineBegin ? lastSpace : pos;
                        lines.Add(MakeLine(chars, widths, fontIndexes, states, lineBegin, breakPos, horAlignment == StiTextHorAlignment.Width));

                        lineBegin = breakPos;
                        while (lineBegin < pos && chars[lineBegin].Char == ' ')
                            lineBegin++;

                        lastSpace = -1;
                        lineWidth = 0;
                        for (var p = lineBegin; p < pos; p++)
                            lineWidth += widths[p];
                    }
                    lineWidth += widths[pos];
                }

                var line = MakeLine(chars, widths, fontIndexes, states, lineBegin, index,
                    forceWidthAlign && index == chars.Count && horAlignment == StiTextHorAlignment.Width);

                if (!wordWrap && trimming != StringTrimming.None && line.Width > width)
                    Trim(g, line, chars, widths, fontIndexes, states, width, trimming);

                lines.Add(line);
                start = index + 1;
            }
            #endregion

            #region Runs
            double textHeight = 0;
            foreach (var line in lines)
            {
                line.LineHeight *= lineSpacing;
                textHeight += line.LineHeight;
            }

            double y = 0;
            if (vertAlignment == StiVertAlignment.Center)
                y = (height - textHeight) / 2;
            else if (vertAlignment == StiVertAlignment.Bottom)
                y = height - textHeight;

            foreach (var fontState in states)
                fonts.Add(fontState);

            foreach (var line in lines)
            {
                if (lineLimit && y + line.LineHeight > height + 0.001)
                    break;

                double x = 0;
                if (horAlignment == StiTextHorAlignment.Center)
                    x = (width - line.Width) / 2;
                else if (horAlignment == StiTextHorAlignment.Right)
                    x = width - line.Width;

                var spaces = line.Text.Split(' ').Length - 1;
                if (line.NeedWidthAlign && spaces > 0 && line.Width < width)
                    line.JustifyOffset = (width - line.Width) / spaces;

                // Runs stand on the baseline of the highest font of the line.
                double ascent = 0;
                for (var pos = line.Begin; pos < line.End; pos++)
                    ascent = Math.Max(ascent, states[fontIndexes[chars[pos].State]].Ascent);
                if (line.End == line.Begin)
                    ascent = states[line.IndexOfMaxFont].Ascent;

                RunInfo run = null;
                var runText = new StringBuilder();
                var runWidths = new List<double>();
                for (var pos = 0; pos < line.Text.Length; pos++)
                {
                    var ch = chars[Math.Min(line.Begin + pos, line.End - 1)];
                    var fontIndex = fontIndexes[ch.State];
                    var color = tagStates[ch.State].Color;

                    // Justified spaces end a run, so each word stands where the layout puts it.
                    if (run == null || run.FontIndex != fontIndex || run.TextColor != color || (line.JustifyOffset > 0 && line.Text[pos - 1] == ' '))
                    {
                        AddRun(runs, run, runText, runWidths, width, rightToLeft);
                        var state = states[fontIndex];
                        run = new RunInfo
                        {
                            XPos = x,
                            YPos = y + ascent - state.Ascent + state.Shift,
                            FontIndex = fontIndex,
                            TextColor = color,
                            BackColor = backColor
                        };
                    }

                    var charWidth = line.Widths[pos] + (line.Text[pos] == ' ' ? line.JustifyOffset : 0);
                    runText.Append(line.Text[pos]);
                    runWidths.Add(charWidth);
                    x += charWidth;
                }
                AddRun(runs, run, runText, runWidths, width, rightToLeft);

                y += line.LineHeight;
            }
            #endregion
        }
        #endregion

        #region Methods.Helpers
        private static List<StiChar> Parse(string text, bool allowHtmlTags, Font font, Color textColor, List<StiTagState> tagStates)
        {
            var chars = new List<StiChar>(text.Length);
            tagStates.Add(new StiTagState
            {
                Face = font?.Name,
                Size = font?.Size ?? 0,
                Style = font?.Style ?? FontStyle.Regular,
                Color = textColor
            });
            // The open tags with the state before each: a closing tag ends the tags opened after its own too.
            var stack = new Stack<KeyValuePair<string, int>>();
            var stateIndex = 0;

            for (var index = 0; index < text.Length; index++)
            {
                var c = text[index];
                if (c == '\r')
                    continue;

                if (allowHtmlTags && c == '<')
                {
                    var end = text.IndexOf('>', index);
                    var name = end > index + 1 ? text.Substring(index + 1, end - index - 1).Trim() : null;
                    if (!string.IsNullOrEmpty(name) && (char.IsLetter(name[0]) || name[0] == '/'))
                    {
                        var tagName = name.Split(' ', '\t', '/')[name[0] == '/' ? 1 : 0].ToLowerInvariant();
                        index = end;

                        if (tagName == "br" || (tagName == "p" && name[0] != '/' && chars.Count > 0 && chars[chars.Count - 1].Char != '\n'))
                            chars.Add(new StiChar { Char = '\n', State = stateIndex });

                        if (name[0] == '/')
                        {
                            if (IsStyleTag(tagName) && stack.Any(frame => frame.Key == tagName))
                            {
                                KeyValuePair<string, int> frame;
                                do
                                {
                                    frame = stack.Pop();
                                    stateIndex = frame.Value;
                                }
                                while (frame.Key != tagName);
                            }
                        }
                        else if (IsStyleTag(tagName))
                        {
                            stack.Push(new KeyValuePair<string, int>(tagName, stateIndex));
                            tagStates.Add(ApplyTag(tagStates[stateIndex].Clone(), tagName, name));
                            stateIndex = tagStates.Count - 1;
                        }
                        continue;
                    }
                }

                if (allowHtmlTags && c == '&')
                {
                    var end = text.IndexOf(';', index);
                    var entity = end > index && end - index < 10 ? DecodeEntity(text.Substring(index + 1, end - index - 1)) : null;
                    if (entity != null)
                    {
                        c = entity.Value;
                        index = end;
                    }
                }

                chars.Add(new StiChar { Char = c, State = stateIndex });
            }

            return chars;
        }

        private static bool IsStyleTag(string tagName)
        {
            switch (tagName)
            {
                case "b": case "strong": case "i": case "em": case "u": case "s": case "strike": case "sub": case "sup": case "font":
                case "span": case "div": case "p":
                    return true;

                default:
                    return false;
            }
        }

        private static StiTagState ApplyTag(StiTagState state, string tagName, string tag)
        {
            switch (tagName)
            {
                case "b": case "strong": state.Style |= FontStyle.Bold; break;
                case "i": case "em": state.Style |= FontStyle.Italic; break;
                case "u": state.Style |= FontStyle.Underline; break;
                case "s": case "strike": state.Style |= FontStyle.Strikeout; break;
                case "sub": state.Script = -1; break;
                case "sup": state.Script = 1; break;
            }

            foreach (Match match in attributeRegex.Matches(tag))
            {
                var value = match.Groups[2].Success ? match.Groups[2].Value : match.Groups[3].Success ? match.Groups[3].Value : match.Groups[4].Value;
                var attribute = match.Groups[1].Value.ToLowerInvariant();
                if (attribute == "style")
                {
                    ApplyStyle(state, value);
                    continue;
                }
                if (tagName != "font")
                    continue;

                switch (attribute)
                {
                    case "color":
                        ApplyColor(state, value);
                        break;

                    case "face":
                        state.Face = value;
                        break;

                    case "size":
                        if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var size) && size > 0)
                            state.Size = size;
                        break;
                }
            }
            return state;
        }

        /// <summary>
        /// Applies the css properties of a style attribute that the text can show; the others are left out.
        /// </summary>
        private static void ApplyStyle(StiTagState state, string style)
        {
            foreach (var declaration in style.Replace("&quot;", "\"").Split(';'))
            {
                var colon = declaration.IndexOf(':');
                if (colon < 0)
                    continue;

                var value = declaration.Substring(colon + 1).Trim().ToLowerInvariant();
                switch (declaration.Substring(0, colon).Trim().ToLowerInvariant())
                {
                    case "color":
                        ApplyColor(state, value);
                        break;

                    case "font-family":
                        state.Face = declaration.Substring(colon + 1).Split(',')[0].Trim(' ', '"', '\'');
                        break;

                    case "font-size":
                        var px = value.EndsWith("px");
                        if ((px || value.EndsWith("pt")) && float.TryParse(value.Substring(0, value.Length - 2), NumberStyles.Float, CultureInfo.InvariantCulture, out var size) && size > 0)
                            state.Size = px ? size * 0.75f : size;
                        break;

                    case "font-weight":
                        var bold = value == "bold" || value == "bolder" || (int.TryParse(value, out var weight) && weight >= 600);
                        state.Style = bold ? state.Style | FontStyle.Bold : state.Style & ~FontStyle.Bold;
                        break;

                    case "font-style":
                        state.Style = value == "italic" || value == "oblique" ? state.Style | FontStyle.Italic : state.Style & ~FontStyle.Italic;
                        break;

                    case "text-decoration":
                        if (value.Contains("underline")) state.Style |= FontStyle.Underline;
                        if (value.Contains("line-through")) state.Style |= FontStyle.Strikeout;
                        break;
                }
            }
        }

        private static void ApplyColor(StiTagState state, string value)
        {
            try
            {
                state.Color = ColorTranslator.FromHtml(value);
            }
            catch (Exception)
            {
                // A color that is no html color leaves the color as it was.
            }
        }

        private static char? DecodeEntity(string name)
        {
            switch (name)
            {
                case "nbsp": return '\u00A0';
                case "lt": return '<';
                case "gt": return '>';
                case "amp": return '&';
                case "quot": return '"';
                case "apos": return '\'';
            }

            if (name.Length > 1 && name[0] == '#')
            {
                var hex = name[1] == 'x' || name[1] == 'X';
                if (int.TryParse(name.Substring(hex ? 2 : 1), hex ? NumberStyles.HexNumber : NumberStyles.None, CultureInfo.InvariantCulture, out var code) && code < 0x10000)
                    return (char)code;
            }
            return null;
        }

        private static StiFontState CreateFontState(Graphics g, StiTagState tag, GraphicsUnit unit, double scale)
        {
            // Sub and sup take two thirds of the size.
            var size = tag.Script != 0 ? tag.Size * 2 / 3 : tag.Size;
            var state = new StiFontState { FontBase = new Font(tag.Face, size, tag.Style, unit) };
            if (scale != 1)
                state.FontScaled = new Font(tag.Face, (float)(size * scale), tag.Style, unit);

            var font = state.FontScaled ?? state.FontBase;
            var family = font.FontFamily;
            state.LineHeight = font.GetHeight(g);
            state.Ascent = state.LineHeight * family.GetCellAscent(font.Style) / family.GetLineSpacing(font.Style);
            state.Shift = -tag.Script * state.Ascent * 0.4;
            return state;
        }

        private static LineInfo MakeLine(List<StiChar> chars, double[] widths, int[] fontIndexes, List<StiFontState> states,
            int begin, int end, bool needWidthAlign)
        {
            // Spaces that end a line take no place.
            while (end > begin && chars[end - 1].Char == ' ')
                end--;

            var line = new LineInfo
            {
                Begin = begin,
                End = end,
                NeedWidthAlign = needWidthAlign,
                Widths = new double[end - begin],
                // An empty line takes the height of the font of its line break.
                IndexOfMaxFont = fontIndexes[chars.Count > 0 ? chars[Math.Min(begin, chars.Count - 1)].State : 0]
            };

            var sb = new StringBuilder();
            for (var pos = begin; pos < end; pos++)
            {
                var fontIndex = fontIndexes[chars[pos].State];
                if (states[fontIndex].LineHeight > states[line.IndexOfMaxFont].LineHeight)
                    line.IndexOfMaxFont = fontIndex;

                sb.Append(chars[pos].Char);
                line.Widths[pos - begin] = widths[pos];
                line.Width += widths[pos];
            }

            line.Text = sb.ToString();
            line.LineHeight = states[line.IndexOfMaxFont].LineHeight;
            return line;
        }

        /// <summary>
        /// Cuts a line that is wider than the width at a char or a word, and ends it with an ellipsis
        /// where the trimming asks for one.
        /// </summary>
        private static void Trim(Graphics g, LineInfo line, List<StiChar> chars, double[] widths, int[] fontIndexes,
            List<StiFontState> states, double width, StringTrimming trimming)
        {
            var ellipsis = trimming == StringTrimming.EllipsisCharacter || trimming == StringTrimming.EllipsisWord || trimming == StringTrimming.EllipsisPath;
            var lastState = states[fontIndexes[chars[line.End - 1].State]];
            double ellipsisWidth = 0;
            if (ellipsis)
            {
                using (var sf = (StringFormat)StringFormat.GenericTypographic.Clone())
                    ellipsisWidth = g.MeasureString("\u2026", lastState.FontScaled ?? lastState.FontBase, PointF.Empty, sf).Width;
            }

            var end = line.End;
            var lineWidth = line.Width;
            while (end > line.Begin + 1 && lineWidth + ellipsisWidth > width)
                lineWidth -= widths[--end];

            if (end < line.End && (trimming == StringTrimming.Word || trimming == StringTrimming.EllipsisWord))
            {
                var wordEnd = end;
                while (wordEnd > line.Begin && chars[wordEnd].Char != ' ')
                    wordEnd--;
                while (wordEnd > line.Begin && chars[wordEnd - 1].Char == ' ')
                    wordEnd--;
                if (wordEnd > line.Begin)
                    end = wordEnd;
            }

            var count = end - line.Begin;
            var lineWidths = new double[count + (ellipsis ? 1 : 0)];
            Array.Copy(line.Widths, lineWidths, count);
            line.Text = line.Text.Substring(0, count) + (ellipsis ? "\u2026" : string.Empty);
            line.Width = 0;
            if (ellipsis)
                lineWidths[count] = ellipsisWidth;
            foreach (var charWidth in lineWidths)
                line.Width += charWidth;

            line.Widths = lineWidths;
            line.End = end;
        }

        private static void AddRun(IList runs, RunInfo run, StringBuilder runText, List<double> runWidths, double width, bool rightToLeft)
        {
            if (run == null || runText.Length == 0)
                return;

            run.Text = runText.ToString();
            run.Widths = runWidths.ToArray();

            // Right to left: the line is mirrored in the width.
            if (rightToLeft)
            {
                double runWidth = 0;
                foreach (var charWidth in run.Widths)
                    runWidth += charWidth;
                run.XPos = width - run.XPos - runWidth;
            }

            runs.Add(run);
            runText.Clear();
            runWidths.Clear();
        }
        #endregion
    }
}
