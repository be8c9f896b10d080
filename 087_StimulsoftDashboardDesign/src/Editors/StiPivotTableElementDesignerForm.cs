using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.PivotTable;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report.Chart.Design;
using Stimulsoft.Report.Components.TextFormats;

namespace Stimulsoft.Dashboard.Design.Editors
{
    /// <summary>
    /// The pivot table element's designer form: the lists of its rows, columns and summaries, filled from the
    /// element's meters; a summary of shares of the grand total shows its values as percents.
    /// </summary>
    public class StiPivotTableElementDesignerForm : StiElementEditorForm
    {
        #region Fields
        internal readonly StiMeterListBox listBoxColumns;
        internal readonly StiMeterListBox listBoxRows;
        internal readonly StiMeterListBox listBoxSummaries;
        #endregion

        #region Methods
        public override void ReadPropertiesFromElement()
        {
            listBoxColumns.Items.Clear();
            listBoxRows.Items.Clear();
            listBoxSummaries.Items.Clear();

            if (Element == null) return;

            var meters = Element.GetMeters();
            listBoxColumns.AddItems(meters.OfType<StiPivotColumn>(), StiMeterItemImage.Dimension);
            listBoxRows.AddItems(meters.OfType<StiPivotRow>(), StiMeterItemImage.Dimension);
            listBoxSummaries.AddItems(meters.OfType<StiPivotSummary>(), StiMeterItemImage.Measure);
        }

        /// <summary>
        /// The selected summary (of shares of the grand total) shows its values as percents.
        /// </summary>
        public void SwitchToPercentOfGrandTotal()
        {
            if (listBoxSummaries.SelectedMeterItem?.Meter is StiPivotSummary summary)
                summary.TextFormat = new StiPercentageFormatService();
        }

        private StiMeterListBox AddList()
        {
            var list = new StiMeterListBox { Dock = DockStyle.Top, Editor = this };
            list.ElementsChanged += (sender, args) => RefreshElementView();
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

            ReadPropertiesFromElement();
        }
    }
}
