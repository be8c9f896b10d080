using System.Windows.Forms;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.WpfDesign.Designer;
using DialogResult = System.Windows.Forms.DialogResult;

namespace Stimulsoft.Report.WpfDesign
{
    public class StiWpfRichTextDesigner : StiWpfComponentDesigner
    {
		/// <summary>
		/// Edits a rich text component through StiWpfRichTextEditor.EditSystemText, returning OK
		/// when it reports true and Cancel otherwise.
		/// </summary>
		public override DialogResult Design(StiComponent component)
		{
            // The as-cast passes null when the component is not a StiRichText.
            if (StiWpfRichTextEditor.EditSystemText(component.Report, component as StiRichText))
			    return DialogResult.OK;
		    return DialogResult.Cancel;
		}

        #region Constructors

        public StiWpfRichTextDesigner(IStiDesignerBase designer)
            : base(designer)
        {
        }
        #endregion

    }
}
