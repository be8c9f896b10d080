using System.IO;
using System.Windows.Media.Imaging;

namespace Stimulsoft.Accounts.Wpf
{
    /// <summary>
    /// The user's picture as the profile keeps it (the bytes of a PNG) and as its picture control shows it.
    /// </summary>
    public static class StiImageHelper
    {
        public static BitmapImage ByteToBitmapImage(byte[] bytes)
        {
            var image = new BitmapImage();
            image.BeginInit();
            image.CacheOption = BitmapCacheOption.OnLoad;
            image.StreamSource = new MemoryStream(bytes);
            image.EndInit();
            return image;
        }

        public static byte[] BitmapImageToByte(BitmapSource image)
        {
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(image));
            using (var stream = new MemoryStream())
            {
                encoder.Save(stream);
                return stream.ToArray();
            }
        }
    }
}
