/*
 * Adapts the shared control expression menu to date picker elements: adding a field can replace
 * the element's value meter, and the editor form is then refreshed from the element.
 */
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Dashboard.Components.DatePicker;
using Stimulsoft.Report.Design.Controls;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Design.Editors.Menu
{
    public class StiDatePickerExpressionMenu : StiControlExpressionMenu
    {
        #region Def Vars

        protected override void CreateNewField()
        {
            // Replacement happens only when this menu drives the form's values list, and a new
            // date picker meter overwrites any existing ValueMeter.
            if (DatePickerEditorForm.ValuesListBox == this.MeterList)
                this.DatePickerElement.ValueMeter = new StiValueDatePickerMeter();

            // The form is refreshed from the element first, so the last list item is selected only
            // after the change has been read back.
            EditorForm.ReadPropertiesFromElement();
            MeterList.SelectedMeterItem = MeterList.LastItem();
        }

        protected StiDatePickerElement DatePickerElement => this.Element as StiDatePickerElement;

        protected StiDatePickerElementEditorForm DatePickerEditorForm => this.EditorForm as StiDatePickerElementEditorForm;

        protected override bool OnlyDate => true;

        #endregion

        public StiDatePickerExpressionMenu(StiButtonItemX expressionMenu, Control expressionTextBox, StiElementEditorForm form, StiMeterListBox list)
            : base((ButtonItem)expressionMenu, expressionTextBox, form, list)
        {
        }
    }
}
