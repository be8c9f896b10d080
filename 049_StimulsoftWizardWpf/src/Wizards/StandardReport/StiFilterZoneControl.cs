/*
 * Builds one filter row of the standard report wizard, where the user chooses between a value
 * comparison and a free expression, then a data type and a condition, and the row shows only the
 * editors that fit that choice. Three selection handlers drive what is visible. The item handler
 * always finishes by running the condition handler, while the data type handler rebuilds the list
 * of conditions. All choices are compared as localized display strings from StiLocalization, so
 * the combo boxes must hold strings from the same localization for any branch to match. Expression
 * fields are edited in a modal text editor built on the report, and deleting the row is left to
 * the owning StiColumnsFilters window.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace Stimulsoft.Wizard.Wpf.Wizards.StandardReport
{
    /// <summary>
    /// Interaction logic for StiFilterZoneControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed partial class StiFilterZoneControl : UserControl
    {

        #region Fields
        /// <summary>
        /// Owning filter window, which is asked to remove itemView when the row's delete button is
        /// clicked.
        /// </summary>
        private StiColumnsFilters columnsWindow;
        /// <summary>
        /// Report whose Designer packs and unpacks expression text and which is handed to the text
        /// editor; while it is null the three editor buttons do nothing.
        /// </summary>
        private StiReport report;
        #endregion

        public StiFilterZoneControl(StiReport report, StiColumnsFilters columnsWindow)
        {
            InitializeComponent();
            // In the XAML designer the constructor stops right after loading the markup, so both
            // fields stay null there.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            // Taking the loaded tree out of this control's content lets its elements, such as
            // itemView, be placed under another parent, since a WPF element can have only one
            // logical parent.
            this.Content = null;
            // The tag lets code that holds only itemView get back to this row.
            this.itemView.Tag = this;

            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeView);
            this.columnsWindow = columnsWindow;
            this.comboBoxColumnRun.Header = string.Empty;
            this.report = report;
            Localize();
            this.treeView.Tag = this;
        }

        private void Localize()
        {
            this.labelColumn.Text = StiLocalization.Get("PropertyMain", "Column");
            this.labelFieldIs.Text = StiLocalization.Get("PropertyMain", "FieldIs");
            this.labelDataType.Text = StiLocalization.Get("PropertyMain", "DataType");
            this.labelAnd.Text = StiLocalization.Get("Report", "FilterAnd");
        }

        private void ItemView_DeleteClick(object sender, System.EventArgs e)
        {
            // The row does not remove itself; the owning window takes itemView as the key of the
            // filter to drop.
            this.columnsWindow.RemoveFilter(this.itemView);
        }

        /// <summary>
        /// Sets the visibility of the value editors from the item, data type and condition
        /// selections, and runs again from the item handler every time the item changes.
        /// </summary>
        private void comboBoxConditionSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Between and not between need a second value and the "and" label, while every other
            // condition shows only the first value.
            bool isBetween =
                (string)this.comboBoxCondition.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterConditionBetween")
                || (string)this.comboBoxCondition.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterConditionNotBetween");

            // An expression filter has no data type or value fields, so everything below is hidden
            // and only the expression editor, which the item handler controls, stays in use.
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

                // Date values go into plain text boxes without editor buttons, for example two
                // boxes joined by "and" for Between.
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

                    // Boolean values are picked from comboBoxBoolean, so all text editors and the
                    // "and" label are hidden whatever the condition is.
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
                    // Remaining types use the text fields that have editor buttons; with Between
                    // on a numeric type, both fields, both buttons and "and" are shown.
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

        /// <summary>
        /// Switches the row between value mode and expression mode, then leaves the value editors
        /// to the condition handler.
        /// </summary>
        private void comboBoxItemSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Anything other than the localized Value item, including no selection, counts as
            // expression mode.
            bool isValue = (string)this.comboBoxItem.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterItemValue");
            Visibility visExpr = isValue ? Visibility.Collapsed : Visibility.Visible;
            Visibility visValue = isValue ? Visibility.Visible : Visibility.Collapsed;

            this.textBoxExpression.Visibility = visExpr;
            this.buttonExpressionRun.Visibility = visExpr;

            this.tbValue1.Visibility = visValue;
            // The condition handler called at the end sets these four again on every one of its
            // paths, so their final state comes from there.
            this.tbValue2.Visibility = visExpr;
            this.tbValue1Run.Visibility = visValue;
            this.tbValue2Run.Visibility = visExpr;

            // The column picker, the condition and the column label belong only to value filters;
            // expression filters use textBoxExpression and its button instead.
            this.comboBoxColumnRun.Visibility = visValue;
            this.comboBoxCondition.Visibility = visValue;
            this.labelColumn.Visibility = visValue;

            comboBoxConditionSelectionChanged(sender, e);
        }

        /// <summary>
        /// Rebuilds the condition list so that it offers only the conditions that suit the chosen
        /// data type, and keeps the previous condition when it is still offered.
        /// </summary>
        private void comboBoxDataTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the Expression data type makes the editor buttons visible at this point.
            bool isExpression = (string)this.comboBoxDataType.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeExpression");
            Visibility visibility = isExpression ? Visibility.Visible : Visibility.Collapsed;
            this.tbValue1Run.Visibility = visibility;
            this.tbValue2Run.Visibility = visibility;

            // Saved before the list is cleared, so that the same condition can be selected again
            // after the rebuild.
            string oldSelValue = this.comboBoxCondition.Text;
            this.comboBoxCondition.Items.Clear();
            this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));

            // Range and ordering conditions are added for every type except string and boolean, so
            // boolean ends up with equal and not equal only.
            if ((string)this.comboBoxDataType.SelectedValue != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString") &&
                (string)this.comboBoxDataType.SelectedValue != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"))
            {
                this.comboBoxCondition.Items.Add(new StiMenuItemSeparator() { Padding = new Thickness(0), Margin = new Thickness(0) });
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBetween"));
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotBetween"));

                this.comboBoxCondition.Items.Add(new StiMenuItemSeparator() { Padding = new Thickness(0), Margin = new Thickness(0) });
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));

                this.comboBoxCondition.Items.Add(new StiMenuItemSeparator() { Padding = new Thickness(0), Margin = new Thickness(0) });
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
            }

            // Text matching conditions are added for string and for expression, which means
            // expression gets both this group and the range group.
            if ((string)this.comboBoxDataType.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString") ||
                isExpression)
            {
                this.comboBoxCondition.Items.Add(new StiMenuItemSeparator() { Padding = new Thickness(0), Margin = new Thickness(0) });
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));

                this.comboBoxCondition.Items.Add(new StiMenuItemSeparator() { Padding = new Thickness(0), Margin = new Thickness(0) });
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));
            }

            // Separators are not strings, so the cast gives null and they never match; switching
            // from numeric Greater than to date keeps that condition, because date offers it too.
            foreach (object comboBoxCondition in this.comboBoxCondition.Items)
            {
                string comboBoxConditionString = comboBoxCondition as string;
                if (comboBoxConditionString != null && comboBoxConditionString == oldSelValue)
                {
                    this.comboBoxCondition.Text = oldSelValue;
                    return;
                }
            }
            // When the old condition is not offered, for example Between after switching to
            // string, the first entry, Equal to, is selected.
            this.comboBoxCondition.SelectedIndex = 0;
        }

        /// <summary>
        /// Edits tbValue1 in a modal text editor, packing the text before the editor opens and
        /// unpacking the result afterwards with the same Designer.
        /// </summary>
        private void tbValue1RunClick(object sender, RoutedEventArgs e)
        {
            if (this.report != null)
            {
                // Marking the click handled stops it from routing on to parent elements.
                e.Handled = true;
                string stringEditValue = StiExpressionPacker.PackExpression(this.tbValue1.Text, this.report.Designer, false);

                var tew = new StiTextEditorWindow(this.report, stringEditValue, true);
                var window = Window.GetWindow(this);
                // The editor gets an owner only when the row is hosted in a window, so it can
                // still open while the row is detached.
                if (window != null) tew.Owner = window;

                // If the editor is cancelled or closed, the box keeps its old text.
                if (tew.ShowDialog() == true)
                {
                    this.tbValue1.Text = StiExpressionPacker.UnPackExpression(tew.TextValue, this.report.Designer, false);
                }
            }
        }

        /// <summary>
        /// Same flow as the first value editor, applied to tbValue2.
        /// </summary>
        private void tbValue2Run_Click(object sender, RoutedEventArgs e)
        {
            if (this.report != null)
            {
                e.Handled = true;
                string stringEditValue = StiExpressionPacker.PackExpression(this.tbValue2.Text, this.report.Designer, false);

                var tew = new StiTextEditorWindow(this.report, stringEditValue, true);
                var window = Window.GetWindow(this);
                if (window != null) tew.Owner = window;

                if (tew.ShowDialog() == true)
                {
                    this.tbValue2.Text = StiExpressionPacker.UnPackExpression(tew.TextValue, this.report.Designer, false);
                }
            }
        }

        /// <summary>
        /// Same flow as the value editors, applied to textBoxExpression.
        /// </summary>
        private void ButtonExpressionRunClick(object sender, RoutedEventArgs e)
        {
            if (this.report != null)
            {
                e.Handled = true;
                string stringEditValue = StiExpressionPacker.PackExpression(this.textBoxExpression.Text, this.report.Designer, false);

                var tew = new StiTextEditorWindow(this.report, stringEditValue, true);
                var window = Window.GetWindow(this);
                if (window != null) tew.Owner = window;

                if (tew.ShowDialog() == true)
                {
                    this.textBoxExpression.Text = StiExpressionPacker.UnPackExpression(tew.TextValue, this.report.Designer, false);
                }
            }
        }
    }
}
