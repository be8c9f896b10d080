/*
 * Opens a modal shape editor for a StiShape, owned by the designer window when one can be reached,
 * and returns Cancel whatever the window's result.
 */
using System.Windows.Forms;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.WpfDesign.Designer;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfShapeDesigner : StiWpfComponentDesigner
    {

        #region Methods
        public override DialogResult Design(StiComponent component)
        {
            // Both casts throw InvalidCastException when Designer is not a StiWpfDesignerControl
            // or the component is not a StiShape.
            var shapeDesigner = new Components.StiShapeEditorWindow((StiWpfDesignerControl)Designer, (StiShape)component);

            // Each link from component to designer control is checked, so a missing report or
            // designer only leaves the window without an owner.
            if (component != null && component.Report != null && component.Report.Designer != null)
                shapeDesigner.Owner = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper.FindWindow(component.Report.Designer.DesignerControl as StiWpfDesignerControl);

            shapeDesigner.ShowDialog();
            // The dialog result is discarded; callers always receive Cancel.
            return DialogResult.Cancel;
        }
        #endregion

        #region Constructors

        public StiWpfShapeDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
        #endregion

    }
}
