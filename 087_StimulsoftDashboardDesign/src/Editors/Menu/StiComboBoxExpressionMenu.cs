using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Dashboard.Components.ComboBox;
using Stimulsoft.Dashboard.Design.Controls;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Design.Editors.Menu
{
	/// <summary>
	/// Combo box menu. The "New Field" item itself comes from the base class, and this class only
	/// creates the meter.
	/// </summary>
	public class StiComboBoxExpressionMenu : StiControlExpressionMenu
	{
		#region Methods
		protected override void CreateNewField()
		{
			// Each slot holds one meter, so adding replaces any key or name meter already set.
			if (ComboBoxEditorForm.KeysListBox == this.MeterList)
				ComboBoxElement.KeyMeter = new StiKeyComboBoxMeter();

			else if (ComboBoxEditorForm.NamesListBox == this.MeterList)
				ComboBoxElement.NameMeter = new StiNameComboBoxMeter();

            // Reload from the element before selecting so the new meter is the last item.
            EditorForm.ReadPropertiesFromElement();
            MeterList.SelectedMeterItem = MeterList.LastItem();
        }
		#endregion

		#region Properties
		protected StiComboBoxElement ComboBoxElement
			=> this.Element as StiComboBoxElement;

		protected StiComboBoxElementEditorForm ComboBoxEditorForm
			=> this.EditorForm as StiComboBoxElementEditorForm;
		#endregion

		#region	Methods
		public StiComboBoxExpressionMenu(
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
