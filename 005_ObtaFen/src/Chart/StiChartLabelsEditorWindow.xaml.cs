/*
 * Window for editing series labels, which cannot be resized. The constructor stores a chart and an
 * optional series, then runs Build and Localize. Labels picks its target from that pair: the
 * series' own labels when a series was passed, otherwise the chart-level labels. Report is derived
 * from the stored chart.
 */
#region Using directives

using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using ObtaFen.Designer;
using ObtaFen.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;

#endregion

namespace ObtaFen.Chart
{
    public partial class StiChartLabelsEditorWindow : StiWpfInplaceToolWindow
    {
        #region Properties

        public override bool AllowResize => false;

        private StiChart Chart { get; set; }

        private StiSeries Series { get; set; }

        internal StiSeriesLabels Labels
        {
            get
            {
                // The as-cast yields null rather than throwing when the stored labels object is
                // not a StiSeriesLabels.
                return (Series != null ? Series.SeriesLabels : Chart.Labels) as StiSeriesLabels;
            }
            set
            {
                // The setter makes the same series-or-chart choice as the getter, so reads and
                // writes always address the same labels object.
                if (Series != null)
                    Series.SeriesLabels = value;
                else
                    Chart.Labels = value;
            }
        }

        private StiSeriesLabels SavedLabels { get; set; }

        private StiSeriesLabels SelectedLabels { get; set; }

        private StiShowSeriesLabels SavedShowSeriesLabels { get; set; }

        private StiReport Report
        {
            get
            {
                // The null-conditional covers design mode, where the constructor returns before
                // Chart is assigned.
                return Chart?.Report;
            }
        }

        private StiDesignerControl Designer { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// The title comes from the main localization group, and the button captions come from the
        /// shared "Buttons" group.
        /// </summary>
        public override void Localize()
        {
            Title = Loc.GetMain("SeriesLabels");

            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel");
        }

        #endregion

        #region Methods

        private void Build()
        {
        }

        #endregion

        #region Handlers

        private void ButtonAddConstantLine_Click(object sender, RoutedEventArgs e)
        {
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {

        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {

        }

        #endregion

        #region Methods
        public StiChartLabelsEditorWindow(StiChart chart, StiSeries series)
        {
            InitializeComponent();

            // Inside the visual designer there is no chart to edit, so the constructor stops after
            // loading the XAML tree. It then skips the icon, state assignment and localization.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.Icon = StiDesignerIconHelper.Get();

            // Chart and Series are assigned before Build and Localize run.
            this.Chart = chart;
            Series = series;

            Build();
            Localize();
        }
        #endregion
    }
}
