/*
 * Supplies the list box element's version of CreateNewField for StiControlExpressionMenu. It puts
 * a new key meter or name meter on the element, depending on whether this menu's MeterList is the
 * form's keys or names list box. It then reloads the form and selects the last meter item.
 */
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Dashboard.Components.ListBox;
using Stimulsoft.Dashboard.Design.Controls;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Design.Editors.Menu
{
	public class StiListBoxExpressionMenu : StiControlExpressionMenu
	{
		#region Methods
		protected override void CreateNewField()
		{
			if (ListBoxEditorForm.KeysListBox == this.MeterList)			
				ListBoxElement.KeyMeter = new StiKeyListBoxMeter();

			else if (ListBoxEditorForm.NamesListBox == this.MeterList)			
				ListBoxElement.NameMeter = new StiNameListBoxMeter();

            // If MeterList is neither list box, no meter is replaced, but the form is still
            // re-read and the last item is still selected.
            EditorForm.ReadPropertiesFromElement();
            MeterList.SelectedMeterItem = MeterList.LastItem();
        }
		#endregion

		#region Properties
		protected StiListBoxElement ListBoxElement 
			=> this.Element as StiListBoxElement;

		protected StiListBoxElementEditorForm ListBoxEditorForm 
			=> this.EditorForm as StiListBoxElementEditorForm;
		#endregion

		#region	Methods
		public StiListBoxExpressionMenu(
            ButtonItem expressionMenu, 
            Control expressionTextBox, 
            StiElementEditorForm form, 
            StiMeterListBox list)
            : base(expressionMenu, expressionTextBox, form, list)
		{
		}
		#endregion
	}
}
