extern alias StiReportDesign;
using System;
using System.Windows;
using System.Windows.Interop;
using Stimulsoft.Report.Components;

namespace ObtaFen.Tools
{
    /// <summary>
    /// The data band placement wizard of the V2 designer (in no part): its callers, the select tool and the tool
    /// service, make it for a data band that got a data source, give it an owner and show it modally. It shows the
    /// designer's placement wizard form (Stimulsoft.Report.Design's StiDataBandPlacementWizardForm: the columns to
    /// place, with or without a header and footer band; OK lays them into the band) and answers true on OK.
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
