/*
 * A WPF control edits one filter condition: whether the item is a value or an expression, which
 * column it reads, its data type, the comparison, and the values compared against.
 * Selection-change handlers decide which inputs are shown and rebuild the comparison list to fit
 * the chosen data type. Every choice is matched against strings from StiLocalization, so the
 * displayed text itself is the key. Expression buttons hide the owning editor window, open a modal
 * text editor, write the result back on success and reshow the editor window. The column drop-down
 * builds its data tree on first opening through conditionZoneControl.
 */
#region Using

using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Wpf;
using StimulsoftBase = Stimulsoft.Base.Localization;
using ObtaFen.Editors;

#endregion

namespace ObtaFen.Components
{
    [DesignTimeVisible(false)]
    public partial class StiConditionItemZoneControl : UserControl, IStiConditionZoneControl
    {

        #region Fields
        /// <summary>
        /// Window that is hidden while a text editor runs and shown again with ShowDialog once that
        /// editor closes.
        /// </summary>
        private StiConditionsEditorWindow editorWindow;
        /// <summary>
        /// Passed to StiModalDialogLauncher as the host for every text editor this control opens.
        /// </summary>
        private StiDesignerControl designerControl;
        /// <summary>
        /// Its Designer packs and unpacks expression text, and it is the source the column tree is
        /// built from.
        /// </summary>
        protected StiReport report;
        /// <summary>
        /// Assigned from outside this class and dereferenced when the column drop-down opens, so it
        /// must be set before the user first opens that drop-down, or a NullReferenceException
        /// follows.
        /// </summary>
        internal StiConditionZoneControl conditionZoneControl;
        #endregion
        
        /// <summary>
        /// The three arguments are kept for the expression editors and the column tree. Nothing
        /// checks them for null.
        /// </summary>
        public StiConditionItemZoneControl(StiConditionsEditorWindow editorWindow, StiDesignerControl designerControl, StiReport report)
        {
            InitializeComponent();

            // In the XAML designer the constructor stops here, leaving the fields null and the
            // labels unlocalized.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            // The XAML tree is detached from this control's Content. itemView carries this
            // instance in its Tag, so a host that displays itemView can still reach the control.
            this.Content = null;
            this.itemView.Tag = this;
            // The column drop-down starts with no column name. This header is the string later
            // handed to BuildTreeView.
            this.dropDownButtonColumnRun.Header = string.Empty;

            this.editorWindow = editorWindow;
            this.designerControl = designerControl;
            this.report = report;

            this.Localize();
        }

        #region Methods
        /// <summary>
        /// Shows the chosen column name in the drop-down header and unchecks the button so the
        /// drop-down closes.
        /// </summary>
        public void SetTextColumn(string text)
        {
            this.dropDownButtonColumnRun.Header = text;
            this.dropDownButtonColumnRun.IsChecked = false;
        }

        public StiBaseCondition Save()
        {
            return null;
        }

        #endregion

        #region Handlers

        private void Localize()
        {
            // Colons are stripped from the localized labels, so a text such as "Column:" is shown
            // as "Column".
            this.labelColumn.Text = StimulsoftBase.StiLocalization.Get("PropertyMain", "Column").Replace(":", "");
            this.labelFieldIs.Text = StimulsoftBase.StiLocalization.Get("PropertyMain", "FieldIs").Replace(":", "");
            this.labelDataType.Text = StimulsoftBase.StiLocalization.Get("PropertyMain", "DataType").Replace(":", "");
            this.labelAnd.Text = StimulsoftBase.StiLocalization.Get("Report", "FilterAnd").Replace(":", "");
        }

        /// <summary>
        /// Sets which value inputs are visible from three choices: item kind, data type and
        /// comparison. Hidden rather than Collapsed keeps each input's layout space, so the row
        /// does not shift.
        /// </summary>
        private void ComboBoxCondition_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            string condition = this.comboBoxCondition.SelectedValue as string;
            // Only Between and NotBetween compare against two values. This flag decides whether
            // the second input and the "and" label appear.
            bool flag = condition == StimulsoftBase.StiLocalization.Get("PropertyEnum", "StiFilterConditionBetween") ||
                        condition == StimulsoftBase.StiLocalization.Get("PropertyEnum", "StiFilterConditionNotBetween");

            // An expression item needs no data type or value inputs, so every one of them is
            // hidden.
            if ((string) this.comboBoxItem.SelectedValue == StimulsoftBase.StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"))
            {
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
            }

            else
            {
                this.comboBoxDataType.Visibility = Visibility.Visible;
                this.labelDataType.Visibility = Visibility.Visible;


                if ((string)this.comboBoxDataType.SelectedValue == StimulsoftBase.StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"))
                {
                    // DateTime uses the textBoxValue inputs instead of tbValue. For example,
                    // Between shows textBoxValue1, labelAnd and textBoxValue2, while EqualTo shows
                    // only textBoxValue1.
                    Visibility AndVisibility = flag ? Visibility.Visible : Visibility.Hidden;
                    this.textBoxValue1.Visibility = Visibility.Visible;
                    this.textBoxValue2.Visibility = AndVisibility;
                    this.labelAnd.Visibility = AndVisibility;
                    this.tbValue1.Visibility = Visibility.Hidden;
                    this.tbValue2.Visibility = Visibility.Hidden;
                    this.tbValue1Run.Visibility = Visibility.Hidden;
                    this.tbValue2Run.Visibility = Visibility.Hidden;
                    this.comboBoxBoolean.Visibility = Visibility.Hidden;
                }
                else if ((string)this.comboBoxDataType.SelectedValue == StimulsoftBase.StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"))
                {
                    // Boolean uses only comboBoxBoolean, whatever the comparison is.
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
                    // Every other data type uses the tbValue boxes with their editor buttons. The
                    // second pair and labelAnd are shown only for a range comparison.
                    Visibility AndVisibility = flag ? Visibility.Visible : Visibility.Hidden;
                    this.tbValue1.Visibility = Visibility.Visible;
                    this.tbValue2.Visibility = AndVisibility;
                    this.tbValue1Run.Visibility = Visibility.Visible;
                    this.tbValue2Run.Visibility = AndVisibility;
                    this.labelAnd.Visibility = AndVisibility;
                    this.textBoxValue1.Visibility = Visibility.Hidden;
                    this.textBoxValue2.Visibility = Visibility.Hidden;
                    this.comboBoxBoolean.Visibility = Visibility.Hidden;
                }
            }
        }

        private void ComboBoxItemSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Any item other than the localized Value text counts as an expression item.
            bool fieldIsValue = (string) this.comboBoxItem.SelectedValue == StimulsoftBase.StiLocalization.Get("PropertyEnum", "StiFilterItemValue");

            var fieldVisibility = fieldIsValue ? Visibility.Visible : Visibility.Hidden;
            var expressionVisibility = !fieldIsValue ? Visibility.Visible : Visibility.Hidden;

            this.textBoxExpression.Visibility = expressionVisibility;
            this.buttonExpressionRun.Visibility = expressionVisibility;
            this.tbValue1.Visibility = fieldVisibility;
            this.tbValue2.Visibility = expressionVisibility;
            this.tbValue1Run.Visibility = fieldVisibility;
            this.tbValue2Run.Visibility = expressionVisibility;
            this.dropDownButtonColumnRun.Visibility = fieldVisibility;
            this.comboBoxCondition.Visibility = fieldVisibility;
            this.labelColumn.Visibility = fieldVisibility;
            // The condition handler runs again so the value inputs match the new item kind. Every
            // branch there reassigns tbValue1, tbValue2 and their buttons, so their final
            // visibility is decided there.
            this.ComboBoxCondition_SelectionChanged(sender, e);
        }

        private void ComboBoxDataTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The editor buttons next to the tbValue boxes are shown only when the data type is
            // Expression.
            bool flag = (string)this.comboBoxDataType.SelectedValue == StimulsoftBase.StiLocalization.Get("PropertyEnum", "StiFilterDataTypeExpression");

            Visibility visibility = flag ? Visibility.Visible : Visibility.Hidden;
            this.tbValue1Run.Visibility = visibility;
            this.tbValue2Run.Visibility = visibility;

            // The current comparison text is saved before the list is cleared, so it can be
            // restored if it is still valid.
            string text = this.comboBoxCondition.Text;
            this.comboBoxCondition.Items.Clear();
            // Equality comparisons are offered for every data type.
            this.comboBoxCondition.Items.Add(StimulsoftBase.StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            this.comboBoxCondition.Items.Add(StimulsoftBase.StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));

            // Range and ordering comparisons are offered for every type except String and Boolean.
            if ((string)this.comboBoxDataType.SelectedValue != StimulsoftBase.StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString") && (string)this.comboBoxDataType.SelectedValue != StimulsoftBase.StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"))
            {
                this.comboBoxCondition.Items.Add(StimulsoftBase.StiLocalization.Get("PropertyEnum", "StiFilterConditionBetween"));
                this.comboBoxCondition.Items.Add(StimulsoftBase.StiLocalization.Get("PropertyEnum", "StiFilterConditionNotBetween"));
                this.comboBoxCondition.Items.Add(StimulsoftBase.StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
                this.comboBoxCondition.Items.Add(StimulsoftBase.StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
                this.comboBoxCondition.Items.Add(StimulsoftBase.StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
                this.comboBoxCondition.Items.Add(StimulsoftBase.StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
            }

            // Text-matching comparisons are offered only for String.
            if ((string)this.comboBoxDataType.SelectedValue == StimulsoftBase.StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString"))
            {
                this.comboBoxCondition.Items.Add(StimulsoftBase.StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
                this.comboBoxCondition.Items.Add(StimulsoftBase.StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
                this.comboBoxCondition.Items.Add(StimulsoftBase.StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
                this.comboBoxCondition.Items.Add(StimulsoftBase.StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));
            }

            // Null checks are offered for every data type.
            this.comboBoxCondition.Items.Add(StimulsoftBase.StiLocalization.Get("PropertyEnum", "StiFilterConditionIsNull"));
            this.comboBoxCondition.Items.Add(StimulsoftBase.StiLocalization.Get("PropertyEnum", "StiFilterConditionIsNotNull"));

            // If the earlier comparison is still in the list, it stays selected. For example,
            // GreaterThan survives a switch between non-string types, but switching to String
            // drops it and the list falls back to index 0, EqualTo.
            foreach (var item in this.comboBoxCondition.Items)
            {
                if (item is string && (string)item == text)
                {
                    this.comboBoxCondition.Text = text;
                    return;
                }
            }
            this.comboBoxCondition.SelectedIndex = 0;
        }

        private void Value1Run_Click(object sender, RoutedEventArgs e)
        {
            // Marking the routed click as handled stops it from bubbling to parent elements.
            e.Handled = true;
            // The editor window is hidden before the text editor opens. Value1Run_Closed reshows
            // it.
            this.editorWindow.Hide();
            // The text is packed against the report designer before editing and unpacked again in
            // the closed handler.
            string expression = StiExpressionPacker.PackExpression(this.tbValue1.Text, this.report.Designer);
            StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, this.report, expression, StiCodeEditorMode.EditorCode, null, Value1Run_Closed);
        }

        private void Value1Run_Closed(object sender, EventArgs e)
        {
            // The sender is assumed to be the StiTextEditorWindow opened by Value1Run_Click. Any
            // other sender makes this cast throw.
            var window = (StiTextEditorWindow)sender;
            // The text is replaced only when the dialog result is true. On cancel the earlier text
            // stays.
            if (window.ResDialogResult)
            {
                this.tbValue1.Text = StiExpressionPacker.UnPackExpression(window.TextValue, this.report.Designer);
            }
            // The editor window is reshown modally whatever the dialog result was.
            this.editorWindow.ShowDialog();
        }

        /// <summary>
        /// Works like Value1Run_Click for the second value box, but leaves the click event
        /// unhandled.
        /// </summary>
        private void Value2Run_Click(object sender, RoutedEventArgs e)
        {
            this.editorWindow.Hide();
            string expression = StiExpressionPacker.PackExpression(this.tbValue2.Text, this.report.Designer);
            StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, this.report, expression, StiCodeEditorMode.EditorCode, null, Value2Run_Closed);
        }

        /// <summary>
        /// Unpacks the edited text into tbValue2 on success, then reshows the editor window in
        /// every case.
        /// </summary>
        private void Value2Run_Closed(object sender, EventArgs e)
        {
            var window = (StiTextEditorWindow)sender;
            if (window.ResDialogResult)
            {
                this.tbValue2.Text = StiExpressionPacker.UnPackExpression(window.TextValue, this.report.Designer);
            }
            this.editorWindow.ShowDialog();
        }

        /// <summary>
        /// Opens the same text editor for the expression box used by expression items.
        /// </summary>
        private void ButtonExpressionRun_Click(object sender, RoutedEventArgs e)
        {
            this.editorWindow.Hide();
            string expression = StiExpressionPacker.PackExpression(this.textBoxExpression.Text, this.report.Designer);
            StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, this.report, expression, StiCodeEditorMode.EditorCode, null, ButtonExpressionRun_Closed);
        }

        /// <summary>
        /// The expression text is written back only on a true dialog result. The editor window
        /// reopens in either case.
        /// </summary>
        private void ButtonExpressionRun_Closed(object sender, EventArgs e)
        {
            var window = (StiTextEditorWindow)sender;
            if (window.ResDialogResult)
            {
                this.textBoxExpression.Text = StiExpressionPacker.UnPackExpression(window.TextValue, this.report.Designer);
            }
            this.editorWindow.ShowDialog();
        }

        private void DropDownButtonColumnRun_Opened(object sender, RoutedEventArgs e)
        {
            // The handler unsubscribes itself, so the tree is built once, on first opening. The
            // header value at that moment is what BuildTreeView receives.
            this.dropDownButtonColumnRun.Opened -= this.DropDownButtonColumnRun_Opened;

            // The tree's Tag carries this control, so code that receives the tree can reach this
            // item.
            var treeView = new StiTreeView { Width = 250, Height = 300, Tag = this };

            this.conditionZoneControl.conditionsWindow.dataBuilder.BuildTreeView(this.report, treeView, this.dropDownButtonColumnRun.Header.ToString());

            // Double-clicks in the tree go to the conditions window's handler, not to this
            // control.
            treeView.MouseDoubleClick += this.conditionZoneControl.conditionsWindow.TreeView_MouseDoubleClick;
            
            // Sets up the tree through StiTreeViewHelper for right-button selection.
            StiTreeViewHelper.InitSelectionElementsOnRightButton(treeView);

            // The finished tree is kept as the drop-down content and reused on later openings.
            this.dropDownButtonColumnRun.DropDownContent = treeView;           
        }
        #endregion
    }
}
