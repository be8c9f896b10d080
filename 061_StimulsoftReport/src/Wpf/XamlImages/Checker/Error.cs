using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.XamlImages.Checker
{
    /// <summary>
    /// The checker's status picture of this kind; the picture is not in the tree, so it stands as a blank 16x16 box.
    /// </summary>
    public class Error : Viewbox
    {
        public Error()
        {
            Width = 16;
            Height = 16;
        }
    }
}
