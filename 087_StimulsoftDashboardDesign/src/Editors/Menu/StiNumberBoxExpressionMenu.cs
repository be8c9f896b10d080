/*
 * Adapts StiControlExpressionMenu to the number box element and returns true for OnlyNumeric on
 * every instance. CreateNewField gives the element a fresh value meter, with no expression set,
 * when this menu's MeterList is the form's values list box.
 */
using Stimulsoft.Dashboard.Components.NumberBox;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report.Design.Controls;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Design.Editors.Menu
{
	public class StiNumberBoxExpressionMenu : StiControlExpressionMenu
	{
		#region Methods
		protected override void CreateNewField()
		{
			if (NumberBoxEditorForm.ValuesListBox == this.MeterList)			
				NumberBoxElement.ValueMeter = new StiValueNumberBoxMeter();
            
            // This step runs for any MeterList. With no match the element is left unchanged, and
            // the form simply re-reads it before the last item is selected.
            EditorForm.ReadPropertiesFromElement();
			MeterList.SelectedMeterItem = MeterList.LastItem();
        }
		#endregion

		#region Properties
		protected StiNumberBoxElement NumberBoxElement 
			=> this.Element as StiNumberBoxElement;

		protected StiNumberBoxElementEditorForm NumberBoxEditorForm 
			=> this.EditorForm as StiNumberBoxElementEditorForm;

        protected override bool OnlyNumeric => 
            true;
        #endregion

        #region	Methods
        public StiNumberBoxExpressionMenu(
            StiButtonItemX expressionMenu, 
            Control expressionTextBox, 
            StiElementEditorForm form, 
            StiMeterListBox list) 
            : base(expressionMenu, expressionTextBox, form, list)
		{
		}
		#endregion
	}
}
