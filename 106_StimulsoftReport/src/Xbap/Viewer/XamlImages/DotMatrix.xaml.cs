/*
 * Code-behind for a Viewbox whose content is defined in its XAML.
 */
using System.Windows.Controls;

namespace Stimulsoft.Report.Xbap.Viewer.XamlImages
{
	public partial class DotMatrix : Viewbox
    {
        public DotMatrix()
        {
            InitializeComponent();
        }
    }
}
