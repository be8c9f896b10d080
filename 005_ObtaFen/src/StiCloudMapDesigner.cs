/*
 * Opens the map editor window for a map component when it is designed and reports OK in every
 * case, whatever the user chose in that window.
 */
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Maps;
using System.ComponentModel;
using ObtaFen;
using System.Windows.Forms;

namespace ObtaFen
{
    [DesignTimeVisible(false)]
    public class StiCloudMapDesigner : StiCloudComponentDesigner
    {
        #region Methods
        public override DialogResult Design(StiComponent component)
        {
            StiModalDialogLauncher.RunMapEditorWindow(this.DesignerControl, (StiMap)component, null, null);
            return DialogResult.OK;
        }
        #endregion

        public StiCloudMapDesigner(StiDesignerControl designer)
            : base(designer)
        {
        }
    }
}
