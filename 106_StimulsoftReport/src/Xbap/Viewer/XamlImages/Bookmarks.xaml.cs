/*
 * Code-behind for a Viewbox whose content comes from its XAML markup.
 */
using System.Windows.Controls;

namespace Stimulsoft.Report.Xbap.Viewer.XamlImages
{
	public partial class Bookmarks : Viewbox
    {
        public Bookmarks()
        {
            InitializeComponent();
        }
    }
}
