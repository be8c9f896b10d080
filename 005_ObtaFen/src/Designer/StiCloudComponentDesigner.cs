/*
 * Designer for a cloud component that adds nothing beyond the base component designer and passes
 * the designer host straight to it.
 */
using System.Windows;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design;

namespace ObtaFen.Designer
{
    public class StiCloudComponentDesigner : StiComponentDesigner
    {
        public StiCloudComponentDesigner(IStiDesignerBase designer) : base(designer)
        {
        }
    }
}
