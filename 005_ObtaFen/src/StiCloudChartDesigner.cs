/*
 * Opens the chart editor window for a chart component and applies the result only after the window
 * closes. The Design method returns OK straight away.
 */
namespace ObtaFen
{
    [global::System.ComponentModel.DesignTimeVisibleAttribute(false)]
    public class StiCloudChartDesigner : StiCloudComponentDesigner 
    {
        public override System.Windows.Forms.DialogResult Design(Stimulsoft.Report.Components.StiComponent component)
        {
            ObtaFen.StiModalDialogLauncher.RunChartWindow(this.DesignerControl, (Stimulsoft.Report.Chart.StiChart)component, new System.EventHandler(this.Window_Closed));
            return System.Windows.Forms.DialogResult.OK;
        }
    
        private void Window_Closed(object sender, System.EventArgs e)
        {
            Chart.StiChartWindow chartWindow = (Chart.StiChartWindow)sender;
            // The edited chart replaces the original only if the window reports a confirmed
            // result; otherwise the original stays on the page.
            if (chartWindow.ResDialogResult)
                this.DesignerControl.SimpleReplaceAndRedraw(chartWindow.OriginalChart, chartWindow.Chart);
        }
    
        /// <summary>
        /// Creates a new instance of the Designer.
        /// </summary>
        public StiCloudChartDesigner(StiDesignerControl designer)
            : base(designer)
        {
        }
    }
}
