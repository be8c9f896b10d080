/*
 * Hosts a report tree control in a docking panel and keeps it in step with designer refreshes.
 * Init creates the control and places it in the docking item; the first Activate subscribes to the
 * designer's refresh event, localizes, then builds the tree. A refresh while another panel is
 * active only sets NeedUpdate, and a later Activate rebuilds then.
 */
using System;
using System.ComponentModel;
using System.Windows.Controls.Primitives;
using System.Windows.Controls;
using System.Windows;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using ObtaFen.Controls;
using ObtaFen.Images;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base;

namespace ObtaFen.Panels
{
    public sealed class StiCloudReportTreePanelService : StiCloudPanelService
	{        
        #region Fields
        private StiReportTreeControl reportTreeControl = null;
        /// <summary>
        /// Set on first activation so the refresh handler is attached once and the initial build
        /// runs once.
        /// </summary>
        private bool isInit = false;
        #endregion

        #region Properties
        internal bool NeedUpdate { get; set; }

        public override string ServiceName => StiLocalization.Get("Panels", "ReportTree");

        public override bool IsEnabled => Designer.ShowPanelReportTree;

        public override Image Logo => StiDesignerWpfImages.ToDesignerImage(
            StiDesignerWpfImages.Panels.ReportTree());
        #endregion
        
        #region Methods
        public override void Init(StiDesignerControl designer)
        {
            base.Init(designer);
            reportTreeControl = new StiReportTreeControl(this);
            DockingItem.Body = reportTreeControl;
        }

        public override void Localize()
        {
            base.Localize();
            reportTreeControl?.Localize();
        }

        public override void Activate()
        {
            if (!isInit)
            {
                isInit = true;
                // Subscribing here, not in Init, means refreshes before first activation are
                // ignored; the build below covers them.
                Designer.RefreshDesigner += OnRefreshDesigner;
                Localize();
                reportTreeControl?.ReportTreeBuild();
            }
            else 
            {
                if (this.NeedUpdate) 
                {
                    this.reportTreeControl.ReportTreeBuild();
                }
            }
        }

        private void OnRefreshDesigner(object sender, EventArgs e)
        {
            // Skips rebuilding a hidden tree; Activate rebuilds it while NeedUpdate is set.
            if (this.Designer.ActivePanelService != this)
            {
                this.NeedUpdate = true;
                return;
            }

            this.reportTreeControl.ReportTreeBuild();
        }
        #endregion
    }
}
