/*
 * Shows a popup next to a caret that lists method overloads one at a time, with the active
 * parameter's name in bold and a wrapped description below. The popup never takes focus.
 * ShowSignatures stores the overloads and places the window. Every later state change, such as
 * cycling overloads or moving the active parameter, calls RecalculateSize and then Invalidate, so
 * the window size matches what OnPaint draws. RecalculateSize and OnPaint both walk BuildSegments
 * with the same fonts and StringFormat, so measured and painted widths agree. OnPaint also records
 * the arrow rectangles that OnMouseDown hit-tests, so arrow clicks only work after a paint.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Intellisense
{
    internal sealed class StiSignatureHelpWindow : Form
    {
        #region Fields
        /// <summary>
        /// Win32 extended styles and a mouse-activation reply that together keep the popup from
        /// becoming the active window when it is shown or clicked.
        /// </summary>
        private const int WS_EX_NOACTIVATE = 0x08000000;
        private const int WS_EX_TOOLWINDOW = 0x00000080;
        private const int WM_MOUSEACTIVATE = 0x0021;
        private const int MA_NOACTIVATE = 3;

        /// <summary>
        /// Zero-based index of the overload on display. ShowSignatures resets it to 0, and the
        /// overload-cycling methods wrap it within the list.
        /// </summary>
        private int currentIndex;
        /// <summary>
        /// Zero-based parameter to highlight, never negative. An index past the parameter count
        /// makes no name bold, and the description falls back to the overload's own text.
        /// </summary>
        private int activeParameter;
        private readonly Font font;
        private readonly Font fontBold;
        private readonly int padding;
        private readonly int lineGap;
        /// <summary>
        /// Hit-test rectangles for the overload arrows. DrawCounter sets them and OnPaint clears
        /// them. They stay empty until the first paint.
        /// </summary>
        private Rectangle prevArrowBounds;
        private Rectangle nextArrowBounds;
        /// <summary>
        /// Shared by measuring and drawing, so adjacent segments butt up without default padding.
        /// Trailing spaces are measured so that single-space segments keep their width.
        /// </summary>
        private readonly StringFormat segmentFormat;
        #endregion

        #region Properties
        /// <summary>
        /// True once ShowSignatures has received at least one overload.
        /// </summary>
        public bool HasSignatures => signatures.Count > 0;
        public int OverloadCount => signatures.Count;
        #endregion

        #region Methods
        /// <summary>
        /// Null overloads become an empty list, and an empty list just hides the popup. Size is
        /// computed before positioning because placement reads Width and Height.
        /// </summary>
        public void ShowSignatures(IWin32Window owner, Point caretScreenPosition, int lineHeight, List<StiSignatureItem> overloads, int activeParameterIndex)
        {
            signatures = overloads ?? new List<StiSignatureItem>();
            currentIndex = 0;
            activeParameter = Math.Max(0, activeParameterIndex);

            if (signatures.Count == 0)
            {
                HidePopup();
                return;
            }

            RecalculateSize();

            var screenBounds = Screen.FromPoint(caretScreenPosition).WorkingArea;

            var x = caretScreenPosition.X;
            // Default placement is below the caret's line, pushed down by its height plus the gap.
            var y = caretScreenPosition.Y + lineHeight + lineGap;

            // Flips above the caret only when the bottom would overflow and the space above fits;
            // otherwise it stays below even if clipped.
            if (y + Height > screenBounds.Bottom)
            {
                var above = caretScreenPosition.Y - Height - lineGap;
                if (above >= screenBounds.Top)
                    y = above;
            }

            // Right clamp runs before left clamp, so a popup wider than the working area ends up
            // aligned to its left edge.
            if (x + Width > screenBounds.Right)
                x = screenBounds.Right - Width;

            if (x < screenBounds.Left)
                x = screenBounds.Left;

            Location = new Point(x, y);

            if (!Visible)
                Show(owner);

            Invalidate();
        }

        /// <summary>
        /// Negative indices clamp to 0. An unchanged index skips relayout; otherwise the bold name
        /// and the description can change both width and height.
        /// </summary>
        public void SetActiveParameter(int index)
        {
            var newIndex = Math.Max(0, index);
            if (newIndex == activeParameter)
                return;

            activeParameter = newIndex;
            RecalculateSize();
            Invalidate();
        }

        /// <summary>
        /// Wraps forward, so with 3 overloads index 2 goes to 0. Fewer than two overloads does
        /// nothing.
        /// </summary>
        public void NextOverload()
        {
            if (signatures.Count < 2)
                return;

            currentIndex = (currentIndex + 1) % signatures.Count;
            RecalculateSize();
            Invalidate();
        }

        public void PreviousOverload()
        {
            if (signatures.Count < 2)
                return;

            // Adding the count before the modulo keeps the result non-negative: from 0 with 3
            // overloads, (0 - 1 + 3) % 3 = 2.
            currentIndex = (currentIndex - 1 + signatures.Count) % signatures.Count;
            RecalculateSize();
            Invalidate();
        }

        public void HidePopup()
        {
            if (Visible)
                Hide();
        }

        /// <summary>
        /// Together with WS_EX_NOACTIVATE, Show does not activate the popup. WS_EX_TOOLWINDOW keeps
        /// it off the taskbar.
        /// </summary>
        protected override bool ShowWithoutActivation => true;

        protected override CreateParams CreateParams
        {
            get
            {
                var cp = base.CreateParams;
                cp.ExStyle |= WS_EX_NOACTIVATE | WS_EX_TOOLWINDOW;
                return cp;
            }
        }

        protected override void WndProc(ref Message m)
        {
            // Replying MA_NOACTIVATE and skipping the base handler stops a click from activating
            // the window, while OnMouseDown still receives the click.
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
            // Re-applied after every resize so the rounding follows the new size.
            StiPopupRounding.ApplyRegion(this);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);

            // Arrow rectangles are empty with a single overload, so clicks then fall through
            // without effect.
            if (prevArrowBounds.Contains(e.Location))
                PreviousOverload();
            else if (nextArrowBounds.Contains(e.Location))
                NextOverload();
        }

        /// <summary>
        /// Width is padding + counter (only with several overloads) + signature + padding, clamped
        /// to StiScale.XXI(120)..StiScale.XXI(720); e.g. a required width of 40 is raised to
        /// StiScale.XXI(120). Height is one signature line plus, when a description exists, its
        /// wrapped height and lineGap.
        /// </summary>
        private void RecalculateSize()
        {
            if (signatures.Count == 0)
                return;

            var current = signatures[currentIndex];

            using (var g = CreateGraphics())
            {
                var counterWidth = signatures.Count > 1 ? MeasureCounterWidth(g) : 0;
                var signatureWidth = MeasureSignatureWidth(g, current);

                var requiredWidth = padding + counterWidth + signatureWidth + padding;
                var width = Math.Max(requiredWidth, StiScale.XXI(120));
                width = Math.Min(width, StiScale.XXI(720));

                // Description wraps in the column right of the counter, where OnPaint draws it.
                // Math.Max keeps the wrap width at least 1 even when the counter fills the width.
                var descriptionWidth = width - padding * 2 - counterWidth;
                var description = GetActiveDescription(current);

                var descriptionHeight = 0;
                if (!string.IsNullOrEmpty(description))
                {
                    descriptionHeight = (int)Math.Ceiling(g.MeasureString(description, font, Math.Max(descriptionWidth, 1)).Height);
                }

                var height = padding + font.Height + padding;
                if (descriptionHeight > 0)
                    height += descriptionHeight + lineGap;

                Size = new Size(width, height);
            }
        }

        /// <summary>
        /// Reserves room for two arrows around a 1-based "current/total" label such as "2/3".
        /// </summary>
        private int MeasureCounterWidth(Graphics g)
        {
            var text = $"{currentIndex + 1}/{signatures.Count}";
            var textWidth = (int)Math.Ceiling(g.MeasureString(text, font).Width);
            var arrowWidth = StiScale.XXI(16);

            return arrowWidth + textWidth + arrowWidth + StiScale.XXI(10);
        }

        /// <summary>
        /// Sums per-segment widths with the same font choice and format OnPaint uses, rounding up
        /// once at the end.
        /// </summary>
        private int MeasureSignatureWidth(Graphics g, StiSignatureItem signature)
        {
            var width = 0f;
            foreach (var segment in BuildSegments(signature))
            {
                width += g.MeasureString(segment.Text, segment.Bold ? fontBold : font, int.MaxValue, segmentFormat).Width;
            }
            return (int)Math.Ceiling(width);
        }

        /// <summary>
        /// Both fonts and the format are created in the constructor and owned by this window.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                font?.Dispose();
                fontBold?.Dispose();
                segmentFormat?.Dispose();
            }

            base.Dispose(disposing);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            var g = e.Graphics;
            g.TextRenderingHint = TextRenderingHint.ClearTypeGridFit;

            g.Clear(StiUX.InputBackground);

            StiPopupRounding.DrawBorder(g, Width, Height, StiUX.InputBorder);

            if (signatures.Count == 0)
                return;

            var current = signatures[currentIndex];

            var x = padding;
            var y = padding;

            if (signatures.Count > 1)
            {
                x = DrawCounter(g, x, y);
            }
            else
            {
                // With one overload no arrows are drawn, so rectangles left from an earlier
                // multi-overload display are cleared.
                prevArrowBounds = nextArrowBounds = Rectangle.Empty;
            }

            // A float x accumulates measured widths, so per-segment rounding does not add up
            // across the signature.
            var xf = (float)x;

            foreach (var segment in BuildSegments(current))
            {
                var segmentFont = segment.Bold ? fontBold : font;

                using (var brush = new SolidBrush(segment.Color))
                {
                    g.DrawString(segment.Text, segmentFont, brush, xf, y, segmentFormat);
                }

                xf += g.MeasureString(segment.Text, segmentFont, int.MaxValue, segmentFormat).Width;
            }

            var description = GetActiveDescription(current);
            if (!string.IsNullOrEmpty(description))
            {
                // Description starts one line below the signature at the signature's x, and wraps
                // inside the remaining client area.
                var descTop = y + font.Height + lineGap;
                var descRect = new RectangleF(x, descTop, Width - x - padding, Height - descTop - padding);

                using (var brush = new SolidBrush(StiUX.InputForegroundHint))
                {
                    g.DrawString(description, font, brush, descRect);
                }
            }
        }

        /// <summary>
        /// Draws up arrow, counter text and down arrow left to right. It records the arrow
        /// rectangles for OnMouseDown and returns the x where the signature text begins.
        /// </summary>
        private int DrawCounter(Graphics g, int x, int y)
        {
            var arrowWidth = StiScale.XXI(14);
            var text = $"{currentIndex + 1}/{signatures.Count}";
            var textWidth = (int)Math.Ceiling(g.MeasureString(text, font).Width);

            prevArrowBounds = new Rectangle(x, y, arrowWidth, font.Height);
            using (var brush = new SolidBrush(StiUX.Foreground))
            {
                var fmt = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
                g.DrawString("▲", font, brush, prevArrowBounds, fmt);
            }

            x += arrowWidth + StiScale.XXI(2);

            using (var brush = new SolidBrush(StiUX.InputForegroundHint))
            {
                g.DrawString(text, font, brush, x, y);
            }

            x += textWidth + StiScale.XXI(2);

            nextArrowBounds = new Rectangle(x, y, arrowWidth, font.Height);
            using (var brush = new SolidBrush(StiUX.Foreground))
            {
                var fmt = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
                g.DrawString("▼", font, brush, nextArrowBounds, fmt);
            }

            return x + arrowWidth + StiScale.XXI(8);
        }

        /// <summary>
        /// Yields the signature as coloured runs in display order. For example, ReturnTypeName
        /// "int", Name "Max" and parameters int a, int b with activeParameter 1 gives "int", " ",
        /// "Max", "(", "int", " ", "a", ", ", "int", " ", "b" (bold), ")". An empty return or
        /// parameter type drops that type and its space. The runs are regenerated per call, so
        /// measuring and painting stay in step.
        /// </summary>
        private IEnumerable<Segment> BuildSegments(StiSignatureItem signature)
        {
            var typeColor = StiUX.Foreground;

            if (!string.IsNullOrEmpty(signature.ReturnTypeName))
            {
                yield return new Segment { Text = signature.ReturnTypeName, Color = StiSyntaxHighlighter.GetTypeOrKeywordColor(signature.ReturnTypeName) };
                yield return new Segment { Text = " ", Color = typeColor };
            }

            yield return new Segment { Text = signature.Name, Color = typeColor };
            yield return new Segment { Text = "(", Color = typeColor };

            for (var i = 0; i < signature.Parameters.Count; i++)
            {
                if (i > 0)
                {
                    yield return new Segment { Text = ", ", Color = typeColor };
                }

                var parameter = signature.Parameters[i];
                var isActive = (i == activeParameter);

                if (!string.IsNullOrEmpty(parameter.TypeName))
                {
                    yield return new Segment { Text = parameter.TypeName, Color = StiSyntaxHighlighter.GetTypeOrKeywordColor(parameter.TypeName) };
                    yield return new Segment { Text = " ", Color = typeColor };
                }

                yield return new Segment { Text = parameter.Name, Color = typeColor, Bold = isActive };
            }

            yield return new Segment { Text = ")", Color = typeColor };
        }

        /// <summary>
        /// Prefers the active parameter's non-empty description. Otherwise it returns the
        /// overload's description, which StiSignatureItem never leaves null.
        /// </summary>
        private string GetActiveDescription(StiSignatureItem signature)
        {
            if (activeParameter >= 0 && activeParameter < signature.Parameters.Count)
            {
                var paramDescription = signature.Parameters[activeParameter].Description;
                if (!string.IsNullOrEmpty(paramDescription))
                    return paramDescription;
            }

            return signature.Description;
        }
        #endregion

        #region Fields.Signatures
        private List<StiSignatureItem> signatures = new List<StiSignatureItem>();
        #endregion

        #region Constructor
        public StiSignatureHelpWindow()
            : base()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            // Manual start position lets the Location set in ShowSignatures take effect. With
            // autoscaling off, sizing comes only from RecalculateSize.
            StartPosition = FormStartPosition.Manual;
            DoubleBuffered = true;
            AutoScaleMode = AutoScaleMode.None;

            font = new Font("Segoe UI", 9f);
            fontBold = new Font(font, FontStyle.Bold);
            padding = StiScale.XXI(6);
            lineGap = StiScale.YYI(4);

            segmentFormat = new StringFormat(StringFormat.GenericTypographic);
            segmentFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
        }
        #endregion

        #region Segment
        /// <summary>
        /// One run of signature text with its colour and whether it uses the bold font.
        /// </summary>
        private struct Segment
        {
            public string Text;
            public Color Color;
            public bool Bold;
        }
        #endregion
    }
}
