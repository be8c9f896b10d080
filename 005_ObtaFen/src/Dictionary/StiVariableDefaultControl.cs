/*
 * Backs the default-value section of a variable editor window. It shows one group of input panels
 * for the variable's kind: a single or range date-time, time span, bool, image, plain value or
 * expression. It then passes state changes back to the owning editor. The text and expression edit
 * buttons hide the editor and open a modal text editor with the target text box as its tag. On
 * close, confirmed text is written back to that box and the editor is shown again. Images come
 * from a file dialog or a drag-drop and are stored in Editor.VariableImage.
 */
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using ObtaFen.Editors;
using ObtaFen.Helpers;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Check;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Controls.Wpf;
using MouseButtonEventArgs = System.Windows.Input.MouseButtonEventArgs;
using RoutedEventArgs = System.Windows.RoutedEventArgs;
using HorizontalAlignment = System.Windows.HorizontalAlignment;

namespace ObtaFen.Dictionary
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiVariableDefaultControl
    {
        #region Properties
        /// <summary>
        /// Yields null while Editor is unassigned, through the null-conditional access.
        /// </summary>
        StiReport Report => Editor?.Report;
        /// <summary>
        /// Most handlers and the date-time panel initializers dereference this without a null
        /// check, so it must be assigned before they run.
        /// </summary>
        internal StiVariableV2EditWindow Editor { get; set; }
        internal StiPanel PanelImage => panelImage;
        /// <summary>
        /// These accessors expose the XAML-generated fields as internal read-only properties, so
        /// code outside the class can reach the individual inputs.
        /// </summary>
        internal StiComboBox ComboBoxInitBy => comboBoxInitBy;
        internal StiCheckBox CheckBoxNotAssigned => checkBoxNotAssigned;
        internal StiCheckBox CheckBoxNotAssignedFrom => checkBoxNotAssignedFrom;
        internal StiCheckBox CheckBoxNotAssignedTo => checkBoxNotAssignedTo;
        internal StiCheckBox CheckBoxTimeSpanNotAssigned => checkBoxTimeSpanNotAssigned;
        internal StiCheckBox CheckBoxTimeSpanFromNotAssigned => checkBoxTimeSpanFromNotAssigned;
        internal StiCheckBox CheckBoxTimeSpanToNotAssigned => checkBoxTimeSpanToNotAssigned;
        internal StiTextBox TextBoxInitByExpression => textBoxInitByExpression;
        internal StiTextBox TextBoxInitByExpressionFrom => textBoxInitByExpressionFrom;
        internal StiTextBox TextBoxInitByExpressionTo => textBoxInitByExpressionTo;
        internal StiTextBox ButtonEditDefaultValue => buttonEditDefaultValue;
        internal StiTextBox ButtonEditDefaultValueFrom => buttonEditDefaultValueFrom;
        internal StiTextBox ButtonEditDefaultValueTo => buttonEditDefaultValueTo;
        internal StiDatePicker DateTimePickerDefaultValue => dateTimePickerDefaultValue;
        internal StiDatePicker DateTimePickerDefaultValueFrom => dateTimePickerDefaultValueFrom;
        internal StiDatePicker DateTimePickerDefaultValueTo => dateTimePickerDefaultValueTo;
        internal TimeSpanPicker TimeSpanPickerDefaultValue => timeSpanPickerDefaultValue;
        internal TimeSpanPicker TimeSpanPickerDefaultValueFrom => timeSpanPickerDefaultValueFrom;
        internal TimeSpanPicker TimeSpanPickerDefaultValueTo => timeSpanPickerDefaultValueTo;
        internal StiButton ButtonImageRemove => buttonImageRemove;
        /// <summary>
        /// Reads true only when the checkbox is exactly checked; an indeterminate (null) state
        /// reads as false.
        /// </summary>
        internal bool VariableDefaultValue { get { return (checkBoxDefaultValue.IsChecked == true); } set { checkBoxDefaultValue.IsChecked = value; } }
        internal bool VariableReadOnly { get { return (checkBoxReadOnly.IsChecked == true); } set { checkBoxReadOnly.IsChecked = value; } }
        #endregion

        #region Methods

        /// <summary>
        /// Fills all captions from the localization tables and rebuilds the init-by choices; the
        /// range From and To labels share the same strings for every value kind.
        /// </summary>
        private void Localize()
        {
            #region Localize
            labelImage.Text = Loc.GetMain("Image");

            labelDefaultDateTimeValue.Text = Loc.GetCleaned("Report", "LabelValue");
            labelDateTimeValueFrom.Text = Loc.GetMain("RangeFrom");
            labelDateTimeValueTo.Text = Loc.GetMain("RangeTo");

            labelDefaultValue.Text = Loc.GetCleaned("Report", "LabelValue");
            labelTimeSpanValueFrom.Text = Loc.GetMain("RangeFrom");
            labelTimeSpanValueTo.Text = Loc.GetMain("RangeTo");

            labelDefaultTimeSpanValue.Text = Loc.GetCleaned("Report", "LabelValue");

            labelValueFrom.Text = Loc.GetMain("RangeFrom");
            labelValueTo.Text = Loc.GetMain("RangeTo");

            labelDefaultExpression.Text = Loc.GetCleaned("Report", "LabelExpression");
            labelExpressionFrom.Text = Loc.GetMain("RangeFrom");
            labelExpressionTo.Text = Loc.GetMain("RangeTo");

            labelInitBy.Text = Loc.GetMain("InitBy");
            checkBoxReadOnly.Content = Loc.GetMain("ReadOnly");

            checkBoxDefaultValue.Content = Loc.GetCleaned("Report", "LabelDefaultValue");
            checkBoxNotAssigned.Content = Loc.GetReport("NotAssigned");
            checkBoxNotAssignedFrom.Content = Loc.GetReport("NotAssigned");
            checkBoxNotAssignedTo.Content = Loc.GetReport("NotAssigned");
            checkBoxTimeSpanNotAssigned.Content = Loc.GetReport("NotAssigned");
            checkBoxTimeSpanFromNotAssigned.Content = Loc.GetReport("NotAssigned");
            checkBoxTimeSpanToNotAssigned.Content = Loc.GetReport("NotAssigned");

            labelExpressionSample.Text = $"{Loc.Get("FormFormatEditor", "Sample")}:";
            labelExpressionSampleRange.Text = $"{Loc.Get("FormFormatEditor", "Sample")}:";

            labelValueSample.Text = $"{Loc.Get("FormFormatEditor", "Sample")}:";
            labelValueSampleRange.Text = $"{Loc.Get("FormFormatEditor", "Sample")}:";

            // The combo items are cleared first so a repeated call does not duplicate them. Item
            // order is meaningful: index 0 is the value mode and index 1 the expression mode, and
            // the constructor selects index 0.
            comboBoxInitBy.BeginInit();
            comboBoxInitBy.Items.Clear();
            comboBoxInitBy.Items.Add(Loc.GetEnum("StiFilterItemValue"));
            comboBoxInitBy.Items.Add(Loc.GetEnum("StiFilterItemExpression"));
            comboBoxInitBy.EndInit();

            buttonImageOpen.ToolTip = StiToolTipHelper.Get(Loc.Get("Buttons", "Open"), System.Windows.Controls.Primitives.PlacementMode.Bottom);
            buttonImageRemove.ToolTip = StiToolTipHelper.Get(Loc.Get("Buttons", "Remove"), System.Windows.Controls.Primitives.PlacementMode.Bottom);

            #endregion
        }
        /// <summary>
        /// Assigns icon content to the six edit buttons and to the image open and remove buttons;
        /// each button gets its own ToImage() result.
        /// </summary>
        private void DoScaling()
        {
            #region ImageScaling

            buttonEditInitByValue.Content = StiDesignerWpfImages.Actions.EditSmall().ToImage();
            buttonEditInitByValueFrom.Content = StiDesignerWpfImages.Actions.EditSmall().ToImage();
            buttonEditInitByValueTo.Content = StiDesignerWpfImages.Actions.EditSmall().ToImage();
            buttonEditInitByExpression.Content = StiDesignerWpfImages.Actions.EditSmall().ToImage();
            buttonEditInitByExpressionFrom.Content = StiDesignerWpfImages.Actions.EditSmall().ToImage();
            buttonEditInitByExpressionTo.Content = StiDesignerWpfImages.Actions.EditSmall().ToImage();
            buttonImageRemove.Content = StiDesignerWpfImages.Actions.Remove().ToImage();
            buttonImageOpen.Content = StiControlsWpfImages.Actions.OpenFile().ToImage();
            #endregion
        }
        /// <summary>
        /// Reports whether layout has already given the control a nonzero height; before the first
        /// layout pass ActualHeight is 0, so this returns false.
        /// </summary>
        internal bool CalculateHeight()
        {
            return ActualHeight > 0;
        }

        /// <summary>
        /// Delegates to the editor so it can refresh its dependent controls; nothing happens when
        /// no editor is set.
        /// </summary>
        private void CheckStates()
        {
            Editor?.CheckStates();
        }

        /// <summary>
        /// Each of the eleven panels becomes visible only if it is passed in, and every other panel
        /// collapses. A null or empty argument collapses all of them. For example,
        /// InitPanels(panelInitBy, panelInitByBool) shows those two panels and collapses the
        /// remaining nine.
        /// </summary>
        internal void InitPanels(params Grid[] cs)
        {
            panelInitByTimeSpan.Visibility = (cs != null) && cs.Contains(panelInitByTimeSpan) ? Visibility.Visible : Visibility.Collapsed;
            panelInitByDateTime.Visibility = (cs != null) && cs.Contains(panelInitByDateTime) ? Visibility.Visible : Visibility.Collapsed;
            panelInitByValue.Visibility = (cs != null) && cs.Contains(panelInitByValue) ? Visibility.Visible : Visibility.Collapsed;
            panelInitByExpression.Visibility = (cs != null) && cs.Contains(panelInitByExpression) ? Visibility.Visible : Visibility.Collapsed;
            panelInitByImage.Visibility = (cs != null) && cs.Contains(panelInitByImage) ? Visibility.Visible : Visibility.Collapsed;
            panelInitByBool.Visibility = (cs != null) && cs.Contains(panelInitByBool) ? Visibility.Visible : Visibility.Collapsed;
            panelInitBy.Visibility = (cs != null) && cs.Contains(panelInitBy) ? Visibility.Visible : Visibility.Collapsed;
            panelInitByDateTimeRange.Visibility = (cs != null) && cs.Contains(panelInitByDateTimeRange) ? Visibility.Visible : Visibility.Collapsed;
            panelInitByTimeSpanRange.Visibility = (cs != null) && cs.Contains(panelInitByTimeSpanRange) ? Visibility.Visible : Visibility.Collapsed;
            panelInitByValueRange.Visibility = (cs != null) && cs.Contains(panelInitByValueRange) ? Visibility.Visible : Visibility.Collapsed;
            panelInitByExpressionRange.Visibility = (cs != null) && cs.Contains(panelInitByExpressionRange) ? Visibility.Visible : Visibility.Collapsed;
        }

        internal void InitSingleImagePanels()
        {
            InitPanels(panelInitByImage);
        }

        internal void InitSingleDateTimePanels()
        {
            // Switches the picker to custom format, then supplies the pattern that matches the
            // editor's date-time type.
            DateTimePickerDefaultValue.Format = DateTimePickerFormat.Custom;
            dateTimePickerDefaultValue.CustomFormat = GetVariableDateTimeFormat(Editor.VariableDateTimeType);
            InitPanels(panelInitBy, panelInitByDateTime);
        }

        internal void InitSingleTimeSpanPanels()
        {
            InitPanels(panelInitBy, panelInitByTimeSpan);
        }

        internal void InitSingleBoolPanels()
        {
            InitPanels(panelInitBy, panelInitByBool);
        }

        /// <summary>
        /// Byte-array variables use the same plain value panel as the other non-specialized types.
        /// </summary>
        internal void InitSingleByteArrayPanels()
        {
            InitPanels(panelInitBy, panelInitByValue);
        }

        internal void InitSingleOthersPanels()
        {
            InitPanels(panelInitBy, panelInitByValue);
        }

        /// <summary>
        /// The InitPanels call collapses panelInitBy because it is not passed in. The next line
        /// then re-shows it unless the given type is the WPF Image control type.
        /// </summary>
        internal void InitSingleExpressionsPanels(StiType type)
        {
            InitPanels(panelInitByExpression);
            // A null type counts as not an image, so the init-by panel is shown for it.
            panelInitBy.Visibility = (type == null || type.Type != typeof(System.Windows.Controls.Image)).ToVisibility();
        }

        internal void InitRangeDateTimePanels()
        {
            DateTimePickerDefaultValueFrom.Format = DateTimePickerFormat.Custom;
            DateTimePickerDefaultValueTo.Format = DateTimePickerFormat.Custom;
            // Both range pickers get one shared pattern, so From and To always display the same
            // way.
            DateTimePickerDefaultValueFrom.CustomFormat = DateTimePickerDefaultValueTo.CustomFormat = GetVariableDateTimeFormat(Editor.VariableDateTimeType);
            InitPanels(panelInitBy, panelInitByDateTimeRange);
        }

        internal void InitRangeTimeSpanPanels()
        {
            InitPanels(panelInitBy, panelInitByTimeSpanRange);
        }

        internal void InitRangeOthersPanels()
        {
            InitPanels(panelInitBy, panelInitByValueRange);
        }

        internal void InitRangeExpressionPanels()
        {
            InitPanels(panelInitBy, panelInitByExpressionRange);
        }

        /// <summary>
        /// Maps the variable's date-time type to a display pattern. Date gives "dd.MM.yyyy", Time
        /// gives "HH:mm:ss", and any other value combines both patterns with a comma.
        /// </summary>
        string GetVariableDateTimeFormat(StiDateTimeType type)
        {
            switch (type)
            {
                case StiDateTimeType.Date:
                    return "dd.MM.yyyy";
                case StiDateTimeType.Time:
                    return "HH:mm:ss";
                default:
                    return "dd.MM.yyyy, HH:mm:ss";
            }
        }

        #endregion

        #region Handles
        /// <summary>
        /// Switching between value and expression mode makes the editor re-evaluate which inputs
        /// apply.
        /// </summary>
        private void ComboBoxInitBy_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            CheckStates();
        }

        /// <summary>
        /// The editor is hidden first so the modal text editor stands alone. The target text box is
        /// chosen by comparing the sender with the three value edit buttons.
        /// </summary>
        private void ButtonEdit_Click(object sender, RoutedEventArgs e)
        {
            Editor.Hide();

            StiTextBox control = null;
            if (sender == buttonEditInitByValue) control = buttonEditDefaultValue;
            if (sender == buttonEditInitByValueFrom) control = buttonEditDefaultValueFrom;
            if (sender == buttonEditInitByValueTo) control = buttonEditDefaultValueTo;

            // The target box travels as the window's tag, so one close handler can serve all three
            // buttons.
            StiModalDialogLauncher.RunTextEditorWindow(Editor.DesignerControl, Editor.Report, control.Text, StiCodeEditorMode.EditorCode, null,
                TextBoxDefaultValueFrom_WindowClosed, control, Visibility.Collapsed);
        }
        
        /// <summary>
        /// Reads the target box back from the window's tag. The box is overwritten only when the
        /// dialog result is positive; the editor is shown again in either case.
        /// </summary>
        private void TextBoxDefaultValueFrom_WindowClosed(object sender, EventArgs e)
        {
            var win = sender as StiTextEditorWindow;
            var control = win.Tag as StiTextBox;

            if (win.ResDialogResult)
                control.Text = win.TextValue;

            Editor.ShowDialog();
        }

        /// <summary>
        /// Follows the same hide, edit and restore sequence as the value buttons, but opens the
        /// editor in application-expression mode and targets the expression text boxes.
        /// </summary>
        private void ButtonEditExpression_Click(object sender, RoutedEventArgs e)
        {
            Editor.Hide();

            StiTextBox control = null;
            if (sender == buttonEditInitByExpression) control = textBoxInitByExpression;
            if (sender == buttonEditInitByExpressionFrom) control = textBoxInitByExpressionFrom;
            if (sender == buttonEditInitByExpressionTo) control = textBoxInitByExpressionTo;

            StiModalDialogLauncher.RunTextEditorWindow(Editor.DesignerControl, Editor.Report, control.Text, StiCodeEditorMode.EditorAppExpression, null,
                EditInitByExpression_WindowClosed, control, Visibility.Collapsed);
        }

        /// <summary>
        /// The new expression text is applied only on a positive dialog result, and the editor is
        /// re-shown regardless.
        /// </summary>
        private void EditInitByExpression_WindowClosed(object sender, EventArgs e)
        {
            var win = sender as StiTextEditorWindow;
            var control = win.Tag as StiTextBox;

            if (win.ResDialogResult)
                control.Text = win.TextValue;

            Editor.ShowDialog();
        }

        /// <summary>
        /// When checked for a DateTime, DateTimeOffset or DateOnly variable, this moves the
        /// editor's type-mode combo to index 1.
        /// </summary>
        private void CheckBoxNotAssigned_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxNotAssigned.IsChecked == true)
            {
                if (Editor.VariableType == typeof(DateTime) || Editor.VariableType == typeof(DateTimeOffset) || Editor.VariableType == typeof(DateOnly))
                    Editor.ComboBoxTypeMode.SelectedIndex = 1;
            }

            // The picker stays disabled while the box is checked; unchecked or indeterminate
            // re-enables it.
            dateTimePickerDefaultValue.IsEnabled = checkBoxNotAssigned.IsChecked != true;
        }

        /// <summary>
        /// The From and To pickers follow their own not-assigned boxes independently of each other.
        /// </summary>
        private void CheckBoxNotAssignedFrom_CheckedChanged(object sender, EventArgs e)
        {
            dateTimePickerDefaultValueFrom.IsEnabled = checkBoxNotAssignedFrom.IsChecked != true;
        }

        private void CheckBoxNotAssignedTo_CheckedChanged(object sender, EventArgs e)
        {
            dateTimePickerDefaultValueTo.IsEnabled = checkBoxNotAssignedTo.IsChecked != true;
        }

        /// <summary>
        /// Reuses the open-button handler, passing null arguments that the handler never reads.
        /// </summary>
        private void PanelImage_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            ButtonImageOpen_Click(null, null);
        }

        /// <summary>
        /// An image is taken only when the dialog returns OK and the resource size check accepts
        /// the file. It is loaded with the arguments 100 and 100. Any exception is shown to the
        /// user instead of being propagated.
        /// </summary>
        private void ButtonImageOpen_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                using (var openFile = new OpenFileDialog())
                {
                    openFile.Filter = StiFileDialogHelper.GetImageFilter();
                    openFile.RestoreDirectory = true;

                    if (openFile.ShowDialog() == DialogResult.OK && StiMaximumResourceSizeMessageBox.Check(Editor, openFile.FileName))
                        Editor.VariableImage = StiImageHelper.FromFile(openFile.FileName, 100, 100);
                }
            }
            catch (Exception ex)
            {
                StiWpfExceptionProvider.Show(ex);
            }
        }

        /// <summary>
        /// Clearing the image goes through the same editor property that loading uses.
        /// </summary>
        private void ButtonImageRemove_Click(object sender, RoutedEventArgs e)
        {
            Editor.VariableImage = null;
        }

        /// <summary>
        /// Checking read-only disables the request-from-user option and forces it off. Unchecking
        /// re-enables the option but leaves its value false.
        /// </summary>
        private void CheckBoxReadOnly_CheckedChanged(object sender, EventArgs e)
        {
            Editor.VariableRequestFromUserEnabled = checkBoxReadOnly.IsChecked != true;
            if (checkBoxReadOnly.IsChecked == true)
            {
                Editor.VariableRequestFromUser = false;
            }
            CheckStates();
        }

        /// <summary>
        /// The event is marked handled before the data is inspected, so the drop is consumed even
        /// when it holds no image.
        /// </summary>
        private void PanelImage_PreviewDrop(object sender, System.Windows.DragEventArgs e)
        {
            e.Handled = true;

            var fileNames = e.Data.GetData(System.Windows.DataFormats.FileDrop) as string[];

            if (fileNames != null)
            {
                // Only the first dropped file with an image extension is used; null entries are
                // skipped, and the extension is lowercased before the type check.
                foreach (var file in fileNames.Where(f => f != null))
                {
                    var exts = System.IO.Path.GetExtension(file).ToLowerInvariant();

                    if (StiResourceTypeHelper.IsImageType(exts))
                    {
                        // The variable's name and alias are updated from the file name before the
                        // size check. A file then rejected for its size has still renamed the
                        // variable.
                        Editor.UpdateNameAndAlias(System.IO.Path.GetFileNameWithoutExtension(file).Normalize());

                        if (!StiMaximumResourceSizeMessageBox.Check(Editor, file))
                            break;

                        // Unlike the file dialog path, a dropped image is loaded through
                        // TryFromFile with the arguments 200 and 200; the loop stops after this
                        // one file.
                        Editor.VariableImage = StiImageHelper.TryFromFile(file, 200, 200);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Offers a drop only while the dragged data contains a file whose extension is an image
        /// type. File drops without one get DragDropEffects.None, and drags that are not file drops
        /// leave Effects untouched.
        /// </summary>
        private void PanelImage_PreviewDragOver(object sender, System.Windows.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(System.Windows.DataFormats.FileDrop, false))
            {
                var fileNames = e.Data.GetData(System.Windows.DataFormats.FileDrop) as string[];
                if (fileNames != null)
                {
                    foreach (var file in fileNames.Where(f => f != null))
                    {
                        var exts = System.IO.Path.GetExtension(file).ToLowerInvariant();

                        if (StiResourceTypeHelper.IsImageType(exts))
                        {
                            e.Effects = System.Windows.DragDropEffects.All;
                            return;
                        }
                    }
                }
                e.Effects = System.Windows.DragDropEffects.None;
            }
        }


        #endregion

        /// <summary>
        /// InitializeComponent must run first because every later line uses the generated fields.
        /// The pickers start at the current local time.
        /// </summary>
        public StiVariableDefaultControl()
        {
            InitializeComponent();
            // A null background draws nothing and leaves the empty areas of the control not
            // hit-testable in WPF.
            Background = null;

            dateTimePickerDefaultValue.CurrentlySelectedDate = DateTime.Now;
            dateTimePickerDefaultValueFrom.CurrentlySelectedDate = DateTime.Now;
            dateTimePickerDefaultValueTo.CurrentlySelectedDate = DateTime.Now;

            Localize();
            DoScaling();

            // This runs after Localize, so the combo already holds its two items and index 0
            // selects value mode. The resulting selection change reaches CheckStates, which does
            // nothing while Editor is still unset.
            comboBoxInitBy.SelectedIndex = 0;
        }
    }
}
