/*
 * Builds one row of a column-filter editor and keeps it consistent as the user picks options. The
 * row holds an item (value or expression), a data type, a condition and value editors. The
 * constructor links the row to its owner window and report and localizes the labels. Three
 * selection handlers then decide which editors are visible and which conditions are offered, and
 * three click handlers edit text in the report's code editor. Every choice is detected by
 * comparing the selected text with StiLocalization strings, so combo box items must be exactly
 * those localized texts.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Report.WpfDesign
{
    [DesignTimeVisible(false)]
    public partial class StiFilterZoneControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Owner of this row; the delete handler asks it to remove this row's itemView.
        /// </summary>
        private StiColumnsFilters columnsWindow;
        /// <summary>
        /// Report used by the three editor buttons; while it is null those buttons do nothing.
        /// </summary>
        protected StiReport report;
        #endregion

        #region Methods
        /// <summary>
        /// Runs once, from the constructor, to fill the static label texts from the localization
        /// tables.
        /// </summary>
        private void Localize()
        {
            labelColumn.Text = StiLocalization.Get("PropertyMain", "Column");
            labelFieldIs.Text = StiLocalization.Get("PropertyMain", "FieldIs");
            labelDataType.Text = StiLocalization.Get("PropertyMain", "DataType");
            this.labelAnd.Text = StiLocalization.Get("Report", "FilterAnd");
        }

        /// <summary>
        /// Passes the itemView element, not the control itself, to the owner's RemoveFilter.
        /// </summary>
        private void ListBoxItem_Delete(object sender, EventArgs e)
        {
            this.columnsWindow.RemoveFilter(this.itemView);
        }

        private void ComboBoxConditionSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Between and NotBetween are the only conditions that take two operands, so this flag
            // shows the second editor and the "and" label.
            bool isBetween = (string)this.comboBoxCondition.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterConditionBetween") ||
                (string)this.comboBoxCondition.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterConditionNotBetween");

            // In expression mode every value editor, the data type selector and the "and" label
            // are hidden. The early return stops the data-type branches below from showing them
            // again.
            if ((string)this.comboBoxItem.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"))
            {
                // Expression
                this.comboBoxDataType.Visibility = Visibility.Hidden;
                this.labelDataType.Visibility = Visibility.Hidden;
                this.tbValue1.Visibility = Visibility.Hidden;
                this.tbValue2.Visibility = Visibility.Hidden;
                this.tbValue1Run.Visibility = Visibility.Hidden;
                this.tbValue2Run.Visibility = Visibility.Hidden;
                this.textBoxValue1.Visibility = Visibility.Hidden;
                this.textBoxValue2.Visibility = Visibility.Hidden;
                this.labelAnd.Visibility = Visibility.Hidden;
                this.comboBoxBoolean.Visibility = Visibility.Hidden;
                return;
            }

            // In value mode the data type selector is always shown, and each branch below sets all
            // value editors for the current type.
            this.comboBoxDataType.Visibility = Visibility.Visible;
            this.labelDataType.Visibility = Visibility.Visible;

            // IsNull and IsNotNull take no operand, so every value editor is hidden whatever the
            // data type is; this check comes before the data-type checks.
            if ((string)this.comboBoxCondition.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterConditionIsNull") ||
                (string)this.comboBoxCondition.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterConditionIsNotNull"))
            {
                this.tbValue1.Visibility = Visibility.Hidden;
                this.tbValue2.Visibility = Visibility.Hidden;
                this.labelAnd.Visibility = Visibility.Hidden;

                this.textBoxValue1.Visibility = Visibility.Hidden;
                this.textBoxValue2.Visibility = Visibility.Hidden;
                this.tbValue1Run.Visibility = Visibility.Hidden;
                this.tbValue2Run.Visibility = Visibility.Hidden;
                this.comboBoxBoolean.Visibility = Visibility.Hidden;
            }
            else if ((string)this.comboBoxDataType.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"))
            {
                // DateTime uses textBoxValue1 and textBoxValue2 instead of the tbValue pair. For
                // DateTime with Between, textBoxValue1, the "and" label and textBoxValue2 are
                // shown; with EqualTo only textBoxValue1 is shown.
                this.labelAnd.Visibility = isBetween ? Visibility.Visible : Visibility.Hidden;

                this.textBoxValue1.Visibility = Visibility.Visible;
                this.textBoxValue2.Visibility = isBetween ? Visibility.Visible : Visibility.Hidden;
                this.tbValue1.Visibility = Visibility.Hidden;
                this.tbValue2.Visibility = Visibility.Hidden;
                this.tbValue1Run.Visibility = Visibility.Hidden;
                this.tbValue2Run.Visibility = Visibility.Hidden;
                this.comboBoxBoolean.Visibility = Visibility.Hidden;
            }
            else if ((string)this.comboBoxDataType.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"))
            {
                // Boolean shows only the boolean selector; the data type handler never offers
                // Between for Boolean, so no second operand is needed.
                this.tbValue1.Visibility = Visibility.Hidden;
                this.tbValue2.Visibility = Visibility.Hidden;
                this.tbValue1Run.Visibility = Visibility.Hidden;
                this.tbValue2Run.Visibility = Visibility.Hidden;
                this.labelAnd.Visibility = Visibility.Hidden;

                this.textBoxValue1.Visibility = Visibility.Hidden;
                this.textBoxValue2.Visibility = Visibility.Hidden;
                this.comboBoxBoolean.Visibility = Visibility.Visible;
            }
            else
            {
                // Any other type uses the tbValue editors, and their run buttons are shown here
                // whatever data type is selected.
                this.tbValue1.Visibility = Visibility.Visible;
                this.tbValue2.Visibility = isBetween ? Visibility.Visible : Visibility.Hidden;
                this.tbValue1Run.Visibility = Visibility.Visible;
                this.tbValue2Run.Visibility = isBetween ? Visibility.Visible : Visibility.Hidden;
                this.labelAnd.Visibility = isBetween ? Visibility.Visible : Visibility.Hidden;

                this.textBoxValue1.Visibility = Visibility.Hidden;
                this.textBoxValue2.Visibility = Visibility.Hidden;
                this.comboBoxBoolean.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// Switches between value mode and expression mode. visibility1 applies to expression
        /// controls and visibility2 to value controls.
        /// </summary>
        private void ComboBoxItemSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool isValue = (string)this.comboBoxItem.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterItemValue");
            System.Windows.Visibility visibility1 = isValue ? Visibility.Hidden : Visibility.Visible;
            System.Windows.Visibility visibility2 = isValue ? Visibility.Visible : Visibility.Hidden;

            this.textBoxExpression.Visibility = visibility1;
            this.buttonExpressionRun.Visibility = visibility1;
            this.tbValue1.Visibility = visibility2;
            this.tbValue2.Visibility = visibility1;
            this.tbValue1Run.Visibility = visibility2;
            this.tbValue2Run.Visibility = visibility1;
            this.comboBoxColumnRun.Visibility = visibility2;
            this.comboBoxCondition.Visibility = visibility2;
            this.labelColumn.Visibility = visibility2;

            // Must run last, because the condition handler sets tbValue1, tbValue2 and both run
            // buttons again in every branch and so decides their final visibility. It ignores
            // sender and e.
            ComboBoxConditionSelectionChanged(sender, e);
        }

        /// <summary>
        /// Rebuilds the condition list for the selected type. String gives 8 entries: equal, not
        /// equal, four text matches and the two null checks. Boolean gives 4. Expression gives all
        /// 14. Any other type gives 10: equal, not equal, six range comparisons and the two null
        /// checks.
        /// </summary>
        private void ComboBoxDataTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The run buttons of the value editors are shown only for the Expression data type.
            bool isExpression = (string)this.comboBoxDataType.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeExpression");
            System.Windows.Visibility visibility1 = isExpression ? Visibility.Visible : Visibility.Hidden;
            this.tbValue1Run.Visibility = visibility1;
            this.tbValue2Run.Visibility = visibility1;

            // The current condition text is saved before Clear so it can be restored if the new
            // list still contains it.
            var text = this.comboBoxCondition.Text;
            this.comboBoxCondition.Items.Clear();
            this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            // Range conditions (Between and the greater or less comparisons) are added for every
            // type except String and Boolean.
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
            // Text-matching conditions are offered for String and Expression only.
            if ((string)this.comboBoxDataType.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString") || isExpression)
            {
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));
            }
            this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionIsNull"));
            this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionIsNotNull"));

            // If the old condition is still in the new list it stays selected. For example,
            // Between stays when switching from a numeric type to DateTime, but switching to
            // String has no Between, so the code falls through and selects index 0, EqualTo.
            foreach (string str in this.comboBoxCondition.Items)
            {
                if (str == text)
                {
                    this.comboBoxCondition.Text = text;
                    return;
                }
            }
            this.comboBoxCondition.SelectedIndex = 0;
        }

        /// <summary>
        /// Packs the first value into the designer's expression form and opens the code editor on
        /// it. The text is unpacked and written back only when EditText returns true, so a
        /// cancelled edit leaves the box unchanged.
        /// </summary>
        private void tbValue1Run_Click(object sender, RoutedEventArgs e)
        {
            if (this.report == null) return;
            var tb = this.tbValue1 as TextBox;

            var text = tb.Text;
            text = StiExpressionPacker.PackExpression(text, this.report.Designer, false);
            if (StiWpfTextEditor.EditText(this.report, ref text, StiCodeEditorMode.EditorCode))
                tb.Text = StiExpressionPacker.UnPackExpression(text, this.report.Designer);
        }

        /// <summary>
        /// Same edit cycle as the first value button, applied to the second value editor.
        /// </summary>
        private void tbValue2Run_Click(object sender, RoutedEventArgs e)
        {
            if (this.report == null) return;
            var tb = this.tbValue2 as TextBox;

            var text = tb.Text;
            text = StiExpressionPacker.PackExpression(text, this.report.Designer, false);
            if (StiWpfTextEditor.EditText(this.report, ref text, StiCodeEditorMode.EditorCode))
                tb.Text = StiExpressionPacker.UnPackExpression(text, this.report.Designer);
        }

        /// <summary>
        /// Same edit cycle, applied to the free expression text of expression mode.
        /// </summary>
        private void ButtonExpressionRunClick(object sender, RoutedEventArgs e)
        {
            if (this.report == null) return;
            var tb = this.textBoxExpression as TextBox;
            var text = tb.Text;
            text = StiExpressionPacker.PackExpression(text, this.report.Designer, false);
            if (StiWpfTextEditor.EditText(this.report, ref text, StiCodeEditorMode.EditorCode))
                tb.Text = StiExpressionPacker.UnPackExpression(text, this.report.Designer);
        }
        #endregion

        /// <summary>
        /// The constructor stores the owner and report, localizes the labels, and links parts of
        /// the row back to this control through their Tag values.
        /// </summary>
        public StiFilterZoneControl(StiReport report, StiColumnsFilters columnsWindow)
        {
            InitializeComponent();

            // At design time only the XAML is loaded; the runtime setup below is skipped.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            // Setting Content to null detaches the loaded element tree from this UserControl so
            // parts such as itemView can be hosted elsewhere. Their Tag is set to this so code
            // holding them can reach the control.
            this.Content = null;
            this.itemView.Tag = this;
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeView);

            this.columnsWindow = columnsWindow;
            // The column selector starts with an empty header.
            this.comboBoxColumnRun.Header = string.Empty;
            this.report = report;

            Localize();

            this.treeView.Tag = this;
        }
    }
}
