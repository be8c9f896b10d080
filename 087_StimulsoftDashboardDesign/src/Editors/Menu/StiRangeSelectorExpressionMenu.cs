/*
 * Adapts StiControlExpressionMenu to the range selector element. CreateNewField adds a value
 * meter, or replaces the single arguments or series meter, according to which form list box is
 * this menu's MeterList. It then reloads the form and selects the last item. OnlyNumeric is fixed
 * at false, while OnlyDate comes from the constructor argument.
 */
using Stimulsoft.Data.Functions;
using Stimulsoft.Dashboard.Components.RangeSelector;
using Stimulsoft.Dashboard.Design.Controls;
using Stimulsoft.Report.Design.Controls;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Design.Editors.Menu
{
	public class StiRangeSelectorExpressionMenu : StiControlExpressionMenu
	{
		#region Methods
		protected override void CreateNewField()
		{
			if (RangeSelectorEditorForm.ValuesListBox == this.MeterList)			
				RangeSelectorElement.Values.Add(new StiValueRangeSelectorMeter());

			else if (RangeSelectorEditorForm.ArgumentsListBox == this.MeterList)			
				RangeSelectorElement.Arguments = new StiArgumentRangeSelectorMeter();

			else if (RangeSelectorEditorForm.SeriesListBox == this.MeterList) 			
				RangeSelectorElement.Series = new StiSeriesRangeSelectorMeter();

			RangeSelectorEditorForm.ReadPropertiesFromElement();
            MeterList.SelectedMeterItem = MeterList.LastItem();
        }
		#endregion

		#region Properties
		protected StiRangeSelectorElement RangeSelectorElement 
			=> this.Element as StiRangeSelectorElement;

		protected StiRangeSelectorElementEditorForm RangeSelectorEditorForm 
			=> this.EditorForm as StiRangeSelectorElementEditorForm;

        protected override bool OnlyNumeric => 
            false;

        /// <summary>
        /// A get-only auto-property, so it can be assigned only in the constructor and stays fixed
        /// for the menu's lifetime.
        /// </summary>
        protected override bool OnlyDate { get; }
        #endregion

        #region Methods
        public StiRangeSelectorExpressionMenu(
            StiButtonItemX expressionMenu, 
            Control expressionTextBox, 
            StiElementEditorForm form, 
            StiMeterListBox list, 
            bool onlyDate)
            : base(expressionMenu, expressionTextBox, form, list)
		{
		    OnlyDate = onlyDate;
		}
		#endregion
	}
}
