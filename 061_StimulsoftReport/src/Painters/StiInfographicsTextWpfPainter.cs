/*
 * Paints infographics rich text in WPF. The RTF is loaded into a throwaway RichTextBox and laid
 * out at the component's display rectangle. On screen it is drawn through a VisualBrush; when
 * printing it is drawn as a bitmap at four times the screen density. Paint wraps this in the
 * report's painting events, background, markers and border, while PaintPreview draws the same
 * background and text without events, markers or border. Measure reports the height the RTF needs
 * at a given width, GetImage hands image export to the GDI rich-text painter, and SetZero is
 * attached around each RichTextBox layout in Paint and PaintPreview to hold the document's page
 * padding at zero.
 */
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;
namespace Stimulsoft.Report.Painters
{
    public class StiInfographicsTextWpfPainter : StiComponentWpfPainter
    {
        private int RoundValue(float value)
        {
            int intValue = (int)value;
            if (intValue < value) intValue++;

            return intValue;
        }
        /// <summary>
        /// Lays out the component's RTF in a RichTextBox of the given width and returns that width
        /// with the height the content asks for.
        /// </summary>
        public override Stimulsoft.Base.Drawing.SizeD Measure(double width, Stimulsoft.Report.Components.StiComponent comp)
        {
            var richTextBox = new System.Windows.Controls.RichTextBox();
            richTextBox.Width = width;
            Stimulsoft.Report.Wpf.StiRtfHelper.SetRtf(richTextBox, ((Stimulsoft.Report.Components.StiRichText)(comp)).RtfText);
            
            richTextBox.InvalidateMeasure();
            // An infinite height leaves the box unconstrained vertically, so DesiredSize.Height is
            // the full height of the laid-out text at this width rather than a clipped value.
            richTextBox.Measure(new System.Windows.Size(width, double.PositiveInfinity));
            return new Stimulsoft.Base.Drawing.SizeD(width, richTextBox.DesiredSize.Height);
        }

        public override System.Drawing.Image GetImage(Stimulsoft.Report.Components.StiComponent component, ref float zoom, Stimulsoft.Report.StiExportFormat format)
        {
            // Image export is not done in WPF: the painter registered for StiRichText under the
            // GDI mode produces the image, and zoom is passed on by reference so that painter may
            // change it.
            var painter = StiPainter.GetPainter(typeof(Report.Components.StiRichText), Base.StiGuiMode.Gdi) as Report.Painters.StiGdiPainter;

            return painter.GetImage(component, ref zoom, format);
        }

        /// <summary>
        /// Order of work: the topmost-pass filter, the context check, the Painting event, then
        /// background, content, markers and border inside the display rectangle, then the Painted
        /// event.
        /// </summary>
        public override void Paint(Stimulsoft.Report.Components.StiComponent component, Stimulsoft.Report.Events.StiPaintEventArgs e)
        {
            var text = component as Stimulsoft.Report.Components.StiInfographicsText;

            // On a pass that only draws topmost border sides, a text whose border is not topmost
            // has nothing to draw, so the call returns before any event is raised.
            if (!e.DrawBorderFormatting && e.DrawTopmostBorderSides && !text.Border.Topmost) 
                return;

            if (!(e.Context is System.Windows.Media.DrawingContext)) 
                throw new System.Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            // The Painting and Painted events are raised only on the pass that draws formatting,
            // so a topmost-only pass raises neither.
            if (e.DrawBorderFormatting)
                component.InvokePainting(text, e);

            // A Painting handler can set Cancel to skip all drawing; the Painted event is still
            // raised afterwards.
            if (!e.Cancel)
            {
                if (text.Enabled || text.IsDesigning)
                {
                    var dc = e.Context as System.Windows.Media.DrawingContext;
                    Stimulsoft.Base.Drawing.RectangleD rectD = text.InfographicsDisplayRectangle;
                    
                    // A zero or negative width or height draws nothing, including the border.
                    if (rectD.Width > 0 && rectD.Height > 0)
                    {
                        var rect = new System.Windows.Rect(rectD.X, rectD.Y, rectD.Width, rectD.Height);

                        if (e.DrawBorderFormatting)
                        {
                            var wColor = Stimulsoft.Report.Wpf.StiColorHelper.ColorToWpfColor(text.BackColor);
                            // In the designer, a transparent back colour is replaced by white at
                            // alpha 150 out of 255, so the component's area stays visible on the
                            // design surface.
                            if (text.BackColor == System.Drawing.Color.Transparent && text.IsDesigning)
                            {
                                wColor = System.Windows.Media.Color.FromArgb((byte)150, (byte)255, (byte)255, (byte)255);
                            }
                            StiWpfDrawing.DrawRectangle(dc, new System.Windows.Media.SolidColorBrush(wColor), null, rect);
                        }
                        if (e.DrawBorderFormatting)
                        {
                            // A text bound to a data column or URL shows a placeholder in the
                            // designer instead of its live RTF; outside the designer, or without a
                            // binding, the else branch renders the RTF.
                            if ((!string.IsNullOrEmpty(text.DataColumn) || (!string.IsNullOrEmpty(text.DataUrl.Value))) && text.IsDesigning)
                            {
                                // The picture of the RTF; a text with no RTF yet gets none and
                                // shows the gray label.
                                var image = GetRtfImage(text);
                                if (image == null)
                                {
                                    // A URL takes priority over a column. With no URL and column
                                    // "Name", the label is the localized data-column caption
                                    // followed by a space and "Name".
                                    string stringToDisplay = null;
                                    string dataUrl = text.DataUrl != null ? text.DataUrl.Value : null;
                                    if (!string.IsNullOrEmpty(dataUrl))
                                    {
                                        stringToDisplay = Helpers.StiHyperlinkProcessor.HyperlinkToString(dataUrl);
                                    }
                                    else if (!string.IsNullOrEmpty(text.DataColumn))
                                    {
                                        stringToDisplay = string.Format("{0} {1}", Base.Localization.StiLocalization.Get("Report", "LabelDataColumn"), text.DataColumn);
                                    }

                                    // The label is 10-unit gray Segoe UI with invariant culture.
                                    // MaxTextWidth and MaxTextHeight keep it inside the rectangle,
                                    // so lines past the rectangle's height are cut.
                                    var formattedText = new System.Windows.Media.FormattedText(
                                        stringToDisplay,
                                        System.Globalization.CultureInfo.InvariantCulture,
                                        System.Windows.FlowDirection.LeftToRight,
                                        new System.Windows.Media.Typeface("Segoe UI"),
                                        10, new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(146, 146, 146)))
                                    {
                                        MaxTextWidth = rect.Width,
                                        MaxTextHeight = rect.Height
                                    };
                                    dc.DrawText(formattedText, rect.Location);
                                }
                                else
                                {
                                    var imageSource = Stimulsoft.Report.Wpf.StiImageHelper.GetImageSource(image);
                                    // The picture is drawn from the top-left corner at no more
                                    // than its own pixel size and no more than the rectangle. A
                                    // 120×80 picture in a 200×50 rectangle goes into a 120×50
                                    // area, so it is squeezed vertically.
                                    var imageWidth = rect.Width > image.Width ? image.Width : rect.Width;
                                    var imageHeight = rect.Height > image.Height ? image.Height : rect.Height;

                                    var imageRect = new System.Windows.Rect(rect.X, rect.Y, imageWidth, imageHeight);
                                    dc.DrawImage(imageSource, imageRect);
                                }
                            }
                            else
                            {
                                // Event and condition indicators are drawn first, so the text is
                                // painted over them.
                                PaintEvents(text, dc, rect);
                                PaintConditions(text, dc, rect);

                                if (!component.IsPrinting)
                                {
                                    // The clip keeps anything the RichTextBox renders outside the
                                    // display rectangle from showing; the matching Pop follows the
                                    // draw.
                                    dc.PushClip(new System.Windows.Media.RectangleGeometry(rect));
                                    var richTextBox = new System.Windows.Controls.RichTextBox();
                                    richTextBox.Background = new System.Windows.Media.SolidColorBrush(Stimulsoft.Report.Wpf.StiColorHelper.ColorToWpfColor(text.BackColor));
                                    richTextBox.BorderBrush = null;
                                    var descriptor = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(System.Windows.Documents.FlowDocument.PagePaddingProperty, typeof(System.Windows.Documents.FlowDocument));
                                    // While the handler is attached, any change the box makes to
                                    // the document's PagePadding during RTF loading and layout is
                                    // reset to zero, so text starts at the rectangle's edge.
                                    descriptor.AddValueChanged(richTextBox.Document, SetZero);

                                    // A page width of 1,000,000 means lines are in practice never
                                    // broken, which is how turning word wrap off is carried out.
                                    if (!text.WordWrap) richTextBox.Document.PageWidth = 1000000;
                                    richTextBox.Width = rect.Width;
                                    richTextBox.Height = rect.Height;
                                    if (text.RightToLeft) richTextBox.FlowDirection = System.Windows.FlowDirection.RightToLeft;

                                    Stimulsoft.Report.Wpf.StiRtfHelper.SetRtf(richTextBox, text.RtfText);
                                    // The box is never placed in a visual tree, so Measure and
                                    // Arrange must be called here; otherwise it has no layout and
                                    // the brush would show nothing.
                                    richTextBox.Measure(new System.Windows.Size(rect.Width, rect.Height));
                                    richTextBox.Arrange(new System.Windows.Rect(0, 0, rect.Width, rect.Height));
                                    // The handler is detached once layout is done, so the
                                    // document's later padding changes are no longer forced.
                                    descriptor.RemoveValueChanged(richTextBox.Document, SetZero);

                                    var brush = new System.Windows.Media.VisualBrush(richTextBox);
                                    // Stretch.None keeps the box at its own laid-out size inside
                                    // the rectangle instead of scaling it to fill it.
                                    brush.Stretch = System.Windows.Media.Stretch.None;
                                    StiWpfDrawing.DrawRectangle(dc, brush, null, rect);
                                    dc.Pop();
                                }
                                else
                                {
                                    // The printing path sets up the box the same way but
                                    // rasterizes it, so the printed output receives a fixed bitmap
                                    // instead of a live visual.
                                    var richTextBox = new System.Windows.Controls.RichTextBox();
                                    richTextBox.Background = new System.Windows.Media.SolidColorBrush(Stimulsoft.Report.Wpf.StiColorHelper.ColorToWpfColor(text.BackColor));
                                    richTextBox.BorderBrush = null;
                                    var descriptor = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(System.Windows.Documents.FlowDocument.PagePaddingProperty, typeof(System.Windows.Documents.FlowDocument));
                                    descriptor.AddValueChanged(richTextBox.Document, SetZero);

                                    if (!text.WordWrap) richTextBox.Document.PageWidth = 1000000;
                                    if (text.RightToLeft) richTextBox.FlowDirection = System.Windows.FlowDirection.RightToLeft;

                                    Stimulsoft.Report.Wpf.StiRtfHelper.SetRtf(richTextBox, text.RtfText);

                                    richTextBox.Width = rect.Width;
                                    richTextBox.Height = rect.Height;
                                    richTextBox.Measure(new System.Windows.Size(rect.Width, rect.Height));
                                    richTextBox.Arrange(new System.Windows.Rect(0, 0, rect.Width, rect.Height));

                                    // Math.Round followed by an increment when the result is still
                                    // smaller gives the ceiling: 10.3 rounds to 10 and is bumped
                                    // to 11, while 10.7 rounds to 11 and stays. The bitmap
                                    // therefore always covers the whole rectangle.
                                    int roundWidth = (int)System.Math.Round(rect.Width, 0);
                                    int roundHeight = (int)System.Math.Round(rect.Height, 0);
                                    if (roundWidth < rect.Width) roundWidth++;
                                    if (roundHeight < rect.Height) roundHeight++;

                                    float scale = 4;
                                    // A scale of 4 gives 384 dpi, so a rectangle 11 units wide
                                    // becomes a 44-pixel-wide bitmap. DrawImage maps it back onto
                                    // the rectangle at the original size, with four times the
                                    // detail.
                                    var rtb = new System.Windows.Media.Imaging.RenderTargetBitmap((int)(roundWidth * scale), (int)(roundHeight * scale), (96 * scale), (96 * scale), System.Windows.Media.PixelFormats.Pbgra32);
                                    rtb.Render(richTextBox);
                                    // Here the handler stays attached through Render and is
                                    // removed only afterwards.
                                    descriptor.RemoveValueChanged(richTextBox.Document, SetZero);
                                    dc.DrawImage(rtb, rect);
                                }
                            }
                        }

                        // The markers are drawn only on the formatting pass.
                        if (e.DrawBorderFormatting)
                        {
                            PaintMarkers(text, dc, rect);
                        }

                        // The border is skipped while the component is highlighted. The last
                        // argument is true on a topmost pass or for a non-topmost border, so only
                        // a topmost border is held back on the ordinary pass.
                        if (text.HighlightState == Components.StiHighlightState.None)
                        {
                            PaintBorder(text, dc, rect, e.DrawBorderFormatting,
                                e.DrawTopmostBorderSides || !text.Border.Topmost);
                        }
                    }
                }
            }

            // Cancel is cleared after use, so a cancel from this component does not carry over to
            // the next component painted with the same arguments.
            e.Cancel = false;

            if (e.DrawBorderFormatting)
                component.InvokePainted(text, e);
        }

        /// <summary>
        /// Draws the background and text into the given rectangle with the same steps as Paint, but
        /// without the painting events, the Enabled check, markers or border. The background is
        /// always drawn.
        /// </summary>
        public void PaintPreview(
            Stimulsoft.Report.Components.StiInfographicsText richText,
            System.Windows.Media.DrawingContext dc,
            Stimulsoft.Base.Drawing.RectangleD rectD)
        {
            if (rectD.Width > 0 && rectD.Height > 0)
            {
                var rect = new System.Windows.Rect(rectD.X, rectD.Y, rectD.Width, rectD.Height);
                var wColor = Stimulsoft.Report.Wpf.StiColorHelper.ColorToWpfColor(richText.BackColor);
                if (richText.BackColor == System.Drawing.Color.Transparent && richText.IsDesigning)
                {
                    wColor = System.Windows.Media.Color.FromArgb((byte) 150, (byte) 255, (byte) 255, (byte) 255);
                }
                StiWpfDrawing.DrawRectangle(dc, new System.Windows.Media.SolidColorBrush(wColor),
                    null, rect);

                // In the designer, a text bound to a data column or URL gets only the placeholder
                // and the method returns. Outside the designer, a bound text falls through and
                // renders its RTF like an unbound one.
                if (!string.IsNullOrEmpty(richText.DataColumn) ||
                    (!string.IsNullOrEmpty(richText.DataUrl.Value)))
                {
                    if (richText.IsDesigning)
                    {
                        var image = GetRtfImage(richText);
                        if (image == null)
                        {
                            string stringToDisplay = null;
                            string dataUrl = richText.DataUrl != null ? richText.DataUrl.Value : null;
                            if (!string.IsNullOrEmpty(dataUrl))
                            {
                                stringToDisplay = Helpers.StiHyperlinkProcessor.HyperlinkToString(dataUrl);
                            }
                            else if (!string.IsNullOrEmpty(richText.DataColumn))
                            {
                                stringToDisplay = string.Format("{0} {1}",
                                    Base.Localization.StiLocalization.Get("Report", "LabelDataColumn"),
                                    richText.DataColumn);
                            }

                            var formattedText = new System.Windows.Media.FormattedText(
                                stringToDisplay,
                                System.Globalization.CultureInfo.InvariantCulture,
                                System.Windows.FlowDirection.LeftToRight,
                                new System.Windows.Media.Typeface("Segoe UI"),
                                10, new System.Windows.Media.SolidColorBrush(System.Windows.Media.Color.FromRgb(146, 146, 146)))
                            {
                                MaxTextWidth = rect.Width,
                                MaxTextHeight = rect.Height
                            };
                            dc.DrawText(formattedText, rect.Location);
                        }
                        else
                        {
                            var imageSource = Stimulsoft.Report.Wpf.StiImageHelper.GetImageSource(image);
                            var imageWidth = rect.Width > image.Width ? image.Width : rect.Width;
                            var imageHeight = rect.Height > image.Height ? image.Height : rect.Height;

                            var imageRect = new System.Windows.Rect(rect.X, rect.Y, imageWidth, imageHeight);
                            dc.DrawImage(imageSource, imageRect);
                        }
                        return;
                    }
                }
                // From here the steps match Paint's non-placeholder branch: live rendering through
                // a clipped VisualBrush on screen, and a 4× bitmap when printing.
                PaintEvents(richText, dc, rect);
                PaintConditions(richText, dc, rect);

                if (!richText.IsPrinting)
                {
                    dc.PushClip(new System.Windows.Media.RectangleGeometry(rect));
                    var richTextBox = new System.Windows.Controls.RichTextBox();
                    richTextBox.Background = new System.Windows.Media.SolidColorBrush(Stimulsoft.Report.Wpf.StiColorHelper.ColorToWpfColor(richText.BackColor));
                    richTextBox.BorderBrush = null;
                    var descriptor = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(System.Windows.Documents.FlowDocument.PagePaddingProperty, typeof(System.Windows.Documents.FlowDocument));
                    descriptor.AddValueChanged(richTextBox.Document, SetZero);

                    if (!richText.WordWrap) richTextBox.Document.PageWidth = 1000000;
                    richTextBox.Width = rect.Width;
                    richTextBox.Height = rect.Height;
                    if (richText.RightToLeft) richTextBox.FlowDirection = System.Windows.FlowDirection.RightToLeft;

                    Stimulsoft.Report.Wpf.StiRtfHelper.SetRtf(richTextBox, richText.RtfText);
                    richTextBox.Measure(new System.Windows.Size(rect.Width, rect.Height));
                    richTextBox.Arrange(new System.Windows.Rect(0, 0, rect.Width, rect.Height));
                    descriptor.RemoveValueChanged(richTextBox.Document, SetZero);

                    var brush = new System.Windows.Media.VisualBrush(richTextBox);
                    brush.Stretch = System.Windows.Media.Stretch.None;
                    StiWpfDrawing.DrawRectangle(dc, brush, null, rect);
                    dc.Pop();
                }
                else
                {
                    var richTextBox = new System.Windows.Controls.RichTextBox();
                    richTextBox.Background = new System.Windows.Media.SolidColorBrush(Stimulsoft.Report.Wpf.StiColorHelper.ColorToWpfColor(richText.BackColor));
                    richTextBox.BorderBrush = null;
                    var descriptor = System.ComponentModel.DependencyPropertyDescriptor.FromProperty(System.Windows.Documents.FlowDocument.PagePaddingProperty, typeof(System.Windows.Documents.FlowDocument));
                    descriptor.AddValueChanged(richTextBox.Document, SetZero);

                    if (!richText.WordWrap) richTextBox.Document.PageWidth = 1000000;
                    if (richText.RightToLeft) richTextBox.FlowDirection = System.Windows.FlowDirection.RightToLeft;

                    Stimulsoft.Report.Wpf.StiRtfHelper.SetRtf(richTextBox, richText.RtfText);

                    richTextBox.Width = rect.Width;
                    richTextBox.Height = rect.Height;
                    richTextBox.Measure(new System.Windows.Size(rect.Width, rect.Height));
                    richTextBox.Arrange(new System.Windows.Rect(0, 0, rect.Width, rect.Height));

                    // Rounded up as in Paint: a height of 20.2 becomes 21, which is 84 pixels at
                    // scale 4.
                    int roundWidth = (int)System.Math.Round(rect.Width, 0);
                    int roundHeight = (int)System.Math.Round(rect.Height, 0);
                    if (roundWidth < rect.Width) roundWidth++;
                    if (roundHeight < rect.Height) roundHeight++;

                    float scale = 4;
                    var rtb = new System.Windows.Media.Imaging.RenderTargetBitmap((int)(roundWidth * scale), (int)(roundHeight * scale), (96 * scale), (96 * scale), System.Windows.Media.PixelFormats.Pbgra32);
                    rtb.Render(richTextBox);
                    descriptor.RemoveValueChanged(richTextBox.Document, SetZero);
                    dc.DrawImage(rtb, rect);
                }
            }
        }

        /// <summary>
        /// The picture of the rich text, drawn from its RTF (the engine's rich text draws it each time and keeps
        /// none); null when the text holds no RTF.
        /// </summary>
        private static System.Drawing.Image GetRtfImage(Stimulsoft.Report.Components.StiRichText richText)
        {
            // An empty RTF string yields null, which makes the callers draw the gray label
            // instead.
            if (string.IsNullOrEmpty(richText.RtfText)) return null;

            // Zoom 1 asks for the picture at unzoomed size, in PNG form.
            var zoom = 1f;
            return richText.GetImage(ref zoom, Stimulsoft.Report.StiExportFormat.ImagePng);
        }

        /// <summary>
        /// Value-changed handler attached to a FlowDocument's PagePadding. The sender is the
        /// document whose padding changed, and the handler pushes that padding back to zero on all
        /// sides.
        /// </summary>
        private void SetZero(object sender, System.EventArgs e)
        {
            var doc = (System.Windows.Documents.FlowDocument)sender;
            // Assigning only when the padding differs means the handler's own assignment, which
            // raises the change again, finds zero and stops there.
            if (doc.PagePadding != new System.Windows.Thickness(0))
                doc.PagePadding = new System.Windows.Thickness(0);
        }
    }
}
