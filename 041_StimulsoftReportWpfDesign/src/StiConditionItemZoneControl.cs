/*
 * A WPF row control for a condition editor: it lets the user pick a column or an expression, a
 * data type, a comparison condition and one or two values. Its selection-change methods decide
 * which value inputs are visible by comparing the selected texts with localized strings. Because
 * of that, the combo boxes must hold the localized texts themselves. The item method ends by
 * calling the condition method, so the visibility always settles on the data type and condition.
 * The data-type method rebuilds the condition list and tries to keep the previous choice. The
 * three click methods send text through the expression packer and an editor dialog, and they rely
 * on the report given to the constructor.
 */
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.WpfDesign
{
	[System.ComponentModel.DesignTimeVisible(false)]
	public partial class StiConditionItemZoneControl : UserControl, IStiConditionZoneControl
	{

		#region Fields
		/// <summary>
		/// Used only by the click methods, through report.Designer, so those methods need a report
		/// to have been passed to the constructor.
		/// </summary>
		protected StiReport report;

		#endregion

		#region Methods
        /// <summary>
        /// Shows the chosen column name as the header of comboBoxColumnRun and clears its checked
        /// state.
        /// </summary>
        public void SetTextColumn(string text)
        {
            this.comboBoxColumnRun.Header = text;
            this.comboBoxColumnRun.IsChecked = false;
        }

        /// <summary>
        /// Always reads false, and any value assigned to it is discarded.
        /// </summary>
        public bool IsChecked
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// Called once from the constructor, after InitializeComponent has created the named
        /// elements.
        /// </summary>
        private void Localize()
        {
            this.labelColumn.Text = StiLocalization.Get("PropertyMain", "Column");
            this.labelFieldIs.Text = StiLocalization.Get("PropertyMain", "FieldIs");
            this.labelDataType.Text = StiLocalization.Get("PropertyMain", "DataType");
            this.labelAnd.Text = StiLocalization.Get("Report", "FilterAnd");
            this.buttonRemoveLevel.Content = StiLocalization.Get("Buttons", "Remove");
        }

		/// <summary>
		/// A Between or NotBetween condition needs a second value and the "and" label. Example:
		/// with DateTime and Between, textBoxValue1, labelAnd and textBoxValue2 show and the tb
		/// pair stays hidden. With DateTime and EqualTo, only textBoxValue1 shows.
		/// </summary>
		private void ComboBoxConditionSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			bool isBetween =
				(string)this.comboBoxCondition.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterConditionBetween") ||
				(string)this.comboBoxCondition.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterConditionNotBetween");


			// An expression item compares no typed value, so the data type and every value input
			// are hidden.
			if ((string)this.comboBoxItem.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"))
			{
				this.comboBoxDataType.Visibility = Visibility.Collapsed;
				this.labelDataType.Visibility = Visibility.Collapsed;
				this.tbValue1.Visibility = Visibility.Collapsed;
				this.tbValue2.Visibility = Visibility.Collapsed;
				this.tbValue1Run.Visibility = Visibility.Collapsed;
				this.tbValue2Run.Visibility = Visibility.Collapsed;
				this.textBoxValue1.Visibility = Visibility.Collapsed;
				this.textBoxValue2.Visibility = Visibility.Collapsed;
				this.labelAnd.Visibility = Visibility.Collapsed;
				this.comboBoxBoolean.Visibility = Visibility.Collapsed;
			}
			else
			{
				this.comboBoxDataType.Visibility = Visibility.Visible;
				this.labelDataType.Visibility = Visibility.Visible;
				// DateTime values use the textBoxValue pair, and the tb pair and its run buttons
				// are hidden.
				if ((string)this.comboBoxDataType.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"))
				{
					this.textBoxValue1.Visibility = Visibility.Visible;
					this.textBoxValue2.Visibility = isBetween ? Visibility.Visible : Visibility.Collapsed;
					this.labelAnd.Visibility = isBetween ? Visibility.Visible : Visibility.Collapsed;
					this.tbValue1.Visibility = Visibility.Collapsed;
					this.tbValue2.Visibility = Visibility.Collapsed;
                    this.tbValue1Run.Visibility = Visibility.Collapsed;
                    this.tbValue2Run.Visibility = Visibility.Collapsed;
					this.comboBoxBoolean.Visibility = Visibility.Collapsed;
				}
				else if ((string)this.comboBoxDataType.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"))
				{
					// Boolean values are picked only from comboBoxBoolean, so every text value
					// input is hidden.
					this.tbValue1.Visibility = Visibility.Collapsed;
					this.tbValue2.Visibility = Visibility.Collapsed;
                    this.tbValue1Run.Visibility = Visibility.Collapsed;
                    this.tbValue2Run.Visibility = Visibility.Collapsed;
					this.labelAnd.Visibility = Visibility.Collapsed;
					this.textBoxValue1.Visibility = Visibility.Collapsed;
					this.textBoxValue2.Visibility = Visibility.Collapsed;
					this.comboBoxBoolean.Visibility = Visibility.Visible;
				}
				else 
				{
                    // Every other data type uses the tb pair with its run buttons. The second box
                    // appears only for the Between conditions.
                    this.tbValue1.Visibility = Visibility.Visible;
                    this.tbValue2.Visibility = isBetween ? Visibility.Visible : Visibility.Collapsed;
                    this.tbValue1Run.Visibility = Visibility.Visible;
					this.tbValue2Run.Visibility = isBetween ? Visibility.Visible : Visibility.Collapsed;
					this.labelAnd.Visibility = isBetween ? Visibility.Visible : Visibility.Collapsed;
					this.textBoxValue1.Visibility = Visibility.Collapsed;
					this.textBoxValue2.Visibility = Visibility.Collapsed;
					this.comboBoxBoolean.Visibility = Visibility.Collapsed;
				}
			}
		}

		private void ComboBoxItemSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Any item other than Value counts as an expression, which shows the expression box
			// and its button and hides the column and condition pickers.
			bool isValue = (string)this.comboBoxItem.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterItemValue");
			this.textBoxExpression.Visibility = !isValue ? Visibility.Visible : Visibility.Collapsed;
			this.buttonExpressionRun.Visibility = !isValue ? Visibility.Visible : Visibility.Collapsed;
			this.tbValue1.Visibility = isValue ? Visibility.Visible : Visibility.Collapsed;
			this.tbValue2.Visibility = !isValue ? Visibility.Visible : Visibility.Collapsed;
			this.tbValue1Run.Visibility = isValue ? Visibility.Visible : Visibility.Collapsed;
			this.tbValue2Run.Visibility = !isValue ? Visibility.Visible : Visibility.Collapsed;
			this.comboBoxColumnRun.Visibility = isValue ? Visibility.Visible : Visibility.Collapsed;
			this.comboBoxCondition.Visibility = isValue ? Visibility.Visible : Visibility.Collapsed;
			this.labelColumn.Visibility = isValue ? Visibility.Visible : Visibility.Collapsed;

            // Recomputes the value inputs from the current item, data type and condition. This
            // overrides the visibility of the tb boxes and run buttons set just above.
            ComboBoxConditionSelectionChanged(sender, e);
		}

		private void ComboBoxDataTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// Read before Items.Clear, which drops the current selection, so the old condition can
			// be restored afterwards.
			string condition = this.comboBoxCondition.Text;

			// The run buttons are shown only when the data type is Expression.
			this.tbValue1Run.Visibility = (string)this.comboBoxDataType.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeExpression") ? Visibility.Visible : Visibility.Collapsed;
			this.tbValue2Run.Visibility = (string)this.comboBoxDataType.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeExpression") ? Visibility.Visible : Visibility.Collapsed;

			this.comboBoxCondition.Items.Clear();
			this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
			this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));

			// The Between and the greater/less conditions are offered for every type except String
			// and Boolean. So String lists 8 conditions, Boolean lists 4 and the other types list
			// 10.
			if ((string)this.comboBoxDataType.SelectedValue != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString") &&
				(string)this.comboBoxDataType.SelectedValue != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"))
			{
				this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBetween"));
				this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotBetween"));
				this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
				this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
				this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
				this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
			}

			if ((string)this.comboBoxDataType.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"))
			{
				this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
				this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
				this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
				this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));
			}

			// IsNull and IsNotNull are always appended last, whatever the type.
			this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionIsNull"));
			this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionIsNotNull"));

			bool isSetSelected = false;
			// Keeps the previous condition if the new type still offers it. Example: switching
			// from a numeric type with Between selected to String finds no match, so index 0
			// (EqualTo) is selected.
			foreach (string itemCond in this.comboBoxCondition.Items)
			{
				if (itemCond == condition)
				{
					this.comboBoxCondition.Text = condition;
					isSetSelected = true;
					break;
				}
			}
			if (!isSetSelected)
				this.comboBoxCondition.SelectedIndex = 0;
		}

        /// <summary>
        /// The text is packed for the editor and unpacked on the way back. The box is updated only
        /// when EditText returns true, so a cancelled edit leaves it unchanged.
        /// </summary>
        private void Value1RunClick(object sender, System.Windows.RoutedEventArgs e)
        {
            string text = this.tbValue1.Text;
            text = StiExpressionPacker.PackExpression(text, this.report.Designer, false);
            if (StiWpfTextEditor.EditText(this.report, ref text, StiCodeEditorMode.EditorCode, null, true))
            {
                this.tbValue1.Text = StiExpressionPacker.UnPackExpression(text, this.report.Designer, false);
            }
        }

        /// <summary>
        /// Same round trip as Value1RunClick, applied to the second value box.
        /// </summary>
        private void Value2RunClick(object sender, System.Windows.RoutedEventArgs e)
        {
            string text = this.tbValue2.Text;
            text = StiExpressionPacker.PackExpression(text, this.report.Designer, false);
            if (StiWpfTextEditor.EditText(this.report, ref text, StiCodeEditorMode.EditorCode, null, true))
            {
                this.tbValue2.Text = StiExpressionPacker.UnPackExpression(text, this.report.Designer, false);
            }
        }

        /// <summary>
        /// Same round trip, applied to the expression box that is shown for expression items.
        /// </summary>
        private void ButtonExpressionRunClick(object sender, System.Windows.RoutedEventArgs e)
        {
            string text = this.textBoxExpression.Text;
            text = StiExpressionPacker.PackExpression(text, this.report.Designer, false);
            if (StiWpfTextEditor.EditText(this.report, ref text, StiCodeEditorMode.EditorCode, null, true))
            {
                this.textBoxExpression.Text = StiExpressionPacker.UnPackExpression(text, this.report.Designer, false);
            }
        }
		#endregion
		
		#region Fields
		// The highlight condition that holds this filter row (set by the conditions editor).
		internal StiConditionZoneControl conditionZoneControl;
		#endregion

		#region Constructor
		/// <summary>
		/// Chains to the report overload with null, so the field stays null.
		/// </summary>
		public StiConditionItemZoneControl()
            : this(null)
		{
		}

        public StiConditionItemZoneControl(StiReport report)
		{
			this.InitializeComponent();
			// In the visual designer it returns right after building the XAML tree, which skips
			// the tree-view setup, the report and the localization.
			if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))return;
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeView);
            // The column header stays empty until SetTextColumn supplies a name.
            this.comboBoxColumnRun.Header = string.Empty;
            this.report = report;
            this.Localize();
			// Stores a reference to this row control on the tree view's Tag.
			this.treeView.Tag = this;
		}
		#endregion
	}
}
