using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report.Chart.Design;
using Stimulsoft.Report.Components.TextFormats;

namespace Stimulsoft.Dashboard.Design.Editors
{
    /// <summary>
    /// The table element's editor: the list of its columns (dimensions and measures, in the table's order), dropped
    /// from the dictionary, reordered, renamed and removed in the list; its expression menu turns the selected column
    /// into a dimension or a measure when a function of the other kind is picked for it.
    /// </summary>
    public class StiTableElementEditorForm : StiElementEditorForm
    {
        #region Fields
        private readonly StiMeterListBox listBoxColumns;
        #endregion

        #region Properties
        private StiTableElement TableElement => Element as StiTableElement;

        internal StiMeterListBox ColumnsListBox => listBoxColumns;
        #endregion

        #region Methods
        public override void ReadPropertiesFromElement()
        {
            listBoxColumns.Items.Clear();
            if (TableElement == null) return;

            foreach (var column in TableElement.Columns)
                listBoxColumns.AddItem(column, GetImage(column));
        }

        public override void WritePropertiesToElement()
        {
            if (TableElement == null) return;

            TableElement.Columns = listBoxColumns.ToItems().Select(i => i.Meter).OfType<StiTableColumn>().ToList();
        }

        /// <summary>
        /// The selected measure becomes a dimension over the same expression, label and key, in its place.
        /// </summary>
        public void SwitchCurrentMeterToDimension()
        {
            if (listBoxColumns.SelectedMeterItem?.Meter is StiMeasureColumn measure)
                ReplaceCurrentMeter(new StiDimensionColumn(measure.Key, measure.Expression, measure.Label));
        }

        /// <summary>
        /// The selected dimension becomes a measure over the same expression, label and key, in its place.
        /// </summary>
        public void SwitchCurrentMeterToMeasure()
        {
            if (listBoxColumns.SelectedMeterItem?.Meter is StiDimensionColumn dimension)
                ReplaceCurrentMeter(new StiMeasureColumn(dimension.Key, dimension.Expression, dimension.Label));
        }

        /// <summary>
        /// A column of shares of the grand total shows its values as percents.
        /// </summary>
        public void SwitchToPercentOfGrandTotal()
        {
            if (listBoxColumns.SelectedMeterItem?.Meter is StiTableColumn column)
                column.TextFormat = new StiPercentageFormatService();
        }

        /// <summary>
        /// The selected item's picture follows the kind of its column.
        /// </summary>
        public void RefreshNodeImage()
        {
            if (listBoxColumns.SelectedMeterItem?.Meter is StiTableColumn column)
                listBoxColumns.SetSelectedImage(GetImage(column));
        }

        private void ReplaceCurrentMeter(StiTableColumn column)
        {
            var item = listBoxColumns.SelectedMeterItem;
            item.Meter = column;
            item.Image = GetImage(column);

            WritePropertiesToElement();
            listBoxColumns.Invalidate();
        }

        private static StiMeterItemImage GetImage(StiTableColumn column)
        {
            return column is StiDimensionColumn ? StiMeterItemImage.Dimension : StiMeterItemImage.Measure;
        }
        #endregion

        public StiTableElementEditorForm(StiElement element) : base(element)
        {
            Text = Loc.Get("Components", "StiTableElement");
            ClientSize = new Size(240, 320);

            listBoxColumns = TakeDroppedColumn(new StiMeterListBox { Dock = DockStyle.Fill, Editor = this }, cell => TableElement?.CreateMeter(cell));
            listBoxColumns.ElementsChanged += (sender, args) =>
            {
                WritePropertiesToElement();
                RefreshElementView();
            };
            Controls.Add(listBoxColumns);
            AddExpressionBox(list => new Menu.StiTableExpressionMenu(MenuExpression, TextBoxField, this, list), listBoxColumns);

            ReadPropertiesFromElement();
        }
    }
}
