/*
 * Builds the trial-countdown picture. It loads an embedded, language-specific PNG, draws it onto a
 * white bitmap of the same size, paints the day count in bold Arial, and converts the GDI bitmap
 * to a WPF BitmapSource.
 */
namespace Stimulsoft.Accounts.Wpf
{
    #region using

    using Stimulsoft.Base;
    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Base.Localization;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Windows.Interop;
    using System.Windows.Media.Imaging;

    #endregion

    public static class StiTrialImageHelper
    {
        public static BitmapSource GetTrialDaysLeftImage(int days)
        {
            string lang = Loc.IsRussian ? "Ru" : "En";
            string name = $"Stimulsoft.Accounts.Wpf.Images.Notifications.Gdi.TrialDaysLeft_{lang}_x2.png";

            using (var bmp = StiImageUtils.GetImage(typeof(StiTrialImageHelper), name, false))
            {
                var bitmap = new Bitmap(bmp.Width, bmp.Height);
                // The font size shrinks as the scale factor grows, so at a factor of 2 the text is
                // drawn at 20 points.
                float size = (float)(40 / StiScale.Factor);
                using (var graph = Graphics.FromImage(bitmap))
                using (var font = new Font("Arial", size, System.Drawing.FontStyle.Bold))
                {
                    // The white fill sits under any transparent parts of the PNG.
                    graph.Clear(Color.White);
                    graph.DrawImage(bmp, 0, 0);

                    string daysStr = days.ToString();
                    var textSize = TextRenderer.MeasureText(daysStr, font, Size.Empty, TextFormatFlags.NoPrefix | TextFormatFlags.NoFullWidthCharacterBreak| TextFormatFlags.NoPadding);
                    // The text rectangle is built from the image height and the measured text
                    // size, then moved 6 pixels left and 10 pixels down.
                    var textRect = new Rectangle((bmp.Height - textSize.Width) / 2 - 6, (bmp.Height - textSize.Height) / 2 +10, textSize.Width, textSize.Height);
                    TextRenderer.DrawText(graph, daysStr, font, textRect, StiColor.Get("76a797"), StiColor.Get("d8d9dc"));
                }
                
                return ToBitmapSource(bitmap);
            }
        }

        /// <summary>
        /// Copies a GDI bitmap into a WPF BitmapSource through a native HBITMAP handle. A
        /// Win32Exception from the conversion is swallowed, and the method then returns null.
        /// </summary>
        private static BitmapSource ToBitmapSource(Bitmap source)
        {
            var ip = source.GetHbitmap();
            try
            {
                return Imaging.CreateBitmapSourceFromHBitmap(ip, System.IntPtr.Zero, System.Windows.Int32Rect.Empty, BitmapSizeOptions.FromEmptyOptions());
            }
            catch (Win32Exception)
            {
            }

            return null;
        }
    }
}
