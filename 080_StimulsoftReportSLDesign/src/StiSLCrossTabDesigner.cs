/*
 * Designer hook for cross-tab components: Design opens a cross-tab designer window, and when that
 * window closes, focus returns to the Silverlight designer control.
 */
using System;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.SLDesign
{
    public class StiSLCrossTabDesigner : StiComponentDesigner
    {
        public override void Design(Components.StiComponent component)
        {
            var window = new StiCrossTabDesignerWindow(component as StiCrossTab);
            window.Closed += new EventHandler(window_Closed);
            window.Show();
        }

        /// <summary>
        /// Casts Designer to StiSLDesignerControl, so the designer passed to the constructor must
        /// be of that type.
        /// </summary>
        void window_Closed(object sender, EventArgs e)
        {
            ((StiSLDesignerControl)this.Designer).ResetFocus();
        }

        public StiSLCrossTabDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
