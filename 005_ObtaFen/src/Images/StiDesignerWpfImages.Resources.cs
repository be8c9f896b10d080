using System.Collections.Generic;
using System.Reflection;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Images;

namespace ObtaFen.Images
{
    public static partial class StiDesignerWpfImages
    {
        #region Fields
        /// <summary>
        /// The designer's icons are read from this assembly's resources (the light and dark variants first);
        /// none ships, so each is a blank placeholder of its size.
        /// </summary>
        private const string RootPath = "ObtaFen.Images";

        private const string RootLightPath = "ObtaFen.ImagesLight";

        private const string RootDarkPath = "ObtaFen.ImagesDark";

        private static Dictionary<string, StiScaleImage> cacheResources = new Dictionary<string, StiScaleImage>();

        private static readonly Assembly assembly = typeof(StiDesignerWpfImages).Assembly;
        #endregion

        #region Methods
        private static StiScaleImage GetImage(string path, int defaultSize = 16, StiImageSize size = StiImageSize.Small)
        {
            return GetImage(path, defaultSize, defaultSize, size);
        }

        private static StiScaleImage GetImage(string path, int defaultWidth, int defaultHeight, StiImageSize size = StiImageSize.Small)
        {
            return StiControlsWpfImages.GetImageInternal(assembly, RootPath, RootLightPath, RootDarkPath, ref cacheResources, path, defaultWidth, defaultHeight, size);
        }
        #endregion
    }
}
