using System;
using System.Drawing;
using System.Linq;

namespace Stimulsoft.Base.Drawing
{
    /// <summary>
    /// Loads icons from the resources of assemblies and resizes them.
    /// </summary>
    public static class StiIconUtils
    {
        #region Methods
        /// <summary>
        /// Loads the icon from the manifest resource of the assembly; an icon which is not in the
        /// resources gives a blank 16x16 placeholder.
        /// </summary>
        public static Icon GetIcon(string assemblyName, string iconName)
        {
            var assembly = AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assemblyName);
            var stream = assembly?.GetManifestResourceStream(iconName);

            if (stream == null)
            {
                using (var bitmap = new Bitmap(16, 16))
                    return Icon.FromHandle(bitmap.GetHicon());
            }

            using (stream)
                return new Icon(stream);
        }

        /// <summary>
        /// Returns the icon of the size nearest to the width and height.
        /// </summary>
        public static Icon ResizeIcon(Icon icon, int width, int height)
        {
            if (icon == null)
                return null;

            return new Icon(icon, width, height);
        }
        #endregion
    }
}
