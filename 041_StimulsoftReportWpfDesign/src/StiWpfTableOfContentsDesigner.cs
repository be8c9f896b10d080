/*
 * Inplace designer for a table of contents that creates its editor window and asks for that window
 * to be centered.
 */
using Stimulsoft.Report.Components;
using Stimulsoft.Report.WpfDesign.Designer;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfTableOfContentsDesigner : StiWpfInplaceDesigner
    {
        #region Methods.override
        /// <summary>
        /// The as-cast passes null to the window when the component is not a StiTableOfContents.
        /// </summary>
        protected override Stimulsoft.Report.WpfDesign.Designer.StiWpfInplaceEditorWindow CreateEditorForm(object component)
        {
            return new WpfDesign.Components.StiWpfTableOfContentsEditorWindow(component as StiTableOfContents);
        }

        /// <summary>
        /// True for every component, so the editor window is always centered.
        /// </summary>
        public override bool IsAllowCenterWindow(object component)
        {
            return true;            
        }
        #endregion

        #region Constructors

        public StiWpfTableOfContentsDesigner(Stimulsoft.Report.Design.IStiDesignerBase designer)
            : base(designer)
        {
        }
        #endregion

    }
}
