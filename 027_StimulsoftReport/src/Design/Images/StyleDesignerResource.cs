using System.Drawing;

namespace Stimulsoft.Report.Design.Images
{
    /// <summary>
    /// The pictures of the style designer's resources (the table styles menu names its Style picture). The pictures are
    /// not in the tree: blank placeholders of their size.
    /// </summary>
    internal class StyleDesignerResource
    {
        internal static Bitmap Style => new Bitmap(16, 16);
    }
}
