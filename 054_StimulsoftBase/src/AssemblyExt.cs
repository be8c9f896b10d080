using System.Drawing;
using System.Drawing.Imaging;
using Stimulsoft.Base.Drawing;
using System.IO;
using System.Reflection;

namespace Stimulsoft.Base
{
    /// <summary>
    /// Reads the resources embedded in assemblies.
    /// </summary>
    public static class AssemblyExt
    {
        #region Methods
        /// <summary>
        /// Returns the stream of the manifest resource of the assembly. A missing picture (".png") gives a blank
        /// placeholder picture, as StiImageUtils.GetImage gives for an image not in the resources; another
        /// missing resource gives null.
        /// </summary>
        public static Stream StiGetManifestResourceStream(this Assembly assembly, string name)
        {
            var stream = assembly.GetManifestResourceStream(name);
            if (stream != null || !name.EndsWith(".png")) return stream;

            stream = new MemoryStream();
            using (var image = new Bitmap(StiImageUtils.PlaceholderSize, StiImageUtils.PlaceholderSize))
                image.Save(stream, ImageFormat.Png);

            stream.Position = 0;
            return stream;
        }
        #endregion
    }
}
