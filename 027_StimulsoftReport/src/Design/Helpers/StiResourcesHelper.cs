/*
 * Loads a bitmap by name from a resource embedded in this helper's assembly, returns null when no
 * resource stream is found, and closes the stream once the bitmap is built.
 */
using System.Drawing;
using System.IO;
using System.Reflection;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Design.Helpers
{
    public class StiResourcesHelper
    {
        #region Fields
        private static Assembly assembly = typeof(StiResourcesHelper).Assembly;
        #endregion

        #region Methods
        public static Bitmap GetImageByName(string name)
        {
            Stream? stream = assembly.StiGetManifestResourceStream(name);
            if (stream == null) return null;

            var bitmap = new Bitmap(stream);

            stream.Close();
            stream.Dispose();

            return bitmap;
        }
        #endregion
    }
}
