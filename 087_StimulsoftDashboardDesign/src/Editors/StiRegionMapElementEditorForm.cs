using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.RegionMap;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Dashboard.Design.Editors.RegionMap;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Report.Chart.Design;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Dashboard.Design.Editors
{
    /// <summary>
    /// The region map element's editor: the lists of its key, name, value, group and color meters (in its data control), a
    /// column dropped from the dictionary setting the list's meter, and the selected meter's expression edited above them:
    /// the button beside it pops StiRegionMapExpressionMenu (the menu of the editor's box), a right click on a list
    /// StiRegionMapColumnsExpressionMenu (the menu of the column lists).
    /// </summary>
    public class StiRegionMapElementEditorForm : StiElementEditorForm
    {
        #region Fields
        /// <summary>
        /// The editor's TextBox, which StiRegionMapExpressionMenu takes: hidden, it holds the text of the shared expression
        /// box, both ways.
        /// </summary>
        private readonly TextBox textBoxField;
        private readonly Dictionary<StiMeterListBox, Func<IStiAppDataCell, StiMeter>> creators = new Dictionary<StiMeterListBox, Func<IStiAppDataCell, StiMeter>>();
        #endregion

        #region Properties
        internal StiRegionMapDataControl RegionControl { get; }

        private StiRegionMapColumnsControl Columns => RegionControl.ColumnsControl;

        private StiRegionMapElement MapElement => Element as StiRegionMapElement;
        #endregion

        #region Methods
        public override void ReadPropertiesFromElement()
        {
            foreach (var list in creators.Keys)
                list.Items.Clear();

            if (MapElement == null) return;

            Columns.listBoxKey.AddItem(MapElement.KeyMeter, StiMeterItemImage.Dimension);
            Columns.listBoxName.AddItem(MapElement.NameMeter, StiMeterItemImage.Dimension);
            Columns.listBoxValue.AddItem(MapElement.ValueMeter, StiMeterItemImage.Measure);
            Columns.listBoxGroup.AddItem(MapElement.GroupMeter, StiMeterItemImage.Dimension);
            Columns.listBoxColor.AddItem(MapElement.ColorMeter, StiMeterItemImage.Dimension);
        }

        public override void WritePropertiesToElement()
        {
            if (MapElement == null) return;

            MapElement.KeyMeter = Columns.listBoxKey.FirstItem()?.Meter as StiKeyMapMeter;
            MapElement.NameMeter = Columns.listBoxName.FirstItem()?.Meter as StiNameMapMeter;
            MapElement.ValueMeter = Columns.listBoxValue.FirstItem()?.Meter as StiValueMapMeter;
            MapElement.GroupMeter = Columns.listBoxGroup.FirstItem()?.Meter as StiGroupMapMeter;
            MapElement.ColorMeter = Columns.listBoxColor.FirstItem()?.Meter as StiColorMapMeter;
        }

        /// <summary>
        /// A column or variable dragged from the dictionary onto a list becomes the list's meter.
        /// </summary>
        private void DropDataColumn(StiMeterListBox list)
        {
            var cell = StiDragDropColumnHelper.GetDraggedDataColumnOrVariable(Designer);
            if (cell == null || MapElement == null) return;

            list.Items.Clear();
            list.AddItem(creators[list](cell), null);
            WritePropertiesToElement();

            Designer.PageView.ResetDragging();
            list.SelectedMeterItem = list.LastItem();
            RefreshElementView();
        }

        private void AttachList(StiMeterListBox list, Func<IStiAppDataCell, StiMeter> creator)
        {
            list.Designer = Designer;
            list.ElementsChanged += (sender, args) =>
            {
                WritePropertiesToElement();
                RefreshElementView();
            };
            list.ElementsDragDrop += (sender, args) => DropDataColumn(list);
            creators[list] = creator;
        }
        #endregion

        public StiRegionMapElementEditorForm(StiElement element) : base(element)
        {
            Text = Loc.Get("Components", "StiRegionMapElement");
            ClientSize = new Size(240, 320);

            RegionControl = new StiRegionMapDataControl(this) { Dock = DockStyle.Fill };
            AttachList(Columns.listBoxKey, StiMeterHelper.RegionMap.GetKey);
            AttachList(Columns.listBoxName, StiMeterHelper.RegionMap.GetName);
            AttachList(Columns.listBoxValue, StiMeterHelper.RegionMap.GetValue);
            AttachList(Columns.listBoxGroup, StiMeterHelper.RegionMap.GetGroup);
            AttachList(Columns.listBoxColor, StiMeterHelper.RegionMap.GetColor);
            Controls.Add(RegionControl);

            textBoxField = new TextBox { Visible = false };
            textBoxField.TextChanged += (sender, args) =>
            {
                if (TextBoxField.Text != textBoxField.Text) TextBoxField.Text = textBoxField.Text;
            };
            Controls.Add(textBoxField);

            // The button of the box (the mouse over the box) gets the box's menu, a list's right click the lists' menu.
            AddExpressionBox(list => TextBoxField.ClientRectangle.Contains(TextBoxField.PointToClient(Cursor.Position))
                ? new Menu.StiRegionMapExpressionMenu(MenuExpression, textBoxField, this, list)
                : new Menu.StiRegionMapColumnsExpressionMenu(MenuExpression, TextBoxField, this, list), creators.Keys.ToArray());
            TextBoxField.TextChanged += (sender, args) => textBoxField.Text = TextBoxField.Text;

            ReadPropertiesFromElement();
        }
    }
}
