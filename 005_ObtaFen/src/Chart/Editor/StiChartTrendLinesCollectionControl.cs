/*
 * Edits a trend line collection through a list box, one item per line, each item owned by a
 * StiChartTrendLinesZoneControl. Init keeps the collection and Build fills the list from it.
 * Adding and deleting change only the list. AddTrendLines then writes the list back by rebuilding
 * the collection in list order, so edits reach the collection only when it is called.
 */
using Stimulsoft.Base;
using Stimulsoft.Report.Chart;
using System.ComponentModel;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Base.Localization;
using System.Windows;

namespace ObtaFen.Chart.Editor
{
    [DesignTimeVisible(false)]
    public partial class StiChartTrendLinesCollectionControl : System.Windows.Controls.UserControl
    {
        #region Fields
        /// <summary>
        /// The collection set by Init; only AddTrendLines changes its contents.
        /// </summary>
        private Stimulsoft.Report.Chart.StiTrendLinesCollection trendLines;
        #endregion

        public StiChartTrendLinesCollectionControl()
        {
            InitializeComponent();
            Localize();
        }

        public void Localize()
        {
            this.buttonAdd.Content = StiLocalization.Get("Chart", "AddTrendLine");
            this.labelEmpty.Text = StiLocalization.Get("PropertyMain", "NoElements");

            // Items whose Tag is not a zone control are skipped by the null-conditional call.
            foreach (StiListBoxItemWithDelete listBoxItem in this.listBoxTrendLines.Items)
            {
                (listBoxItem.Tag as StiChartTrendLinesZoneControl)?.Localize();
            }
        }

        /// <summary>
        /// The series argument is not stored or read here.
        /// </summary>
        internal void Init(StiTrendLinesCollection trendLines, StiSeries series)
        {
            this.trendLines = trendLines;
            this.Build();
        }

        internal void Clean()
        {
            this.listBoxTrendLines.Items.Clear();
            this.labelEmpty.Visibility = Visibility.Visible;
        }
        private void AddLevel(Stimulsoft.Report.Chart.StiTrendLine trendLine)
        {
            var zoneControl = new StiChartTrendLinesZoneControl(trendLine);
            this.listBoxTrendLines.Items.Add(zoneControl.listBoxItem);
            this.labelEmpty.Visibility = Visibility.Collapsed;
        }
        private void Build()
        {
            this.listBoxTrendLines.Items.Clear();

            foreach (StiTrendLine trendLine in this.trendLines)
            {
                AddLevel(trendLine);
            }

            // An empty collection leaves the placeholder label visible.
            this.labelEmpty.Visibility = this.listBoxTrendLines.Items.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
        }
        internal void AddTrendLines()
        {
            // Clearing first and then inserting at Count appends in list order, so a list showing
            // A then B gives a collection of exactly A, B, whatever it held before.
            this.trendLines.Clear();

            foreach (StiListBoxItemWithDelete listBoxItem in this.listBoxTrendLines.Items)
            {
                // Unlike Localize, this cast requires every item's Tag to be a zone control.
                var zoneControl = (StiChartTrendLinesZoneControl)listBoxItem.Tag;
                var trendLine = zoneControl.GetTrendLine();

                this.trendLines.Insert(this.trendLines.Count, trendLine);
            }
        }

        private void ButtonAdd_Click(object sender, RoutedEventArgs e)
        {
            // New lines start as linear and join the collection only through AddTrendLines.
            AddLevel(new StiTrendLineLinear());
        }

        private void PanelTrendLines_DeleteItem(object sender, System.EventArgs e)
        {
            // With no selection the index is -1 and nothing is removed.
            if (this.listBoxTrendLines.SelectedIndex != -1)
            {
                this.listBoxTrendLines.Items.RemoveAt(this.listBoxTrendLines.SelectedIndex);
                this.labelEmpty.Visibility = listBoxTrendLines.Items.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
            }
        }
    }
}
