extern alias StiReportDesign;
using System;
using System.Windows;
using System.Windows.Interop;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using ObtaFen.Wizards;

namespace ObtaFen.Tools
{
    /// <summary>
    /// The data band placement wizard of the V2 designer (in no part): its callers, the select tool and the tool
    /// service, make it for a data band that got a data source, give it an owner and show it modally. It shows the
    /// designer's placement wizard form (Stimulsoft.Report.Design's StiDataBandPlacementWizardForm: the columns to
    /// place, with or without a header and footer band; OK lays them into the band) and answers true on OK;
    /// that form offers no table, so the placement is always the band's.
    /// </summary>
    public sealed class StiCloudDataBandPlacementWizardWindow
    {
        #region Fields
        private readonly StiDesignerControl designer;
        private readonly StiDataBand dataBand;
        #endregion

        #region Properties
        /// <summary>The window the wizard is shown over.</summary>
        public Window Owner { get; set; }

        /// <summary>What the wizard made of the columns: the placement form lays them into the band itself.</summary>
        public StiPlacementCompanentWizard PlacementCompanent => StiPlacementCompanentWizard.DataBand;

        /// <summary>The table made instead of the band's components (none: the placement form offers no table).</summary>
        public StiTable Table => null;
        #endregion

        #region Methods
        /// <summary>Shows the wizard; true when OK placed the columns into the band.</summary>
        public bool? ShowDialog()
        {
            using (var form = new StiReportDesign::Stimulsoft.Report.Design.Wizards.StiDataBandPlacementWizardForm(this.dataBand))
            {
                var ownerWindow = this.Owner ?? this.designer?.Parameters?.GetRootWindow();
                var handle = ownerWindow != null ? new WindowInteropHelper(ownerWindow).Handle : IntPtr.Zero;

                var result = handle != IntPtr.Zero ? form.ShowDialog(new StiWin32Owner(handle)) : form.ShowDialog();
                return result == System.Windows.Forms.DialogResult.OK;
            }
        }
        #endregion

        private sealed class StiWin32Owner : System.Windows.Forms.IWin32Window
        {
            public StiWin32Owner(IntPtr handle)
            {
                this.Handle = handle;
            }

            public IntPtr Handle { get; }
        }

        public StiCloudDataBandPlacementWizardWindow(StiDesignerControl designer, StiDataBand dataBand)
        {
            this.designer = designer;
            this.dataBand = dataBand;
        }
    }
}
