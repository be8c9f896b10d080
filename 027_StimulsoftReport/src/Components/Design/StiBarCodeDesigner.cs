/*
 * Edits bar code components in place: on its first run it records an undo point labelled with the
 * component's localized name. It then lets the base designer open a bar code editor form built by
 * CreateEditorForm.
 */
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Components;
using Stimulsoft.Report.Design.Inplace;
using System.Windows.Forms;

namespace Stimulsoft.Report.Components.Design
{
	public class StiBarCodeDesigner : StiInplaceDesigner
	{
		public override DialogResult Design(StiComponent component)
		{
            if (this.FirstRun)
                this.Designer.UndoRedoSave(component.LocalizedName, true);

			return base.Design(component);
		}

		/// <summary>
		/// A component that is not a StiBarCode reaches the form as null.
		/// </summary>
		protected override StiInplaceEditorForm CreateEditorForm(object component)
		{
			return new StiBarCodeEditorForm(component as StiBarCode);
		}

		public StiBarCodeDesigner(Stimulsoft.Report.Design.IStiDesignerBase designer)
			: base(designer)
		{
		}
	}
}
