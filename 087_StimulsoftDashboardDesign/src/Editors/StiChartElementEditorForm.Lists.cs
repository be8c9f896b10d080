using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Dashboard.Components;
using Stimulsoft.Dashboard.Components.Chart;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Report.Chart.Design;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Dashboard.Design.Editors
{
    /// <summary>
    /// The chart element's editor: the lists of its values, arguments and series (one), filled with the columns dropped
    /// from the dictionary, and the expression of the meter selected in them; a change is written back.
    /// </summary>
    public partial class StiChartElementEditorForm
    {
        #region IStiVisualThemeControl
        public void RefreshThemeColors()
        {
        }
        #endregion

        #region Fields
        private readonly TextBox textBoxField;
        private StiMeterListBox selectedListBox;
        private bool lockRefresh;
        #endregion

        #region Properties
        internal StiMeterListBox ValuesListBox { get; }

        internal StiMeterListBox ArgumentsListBox { get; }

        internal StiMeterListBox SeriesListBox { get; }

        private StiChartElement ChartElement => Element as StiChartElement;

        private bool IsBubble => ChartElement?.IsBubbleChart == true;
        #endregion

        #region Methods
        public override void ReadPropertiesFromElement()
        {
            ValuesListBox.Items.Clear();
            ArgumentsListBox.Items.Clear();
            SeriesListBox.Items.Clear();
            if (ChartElement == null) return;

            ValuesListBox.AddItems(ChartElement.Values, StiMeterItemImage.Measure);
            ArgumentsListBox.AddItems(ChartElement.Arguments, StiMeterItemImage.Dimension);
            SeriesListBox.AddItem(ChartElement.Series, StiMeterItemImage.Dimension);
        }

        public override void WritePropertiesToElement()
        {
            if (ChartElement == null) return;

            ChartElement.Values = ValuesListBox.ToItems().Select(i => i.Meter).OfType<StiValueChartMeter>().ToList();
            ChartElement.Arguments = ArgumentsListBox.ToItems().Select(i => i.Meter).OfType<StiArgumentChartMeter>().ToList();
            ChartElement.Series = SeriesListBox.FirstItem()?.Meter as StiSeriesChartMeter;
        }

        /// <summary>
        /// The expression box shows the expression of the meter selected in the list last selected (empty for none).
        /// </summary>
        internal void RefreshExpression()
        {
            lockRefresh = true;
            textBoxField.Text = selectedListBox?.SelectedMeterItem?.Meter?.Expression ?? string.Empty;
            lockRefresh = false;
        }

        /// <summary>
        /// A column or variable dragged from the dictionary onto a list becomes a value (summed), an argument or the series.
        /// </summary>
        private void DropDataColumn(StiMeterListBox list)
        {
            var cell = StiDragDropColumnHelper.GetDraggedDataColumnOrVariable(Designer);
            if (cell == null || ChartElement == null) return;

            if (list == ValuesListBox)
                ChartElement.Values.Add(StiMeterHelper.Chart.GetValue(cell, ChartElement));
            else if (list == ArgumentsListBox)
                ChartElement.Arguments.Add(StiMeterHelper.Chart.GetArgument(cell));
            else
                ChartElement.Series = StiMeterHelper.Chart.GetSeries(cell);

            Designer.PageView.ResetDragging();
            ReadPropertiesFromElement();
            list.SelectedMeterItem = list.LastItem();
            RefreshElementView();
        }

        private StiMeterListBox AddList(bool allowMultiple)
        {
            var list = new StiMeterListBox { Dock = DockStyle.Top, Editor = this, Designer = Designer, AllowMultipleElements = allowMultiple };
            list.ElementsChanged += (sender, args) =>
            {
                WritePropertiesToElement();
                RefreshElementView();
            };
            list.ElementsDragDrop += (sender, args) => DropDataColumn(list);
            list.ElementsSelectedChanged += (sender, args) =>
            {
                selectedListBox = list;
                RefreshExpression();
            };
            Controls.Add(list);
            return list;
        }
        #endregion

        public StiChartElementEditorForm(StiElement element) : base(element)
        {
            Text = Loc.Get("Components", "StiChartElement");
            ClientSize = new Size(240, 320);

            textBoxField = new TextBox { Dock = DockStyle.Top };
            textBoxField.TextChanged += (sender, args) =>
            {
                var meter = selectedListBox?.SelectedMeterItem?.Meter;
                if (lockRefresh || meter == null) return;

                meter.Expression = textBoxField.Text;
                RefreshElementView();
            };
            Controls.Add(textBoxField);

            SeriesListBox = AddList(false);
            ArgumentsListBox = AddList(true);
            ValuesListBox = AddList(true);

            ReadPropertiesFromElement();
        }
    }
}
