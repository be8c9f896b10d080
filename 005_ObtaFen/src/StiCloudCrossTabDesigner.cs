/*
 * Edits a report component as a cross-tab by passing it, with this designer's control, to a modal
 * dialog launcher, with null for both remaining arguments.
 */
namespace ObtaFen
{
    public class StiCloudCrossTabDesigner : StiCloudComponentDesigner
    {
        #region Methods
        public override System.Windows.Forms.DialogResult Design(Stimulsoft.Report.Components.StiComponent component)
        {
            ObtaFen.StiModalDialogLauncher.RunCrossTabDesignerWindow(this.DesignerControl, (Stimulsoft.Report.CrossTab.StiCrossTab)component, null, null);
            // OK is returned whatever the dialog did.
            return System.Windows.Forms.DialogResult.OK;
        }
        #endregion

        #region Methods.Ctors
        public StiCloudCrossTabDesigner(StiDesignerControl designer)
            : base(designer)
        {
        }
        #endregion
    }
}
