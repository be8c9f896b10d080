/*
 * Inplace designer for sparklines whose only job is to create the sparkline editor window; the
 * as-cast hands null to that window for any other component.
 */
using Stimulsoft.Report.WpfDesign.Designer;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfSparklineDesigner : StiWpfInplaceDesigner
    {
        #region Methods
        protected override Stimulsoft.Report.WpfDesign.Designer.StiWpfInplaceEditorWindow CreateEditorForm(object component)
        {
            return new WpfDesign.Components.StiWpfSparklineEditorWindow(component as Stimulsoft.Report.Components.StiSparkline);
        }
        #endregion

        #region Constructors

        public StiWpfSparklineDesigner(Stimulsoft.Report.Design.IStiDesignerBase designer)
            : base(designer)
        {
        }
        #endregion

    }
}
