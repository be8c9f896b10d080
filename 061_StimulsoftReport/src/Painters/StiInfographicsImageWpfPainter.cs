/*
 * Paints an infographics image component onto a WPF DrawingContext. Paint checks the context type,
 * fills the display area with translucent green, calls UpdateImageToDrawInDesigner and then
 * PaintImage. In design mode, when there is still no image, it writes the image's source as text
 * over the area. PaintPreview does only the update and PaintImage steps, with no background or
 * label. Both methods return early when the area has no positive width or height.
 */
using StiWpfDrawing = Stimulsoft.Controls.Wpf.Helpers.StiWpfDrawing;
namespace Stimulsoft.Report.Painters
{
    public class StiInfographicsImageWpfPainter : Stimulsoft.Report.Painters.StiViewWpfPainter
    {
        public override void Paint(Stimulsoft.Report.Components.StiComponent component, Stimulsoft.Report.Events.StiPaintEventArgs e)
        {
            // Any other context type makes Paint throw instead of drawing.
            if (!(e.Context is System.Windows.Media.DrawingContext))
            {
                throw new System.Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");
            }
            // The component must be a StiInfographicsImage, because the as-cast gives null for any
            // other type.
            var infographicsImage = component as Stimulsoft.Report.Components.StiInfographicsImage;
            var dc = e.Context as System.Windows.Media.DrawingContext;

            var rectInfD = infographicsImage.InfographicsDisplayRectangle;
            // A zero or negative size draws nothing at all, not even the green background.
            if (rectInfD.Width <= 0 || rectInfD.Height <= 0) return;

            System.Windows.Media.Color color = System.Windows.Media.Colors.Green;
            // An alpha of 100 out of 255 keeps the image and the label visible through the green
            // fill.
            color.A = 100;
            StiWpfDrawing.DrawRectangle(dc, new System.Windows.Media.SolidColorBrush(color), null, new System.Windows.Rect(rectInfD.X, rectInfD.Y, rectInfD.Width, rectInfD.Height));

            // This runs before PaintImage and before the ImageToDraw null check below.
            infographicsImage.UpdateImageToDrawInDesigner();
            PaintImage(infographicsImage, dc, new System.Windows.Rect(rectInfD.X, rectInfD.Y, rectInfD.Width, rectInfD.Height));

            var text = string.Empty;
            // The sources are tried in order ImageURL, File, ImageData, and the first non-empty
            // one wins. For example, with an empty URL and File "a.png", the text becomes the
            // localized File label plus ": a.png".
            if (infographicsImage.ImageToDraw == null && infographicsImage.IsDesigning)
            {
                if (infographicsImage.ImageURL != null && infographicsImage.ImageURL.Value != null && infographicsImage.ImageURL.Value.Length > 0)
                    text = string.Format("{0}: {1}", Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "ImageURL"), infographicsImage.ImageURL.Value);
                else if (!string.IsNullOrEmpty(infographicsImage.File))
                    text = string.Format("{0}: {1}", Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "File"), infographicsImage.File);
                else if (infographicsImage.ImageData != null && infographicsImage.ImageData.Value != null && infographicsImage.ImageData.Value.Length > 0)
                    text = string.Format("{0}: {1}", Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "ImageData"), infographicsImage.ImageData.Value);

                if (text.Length > 0)
                {
                    var formattedText = new System.Windows.Media.FormattedText(
                    text,
                    System.Globalization.CultureInfo.InvariantCulture,
                    System.Windows.FlowDirection.LeftToRight,
                    new System.Windows.Media.Typeface("Segoe UI"),
                    10,
                    new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.Black));
                    // The text wraps at the area width, and lines past the area height are not
                    // shown.
                    formattedText.MaxTextWidth = rectInfD.Width;
                    formattedText.MaxTextHeight = rectInfD.Height;

                    var location = new System.Windows.Point(rectInfD.X, rectInfD.Y);

                    dc.DrawText(formattedText, location);
                }
            }
        }

        public void PaintPreview(Report.Components.StiInfographicsImage image, System.Windows.Media.DrawingContext dc, Stimulsoft.Base.Drawing.RectangleD rectD)
        {
            if (rectD.Width <= 0 || rectD.Height <= 0) return;

            image.UpdateImageToDrawInDesigner();
            PaintImage(image, dc, new System.Windows.Rect(rectD.X, rectD.Y, rectD.Width, rectD.Height));
        }
    }
}
