using System.Drawing;

namespace Stimulsoft.Report.Design.Images.Office2013
{
    /// <summary>
    /// The pictures of the style designer's resources in the Office 2013 look (the table styles menu names its Style
    /// picture). The pictures are not in the tree: blank placeholders of their size.
    /// </summary>
    internal class StyleDesignerOffice2013Resource
    {
        internal static Bitmap Style => new Bitmap(16, 16);
    }
}
