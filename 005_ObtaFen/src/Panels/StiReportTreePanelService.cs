/*
 * Supplies the designer's report tree panel: Init creates the tree control and docks it as the
 * panel body, and the first Activate hooks the designer's refresh event. A refresh rebuilds the
 * tree at once only while this panel is active; otherwise it sets NeedUpdate so the next Activate
 * rebuilds it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf.Images;

namespace ObtaFen.Panels
{
    public sealed class StiReportTreePanelService : StiPanelService
    {
        #region Methods
        public override Type ServiceType => typeof(StiReportTreePanelService);

        public override string ServiceName => StiLocalization.Get("Panels", "ReportTree");

        /// <summary>
        /// Enabled only while the designer's ShowPanelReportTree flag is true.
        /// </summary>
        public override bool IsEnabled => this.Designer.ShowPanelReportTree;

        public override Image Logo => StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.ReportTree());

        public override void Init(StiDesignerControl designer)
        {
            base.Init(designer);

            // The control is created here, so Init must run before Activate can build the tree.
            reportTreeControl = new StiReportTreeControl(this);
            DockingItem.Body = reportTreeControl;
        }

        public override void DoScaling()
        {
            base.DoScaling();

            reportTreeControl?.DoScaling();
        }

        public override void Localize()
        {
            base.Localize();

            reportTreeControl?.Localize();
        }

        public override void Activate()
        {
            // The isInit guard makes the RefreshDesigner subscription happen once, so repeated
            // activations add no duplicate handlers.
            if (!isInit)
            {
                isInit = true;

                Designer.RefreshDesigner += OnRefreshDesigner;
                Localize();
                reportTreeControl?.ReportTreeBuild();
            }

            else if (NeedUpdate)
                reportTreeControl.ReportTreeBuild();
        }

        private void OnRefreshDesigner(object sender, EventArgs e)
        {
            if (Designer.ActivePanelService != this)
            {
                NeedUpdate = true;
                return;
            }
            reportTreeControl.ReportTreeBuild();
        }
        #endregion

        #region Fields
        private StiReportTreeControl reportTreeControl;
        private bool isInit = false;
        internal bool NeedUpdate { get; set; } = false;
        #endregion
    }
}
