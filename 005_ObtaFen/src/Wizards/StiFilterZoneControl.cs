/*
 * Backs one filter row in a columns-filter window: the user picks whether the row filters a column
 * value or an expression, then a data type and a condition, and the row shows only the inputs that
 * combination needs. The three SelectionChanged handlers feed each other: the item handler sets
 * coarse visibility and then calls the condition handler, while the data-type handler rebuilds the
 * condition list and reselects an entry. All decisions compare SelectedValue with localized
 * display strings, so the combo items must come from the same StiLocalization keys. The Run
 * buttons open a modal code editor on a packed copy of a value, and the closing callback unpacks
 * the result back into the text box.
 */
using Stimulsoft.Base.Localization;
using ObtaFen.Editors;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Wpf;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.Wizards
{
    [DesignTimeVisible(false)]
    public sealed partial class StiFilterZoneControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Hidden while the first-value or expression editor is open and shown again by their
        /// closing callbacks; may be null, hence the null-conditional calls.
        /// </summary>
        private StiWindow ownerWindow;
        /// <summary>
        /// Receives the delete request for this row.
        /// </summary>
        private StiColumnsFilters columnsWindow;
        private StiDesignerControl designerControl;
        /// <summary>
        /// Editor buttons do nothing while this is null; its Designer is passed to every pack and
        /// unpack call.
        /// </summary>
        private StiReport report;
        #endregion

        public StiFilterZoneControl(StiDesignerControl designerControl, StiWindow ownerWindow, StiReport report, StiColumnsFilters columnsWindow)
        {
            InitializeComponent();
            // In design mode every field stays null and no localization runs.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            Content = null;
            // Both itemView and treeView carry this instance in Tag, so code holding only those
            // elements can reach the control that owns them.
            itemView.Tag = this;
            this.designerControl = designerControl;
            this.ownerWindow = ownerWindow;
            StiTreeViewHelper.InitSelectionElementsOnRightButton(treeView);
            this.columnsWindow = columnsWindow;
            comboBoxColumnRun.Header = string.Empty;
            this.report = report;


            this.Localize();
            treeView.Tag = this;
        }

        /// <summary>
        /// Strips colons from the label texts, so a localized "Column:" becomes "Column", and
        /// lowercases the variable label.
        /// </summary>
        private void Localize()
        {
            labelColumn.Text = StiLocalization.Get("PropertyMain", "Column").Replace(":", "");
            labelFieldIs.Text = StiLocalization.Get("PropertyMain", "FieldIs").Replace(":", "");
            labelDataType.Text = StiLocalization.Get("PropertyMain", "DataType").Replace(":", "");
            labelAnd.Text = StiLocalization.Get("Report", "FilterAnd").Replace(":", "");
            labelVariable.Text = StiLocalization.Get("PropertyMain", "Variable").ToLowerInvariant();
        }

        #region Methods.EventHandlers
        private void ItemView_DeleteClick(object sender, EventArgs e)
        {
            // Passes itemView, the element tagged with this control, rather than the control
            // itself.
            columnsWindow.RemoveFilter(itemView);
        }

        /// <summary>
        /// Checks are ordered: an expression item hides every value input; otherwise IsNull,
        /// IsNotNull and the variable condition hide them, showing the variable picker only for the
        /// variable condition; otherwise the data type chooses the inputs. For example, a numeric
        /// type with Between shows tbValue1, tbValue2, both Run buttons and labelAnd, while EqualTo
        /// hides the second box, its Run button and labelAnd.
        /// </summary>
        private void ComboBoxCondition_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null SelectedValue casts to a null string and matches none of these conditions.
            var isBetweenCondition = (string)comboBoxCondition.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterConditionBetween") ||
                (string)comboBoxCondition.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterConditionNotBetween");
            var isVariableCondition = (string)comboBoxCondition.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualToVariableOrVariableIsNull");

            if ((string)comboBoxItem.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"))
            {
                comboBoxDataType.Visibility = Visibility.Hidden;
                labelDataType.Visibility = Visibility.Hidden;

                tbValue1.Visibility = Visibility.Hidden;
                tbValue2.Visibility = Visibility.Hidden;
                tbValue1Run.Visibility = Visibility.Hidden;
                tbValue2Run.Visibility = Visibility.Hidden;

                textBoxValue1.Visibility = Visibility.Hidden;
                textBoxValue2.Visibility = Visibility.Hidden;
                labelAnd.Visibility = Visibility.Hidden;
                comboBoxBoolean.Visibility = Visibility.Hidden;
                SetVariableControlsVisibility(false);
            }
            else
            {
                comboBoxDataType.Visibility = Visibility.Visible;
                labelDataType.Visibility = Visibility.Visible;

                if ((string)comboBoxCondition.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterConditionIsNull") ||
                    (string)comboBoxCondition.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterConditionIsNotNull") ||
                    isVariableCondition)
                {
                    tbValue1.Visibility = Visibility.Hidden;
                    tbValue2.Visibility = Visibility.Hidden;
                    tbValue1Run.Visibility = Visibility.Hidden;
                    tbValue2Run.Visibility = Visibility.Hidden;
                    labelAnd.Visibility = Visibility.Hidden;

                    textBoxValue1.Visibility = Visibility.Hidden;
                    textBoxValue2.Visibility = Visibility.Hidden;
                    comboBoxBoolean.Visibility = Visibility.Hidden;
                    SetVariableControlsVisibility(isVariableCondition);
                }
                else
                {
                    // DateTime uses the textBoxValue pair and Boolean uses comboBoxBoolean; every
                    // other data type falls to the tbValue pair with its Run buttons.
                    if ((string)comboBoxDataType.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"))
                    {
                        textBoxValue1.Visibility = Visibility.Visible;
                        textBoxValue2.Visibility = isBetweenCondition ? Visibility.Visible : Visibility.Hidden;
                        labelAnd.Visibility = isBetweenCondition ? Visibility.Visible : Visibility.Hidden;

                        tbValue1.Visibility = Visibility.Hidden;
                        tbValue2.Visibility = Visibility.Hidden;
                        tbValue1Run.Visibility = Visibility.Hidden;
                        tbValue2Run.Visibility = Visibility.Hidden;
                        comboBoxBoolean.Visibility = Visibility.Hidden;
                        SetVariableControlsVisibility(false);
                    }
                    else if ((string)comboBoxDataType.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"))
                    {
                        tbValue1.Visibility = Visibility.Hidden;
                        tbValue2.Visibility = Visibility.Hidden;
                        tbValue1Run.Visibility = Visibility.Hidden;
                        tbValue2Run.Visibility = Visibility.Hidden;
                        labelAnd.Visibility = Visibility.Hidden;

                        textBoxValue1.Visibility = Visibility.Hidden;
                        textBoxValue2.Visibility = Visibility.Hidden;
                        comboBoxBoolean.Visibility = Visibility.Visible;
                        SetVariableControlsVisibility(false);
                    }
                    else
                    {
                        tbValue1.Visibility = Visibility.Visible;
                        tbValue2.Visibility = isBetweenCondition ? Visibility.Visible : Visibility.Hidden;
                        tbValue1Run.Visibility = Visibility.Visible;
                        tbValue2Run.Visibility = isBetweenCondition ? Visibility.Visible : Visibility.Hidden;
                        labelAnd.Visibility = isBetweenCondition ? Visibility.Visible : Visibility.Hidden;

                        textBoxValue1.Visibility = Visibility.Hidden;
                        textBoxValue2.Visibility = Visibility.Hidden;
                        comboBoxBoolean.Visibility = Visibility.Hidden;
                        SetVariableControlsVisibility(false);
                    }
                }
            }
        }

        /// <summary>
        /// Hidden keeps the layout space, unlike Collapsed. The parent is switched too, which also
        /// hides any other children it contains.
        /// </summary>
        private void SetVariableControlsVisibility(bool visible)
        {
            var variableVisibility = visible ? Visibility.Visible : Visibility.Hidden;
            labelVariable.Visibility = variableVisibility;
            comboBoxVariable.Visibility = variableVisibility;
            if (comboBoxVariable.Parent is FrameworkElement variableParent)
                variableParent.Visibility = variableVisibility;
        }

        private void ComboBoxItem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Anything other than the value item, including a null selection, is treated as an
            // expression.
            var isValue = (string)comboBoxItem.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterItemValue");

            var expressionVisibility = !isValue ? Visibility.Visible : Visibility.Hidden;
            var valueVisibility = isValue ? Visibility.Visible : Visibility.Hidden;

            textBoxExpression.Visibility = expressionVisibility;
            tbValue1.Visibility = valueVisibility;
            // The second value box and its Run button follow the expression flag, not the value
            // flag; the call below then resets all value inputs for the current condition.
            tbValue2.Visibility = expressionVisibility;
            tbValue1Run.Visibility = valueVisibility;
            tbValue2Run.Visibility = expressionVisibility;
            comboBoxColumnRun.Visibility = valueVisibility;
            comboBoxCondition.Visibility = valueVisibility;
            labelColumn.Visibility = valueVisibility;

            // Needed so the value inputs match the current condition and data type; without it
            // they would keep the coarse values set above.
            ComboBoxCondition_SelectionChanged(sender, e);
        }

        private void ComboBoxDataType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool isExpression = (string)comboBoxDataType.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeExpression");
            Visibility expressionVisibility = isExpression ? Visibility.Visible : Visibility.Hidden;
            // Shows the Run buttons only for the Expression data type.
            tbValue1Run.Visibility = expressionVisibility;
            tbValue2Run.Visibility = expressionVisibility;

            // Remembered so the same condition can be reselected if the rebuilt list still offers
            // it.
            var oldValue = comboBoxCondition.Text;

            comboBoxCondition.Items.Clear();

            comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));

            // Range conditions are added for every type except String and Boolean; Containing and
            // the other text-match conditions only for String and Expression; the variable
            // condition only for String. Counts: String gets 9 items, Boolean 4, Expression 14.
            if ((string)comboBoxDataType.SelectedValue != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString") &&
                (string)comboBoxDataType.SelectedValue != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"))
            {
                comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBetween"));
                comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotBetween"));
                comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
                comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
                comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
                comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
            }

            if ((string)comboBoxDataType.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString") ||
                isExpression)
            {
                comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
                comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
                comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
                comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));
            }

            comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionIsNull"));
            comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionIsNotNull"));
            if ((string)comboBoxDataType.SelectedValue == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"))
            {
                comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualToVariableOrVariableIsNull"));
            }

            // Restores the old condition by Text if present; otherwise selects index 0 (EqualTo).
            // For example, switching from String to Boolean while Containing is selected falls
            // back to EqualTo.
            foreach (string condition in comboBoxCondition.Items)
            {
                if (condition == oldValue)
                {
                    comboBoxCondition.Text = oldValue;
                    return;
                }
            }

            comboBoxCondition.SelectedIndex = 0;
        }

        private void tbValue1Run_Click(object sender, RoutedEventArgs e)
        {
            // Marks the click handled, hides the owner window and edits a packed copy of tbValue1;
            // TextBoxValue1_WindowClosed unpacks the result and shows the owner again.
            if (report != null)
            {
                e.Handled = true;
                ownerWindow?.Hide();
                string value = StiExpressionPacker.PackExpression(tbValue1.Text, report.Designer, false);
                StiModalDialogLauncher.RunTextEditorWindow(designerControl, report, value, StiCodeEditorMode.EditorCode, null, TextBoxValue1_WindowClosed, null, Visibility.Hidden);
            }
        }

        private void TextBoxValue1_WindowClosed(object sender, EventArgs e)
        {
            var window = (StiTextEditorWindow)sender;
            // The text changes only when the editor reports a confirmed result; cancelling keeps
            // the old value.
            if (window.ResDialogResult) tbValue1.Text = StiExpressionPacker.UnPackExpression(window.TextValue, report.Designer, false);
            ownerWindow?.Show();
        }

        private void tbValue2Run_Click(object sender, RoutedEventArgs e)
        {
            // Unlike the first-value path, this leaves the click unhandled and the owner window
            // visible, and its callback does not call Show.
            if (report != null)
            {
                string value = StiExpressionPacker.PackExpression(tbValue2.Text, report.Designer, false);
                StiModalDialogLauncher.RunTextEditorWindow(designerControl, report, value, StiCodeEditorMode.EditorCode, null, TextBoxValue2_WindowClosed, null, Visibility.Hidden);
            }
        }

        private void TextBoxValue2_WindowClosed(object sender, EventArgs e)
        {
            var window = (StiTextEditorWindow)sender;
            if (window.ResDialogResult) tbValue2.Text = StiExpressionPacker.UnPackExpression(window.TextValue, report.Designer, false);
        }

        private void ButtonExpressionRun_Click(object sender, RoutedEventArgs e)
        {
            if (report != null)
            {
                // Same hide, pack, edit and unpack cycle as the first value, applied to
                // textBoxExpression.
                ownerWindow?.Hide();
                string value = StiExpressionPacker.PackExpression(textBoxExpression.Text, report.Designer, false);
                StiModalDialogLauncher.RunTextEditorWindow(designerControl, report, value, StiCodeEditorMode.EditorCode, null, TextBoxExpression_WindowClosed, null, Visibility.Hidden);
            }
        }

        private void TextBoxExpression_WindowClosed(object sender, EventArgs e)
        {
            var window = (StiTextEditorWindow)sender;
            if (window.ResDialogResult) textBoxExpression.Text = StiExpressionPacker.UnPackExpression(window.TextValue, report.Designer, false);
            ownerWindow?.Show();
        }
        #endregion
    }
}
