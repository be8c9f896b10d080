/*
 * Lays out a markdown string into draw blocks, sizes the element to their height, paints them, and
 * turns pointer input into cursor changes and link navigation. Setting Text or Colors marks the
 * layout dirty. The next measure pass rebuilds the style, blocks and content height, then raises
 * BlocksChanged. Hit testing walks the blocks from the last layout and re-measures run widths with
 * the same cached measure context and style. Anchor links scroll the nearest ScrollViewer ancestor
 * to the matching heading. Absolute http, https and mailto links go to the shell.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Report.Markdown.Rendering;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Report.WpfDesign.Components {

    /// <summary>
    /// Pure-WPF markdown preview.
    /// </summary>
    public sealed class StiWpfMarkdownPreviewControl : FrameworkElement {

        #region Fields

        /// <summary>
        /// Margin on every side: subtracted twice from the width for wrapping, passed to the layout
        /// engine as an offset, and added below the lowest block.
        /// </summary>
        private const float ContentPadding = 20f;
        /// <summary>
        /// Used when the offered width is infinite or not positive, so layout always gets a finite
        /// width.
        /// </summary>
        private const double FallbackWidth = 600d;

        private List<StiDrawBlock> blocks = new List<StiDrawBlock>();
        private StiMarkdownStyle style = StiMarkdownStyle.Default;
        private IStiRenderContext measureContext;
        private string text = string.Empty;
        private Stimulsoft.Report.Components.StiMarkdownColors colors;
        /// <summary>
        /// Width used by the last layout; -1 until the first one.
        /// </summary>
        private double layoutWidth = -1;
        /// <summary>
        /// Bottom of the lowest block plus padding; returned as the desired height.
        /// </summary>
        private float contentHeight;
        private bool layoutDirty = true;

        #endregion

        #region Properties

        public string Text {
            get { return text; }
            set {
                var newText = value ?? string.Empty;
                // Null is normalised to empty first, so null and "" count as equal and do not
                // trigger a relayout.
                if (string.Equals(text, newText, StringComparison.Ordinal))
                    return;

                text = newText;
                InvalidateLayout();
            }
        }

        public Stimulsoft.Report.Components.StiMarkdownColors Colors {
            get { return colors; }
            set {
                // Always invalidates, even when the same instance is assigned again.
                colors = value;
                InvalidateLayout();
            }
        }

        /// <summary>
        /// Relayout assigns a new list from the engine, so a caller holding an earlier reference
        /// keeps the previous layout.
        /// </summary>
        public IReadOnlyList<StiDrawBlock> Blocks => blocks;

        public event EventHandler BlocksChanged;

        #endregion

        #region Lifecycle

        /// <summary>
        /// The context is disposed only if it implements IDisposable; a later layout or hit test
        /// lazily creates a fresh one.
        /// </summary>
        public void ReleaseResources() {
            (measureContext as IDisposable)?.Dispose();
            measureContext = null;
        }

        private void InvalidateLayout() {
            // The flag forces Relayout on the next measure even when the width is unchanged.
            layoutDirty = true;
            InvalidateMeasure();
            InvalidateVisual();
        }

        private IStiRenderContext GetMeasureContext() {
            return measureContext ??= StiRenderBackend.CreateMeasureContext();
        }

        private void Relayout(double width) {
            layoutWidth = width;
            layoutDirty = false;

            // The style is rebuilt from the default on every layout, and colors are applied on top
            // only when set.
            style = StiMarkdownStyle.Default.Scale(1f, 1f);
            colors?.ApplyTo(style);

            // For example, a width of 600 wraps at 560, while a width of 50 would give 10 and is
            // clamped to 40.
            var wrapWidth = Math.Max(40f, (float)width - (ContentPadding * 2));
            blocks = new StiMarkdownLayoutEngine(style).Layout(
                GetMeasureContext(), text, wrapWidth, ContentPadding);

            // With no blocks the height stays 0, so the desired height is 0.
            contentHeight = 0f;
            foreach (var block in blocks)
                contentHeight = Math.Max(contentHeight, block.Bounds.Bottom + ContentPadding);

            // Raised on every relayout, from inside the measure pass.
            BlocksChanged?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Layout

        protected override Size MeasureOverride(Size availableSize) {
            var width = double.IsInfinity(availableSize.Width) || availableSize.Width <= 0
                ? FallbackWidth : availableSize.Width;

            // The 0.5 tolerance skips sub-pixel changes: a width of 600.3 against a layout width
            // of 600 reuses the existing blocks.
            if (layoutDirty || Math.Abs(width - layoutWidth) > 0.5)
                Relayout(width);

            return new Size(width, contentHeight);
        }

        protected override Size ArrangeOverride(Size finalSize) => finalSize;

        #endregion

        #region Input

        /// <summary>
        /// A point counts as over text only inside a text line's bounds (edges inclusive) and only
        /// if that line has at least one run.
        /// </summary>
        private bool IsOverText(Point point) {
            foreach (var block in blocks) {
                if (block is StiTextLineBlock lineBlock)
                    if (point.Y >= lineBlock.Bounds.Y && point.Y <= lineBlock.Bounds.Bottom)
                        if (point.X >= lineBlock.Bounds.X && point.X <= lineBlock.Bounds.Right)
                            if (lineBlock.Runs.Count > 0)
                                return true;
            }
            return false;
        }

        /// <summary>
        /// X positions are rebuilt by summing measured run widths from the line's left edge. If a
        /// line matches vertically but holds no link under X, the loop moves on to later lines.
        /// Returns null when no link is found.
        /// </summary>
        private string FindLinkAt(Point point) {
            var context = GetMeasureContext();

            foreach (var block in blocks) {
                if (block is not StiTextLineBlock lineBlock)
                    continue;

                if (point.Y < lineBlock.Bounds.Y || point.Y > lineBlock.Bounds.Bottom)
                    continue;

                if (point.X < lineBlock.Bounds.X)
                    continue;

                var currentX = lineBlock.Bounds.X;
                foreach (var run in lineBlock.Runs) {
                    if (run.Kind == StiInlineKind.CheckboxUnchecked || run.Kind == StiInlineKind.CheckboxChecked) {
                        // Checkbox runs have no text to measure; they advance X by a width derived
                        // from the line height.
                        currentX += StiCheckbox.GetWidth(lineBlock.Bounds.Height);
                        continue;
                    }

                    var font = StiFontSpec.Resolve(run.Kind, style);
                    var size = context.MeasureText(run.Text, font);
                    var runWidth = size.Width;

                    // Each run spans a half-open interval. With runs 30 and 50 wide starting at
                    // X=20, a point at X=60 falls in the second run, [50,100).
                    if (point.X >= currentX && point.X < currentX + runWidth && !string.IsNullOrEmpty(run.Href))
                        return run.Href;

                    currentX += runWidth;
                }
            }
            return null;
        }

        private void NavigateLink(string href) {
            // Anchor matching against heading ids ignores case. If no heading matches or no
            // ScrollViewer ancestor exists, nothing happens.
            if (href.StartsWith("#", StringComparison.Ordinal)) {
                var anchor = href.Substring(1);
                foreach (var block in blocks) {
                    if (block is StiHeadingDrawBlock heading &&
                        string.Equals(heading.AnchorId, anchor, StringComparison.OrdinalIgnoreCase)) {

                        var scrollViewer = FindScrollViewer();
                        if (scrollViewer == null)
                            return;

                        scrollViewer.ScrollToVerticalOffset(heading.Bounds.Y);
                        return;
                    }
                }
                return;
            }
            // External URL
            if (!Uri.TryCreate(href, UriKind.Absolute, out var uri) || !IsWebOrMailScheme(uri))
                return;

            // Only absolute http, https or mailto URIs reach this point. Shell execute hands the
            // URI to its default handler, and any exception is swallowed.
            try {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(uri.AbsoluteUri) { UseShellExecute = true });
            } catch {
                // Browser launch denied — abort silently.
            }
        }

        private static bool IsWebOrMailScheme(Uri uri) {
            return string.Equals(uri.Scheme, Uri.UriSchemeHttp, StringComparison.OrdinalIgnoreCase)
                || string.Equals(uri.Scheme, Uri.UriSchemeHttps, StringComparison.OrdinalIgnoreCase)
                || string.Equals(uri.Scheme, Uri.UriSchemeMailto, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Walks visual parents upward and returns null if no ScrollViewer is found.
        /// </summary>
        private ScrollViewer FindScrollViewer() {
            var current = System.Windows.Media.VisualTreeHelper.GetParent(this);
            while (current != null && current is not ScrollViewer)
                current = System.Windows.Media.VisualTreeHelper.GetParent(current);
            return current as ScrollViewer;
        }

        protected override void OnMouseMove(MouseEventArgs e) {
            base.OnMouseMove(e);
            var pos = e.GetPosition(this);
            bool overText = IsOverText(pos);
            bool overLink = !string.IsNullOrEmpty(FindLinkAt(pos));
            // A link takes precedence over plain text when choosing the cursor.
            Cursor = overLink ? Cursors.Hand : (overText ? Cursors.IBeam : Cursors.Arrow);
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e) {
            base.OnMouseLeftButtonDown(e);

            var pos = e.GetPosition(this);
            var href = FindLinkAt(pos);
            // With Ctrl held, the click neither navigates nor is marked handled.
            if (string.IsNullOrEmpty(href) || (Keyboard.Modifiers & ModifierKeys.Control) != 0)
                return;

            NavigateLink(href);
            e.Handled = true;
        }

        #endregion

        #region Rendering

        protected override void OnRender(DrawingContext dc) {
            var bg = colors?.Background ?? System.Drawing.Color.Transparent;
            // A missing or fully transparent background is painted opaque white.
            if (bg.A == 0)
                bg = System.Drawing.Color.White;
            var background = new SolidColorBrush(
                System.Windows.Media.Color.FromArgb(bg.A, bg.R, bg.G, bg.B));
            background.Freeze();
            // The fill covers the taller of the render height and the content height.
            dc.DrawRectangle(background, null,
                new Rect(0, 0, RenderSize.Width, Math.Max(RenderSize.Height, contentHeight)));

            if (blocks.Count == 0)
                return;

            using var ctx = new StiWpfRenderContext(dc);
            // Blocks paint themselves with the style from the last layout.
            foreach (var block in blocks)
                block.Paint(ctx, style, 0f);
        }

        #endregion
    }
}
