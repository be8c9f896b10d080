using System;
using System.ComponentModel;
using Stimulsoft.Report.Design.Ribbon;

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// The designer window with the ribbon: a StiDesigner whose designer control shows the ribbon
    /// instead of the main menu and the toolbars.
    /// </summary>
    public class StiRibbonDesigner : StiDesigner
    {
        #region Properties
        /// <summary>
        /// Gets the key of the report of the store the designer was started with.
        /// </summary>
        [Browsable(false)]
        public string StoreReportKey { get; }

        /// <summary>
        /// Gets whether the designer opens with its start screen.
        /// </summary>
        [Browsable(false)]
        public bool IsStartScreen { get; }
        #endregion

        public StiRibbonDesigner() : this(null)
        {
        }

        public StiRibbonDesigner(StiReport report) : this(report, null, null, false)
        {
        }

        public StiRibbonDesigner(StiReport report, string cloudReport, string storeReportKey, bool isStartScreen) : base(report, cloudReport, true)
        {
            this.StoreReportKey = storeReportKey;
            this.IsStartScreen = isStartScreen;
        }

        /// <summary>
        /// With the start screen the window opens with the back stage of the ribbon on its welcome page.
        /// </summary>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            if (IsStartScreen)
                ((DesignerControl as StiDesignerControl)?.GetRibbonApplicationButton()?.Tag as StiRibbonBackStageUserControl)?.ShowStartScreen();
        }
    }
}
