using System.ComponentModel;
using System.Web.UI.WebControls;

namespace Stimulsoft.Report.Web
{
    /// <summary>
    /// A drop-down list of the toolbar of the web viewer.
    /// </summary>
    [ToolboxItem(false)]
    internal class StiDropDownList : DropDownList
    {
        protected DorlaRelViewer viewer;

        public StiDropDownList(DorlaRelViewer viewer)
        {
            this.viewer = viewer;
            this.Font.Size = FontUnit.Point(8);
        }
    }
}
