/*
 * Fixes OnlyImage at true for every instance of the image expression menu. The constructor adds
 * nothing and passes all four arguments straight to DorlaRelContentExpressionMenu.
 */
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report.Design.Controls;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Design.Editors.Menu
{
	public class StiImageExpressionMenu : DorlaRelContentExpressionMenu
	{
		#region Properties
		protected override bool OnlyImage =>
			true;
		#endregion		

		#region Methods
		public StiImageExpressionMenu(StiButtonItemX expressionMenu, Control expressionTextBox, StiElementEditorForm form, StiMeterListBox list)
			: base(expressionMenu, expressionTextBox, form, list)
		{
		}
		#endregion
	}
}
