using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Report.SLDesign.Helpers
{
    /// <summary>
    /// Reads the designer's images from the assembly's resources (a folder path such as StiImagePathConst's, then
    /// the file name). The images do not ship with the program, so a missing one comes back as a blank 16x16
    /// placeholder.
    /// </summary>
    public static class StiImageSourceHelper
    {
        #region Methods
        public static ImageSource GetImageSource(string path, string name)
        {
            var info = Application.Current != null ? GetResource(new Uri(path + name, UriKind.Relative)) : null;
            if (info == null)
                return BitmapSource.Create(16, 16, 96, 96, PixelFormats.Bgra32, null, new byte[16 * 16 * 4], 16 * 4);

            var image = new BitmapImage();
            image.BeginInit();
            image.StreamSource = info.Stream;
            image.EndInit();
            return image;
        }

        private static System.Windows.Resources.StreamResourceInfo GetResource(Uri uri)
        {
            try
            {
                return Application.GetResourceStream(uri);
            }
            catch (System.IO.IOException)
            {
                return null;
            }
        }
        #endregion
    }
}
