/*
 * Opens a modal editor window for a signature component, owned by the report designer's root
 * window, and reports OK to the caller however the window was closed.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using ObtaFen.Components;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Dictionary;
using System.Windows.Resources;
using System.ComponentModel;

namespace ObtaFen
{
    public class StiCloudSignatureDesigner : StiCloudComponentDesigner
    {
        #region Methods
        public override System.Windows.Forms.DialogResult Design(StiComponent component)
        {
            // The component must be a StiSignature, or the cast throws an InvalidCastException.
            var dlg = new StiCloudSignatureEditorWindow(this.DesignerControl, (StiSignature)component)
            {
                Owner = this.DesignerControl.Parameters.GetRootWindow()
            };

            dlg.ShowDialog();

            // The window's own result is not read, so callers always receive OK.
            return System.Windows.Forms.DialogResult.OK;
        }
        #endregion

        public StiCloudSignatureDesigner(StiDesignerControl designer)
            : base(designer)
        {

        }
    }
}
