/*
 * Edits a chart's trend lines as a list of zone controls. Init must run first: it stores the
 * collection and Build creates one zone per trend line. The add button appends a linear trend line
 * and delete removes the selected zone. GetTrendLinesCollection clears the same collection
 * instance passed to Init and refills it from the zones in list order. panelEmpty is shown
 * whenever the list is empty.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Chart;

namespace ObtaFen.Chart.Editor
{
    [DesignTimeVisible(false)]
    public partial class StiCloudChartTrendLinesCollectionControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Stays null until Init runs. AddTrendLines dereferences it, so calling
        /// GetTrendLinesCollection before Init fails.
        /// </summary>
        private StiTrendLinesCollection trendLines = null;
        #endregion

        #region Constructor
        public StiCloudChartTrendLinesCollectionControl()
        {
            InitializeComponent();
        }
        #endregion

        #region Methods
        public void Localize()
        {
            this.buttonAdd.Content = StiLocalization.Get("Chart", "AddTrendLine");
            this.labelEmpty.Text = StiLocalization.Get("PropertyMain", "NoElements");

            // The cast holds because AddLevel only ever adds StiChartTrendLinesZoneControl items.
            foreach (StiChartTrendLinesZoneControl item in this.listBoxTrendLines.Items)
            {
                item.Localize();
            }
        }


        internal void Init(StiTrendLinesCollection trendLines, StiSeries series)
        {
            this.trendLines = trendLines;

            this.Build();
        }

        /// <summary>
        /// Only the list is emptied. The held collection keeps its trend lines until AddTrendLines
        /// rewrites it.
        /// </summary>
        internal void Clean()
        {
            this.listBoxTrendLines.Items.Clear();
            this.panelEmpty.Visibility = Visibility.Visible;
        }

        private void AddLevel(StiTrendLine trendLine)
		{
            this.listBoxTrendLines.Items.Add(new StiChartTrendLinesZoneControl(trendLine));
            this.panelEmpty.Visibility = Visibility.Collapsed;
		}

        private void Build()
        {
            // The list is cleared first, so calling Init again replaces the zones instead of
            // duplicating them.
            this.listBoxTrendLines.Items.Clear();

            foreach (StiTrendLine trendLine in this.trendLines)
            {
                this.AddLevel(trendLine);
            }

            this.panelEmpty.Visibility = listBoxTrendLines.Items.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// The same instance Init received is returned after being rewritten, so any caller holding
        /// it sees the edits.
        /// </summary>
        internal StiTrendLinesCollection GetTrendLinesCollection()
        {
			AddTrendLines();
            return this.trendLines;
        }

        /// <summary>
        /// Clears the held collection first, then appends each zone, so the saved order is the
        /// list order.
        /// </summary>
        internal void AddTrendLines()
        {
            trendLines.Clear();

            foreach (StiChartTrendLinesZoneControl zone in this.listBoxTrendLines.Items)
            {
                StiTrendLine trendLine = zone.GetTrendLine();
                this.trendLines.Insert(this.trendLines.Count, trendLine);
            }
        }
        #endregion

        #region Handlers
        private void ButtonAdd_Click(object sender, RoutedEventArgs e)
        {
            this.AddLevel(new StiTrendLineLinear());
        }

        /// <summary>
        /// SelectedIndex is -1 when nothing is selected, and then nothing is removed.
        /// </summary>
        private void PanelTrendLines_DeleteItem(object sender, EventArgs e)
        {
            if (listBoxTrendLines.SelectedIndex != -1)
            {
                listBoxTrendLines.Items.RemoveAt(listBoxTrendLines.SelectedIndex);
                panelEmpty.Visibility = listBoxTrendLines.Items.Count == 0 ? Visibility.Visible : Visibility.Collapsed;
            }
        }
        #endregion
    }
}
