/*
 * Paints a rich-text report component onto a WPF DrawingContext and measures its height by laying
 * out its RTF in a throwaway RichTextBox. Paint raises the painting event and fills the
 * background. In the designer, when a data column is bound, it then writes a placeholder naming
 * that column. Otherwise it renders the RTF: on screen through a VisualBrush clipped to the
 * component rectangle, and while printing through a RenderTargetBitmap at four times 96 dpi.
 * SetZero is attached to the document's PagePadding only while the box is laid out, so its page
 * padding is held at zero. Image export is handed to the GDI painter for StiRichText.
 */
using System;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using System.Windows.Media;
using System.Windows;
using System.Windows.Documents;
using System.Drawing;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Dialogs;
using System.ComponentModel;
using System.Windows.Media.Imaging;
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;


namespace Stimulsoft.Report.Painters
{
    /// <summary>
    /// Describes the class which paints rich text component.
    /// </summary>
    public class StiRichTextWpfPainter : StiComponentWpfPainter
    {

        #region methods
        /// <summary>
        /// Rounds up to the next whole number by truncating and adding one when something was cut
        /// off: 2.3 gives 2, then 3, while 4.0 stays 4. For a negative value such as -2.5,
        /// truncation toward zero already gives -2, so nothing is added.
        /// </summary>
        private int RoundValue(float value)
        {
            int res = (int)value;
            if (res < value) res++;
            return res;
        }

        /// <summary>
        /// Keeps the requested width and returns as height what the RichTextBox wants once its RTF
        /// is laid out at that width with unbounded height.
        /// </summary>
        public override SizeD Measure(double width, StiComponent comp)
        {
            var richText = new System.Windows.Controls.RichTextBox();
            richText.Width = width;

            Stimulsoft.Report.Wpf.StiRtfHelper.SetRtf(richText, (comp as StiRichText).RtfText);

            richText.InvalidateMeasure();
            richText.Measure(new System.Windows.Size(width, double.PositiveInfinity));

            return new SizeD(width, richText.DesiredSize.Height);
        }

        /// <summary>
        /// Hands image creation to the GDI painter registered for StiRichText; zoom is passed by
        /// reference, so any change that painter makes reaches the caller.
        /// </summary>
        public override System.Drawing.Image GetImage(StiComponent component, ref float zoom, StiExportFormat format)
        {            
            var painter = StiPainter.GetPainter(typeof(StiRichText), StiGuiMode.Gdi) as StiGdiPainter;
            return painter.GetImage(component, ref zoom, format);
        }

        public override void Paint(StiComponent component, StiPaintEventArgs e)
        {
            // Rejects any context that is not a WPF DrawingContext before the painting event is
            // raised.
            if (!(e.Context is DrawingContext))
                throw new Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

            var richText = component as StiRichText;

            // Handlers of the painting event can set e.Cancel to skip all drawing below; a
            // disabled component is still drawn in the designer.
            richText.InvokePainting(richText, e);
            if (!e.Cancel && (richText.Enabled || richText.IsDesigning))
            {
                DrawingContext g = e.Context as DrawingContext;
                RectangleD rect = richText.GetPaintRectangle(true, false);

                // Text margins shrink the rectangle; if no width or height is left, no background,
                // content, markers or border is drawn.
                rect = richText.ConvertTextMargins(rect, true);
                if ((rect.Width > 0) && (rect.Height > 0))
                {
                    System.Windows.Rect rect2 = new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height);

                    System.Windows.Media.Color backColor = Report.Wpf.StiColorHelper.ColorToWpfColor(richText.BackColor);

                    // In the designer a transparent background becomes white at alpha 150, so the
                    // component's area stays visible.
                    if (richText.BackColor == System.Drawing.Color.Transparent && richText.IsDesigning)
                        backColor = System.Windows.Media.Color.FromArgb(150, 255, 255, 255);

                    Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(g, new System.Windows.Media.SolidColorBrush(backColor), null, rect2);


                    // In the designer a bound data column replaces the RTF with the text "Rtf from
                    // {column}", limited to the rectangle's size.
                    if ((richText.DataColumn != null) && (richText.DataColumn.Length > 0) && richText.IsDesigning)
                    {
                        FormattedText text = new FormattedText(
                            "Rtf from {" + richText.DataColumn + "}",
                            System.Globalization.CultureInfo.InvariantCulture,
                            System.Windows.FlowDirection.LeftToRight,
                            new Typeface("Arial"),
                            10, System.Windows.Media.Brushes.Black
                            );

                        text.MaxTextWidth = rect2.Width;
                        text.MaxTextHeight = rect2.Height;
                        g.DrawText(text, rect2.Location);
                    }
                    else
                    {
                        PaintEvents(richText, g, rect2);
                        PaintConditions(richText, g, rect2);

                        #region FastMode
                        // Screen path: the laid-out box is drawn through a VisualBrush under a
                        // clip to rect2, so overflowing text is cut off; the clip is popped after
                        // drawing.
                        if (!component.IsPrinting)
                        {
                            g.PushClip(new RectangleGeometry(rect2));

                            System.Windows.Controls.RichTextBox rtb = new System.Windows.Controls.RichTextBox();
                            rtb.Background = new System.Windows.Media.SolidColorBrush(
                                Report.Wpf.StiColorHelper.ColorToWpfColor(richText.BackColor));

                            rtb.BorderBrush = null;

                            // While attached, every change to the document's PagePadding calls
                            // SetZero; it is removed once layout (or rendering, in the print path)
                            // is done.
                            DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(FlowDocument.PagePaddingProperty, typeof(FlowDocument));
                            dpd.AddValueChanged(rtb.Document, SetZero);


                            // Without word wrap the page is made 1,000,000 units wide, so lines
                            // never break at the box width.
                            if (!richText.WordWrap)
                                rtb.Document.PageWidth = 1000000;

                            rtb.Width = rect2.Width;
                            rtb.Height = rect2.Height;

                            Stimulsoft.Report.Wpf.StiRtfHelper.SetRtf(rtb, richText.RtfText);

                            // Measure and Arrange are called directly because the box is never
                            // added to a window; they give it a layout to draw.
                            rtb.Measure(new System.Windows.Size(rect2.Width, rect2.Height));
                            rtb.Arrange(new System.Windows.Rect(0, 0, rect2.Width, rect2.Height));
                            dpd.RemoveValueChanged(rtb.Document, SetZero);

                            VisualBrush vb = new VisualBrush(rtb);
                            // Stretch.None keeps the content at its laid-out size instead of
                            // scaling it to fill the rectangle.
                            vb.Stretch = Stretch.None;

                            Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing.DrawRectangle(g, vb, null, rect2);

                            g.Pop();
                        }
                        #endregion
                        else
                        {
                            #region SlowMode
                            System.Windows.Controls.RichTextBox rtb = new System.Windows.Controls.RichTextBox();

                            // Scale factor for the print bitmap: pixel size and dpi are both
                            // multiplied by 4, giving 384 dpi.
                            float roundValue = 4f;
                            
                            rtb.Background = new System.Windows.Media.SolidColorBrush(
                                Report.Wpf.StiColorHelper.ColorToWpfColor(richText.BackColor));

                            rtb.BorderBrush = null;

                            DependencyPropertyDescriptor dpd = DependencyPropertyDescriptor.FromProperty(FlowDocument.PagePaddingProperty, typeof(FlowDocument));
                            dpd.AddValueChanged(rtb.Document, SetZero);

                            if (!richText.WordWrap)
                                rtb.Document.PageWidth = 1000000;

                            Stimulsoft.Report.Wpf.StiRtfHelper.SetRtf(rtb, richText.RtfText);

                            rtb.Width = rect2.Width;
                            rtb.Height = rect2.Height;

                            rtb.Measure(new System.Windows.Size(rect2.Width, rect2.Height));
                            rtb.Arrange(new System.Windows.Rect(0, 0, rect2.Width, rect2.Height));

                            // Rounds each size up to whole units, for example width 100.4 rounds
                            // to 100 and then becomes 101, while 100.6 rounds straight to 101; the
                            // bitmap is then 404 pixels wide.
                            int wDiv = (int)Math.Round(rect2.Width, 0);
                            int hDiv = (int)Math.Round(rect2.Height, 0);

                            if (wDiv < rect2.Width) wDiv++;
                            if (hDiv < rect2.Height) hDiv++;

                            RenderTargetBitmap rtbBitmap =
                                new RenderTargetBitmap((int)((double)wDiv * roundValue), 
                                (int)((double)hDiv * roundValue), 96d * roundValue, 96d * roundValue,
                                PixelFormats.Pbgra32);
                            // Rendering happens while SetZero is still attached, so the padding
                            // stays zero through the bitmap capture.
                            rtbBitmap.Render(rtb);
                            dpd.RemoveValueChanged(rtb.Document, SetZero);

                            // At 384 dpi a 404-pixel bitmap spans 101 device-independent units,
                            // which DrawImage fits into rect2.
                            g.DrawImage(rtbBitmap, rect2);
                            #endregion
                        }
                    }

                    // Markers are drawn after the content in every case; the border only when the
                    // component is not highlighted.
                    PaintMarkers(richText, g, rect2);
                    if (richText.HighlightState == StiHighlightState.None)
                    {
                        PaintBorder(richText, g, rect2);
                    }
                }
            }

            // The flag is cleared so the painted event is raised with Cancel false, whatever the
            // painting handlers set.
            e.Cancel = false;

            richText.InvokePainted(richText, e);
        }

        /// <summary>
        /// Value-changed handler whose sender is the FlowDocument. It assigns zero padding only
        /// when the padding differs, so the change notification its own assignment raises finds
        /// zero and stops.
        /// </summary>
        private void SetZero(object sender, EventArgs e)
        {
            System.Windows.Documents.FlowDocument rtfPages = (System.Windows.Documents.FlowDocument)sender;

            if (rtfPages.PagePadding != new System.Windows.Thickness(0))
            {
                rtfPages.PagePadding = new System.Windows.Thickness(0);
            }
        }

        #endregion
    }
}
