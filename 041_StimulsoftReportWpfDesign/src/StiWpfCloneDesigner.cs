/*
 * Lets the user pick a container for a clone component in a modal window. If the component has no
 * page yet, it is given the report's current page before the window opens. The result is OK only
 * when the window's DialogResult is true.
 */
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.WpfDesign.Designer;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Base.Design;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using Stimulsoft.Base;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfCloneDesigner : StiWpfComponentDesigner
    {
        #region Methods
        public override System.Windows.Forms.DialogResult Design(StiComponent component)
        {
            var window = new StiContainerSelectWindow(component);
            if (component?.Report != null && component.Report.Designer != null)
                window.Owner = StiWindowHelper.FindWindow(component.Report.Designer.DesignerControl as StiWpfDesignerControl);

            // The page is assigned before ShowDialog so that the selection window works against a
            // page even for a component that has not been placed yet.
            if (component.Page == null)
                component.Page = Designer.Report.GetCurrentPage();

            window.ShowDialog();

            if (window.DialogResult != true) 
                return System.Windows.Forms.DialogResult.Cancel;
            
            return System.Windows.Forms.DialogResult.OK;
        }
        #endregion

        public StiWpfCloneDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
    }
}
