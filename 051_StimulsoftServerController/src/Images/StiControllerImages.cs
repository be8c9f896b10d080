using System.Collections.Generic;
using System.Reflection;
using System.Windows.Media.Imaging;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Server.Controller.Images
{
    /// <summary>
    /// The controller's pictures. None is in the tree: each is a blank placeholder of its size.
    /// </summary>
    public static class StiControllerImages
    {
        #region Fields
        private static Dictionary<string, StiScaleImage> cacheResources = new Dictionary<string, StiScaleImage>();
        private static Assembly assembly = typeof(StiControllerImages).Assembly;
        private const string RootPath = "Stimulsoft.Server.Controller.Images";
        #endregion

        #region Methods
        private static BitmapImage GetImage(string imageName, int defaultSize, StiImageSize size)
        {
            return StiControlsWpfImages.GetResourceInternal(assembly, RootPath, ref cacheResources, imageName, defaultSize, defaultSize, size, true, null).ToBitmapImage();
        }
        #endregion

        public static class Items
        {
            public static BitmapImage ServerStatusAlarm(StiImageSize size = StiImageSize.Default) => GetImage("Items.ServerStatusAlarm", 128, size);
            public static BitmapImage FileOpen(StiImageSize size = StiImageSize.Default) => GetImage("Items.FileOpen", 16, size);
            public static BitmapImage ClearContent(StiImageSize size = StiImageSize.Default) => GetImage("Items.ClearContent", 16, size);
            public static BitmapImage Check(StiImageSize size = StiImageSize.Default) => GetImage("Items.Check", 16, size);
            public static BitmapImage Copy(StiImageSize size = StiImageSize.Default) => GetImage("Items.Copy", 16, size);
            public static BitmapImage Cut(StiImageSize size = StiImageSize.Default) => GetImage("Items.Cut", 16, size);
            public static BitmapImage Paste(StiImageSize size = StiImageSize.Default) => GetImage("Items.Paste", 16, size);
        }
    }
}
