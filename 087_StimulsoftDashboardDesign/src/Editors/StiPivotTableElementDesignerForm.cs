using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.PivotTable;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report.Chart.Design;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Dashboard.Design.Editors
{
    /// <summary>
    /// The pivot table element's designer form: the lists of its rows, columns and summaries, written back on a
    /// change (a column dropped from the dictionary adds a row, column or summary), and the expression of the
    /// meter selected in them, with the pivot's expression menu beside it; a summary of shares of the grand total shows
    /// its values as percents.
    /// </summary>
    public class StiPivotTableElementDesignerForm : StiElementEditorForm
    {
        #region Fields
        internal readonly StiMeterListBox listBoxColumns;
        internal readonly StiMeterListBox listBoxRows;
        internal readonly StiMeterListBox listBoxSummaries;
        #endregion

        #region Properties
        private StiPivotTableElement PivotTableElement => Element as StiPivotTableElement;
        #endregion

        #region Methods
        public override void ReadPropertiesFromElement()
        {
            listBoxColumns.Items.Clear();
            listBoxRows.Items.Clear();
            listBoxSummaries.Items.Clear();

            if (PivotTableElement == null) return;

            listBoxColumns.AddItems(PivotTableElement.Columns, StiMeterItemImage.Dimension);
            listBoxRows.AddItems(PivotTableElement.Rows, StiMeterItemImage.Dimension);
            listBoxSummaries.AddItems(PivotTableElement.Summaries, StiMeterItemImage.Measure);
        }

        public override void WritePropertiesToElement()
        {
            if (PivotTableElement == null) return;

            PivotTableElement.Columns = listBoxColumns.ToItems().Select(i => i.Meter).OfType<StiPivotColumn>().ToList();
            PivotTableElement.Rows = listBoxRows.ToItems().Select(i => i.Meter).OfType<StiPivotRow>().ToList();
            PivotTableElement.Summaries = listBoxSummaries.ToItems().Select(i => i.Meter).OfType<StiPivotSummary>().ToList();
        }

        /// <summary>
        /// The expression box shows the expression of the meter selected in the list last selected (empty for none).
        /// </summary>
        internal new void RefreshExpression()
        {
            base.RefreshExpression();
        }

        /// <summary>
        /// The selected summary (of shares of the grand total) shows its values as percents.
        /// </summary>
        public void SwitchToPercentOfGrandTotal()
        {
            if (listBoxSummaries.SelectedMeterItem?.Meter is StiPivotSummary summary)
                summary.TextFormat = new StiPercentageFormatService();
        }

        /// <summary>
        /// A column or variable dragged from the dictionary onto a list becomes a row, column or summary of the pivot.
        /// </summary>
        private void DropDataColumn(StiMeterListBox list)
        {
            var cell = StiDragDropColumnHelper.GetDraggedDataColumnOrVariable(Designer);
            if (cell == null || PivotTableElement == null) return;

            if (list == listBoxSummaries)
                PivotTableElement.Summaries.Add(StiMeterHelper.Pivot.GetSummary(cell));
            else if (list == listBoxRows)
                PivotTableElement.Rows.Add(StiMeterHelper.Pivot.GetRow(cell));
            else
                PivotTableElement.Columns.Add(StiMeterHelper.Pivot.GetColumn(cell));

            Designer.PageView.ResetDragging();
            ReadPropertiesFromElement();
            list.SelectedMeterItem = list.LastItem();
            RefreshElementView();
        }

        private StiMeterListBox AddList()
        {
            var list = new StiMeterListBox { Dock = DockStyle.Top, Editor = this, Designer = Designer };
            list.ElementsChanged += (sender, args) =>
            {
                WritePropertiesToElement();
                RefreshElementView();
            };
            list.ElementsDragDrop += (sender, args) => DropDataColumn(list);
            Controls.Add(list);
            return list;
        }
        #endregion

        public StiPivotTableElementDesignerForm(StiPivotTableElement element) : base(element)
        {
            Text = Loc.Get("Components", "StiPivotTableElement");
            ClientSize = new Size(240, 320);

            listBoxSummaries = AddList();
            listBoxRows = AddList();
            listBoxColumns = AddList();
            AddExpressionBox(list => new Menu.StiPivotTableExpressionMenu(MenuExpression, TextBoxField, this, list), listBoxColumns, listBoxRows, listBoxSummaries);

            ReadPropertiesFromElement();
        }
    }
}
