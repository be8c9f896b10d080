using System.Windows.Forms;
using Stimulsoft.Dashboard.Design.Controls;

namespace Stimulsoft.Dashboard.Design.Editors.RegionMap
{
    /// <summary>
    /// The data columns of the region map's editor: a list for each meter of the map (key, name, value, group, color),
    /// each holding one meter.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class StiRegionMapColumnsControl : UserControl
    {
        #region Fields
        internal readonly StiMeterListBox listBoxKey;
        internal readonly StiMeterListBox listBoxName;
        internal readonly StiMeterListBox listBoxValue;
        internal readonly StiMeterListBox listBoxGroup;
        internal readonly StiMeterListBox listBoxColor;
        #endregion

        #region Methods
        private StiMeterListBox AddList(StiElementEditorForm editor)
        {
            var list = new StiMeterListBox { Dock = DockStyle.Top, Editor = editor, AllowMultipleElements = false };
            Controls.Add(list);
            return list;
        }
        #endregion

        public StiRegionMapColumnsControl(StiElementEditorForm editor)
        {
            listBoxColor = AddList(editor);
            listBoxGroup = AddList(editor);
            listBoxValue = AddList(editor);
            listBoxName = AddList(editor);
            listBoxKey = AddList(editor);
        }
    }
}
