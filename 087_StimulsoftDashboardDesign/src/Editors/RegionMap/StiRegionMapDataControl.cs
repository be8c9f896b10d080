using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Design.Editors.RegionMap
{
    /// <summary>
    /// The data of the region map's editor: the data columns that bind the map's regions.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class StiRegionMapDataControl : UserControl
    {
        #region Properties
        public StiRegionMapColumnsControl ColumnsControl { get; }
        #endregion

        public StiRegionMapDataControl(StiElementEditorForm editor)
        {
            ColumnsControl = new StiRegionMapColumnsControl(editor) { Dock = DockStyle.Fill };
            Controls.Add(ColumnsControl);
        }
    }
}
