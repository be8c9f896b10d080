/*
 * Opens the map editor window for a map component inside the WPF report designer. Any editor the
 * designer already tracks as current is closed first, and a new window is shown modeless and owned
 * by the designer's window.
 */
using System.Windows;
using Stimulsoft.Report.WpfDesign.Designer;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Design;
using System.Windows.Forms;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfMapDesigner : StiWpfComponentDesigner
    {
        #region Methods
        public override DialogResult Design(StiComponent component)
        {
            var wpfDesigner = component.Report.Designer.DesignerControl as StiWpfDesignerControl;
            
            // Closing the previous editor before opening a new one keeps the designer from holding
            // two current map editors.
            if (wpfDesigner.CurrentMapEditor != null) 
                wpfDesigner.CurrentMapEditor.Close();

            var window = StiWindowHelper.FindWindow(wpfDesigner);
            var designForm = new StiMapDesignerWindow(wpfDesigner, (StiMap)component)
            {
                Owner = window
            };
            // Show returns at once without waiting for the window, so OK is returned while the
            // editor is still open.
            designForm.Show();
            
            return DialogResult.OK;
        }
        #endregion

        public StiWpfMapDesigner(IStiDesignerBase designer) : base(designer)
        {
        }
    }
}
