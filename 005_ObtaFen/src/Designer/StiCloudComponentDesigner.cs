using System.Windows;
using ObtaFen.Designer.PropertiesEditors;
using ObtaFen.Designer.PropertiesEditors.Enums;
using ObtaFen.Resources;
using Stimulsoft.Controls.Wpf.ControlsV3.PropertiesEditors;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design;

namespace ObtaFen.Designer
{
    /// <summary>
    /// Designer for cloud components; it adds nothing beyond the base component designer.
    /// </summary>
    public class StiCloudComponentDesigner : StiComponentDesigner
    {
        public StiCloudComponentDesigner(IStiDesignerBase designer) : base(designer)
        {
        }
    }
}
