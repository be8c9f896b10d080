using System.Collections.Generic;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Designer.Forms
{
    /// <summary>
    /// The icons of the forms designer's file menu, read by the shared loader of the WPF icons; none ships with the
    /// program, so each is a blank placeholder of its size.
    /// </summary>
    internal static class StiImages
    {
        private static Dictionary<string, StiScaleImage> cache = new Dictionary<string, StiScaleImage>();

        private static ImageSource GetImage(string path)
        {
            return StiControlsWpfImages.GetImageInternal(typeof(StiImages).Assembly, "Stimulsoft.Designer.Forms.Images", null, null,
                ref cache, path, 32, 32, StiImageSize.Default).ToBitmapImage();
        }

        internal static class Ribbon
        {
            public static ImageSource NewIcon() => GetImage("Ribbon.New");

            public static ImageSource FolderIcon() => GetImage("Ribbon.Folder");
        }
    }
}
