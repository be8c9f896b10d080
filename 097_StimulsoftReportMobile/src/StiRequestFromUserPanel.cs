/*
 * Builds the hidden container for report parameter input. When its child controls are created, it
 * applies the panel's CSS class, hides it, adds a fixed-height inner panel and sets its own ID.
 * The viewer, the variable list and the report are stored by the constructor.
 */
#region Using directives

using System.Collections;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.UI;
using System.Web;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

#endregion

namespace Stimulsoft.Report.Mobile
{
    internal sealed class StiRequestFromUserPanel : Panel
    {
        /// <summary>
        /// Internal, so other types in this assembly can read the variable list passed to the
        /// constructor.
        /// </summary>
        internal ArrayList reportVariables;
        private StiMobileViewer viewer;
        private StiReport report;

        public StiMobileViewer Viewer
        {
            get
            {
                return this.viewer;
            }
            set
            {
                this.viewer = value;
            }
        }

        protected override void CreateChildControls()
        {
            this.CssClass = "StiParametersPanelMobileViewer";
            // The panel starts hidden and shows only once its display style is changed on the
            // client.
            this.Style.Add("display", "none");

            Panel panelWithInternalParameters = new Panel();
            // The inner panel reserves 200px of height for the parameter content.
            panelWithInternalParameters.Style.Add("height", "200px");
            this.Controls.Add(panelWithInternalParameters);
            
            this.ID = "ParametersPanel";
        }

        #region Methods
        public StiRequestFromUserPanel(StiMobileViewer viewer, ArrayList reportVariables, StiReport report)
        {
            this.reportVariables = reportVariables;
            this.viewer = viewer;
            this.report = report;
        }
        #endregion
    }
}
