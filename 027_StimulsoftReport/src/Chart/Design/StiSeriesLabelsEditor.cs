/*
 * Property-grid editor that lets the user pick a different kind of series labels from a drop-down.
 * EditValue stores the editor service in edSvc, shows a StiSeriesLabelsSelectionControl built on a
 * cloned chart, and reads the chosen labels back from that control. OnDoubleClick uses the same
 * edSvc to close the drop-down, so EditValue must run first. A new labels object comes back only
 * when the user confirms a different labels type.
 */
using System;
using System.ComponentModel;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using System.Windows.Forms.Design;
using System.Drawing.Design;

namespace Stimulsoft.Report.Chart.Design
{
    /// <summary>
    /// Provides editing the value of the chart series labels inspector.
    /// </summary>
    public class StiSeriesLabelsEditor : UITypeEditor
    {
        #region Fields
        /// <summary>
        /// Set in EditValue and shared with OnDoubleClick.
        /// </summary>
        private IWindowsFormsEditorService edSvc;
        #endregion

        #region Methods
        /// <summary>
        /// Gets editor style.
        /// </summary>
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            // Without an edited instance the base style is used, so no drop-down is offered.
            if (context != null && context.Instance != null)
            {
                return UITypeEditorEditStyle.DropDown;
            }
            return base.GetEditStyle(context);
        }

        #region Event Handlers
        /// <summary>
        /// Handles a double click on control.
        /// </summary>
        internal void OnDoubleClick(object sender, EventArgs e)
        {
            this.edSvc.CloseDropDown();
        }
        #endregion Event Handlers

        /// <summary>
        /// Displays chart series labels control which allows edit chart series labels.
        /// </summary>
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object Value)
        {
            #region context ranges
            StiSeriesLabels valueSeriesLabels = (StiSeriesLabels)Value;
            // A null value returns null before any service lookup or chart access.
            if (valueSeriesLabels == null) return null;
            StiChart chart = valueSeriesLabels.Chart as StiChart;
            #endregion

            edSvc = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            StiServiceContainer serviceContainer = StiConfig.Services.GetServices(typeof(StiArea));
            // With no services registered for StiArea, the value is returned unchanged.
            if (serviceContainer.Count > 0)
            {
                // The control works on a clone, so the real chart is only changed through the code
                // below.
                StiChart tempChart = chart.Clone() as StiChart;

                using (StiSeriesLabelsSelectionControl control = new StiSeriesLabelsSelectionControl(tempChart, this.edSvc))
                {
                    this.edSvc.DropDownControl(control);

                    if (control.DialogResult == System.Windows.Forms.DialogResult.OK)
                    {
                        if ((context.Instance as StiSeries) != null)
                        {
                            // Choosing the same labels type keeps the existing instance and its
                            // settings.
                            if (valueSeriesLabels.GetType() != control.Chart.SeriesLabels.GetType())
                            {
                                StiSeriesLabels seriesLabels = (control.Chart.SeriesLabels.Clone() as StiSeriesLabels);
                                // The clone is rebound from the temporary chart to the real one
                                // before the real chart's style is applied.
                                seriesLabels.Chart = chart;
                                seriesLabels.Core.ApplyStyle(chart.Style);
                                return seriesLabels;
                            }
                        }
                        else
                        {
                            if (valueSeriesLabels.GetType() != control.Chart.SeriesLabels.GetType())
                            {
                                // At chart level the chart's property is also assigned here, not
                                // only returned.
                                chart.SeriesLabels = control.Chart.SeriesLabels.Clone() as StiSeriesLabels;
                                chart.SeriesLabels.Chart = chart;
                                chart.SeriesLabels.Core.ApplyStyle(chart.Style);
                                return chart.SeriesLabels;
                            }
                        }
                    }
                    return Value;
                }
            }
            return Value;
        }
        #endregion
    }
}
