using System.ComponentModel;
using System.Windows.Forms;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// The bookmarks tree of the viewer.
    /// </summary>
    [ToolboxItem(false)]
    public class StiViewerTreeView : TreeView
    {
        /// <summary>
        /// Gets or sets whether the tree is laid out from right to left.
        /// </summary>
        [DefaultValue(false)]
        public bool Mirrored
        {
            get
            {
                return RightToLeftLayout;
            }
            set
            {
                RightToLeftLayout = value;
                RightToLeft = value ? RightToLeft.Yes : RightToLeft.No;
            }
        }

        public StiViewerTreeView()
        {
            HideSelection = false;
        }
    }
}
