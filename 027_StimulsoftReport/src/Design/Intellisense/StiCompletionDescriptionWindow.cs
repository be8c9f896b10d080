/*
 * Shows a borderless popup that never takes focus and describes the selected completion item.
 * ShowDescription runs the steps in order: ParseContent, then RecalculateSize, then ClampToScreen,
 * then Show and Invalidate. ParseContent splits the description's first line into colored header
 * tokens when that line matches the item kind's signature shape, and keeps the rest as plain body
 * text. LayoutHeader serves both the sizing pass and the paint pass, so the measured size and the
 * drawn layout wrap the same way. Fonts, the string format and the token list belong to the window
 * and are reused for each item shown.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Report.Design.Intellisense
{
    internal sealed class StiCompletionDescriptionWindow : Form
    {
        /// <summary>
        /// Win32 window style, message and result values used by CreateParams and WndProc to keep
        /// the popup from activating or stealing focus from the editor.
        /// </summary>
        private const int WS_EX_NOACTIVATE = 0x08000000;
        private const int WS_EX_TOOLWINDOW = 0x00000080;
        private const int WM_MOUSEACTIVATE = 0x0021;
        private const int MA_NOACTIVATE = 3;

        /// <summary>
        /// Both fonts are shared by every header token and are disposed only in Dispose, so tokens
        /// must never dispose them.
        /// </summary>
        private readonly Font font;
        private readonly Font fontBold;
        /// <summary>
        /// Scaled once through StiScale at construction; RecalculateSize and OnPaint both derive
        /// positions from these, so a change must keep the two in step.
        /// </summary>
        private readonly int padding;
        private readonly int lineGap;
        private readonly int maxWidth;
        private readonly int iconSize;
        private readonly int iconGap;

        /// <summary>
        /// Per-item state written by ParseContent and read by sizing and painting; a non-null icon
        /// reserves iconSize + iconGap of width.
        /// </summary>
        private Image icon;
        private string body = string.Empty;

        private readonly StringFormat headerFormat;
        /// <summary>
        /// Tokens are kept in drawing order; when hasHeader is false, body holds the whole
        /// description and the tokens are ignored.
        /// </summary>
        private readonly List<HeaderToken> headerTokens = new();
        private bool hasHeader;

        public StiCompletionDescriptionWindow()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            DoubleBuffered = true;
            AutoScaleMode = AutoScaleMode.None;
            ControlBox = false;
            MinimizeBox = false;
            MaximizeBox = false;

            font = new Font("Segoe UI", 9F);
            fontBold = new Font(font, FontStyle.Bold);
            padding = StiScale.XXI(6);
            lineGap = StiScale.YYI(4);
            maxWidth = StiScale.XXI(340);
            iconSize = StiScale.XXI(16);
            iconGap = StiScale.XXI(6);

            // Typographic format without extra padding, plus MeasureTrailingSpaces, so " " and ",
            // " tokens get their real width and adjacent tokens abut exactly.
            headerFormat = new StringFormat(StringFormat.GenericTypographic);
            headerFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
        }

        /// <summary>
        /// The form is shown without being activated, so the keyboard focus stays in the code
        /// editor.
        /// </summary>
        protected override bool ShowWithoutActivation => true;

        protected override CreateParams CreateParams
        {
            get
            {
                var createParams = base.CreateParams;
                // NOACTIVATE keeps clicks from activating the window, and TOOLWINDOW keeps it out
                // of the taskbar and Alt+Tab list.
                createParams.ExStyle |= WS_EX_NOACTIVATE | WS_EX_TOOLWINDOW;
                return createParams;
            }
        }

        protected override void WndProc(ref Message m)
        {
            // Answering a mouse-activate message with MA_NOACTIVATE lets the popup be clicked
            // without taking activation.
            if (m.Msg == WM_MOUSEACTIVATE)
            {
                m.Result = (IntPtr)MA_NOACTIVATE;
                return;
            }

            base.WndProc(ref m);
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);
            // Re-applies the rounded window region after every resize, because the region depends
            // on the current size.
            StiPopupRounding.ApplyRegion(this);
        }

        /// <summary>
        /// Shows the description at <paramref name="screenLocation"/>,
        /// clamping it to the working area of the screen.
        /// </summary>
        public void ShowDescription(IWin32Window owner, Point screenLocation, StiCompletionItem item)
        {
            // An item with no description hides any open popup rather than showing an empty box.
            if (item == null || string.IsNullOrEmpty(item.Description))
            {
                HidePopup();
                return;
            }

            // The order matters: sizing needs the parsed tokens and icon, and clamping needs the
            // final Size.
            ParseContent(item);
            RecalculateSize();
            Location = ClampToScreen(screenLocation, Size);

            // Show is called only on the first display; after that the popup is moved and
            // repainted in place.
            if (!Visible)
                Show(owner);

            Invalidate();
        }

        public void HidePopup()
        {
            if (Visible)
                Hide();
        }

        private void ParseContent(StiCompletionItem item)
        {
            // Resets all state first so tokens from the previous item can never carry over.
            headerTokens.Clear();
            body = string.Empty;
            hasHeader = false;
            icon = item.Image;

            string description = item.Description ?? string.Empty;
            int newline = description.IndexOf('\n');
            // For "int Count\r\nRow count", firstLine is "int Count" and rest is "Row count".
            string firstLine = (newline >= 0 ? description.Substring(0, newline) : description).TrimEnd('\r');
            string rest = newline >= 0 ? description.Substring(newline + 1) : string.Empty;

            // If a header was built, the first line is drawn only as tokens; if not, the full
            // description, first line included, becomes the body.
            if (TryBuildSignatureHeader(firstLine, item.Kind))
            {
                body = rest;
                hasHeader = true;
            }
            else
            {
                body = description;
            }
        }

        /// <summary>
        /// Builds a colorized signature header from a "Type Name(params)[: Type]" first line.
        /// Returns false when the shape is not a recognized member signature.
        /// </summary>
        private bool TryBuildSignatureHeader(string firstLine, StiCompletionItemKind kind)
        {
            // Variables use a "label: Type name" shape handled by TryBuildLabeledTypeNameHeader.
            if (kind == StiCompletionItemKind.Variable)
                return TryBuildLabeledTypeNameHeader(firstLine);

            bool hasTypedName = kind == StiCompletionItemKind.Property || kind == StiCompletionItemKind.Field;
            bool callable = kind == StiCompletionItemKind.Method || kind == StiCompletionItemKind.Function;

            // Only properties, fields, methods and functions can have a signature header; any
            // other kind shows plain text.
            if (!hasTypedName && !callable)
                return false;

            int openParen = firstLine.IndexOf('(');
            int space = firstLine.IndexOf(' ');

            // A typed name needs a first space at index 1 or later that comes before any '(' and
            // is not followed by '('. For "int Count(string s)" the space is at 3 and the paren at
            // 9, so it qualifies; "Sum (x)" does not.
            bool typedName = space > 0 && (openParen < 0 || space < openParen) &&
                             space + 1 < firstLine.Length && firstLine[space + 1] != '(';

            if (typedName)
            {
                string typeName = firstLine.Substring(0, space);
                string namePart = firstLine.Substring(space + 1);

                headerTokens.Add(new HeaderToken(typeName, font, GetTypeColor(typeName)));
                headerTokens.Add(new HeaderToken(" ", font, StiUX.InputForeground));

                // A property such as "string Name" gets a bold plain name; a callable such as "int
                // Count(string s)" has its parenthesised part tokenized.
                if (callable && namePart.IndexOf('(') >= 0)
                    TokenizeMethodNamePart(namePart);
                else
                    headerTokens.Add(new HeaderToken(namePart, fontBold, StiUX.InputForeground));

                return true;
            }

            // A method without a type prefix, e.g. "Substring(int startIndex): string" (its first
            // space is at 13, after the paren at 9), is tokenized whole.
            if (callable && openParen >= 0)
            {
                TokenizeMethodNamePart(firstLine);
                return true;
            }

            return false;
        }

        private bool TryBuildLabeledTypeNameHeader(string firstLine)
        {
            // For "Variable: string Name" the tokens are "Variable: " in the hint color, then
            // "string", then " ", then a bold "Name".
            int separator = firstLine.IndexOf(": ", StringComparison.Ordinal);
            if (separator < 0)
                return false;

            string label = firstLine.Substring(0, separator + 2);
            string signature = firstLine.Substring(separator + 2);

            int space = signature.IndexOf(' ');
            // A signature that starts with a space or contains no space has no type part, so it is
            // rejected.
            if (space <= 0)
                return false;

            string typeName = signature.Substring(0, space);
            string name = signature.Substring(space + 1);

            headerTokens.Add(new HeaderToken(label, font, StiUX.InputForegroundHint));
            headerTokens.Add(new HeaderToken(typeName, font, GetTypeColor(typeName)));
            headerTokens.Add(new HeaderToken(" ", font, StiUX.InputForeground));
            headerTokens.Add(new HeaderToken(name, fontBold, StiUX.InputForeground));
            return true;
        }

        /// <summary>
        /// Splits a method head ("Name(params)[: Type]") into bold tokens:
        /// the name, brackets and parameter names in the foreground color,
        /// parameter and return types in their type color.
        /// </summary>
        private void TokenizeMethodNamePart(string namePart)
        {
            int open = namePart.IndexOf('(');
            if (open < 0)
            {
                headerTokens.Add(new HeaderToken(namePart, fontBold, StiUX.InputForeground));
                return;
            }

            string name = namePart.Substring(0, open);
            int suffixStart = 0;
            // The name is split at its first whitespace; for "Sum All(" the tokens are "Sum" and "
            // All", both bold.
            while (suffixStart < name.Length && !char.IsWhiteSpace(name[suffixStart]))
                suffixStart++;

            string localizedName = name.Substring(0, suffixStart);
            string displaySuffix = name.Substring(suffixStart);

            headerTokens.Add(new HeaderToken(localizedName, fontBold, StiUX.InputForeground));
            if (!string.IsNullOrEmpty(displaySuffix))
                headerTokens.Add(new HeaderToken(displaySuffix, fontBold, StiUX.InputForeground));

            headerTokens.Add(new HeaderToken("(", fontBold, StiUX.InputForeground));

            // If the parentheses are unbalanced, everything after '(' is added as one plain bold
            // token and no ')' is emitted.
            int close = FindMatchingClose(namePart, open);
            if (close < 0)
            {
                headerTokens.Add(new HeaderToken(namePart.Substring(open + 1), fontBold, StiUX.InputForeground));
                return;
            }

            string inside = namePart.Substring(open + 1, close - open - 1);
            string returnSuffix = namePart.Substring(close + 1);
            // A return type written as ": Type" marks a doc-style signature whose parameters are
            // bare types, such as "Left(string, int): string".
            bool typeOnly = returnSuffix.TrimStart().StartsWith(":", StringComparison.Ordinal);

            // Only the last parameter gets no ", " separator appended.
            var parameters = SplitTopLevelCommas(inside);
            for (int i = 0; i < parameters.Count; i++)
                AddParameterTokens(parameters[i], i < parameters.Count - 1, typeOnly);

            headerTokens.Add(new HeaderToken(")", fontBold, StiUX.InputForeground));

            if (!string.IsNullOrEmpty(returnSuffix))
                TokenizeReturnSuffix(returnSuffix);
        }

        private void TokenizeReturnSuffix(string suffix)
        {
            // Without a colon the suffix is added as it stands; with one, the text up to the colon
            // stays plain and only the type after it is colored.
            int colon = suffix.IndexOf(':');
            if (colon < 0)
            {
                headerTokens.Add(new HeaderToken(suffix, fontBold, StiUX.InputForeground));
                return;
            }

            headerTokens.Add(new HeaderToken(suffix.Substring(0, colon + 1), fontBold, StiUX.InputForeground));

            string returnType = suffix.Substring(colon + 1);
            int i = 0;
            // Leading spaces after the colon become their own token so the measured width includes
            // them.
            while (i < returnType.Length && char.IsWhiteSpace(returnType[i]))
                i++;

            if (i > 0)
                headerTokens.Add(new HeaderToken(returnType.Substring(0, i), fontBold, StiUX.InputForeground));

            string typeToken = returnType.Substring(i);
            if (!string.IsNullOrEmpty(typeToken))
                headerTokens.Add(new HeaderToken(typeToken, fontBold, GetTypeColor(typeToken)));
        }

        /// <summary>
        /// A parameter is either a bare type (doc signatures) or a "Type name" pair.
        /// </summary>
        private void AddParameterTokens(string param, bool hasTrailingSeparator, bool typeOnly)
        {
            // An empty parameter list "()" splits into one empty piece, and that piece is skipped
            // here.
            param = param.Trim();
            if (string.IsNullOrEmpty(param))
                return;

            string separator = hasTrailingSeparator ? ", " : string.Empty;

            if (typeOnly)
            {
                headerTokens.Add(new HeaderToken(param + separator, fontBold, GetTypeColor(param)));
                return;
            }

            // The last space splits the type from the name, so "params object[] args" gives the
            // type "params object[]" and the name "args".
            int space = param.LastIndexOf(' ');
            if (space < 0)
            {
                headerTokens.Add(new HeaderToken(param + separator, fontBold, GetTypeColor(param)));
                return;
            }

            string typeName = param.Substring(0, space);
            string paramName = param.Substring(space + 1) + separator;

            headerTokens.Add(new HeaderToken(typeName, fontBold, GetTypeColor(typeName)));
            headerTokens.Add(new HeaderToken(" ", fontBold, StiUX.InputForeground));
            headerTokens.Add(new HeaderToken(paramName, fontBold, StiUX.InputForeground));
        }

        private static int FindMatchingClose(string text, int openParen)
        {
            // The scan starts on the '(' itself, so depth becomes 1 right away and the first
            // return to 0 is the matching ')'.
            int depth = 0;
            for (int i = openParen; i < text.Length; i++)
            {
                char c = text[i];
                if (c == '(')
                {
                    depth++;
                }
                else if (c == ')')
                {
                    depth--;
                    if (depth == 0)
                        return i;
                }
            }
            return -1;
        }

        private static List<string> SplitTopLevelCommas(string text)
        {
            var result = new List<string>();
            int depth = 0;
            int start = 0;

            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];
                // One shared depth counts all bracket kinds, so "Dictionary<string, int> map, int
                // n" splits only at the second comma.
                if (c == '<' || c == '(' || c == '[')
                {
                    depth++;
                }
                else if (c == '>' || c == ')' || c == ']')
                {
                    depth--;
                }
                else if (c == ',' && depth == 0)
                {
                    result.Add(text.Substring(start, i - start));
                    start = i + 1;
                }
            }

            // The last piece is always added, so empty text yields a single empty string.
            result.Add(text.Substring(start));
            return result;
        }

        private static Color GetTypeColor(string typeName)
        {
            return StiSyntaxHighlighter.GetTypeOrKeywordColor(typeName);
        }

        /// <summary>
        /// Lays the signature tokens out with wrapping at <paramref name="maxWidth"/>
        /// starting from the drawing origin; returns the laid-out block size, or empty when
        /// there is no header.
        /// </summary>
        private SizeF LayoutHeader(Graphics g, float maxWidth, float originX, float originY, bool draw)
        {
            // Returns SizeF.Empty when there is no header; OnPaint and RecalculateSize both check
            // hasHeader first.
            if (!hasHeader || headerTokens.Count == 0)
                return SizeF.Empty;

            float x = 0;
            float y = 0;
            float lineHeight = 0;
            float totalWidth = 0;

            foreach (var token in headerTokens)
            {
                if (string.IsNullOrEmpty(token.Text))
                    continue;

                // Each token is measured on one line (int.MaxValue width), because wrapping
                // happens only between tokens.
                SizeF measured = g.MeasureString(token.Text, token.Font, int.MaxValue, headerFormat);

                // A token moves to a new line only if it is not first on its line, so a token
                // wider than maxWidth still takes a line of its own.
                if (x > 0 && x + measured.Width > maxWidth)
                {
                    x = 0;
                    y += lineHeight;
                    lineHeight = 0;
                }

                // With draw false, the same loop only measures; the paint pass repeats it with
                // identical widths.
                if (draw)
                {
                    using var brush = new SolidBrush(token.Color);
                    g.DrawString(token.Text, token.Font, brush, originX + x, originY + y, headerFormat);
                }

                x += measured.Width;
                if (x > totalWidth) totalWidth = x;
                if (measured.Height > lineHeight) lineHeight = measured.Height;
            }

            // Width is the widest line reached; height is the sum of the line heights.
            return new SizeF(totalWidth, y + lineHeight);
        }

        private void RecalculateSize()
        {
            using (Graphics g = CreateGraphics())
            {
                // If the scaled values are 6, 340, 16 and 6, an icon gives iconBlock 22 and
                // contentMaxWidth 340 - 12 - 22 = 306.
                int iconBlock = icon != null ? iconSize + iconGap : 0;
                int contentMaxWidth = maxWidth - padding * 2 - iconBlock;

                int contentWidth = 0;
                int contentHeight = 0;

                if (hasHeader)
                {
                    // Measures the header with the same wrap width that OnPaint gets back as Width
                    // minus icon and padding.
                    SizeF headerSize = LayoutHeader(g, contentMaxWidth, 0, 0, false);
                    contentWidth = (int)Math.Ceiling(headerSize.Width);
                    contentHeight = (int)Math.Ceiling(headerSize.Height);
                }

                if (!string.IsNullOrEmpty(body))
                {
                    SizeF bodySize = g.MeasureString(body, font, contentMaxWidth);
                    contentWidth = Math.Max(contentWidth, (int)Math.Ceiling(bodySize.Width));
                    // lineGap separates body and header only when a header exists.
                    contentHeight += (int)Math.Ceiling(bodySize.Height) + (hasHeader ? lineGap : 0);
                }

                // Width fits the content but never exceeds maxWidth overall.
                int width = Math.Min(contentWidth, contentMaxWidth) + padding * 2 + iconBlock;
                int height = contentHeight + padding * 2;

                // An icon sets a minimum height (padding * 2 + iconSize) for very short text.
                if (icon != null)
                    height = Math.Max(height, padding * 2 + iconSize);

                Size = new Size(width, height);
            }
        }

        private static Point ClampToScreen(Point desired, Size size)
        {
            // Uses the working area of the screen at the requested point, so the popup stays clear
            // of the taskbar.
            var bounds = Screen.FromPoint(desired).WorkingArea;

            int x = desired.X;
            int y = desired.Y;

            // Right and bottom are clamped before left and top, so a popup larger than the work
            // area keeps its top-left edge visible. Example: right edge 1920, x 1800, width 300
            // gives x 1620.
            if (x + size.Width > bounds.Right)
                x = bounds.Right - size.Width;
            if (y + size.Height > bounds.Bottom)
                y = bounds.Bottom - size.Height;

            if (x < bounds.Left)
                x = bounds.Left;
            if (y < bounds.Top)
                y = bounds.Top;

            return new Point(x, y);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Releases the fonts and format the window created; tokens only reference them.
                font?.Dispose();
                fontBold?.Dispose();
                headerFormat?.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// An immutable text, font and color triple that LayoutHeader measures and draws in order.
        /// </summary>
        private sealed class HeaderToken
        {
            public string Text { get; }
            public Font Font { get; }
            public Color Color { get; }

            public HeaderToken(string text, Font font, Color color)
            {
                Text = text;
                Font = font;
                Color = color;
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Graphics g = e.Graphics;
            // Clears with the input background and draws the border before any content.
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

            g.Clear(StiUX.InputBackground);

            StiPopupRounding.DrawBorder(g, Width, Height, StiUX.InputBorder);

            int x = padding;
            if (icon != null)
            {
                // Centers the icon against the first text line; Math.Max keeps an icon taller than
                // the line from moving above the padding.
                int iconY = padding + Math.Max(0, (font.Height - iconSize) / 2);
                g.DrawImage(icon, new Rectangle(padding, iconY, iconSize, iconSize));
                x += iconSize + iconGap;
            }

            // This equals min(contentWidth, contentMaxWidth) from RecalculateSize, so header
            // wrapping matches the sizing pass.
            int textWidth = Width - x - padding;
            int textY = padding;

            if (hasHeader)
            {
                SizeF headerSize = LayoutHeader(g, textWidth, x, textY, true);
                textY += (int)Math.Ceiling(headerSize.Height) + lineGap;
            }

            if (!string.IsNullOrEmpty(body))
            {
                // The body is wrapped to the same width used when measuring it and fills the area
                // below the header.
                var rect = new RectangleF(x, textY, textWidth, Height - textY - padding);
                using SolidBrush brush = new SolidBrush(StiUX.InputForeground);
                g.DrawString(body, font, brush, rect);
            }
        }

    }
}
