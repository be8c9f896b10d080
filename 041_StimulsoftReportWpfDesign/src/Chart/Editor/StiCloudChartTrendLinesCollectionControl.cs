/*
 * Edits a trend-line collection through a list box that holds one zone control per trend line.
 * Init stores the collection and Build fills the list from it. The add button adds a new linear
 * trend line, and the delete handler removes the selected item. The empty panel is shown whenever
 * the list has no items. Changes reach the collection only when AddTrendLines or
 * GetTrendLinesCollection rebuilds it from the list, so Init must run first.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.WpfDesign.Chart.Editor
{
    [DesignTimeVisible(false)]
    public partial class StiCloudChartTrendLinesCollectionControl : System.Windows.Controls.UserControl
    {
        #region Fields
        /// <summary>
        /// This is the same instance given to Init. AddTrendLines clears and refills it in place,
        /// so the caller's object is the one changed.
        /// </summary>
        private StiTrendLinesCollection trendLines;
        #endregion

        #region Methods
        public void Localize()
        {
            buttonAdd.Content = StiLocalization.Get("Chart", "AddTrendLine");
            labelEmpty.Text = StiLocalization.Get("PropertyMain", "NoElements");

            // In the shown code, AddLevel is the only place that adds items, so every item is a
            // zone control.
            foreach (StiChartTrendLinesZoneControl itemControl in listBoxTrendLines.Items)
            {
                itemControl.Localize();
            }
        }
        #endregion

        #region Methods
        internal void Init(StiTrendLinesCollection trendLines, StiSeries series)
        {
            this.trendLines = trendLines;
            Build();
        }

        internal void Clean()
        {
            listBoxTrendLines.Items.Clear();
            panelEmpty.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Each addition hides the empty panel, because the list now has at least one item.
        /// </summary>
        private void AddLevel(StiTrendLine trendLine)
        {
            listBoxTrendLines.Items.Add(new StiChartTrendLinesZoneControl(trendLine));
            panelEmpty.Visibility = Visibility.Collapsed;
        }

        private void Build()
        {
            listBoxTrendLines.Items.Clear();
            foreach (StiTrendLine levelItem in this.trendLines)
            {
                this.AddLevel(levelItem);
            }
            // This is needed for an empty collection: AddLevel never runs then, and the panel
            // would keep whatever state it had before.
            panelEmpty.Visibility = listBoxTrendLines.Items.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        internal StiTrendLinesCollection GetTrendLinesCollection()
        {
            // Rebuilds the collection first, so the caller gets the current list rather than the
            // state from Init.
            this.AddTrendLines();
            return this.trendLines;
        }

        internal void AddTrendLines()
        {
            // Clearing first makes items deleted from the list drop out of the collection. An
            // empty list leaves the collection empty.
            this.trendLines.Clear();
            foreach (StiChartTrendLinesZoneControl itemControl in listBoxTrendLines.Items)
            {
                StiTrendLine levelCollectionItem = itemControl.GetTrendLine();
                // Appending at the end keeps the collection in the same order as the list.
                this.trendLines.Insert(this.trendLines.Count, levelCollectionItem);
            }
        }
        #endregion

        #region Events
        private void ButtonAdd_Click(object sender, RoutedEventArgs e)
        {
            // A new line exists only in the list until the collection is rebuilt.
            this.AddLevel(new StiTrendLineLinear());
        }

        private void PanelTrendLines_DeleteItem(object sender, EventArgs e)
        {
            // SelectedIndex is -1 when nothing is selected, and then the delete does nothing.
            if (this.listBoxTrendLines.SelectedIndex != -1)
            {
                this.listBoxTrendLines.Items.RemoveAt(this.listBoxTrendLines.SelectedIndex);
                this.panelEmpty.Visibility =
                    this.listBoxTrendLines.Items.Count == 0
                    ? Visibility.Visible
                    : Visibility.Collapsed;
            }
        }
        #endregion

        #region Constructors
        public StiCloudChartTrendLinesCollectionControl()
        {
            this.InitializeComponent();
        }
        #endregion
    }
}
