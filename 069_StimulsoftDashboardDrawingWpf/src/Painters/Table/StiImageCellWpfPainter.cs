/*
 * Draws an image table cell: the cell's value object is turned into a System.Drawing image by
 * StiImageHelper, re-encoded as PNG into a memory stream, decoded into a WPF BitmapImage and
 * stretched to fill the cell rectangle.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Helpers;
using System.Drawing;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Brush = System.Windows.Media.Brush;
using Color = System.Drawing.Color;
using DrawingPoint = System.Windows.Point;
using FontStyle = System.Drawing.FontStyle;

namespace Stimulsoft.Dashboard.Drawing.Wpf.Painters.Table
{
    internal static class StiImageCellWpfPainter
    {
        internal static void Draw(System.Windows.Media.DrawingContext dc, RectangleD rect, object imageObj)
        {
            // The GDI image is disposed when this block ends, after its pixels have been copied
            // into the PNG stream. When no image can be obtained, nothing is drawn.
            using (Image image = StiImageHelper.GetImageFromObject(imageObj, 200, 200, true, false))
            {
                if (image != null)
                {
                    // The image is re-encoded as PNG so WPF can decode it. BitmapImage reads from
                    // the current stream position; the stream is rewound after ConvertAndSave.
                    System.IO.MemoryStream stream = new System.IO.MemoryStream();
                    image.ConvertAndSave(stream, System.Drawing.Imaging.ImageFormat.Png);
                    stream.Position = 0;

                    // StreamSource must be set between BeginInit and EndInit for the bitmap to be
                    // decoded from the stream.
                    BitmapImage bitmap = new BitmapImage();
                    bitmap.BeginInit();
                    bitmap.StreamSource = stream;
                    bitmap.EndInit();

                    // The bitmap is drawn to the exact cell rectangle, so it is stretched to the
                    // cell's size rather than kept at its own proportions.
                    dc.DrawImage(bitmap, rect.ToRect());
                }
            }
        }
    }
}
