/*
 * A WPF control for one filter row inside a cloud columns-filter window. It tells the owning
 * columns window when its check state changes or when it is closed. It shows and hides its value
 * editors based on the selected item kind, data type and condition, comparing each selection with
 * localized display strings. Its three editor buttons pack the current text into an expression,
 * open a modal text editor, and unpack the edited result back into the matching box when the user
 * confirms.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using ObtaFen.Editors;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.Wizards
{
    /// <summary>
    /// Interaction logic for StiCloudFilterZoneControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public sealed partial class StiCloudFilterZoneControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Hidden while the value-1 or expression editor is open and shown again from their closed
        /// callbacks; it may be null, so every use goes through the null-conditional operator.
        /// </summary>
        private StiWindow ownerWindow;
        /// <summary>
        /// The columns window that receives this control when its check state changes or when it is
        /// closed.
        /// </summary>
        private StiCloudColumnsFilters columnsWindow;
        private StiDesignerControl designerControl;
        /// <summary>
        /// When this is null, all three editor buttons do nothing; otherwise its Designer is used
        /// to pack and unpack expression text.
        /// </summary>
        private StiReport report;
        #endregion

        #region Methods
        public StiCloudFilterZoneControl(StiDesignerControl designerControl, StiWindow ownerWindow, StiReport report, StiCloudColumnsFilters columnsWindow)
        {
            this.InitializeComponent();

            // On a design surface the constructor stops once the visual tree is built, so all four
            // fields stay null.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;
            this.ownerWindow = ownerWindow;
            StiTreeViewHelper.InitSelectionElementsOnRightButton(this.treeView);

            this.columnsWindow = columnsWindow;
            // Clears the header so the column picker starts with no caption.
            this.comboBoxColumnRun.Header = string.Empty;

            this.report = report;
            Localize();
            // Stores this control in the tree view's Tag, so code that holds only the tree view
            // can reach this control.
            this.treeView.Tag = this;
        }

        /// <summary>
        /// Each label text has every colon removed, so a localized string such as "Column:" shows
        /// as "Column".
        /// </summary>
        private void Localize()
        {
            this.panelFilter.Text = StiLocalization.Get("PropertyMain", "Filter");
            this.labelColumn.Text = StiLocalization.Get("PropertyMain", "Column").Replace(":", "");
            this.labelFieldIs.Text = StiLocalization.Get("PropertyMain", "FieldIs").Replace(":", "");
            this.labelDataType.Text = StiLocalization.Get("PropertyMain", "DataType").Replace(":", "");
            this.labelAnd.Text = StiLocalization.Get("Report", "FilterAnd").Replace(":", "");
        }

        public bool IsChecked
        {
            get
            {
                return this.panelFilter.IsChecked;
            }
            set
            {
                this.panelFilter.IsChecked = value;
            }
        }
        #endregion

        #region Handlers
        private void panelFilterCheckedChanged(object sender, EventArgs e)
        {
            this.columnsWindow.RefreshChecked(this);
        }

        private void panelFilterClosed(object sender, EventArgs e)
        {
            this.columnsWindow.RemoveFilter(this);
        }

        /// <summary>
        /// The selection is matched against localized strings, so the combo boxes must hold
        /// localized display text. The Expression item hides every value editor. DateTime uses the
        /// text boxes. Boolean shows only the boolean combo. Any other type uses the tbValue boxes
        /// with their run buttons. For example, a Number type with the Between condition shows
        /// tbValue1, tbValue2, both run buttons and the "and" label.
        /// </summary>
        private void comboBoxConditionSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only Between and NotBetween need a second value, so this flag controls the second
            // editor and the "and" label.
            bool isBetweenCondition = 
                this.comboBoxCondition.SelectedValue as string == StiLocalization.Get("PropertyEnum", "StiFilterConditionBetween") ||
                this.comboBoxCondition.SelectedValue as string == StiLocalization.Get("PropertyEnum", "StiFilterConditionNotBetween");

            if (this.comboBoxItem.SelectedValue as string == StiLocalization.Get("PropertyEnum", "StiFilterItemExpression"))
            {
                this.comboBoxDataType.Visibility =
                    this.labelDataType.Visibility =
                    this.tbValue1.Visibility =
                    this.tbValue2.Visibility =
                    this.tbValue1Run.Visibility =
                    this.tbValue2Run.Visibility =                     
                    this.textBoxValue1.Visibility =
                    this.textBoxValue2.Visibility =
                    this.labelAnd.Visibility =
                    this.comboBoxBoolean.Visibility = Visibility.Collapsed;
            }
            else
            {
                this.comboBoxDataType.Visibility =
                    this.labelDataType.Visibility = Visibility.Visible;
                if (this.comboBoxDataType.SelectedValue as string == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeDateTime"))
                {
                    this.textBoxValue1.Visibility = Visibility.Visible;
                    this.textBoxValue2.Visibility = isBetweenCondition ? Visibility.Visible : Visibility.Collapsed;
                    this.labelAnd.Visibility = isBetweenCondition ? Visibility.Visible : Visibility.Collapsed;                    
                    this.tbValue1.Visibility =
                        this.tbValue2.Visibility =
                        this.tbValue1Run.Visibility =
                        this.tbValue2Run.Visibility =                                                
                        this.comboBoxBoolean.Visibility = Visibility.Collapsed;
                }
                else if (this.comboBoxDataType.SelectedValue as string == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"))
                {
                    this.tbValue1.Visibility =
                    this.tbValue2.Visibility =
                    this.tbValue1Run.Visibility =
                    this.tbValue2Run.Visibility =
                    this.labelAnd.Visibility =
                    this.textBoxValue1.Visibility =
                    this.textBoxValue2.Visibility = Visibility.Collapsed;
                    this.comboBoxBoolean.Visibility = Visibility.Visible;
                }
                else
                {
                    this.tbValue1.Visibility = Visibility.Visible;
                    this.tbValue2.Visibility = isBetweenCondition ? Visibility.Visible : Visibility.Collapsed;
                    // Because this handler runs after the other selection handlers, it sets the
                    // run button's visibility last, replacing the value the data type handler set.
                    this.tbValue1Run.Visibility = Visibility.Visible;
                    this.tbValue2Run.Visibility = isBetweenCondition ? Visibility.Visible : Visibility.Collapsed;
                    this.labelAnd.Visibility = isBetweenCondition ? Visibility.Visible : Visibility.Collapsed;
                    this.textBoxValue1.Visibility = Visibility.Collapsed;
                    this.textBoxValue2.Visibility = Visibility.Collapsed;
                    this.comboBoxBoolean.Visibility = Visibility.Collapsed;
                }               
            }
        }

        /// <summary>
        /// For the Value item, this shows the column, condition and first value and hides the
        /// expression box. Any other item does the reverse. The condition handler then runs to
        /// settle the final visibility for the current data type and condition.
        /// </summary>
        private void comboBoxItemSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            bool isValueItemType = this.comboBoxItem.SelectedValue as string == StiLocalization.Get("PropertyEnum", "StiFilterItemValue");
            var condition = isValueItemType ? Visibility.Collapsed : Visibility.Visible;
            var value = isValueItemType ? Visibility.Visible : Visibility.Collapsed;
            this.textBoxExpression.Visibility = 
                this.buttonExpressionRun.Visibility =
                this.tbValue2.Visibility =
                this.tbValue2Run.Visibility = condition;
            this.tbValue1.Visibility =
                this.tbValue1Run.Visibility =
                this.comboBoxColumnRun.Visibility =
                this.comboBoxCondition.Visibility =
                this.labelColumn.Visibility = value;           
            this.comboBoxConditionSelectionChanged(sender, e);
        }

        /// <summary>
        /// Rebuilds the condition list for the chosen data type. String gives 8 conditions: equal,
        /// not equal, the four text matches, and the two null checks. Boolean gives 4. Expression
        /// gives 14. Any other type gives 10, adding between and the four comparisons to equality
        /// and the null checks.
        /// </summary>
        private void comboBoxDataTypeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {           
            // Run buttons are shown only for the Expression type, though the condition handler can
            // change this later.
            bool isExpression = this.comboBoxDataType.SelectedValue as string == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeExpression");
            var value = isExpression ? Visibility.Visible : Visibility.Collapsed;
            this.tbValue1Run.Visibility = value;
            this.tbValue2Run.Visibility = value;
            // Kept before clearing so the previous choice can be restored if it still fits the new
            // type.
            string oldValue = this.comboBoxCondition.Text;
            this.comboBoxCondition.Items.Clear();
                        
            this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEqualTo"));
            this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotEqualTo"));
            if (this.comboBoxDataType.SelectedValue as string != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString") &&
                this.comboBoxDataType.SelectedValue as string != StiLocalization.Get("PropertyEnum", "StiFilterDataTypeBoolean"))
            {
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBetween"));
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotBetween"));
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThan"));
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionGreaterThanOrEqualTo"));
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThan"));
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionLessThanOrEqualTo"));
            }
            if (this.comboBoxDataType.SelectedValue as string == StiLocalization.Get("PropertyEnum", "StiFilterDataTypeString") || isExpression)
            {
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionContaining"));
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionNotContaining"));
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionBeginningWith"));
                this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionEndingWith"));
            }
            this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionIsNull"));
            this.comboBoxCondition.Items.Add(StiLocalization.Get("PropertyEnum", "StiFilterConditionIsNotNull"));

            // If the old condition is still offered, it is selected again. Otherwise the first
            // item, EqualTo, is chosen. The list always holds at least four items, so index 0
            // always exists.
            foreach (string condition in this.comboBoxCondition.Items)
            {
                if (condition == oldValue)
                {
                    this.comboBoxCondition.Text = oldValue;
                    return;
                }
            }
            this.comboBoxCondition.SelectedIndex = 0;
        }       

        /// <summary>
        /// Marks the click as handled so it stops bubbling. It then hides the owner window, packs
        /// the value text, and opens the modal code editor, which calls TextBoxValue1WindowClosed
        /// when it closes.
        /// </summary>
        private void tbValue1RunClick(object sender, RoutedEventArgs e)
        {
            if (this.report == null) return;
            e.Handled = true;
            this.ownerWindow?.Hide();
            var val = StiExpressionPacker.PackExpression(this.tbValue1.Text, this.report.Designer, false);
            StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, this.report, val, StiCodeEditorMode.EditorCode, null, this.TextBoxValue1WindowClosed);
        }

        /// <summary>
        /// The sender must be the cloud text editor window. Its text is unpacked back only when
        /// ResDialogResult is true, while the owner window is shown again in either case.
        /// </summary>
        private void TextBoxValue1WindowClosed(object sender, EventArgs e)
        {
            var window = (StiCloudTextEditorWindow)sender;
            if (window.ResDialogResult)
            {
                this.tbValue1.Text = StiExpressionPacker.UnPackExpression(window.TextValue, this.report.Designer, false);
            }
            this.ownerWindow?.Show();
        }

        /// <summary>
        /// Opens the same editor for the second value, without hiding the owner window or marking
        /// the click as handled.
        /// </summary>
        private void tbValue2Run_Click(object sender, RoutedEventArgs e)
        {
            if (this.report == null) return;
            var val = StiExpressionPacker.PackExpression(this.tbValue2.Text, this.report.Designer, false);
            StiModalDialogLauncher.RunTextEditorWindow(this.designerControl, this.report, val, StiCodeEditorMode.EditorCode, null, this.TextBoxValue2WindowClosed);
        }

        /// <summary>
        /// Writes the unpacked text into tbValue2 only on a confirmed result; the owner window's
        /// visibility is not touched here.
        /// </summary>
        private void TextBoxValue2WindowClosed(object sender, EventArgs e)
        {
            var window = (StiCloudTextEditorWindow)sender;
            if (window.ResDialogResult)
            {
                this.tbValue2.Text = StiExpressionPacker.UnPackExpression(window.TextValue, this.report.Designer, false);
            }
        }

        /// <summary>
        /// Hides the owner window, packs the expression text, and opens the code editor;
        /// TextBoxExpressionWindowClosed receives the result.
        /// </summary>
        private void ButtonExpressionRunClick(object sender, RoutedEventArgs e)
        {
            if (this.report == null) return;
            ownerWindow?.Hide();
            string val = StiExpressionPacker.PackExpression(textBoxExpression.Text, report.Designer, false);
            StiModalDialogLauncher.RunTextEditorWindow(designerControl, report, val, StiCodeEditorMode.EditorCode, null, TextBoxExpressionWindowClosed);
        }

        /// <summary>
        /// Unpacks the edited text into the expression box on confirmation, then shows the owner
        /// window whether or not the edit was accepted.
        /// </summary>
        private void TextBoxExpressionWindowClosed(object sender, EventArgs e)
        {
            var window = (StiCloudTextEditorWindow)sender;
            if (window.ResDialogResult)
            {
                this.textBoxExpression.Text = StiExpressionPacker.UnPackExpression(window.TextValue, report.Designer, false);
            }
            ownerWindow?.Show();
        }
        #endregion
    }
}
