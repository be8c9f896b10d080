/*
 * Backs a WPF designer property that switches a chart's area type by its display text. Items holds
 * the ToString text of each enabled chart area service. While unlocked, a change to SelectedValue
 * looks up the service with that text and rebuilds the chart's area and series labels from it. The
 * constructor and OnValueChanged set the text with Locked true, so syncing never rebuilds the
 * chart.
 */
#region Using
using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.WpfDesign;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
#endregion

namespace Stimulsoft.Report.WpfDesign
{
    public class StiChartTypeProperty : StiProperty
    {
        #region Fields
        private bool Locked = true;
        #endregion

        #region DependencyProperties
        public static readonly DependencyProperty SelectedValueProperty =
            DependencyProperty.Register("SelectedValue", typeof(string), typeof(StiChartTypeProperty), new FrameworkPropertyMetadata("", OnPropertyChanged));

        public string SelectedValue
        {
            get
            {
                return (string)GetValue(SelectedValueProperty);
            }
            set
            {
                SetValue(SelectedValueProperty, value);
            }
        }
        #endregion

        public List<string> Items { get; private set; }
        

        /// <summary>
        /// Stops at the first enabled area whose text equals the selection, and a new text with no
        /// match leaves the chart unchanged. Replacing the area also replaces SeriesLabels with
        /// that area's default labels type. Both new objects receive the chart's current style.
        /// </summary>
        private static void OnPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var prop = sender as StiChartTypeProperty;
            if (!prop.Locked)
            {
                var chart = prop.values[0] as StiChart;

                foreach (var area in StiOptions.Services.ChartAreas.Where(s => s.ServiceEnabled))
                {
                    if (area.ToString() == prop.SelectedValue)
                    {
                        chart.Area = StiActivator.CreateObject(area.GetType()) as StiArea;
                        chart.Area.Core.ApplyStyle(chart.Style);
                        chart.SeriesLabels = StiActivator.CreateObject(chart.Area.GetDefaultSeriesLabelsType()) as StiSeriesLabels;
                        chart.SeriesLabels.Core.ApplyStyle(chart.Style);
                        return;
                    }
                }
            }
        }
        protected override void OnValueChanged()
        {
            // Unlike the style property, this always unlocks afterwards rather than restoring the
            // previous state.
            Locked = true;
            SelectedValue = this.Value.ToString();
            Locked = false;
        }
        public StiChartTypeProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
            Items = new List<string>();
            foreach (var area in StiOptions.Services.ChartAreas.Where(s => s.ServiceEnabled))
                Items.Add(area.ToString());

            // Runs before Locked is cleared, so the initial selection does not recreate the area.
            this.SelectedValue = this.Value.ToString();
            Locked = false;
        }
    }
}
