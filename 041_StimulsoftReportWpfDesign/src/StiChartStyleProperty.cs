/*
 * Backs a WPF designer property that lets the user pick a chart's style from one list combining
 * the report's own chart styles and the enabled chart style services. The constructor fills Items
 * and preselects the current style while Locked is still true, then unlocks. After that, changes
 * to the SelectedValue dependency property flow through OnPropertyChanged into the first edited
 * chart. OnValueChanged resyncs the selection with writes suppressed.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiChartStyleProperty : StiProperty 
    {
        #region Fields
        /// <summary>
        /// Starts true so selections made during construction or resync are not written back to the
        /// chart.
        /// </summary>
        private bool Locked = true;
        #endregion

        #region DependencyProperties
        public static readonly DependencyProperty SelectedValueProperty =
            DependencyProperty.Register("SelectedValue", typeof(object), typeof(StiChartStyleProperty), new FrameworkPropertyMetadata(null, OnPropertyChanged));

        public object SelectedValue
        {
            get
            {
                return GetValue(SelectedValueProperty);
            }
            set
            {
                SetValue(SelectedValueProperty, value);
            }
        }
        #endregion

        public List<object> Items { get; private set; }

        /// <summary>
        /// A chart service style is cloned, so the chart does not share the instance listed in
        /// Items. Any other selection is treated as a report style and applied by name through a
        /// custom style. Either way the chart core then reapplies the new style.
        /// </summary>
        private static void OnPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var prop = sender as StiChartStyleProperty;
            if (!prop.Locked)
            {
                var chart = prop.values[0] as StiChart;
                if (prop.SelectedValue is Stimulsoft.Report.Chart.StiChartStyle) chart.Style = (prop.SelectedValue as Stimulsoft.Report.Chart.StiChartStyle).Clone() as Stimulsoft.Report.Chart.StiChartStyle;
                else
                {
                    var style = ((StiChartStyle)prop.SelectedValue).Name;
                    chart.Style = new StiCustomStyle(style);
                    chart.CustomStyleName = style;
                }

                chart.Core.ApplyStyle(chart.Style);
            }
        }
        protected override void OnValueChanged()
        {
            // Saves the previous lock state and restores it in finally, so an exception cannot
            // leave writes permanently enabled or disabled.
            var locked = Locked;
            Locked = true;
            try
            {
                this.SelectedValue = this.values[0].ToString();
            }
            finally
            {
                Locked = locked;
            }
        }
        public StiChartStyleProperty(object[] values, List<PropertyDescriptor> properties)
            : base(values, properties)
        {
            var chart = this.values[0] as StiChart;
            this.Items = new List<object>();

            // Report styles are listed first and matched by name against CustomStyleName. Services
            // are listed next and matched by exact type. The service loop runs later, so a type
            // match replaces an earlier name match.
            foreach(var style in chart.Report.Styles)
            {                
                if (style is StiChartStyle)
                {
                    this.Items.Add(style);
                    if (style.Name == chart.CustomStyleName)
                        this.SelectedValue = style;
                }
            }

            var styleType = chart.Style.GetType();
            foreach (var style in StiOptions.Services.ChartStyles.Where(s => s.ServiceEnabled))
            {
                this.Items.Add(style);
                if (style.GetType() == styleType)
                    this.SelectedValue = style;
            }

            Locked = false;
        }
    }
}
