/*
 * Provides a WPF dialog for creating or editing a report's user-defined function: its name,
 * category, description, return type, typed arguments and script bodies in C#, VB, JavaScript and
 * Blockly. The constructor keeps the incoming function, clones it into a working copy and fills
 * the controls from that copy. Only then does it wire the change handlers, so each later edit
 * updates the copy and redraws a signature header formatted for the report's script language.
 * Argument editing goes through a list whose items carry argument objects in their Tag, with a
 * side panel tied to the selected one through lastSelectedArgument. OK validates the name, then
 * copies the working state and cloned arguments back onto the original; Cancel and Escape close
 * without touching it, and Save Copy closes with a true result and a flag set.
 */
using System;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Input;
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Help;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.Helpers;
using ObtaFen.Images;
using ObtaFen.Helpers;
using ObtaFen.Editors;

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// Логика взаимодействия для StiUserFunctionEditorWindow.xaml
    /// </summary>
    public partial class StiUserFunctionEditorWindow : StiWindow
    {
        #region Class

        /// <summary>
        /// Pairs a function argument type with its C# type name so it can be listed and shown in
        /// combo boxes; ToString returns that name, and the enum value is kept so a selection can
        /// be mapped back.
        /// </summary>
        internal sealed class StiUserFunctionType
        {
            #region Properties

            public string Name { get; }

            public StiUserFunctionArgumentType Type { get; }

            #endregion

            #region Methods.override

            public override string ToString()
            {
                return this.Name;
            }

            #endregion

            #region Constructors

            public StiUserFunctionType(StiUserFunctionArgumentType type)
            {
                this.Type = type;
                // The name always uses C# spelling, whatever the report's script language, because
                // it is only used as display text in the type lists.
                this.Name = StiUserFunctionHelper.ConvertArgumentTypeToString(type, StiReportLanguageType.CSharp);
            }

            #endregion
        }

        #endregion

        #region Fields
        
        /// <summary>
        /// Designer host; its parameters supply the root window that owns the nested code and
        /// Blockly editors.
        /// </summary>
        private StiDesignerControl designerControl;
        /// <summary>
        /// Report whose script language picks the signature format and whose existing names are
        /// checked for duplicates on OK.
        /// </summary>
        private StiReport report = null;
        /// <summary>
        /// True when editing an existing function: it sets the title, chooses stored scripts over
        /// generated templates, and shows the Save Copy button.
        /// </summary>
        private bool isEditMode = false;
        /// <summary>
        /// Working clone of the function; every handler writes here, so closing without OK leaves
        /// the original untouched.
        /// </summary>
        private StiUserFunction function = null;
        /// <summary>
        /// Argument currently shown in the type and name side panel; null when nothing is selected,
        /// in which case the side-panel handlers return early.
        /// </summary>
        private StiUserFunctionArgumentValue lastSelectedArgument = null;
        /// <summary>
        /// The function instance passed to the constructor; only ButtonOK_Click writes to it,
        /// copying fields from the controls and the working clone.
        /// </summary>
        private StiUserFunction defaultFunction = null;
        #endregion

        #region Properties

        /// <summary>
        /// Set only by the Save Copy button; it stays false after OK, so a true dialog result can
        /// be told apart by this flag.
        /// </summary>
        public bool CopyModeActivated { get; set; } = false;

        #endregion

        #region Methods

        #region Localize

        /// <summary>
        /// Performs localization of the controls.
        /// </summary>
        private void Localize()
        {
            // Reads isEditMode, so the constructor must set that field before calling Localize.
            this.Title = isEditMode 
                ? StiLocalization.Get("UserFunctionEditor", "UserFunctionEdit") 
                : StiLocalization.Get("UserFunctionEditor", "UserFunctionNew");

            this.buttonSaveCopy.Content = StiLocalization.Get("Buttons", "SaveCopy");
            // Ampersands are stripped from the localized captions before they appear on the
            // buttons.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "");

            this.labelArgumentType.Text = StiLocalization.Get("UserFunctionEditor", "ArgumentType");
            this.labelArgumentName.Text = StiLocalization.Get("UserFunctionEditor", "ArgumentName");
            this.buttonAddArgument.Content = StiLocalization.Get("Buttons", "Add");

            this.labelNoBlockly.Text = StiLocalization.Get("FormStyleDesigner", "NotSpecified");

            // The category list is rebuilt from scratch, so the selected index is saved first and
            // restored after EndInit; the item order must match the StiFunctionCategory values
            // because ReadData and the category handler convert between them by index.
            var index = this.comboBoxCategory.SelectedIndex;
            this.comboBoxCategory.BeginInit();
            {
                this.comboBoxCategory.Items.Clear();
                this.comboBoxCategory.Items.Add("Date");
                this.comboBoxCategory.Items.Add("DateTime");
                this.comboBoxCategory.Items.Add("Drawing");
                this.comboBoxCategory.Items.Add("Math");
                this.comboBoxCategory.Items.Add("Programming");
                this.comboBoxCategory.Items.Add("Strings");
                this.comboBoxCategory.Items.Add("Totals");
                // The eighth entry, at index 7, must line up with StiFunctionCategory.Custom for
                // the custom-category box to appear when it is chosen.
                this.comboBoxCategory.Items.Add(StiLocalization.Get("FormFormatEditor", "Custom"));
            }
            this.comboBoxCategory.EndInit();
            this.comboBoxCategory.SelectedIndex = index;

            this.groupScript.Header = StiLocalization.Get("UserFunctionEditor", "Script");
            this.labelCustomCategory.Text = StiLocalization.Get("UserFunctionEditor", "CustomCategory");
            this.labelReturnType.Text = StiLocalization.Get("UserFunctionEditor", "ReturnType");
            this.labelArguments.Text = StiLocalization.Get("PropertyMain", "Arguments");
            this.labelName.Text = StiLocalization.Get("PropertyMain", "Name");
            this.labelCategory.Text = StiLocalization.Get("PropertyMain", "Category");
            this.labelDescription.Text = StiLocalization.Get("PropertyMain", "Description");
            // The sample caption gets a colon appended after the localized text.
            this.labelScriptSample.Text = Loc.Get("FormFormatEditor", "Sample") + ":";

            this.buttonEditBlockly.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("UserFunctionEditor", "EditWithBlockly"), System.Windows.Controls.Primitives.PlacementMode.Center);
            this.buttonEditCSharp.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("UserFunctionEditor", "EditCode"), System.Windows.Controls.Primitives.PlacementMode.Center);
            this.buttonEditJS.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("UserFunctionEditor", "EditCode"), System.Windows.Controls.Primitives.PlacementMode.Center);
            this.buttonEditVB.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("UserFunctionEditor", "EditCode"), System.Windows.Controls.Primitives.PlacementMode.Center);
        }

        #endregion

        #region Help Methods

        /// <summary>
        /// Builds one combo item: a horizontal panel holding a type icon and the C# type name, with
        /// the enum value in Tag so the selection handlers can cast it back. A new panel is made on
        /// every call because a WPF element can have only one parent, which is why ReadData calls
        /// this twice per type, once for each combo box. Hit testing is turned off on the panel and
        /// its children.
        /// </summary>
        private static object GetItemContent(StiUserFunctionType funcType)
        {
            var par = new StackPanel()
            {
                Tag = funcType.Type,
                IsHitTestVisible = false,
                Orientation = Orientation.Horizontal               
            };
            Image image = null;

            // Related types share one icon: both float kinds, the four date and time kinds, and
            // every integer width including Byte; any other value, such as Object, falls back to
            // the string icon.
            switch (funcType.Type)
            {
                case StiUserFunctionArgumentType.Float:
                case StiUserFunctionArgumentType.Float1:
                    image = StiControlsWpfImages.Dictionary.VariableFloat().ToImage();
                    break;

                case StiUserFunctionArgumentType.Decimal:
                    image = StiControlsWpfImages.Dictionary.VariableDecimal().ToImage();
                    break;

                case StiUserFunctionArgumentType.DateTime:
                case StiUserFunctionArgumentType.Date:
                case StiUserFunctionArgumentType.Time:
                case StiUserFunctionArgumentType.DateTimeOffset:
                    image = StiControlsWpfImages.Dictionary.VariableDateTime().ToImage();
                    break;

                case StiUserFunctionArgumentType.Bool:
                    image = StiControlsWpfImages.Dictionary.VariableBool().ToImage();
                    break;

                case StiUserFunctionArgumentType.Integer:
                case StiUserFunctionArgumentType.Int16:
                case StiUserFunctionArgumentType.UInt16:
                case StiUserFunctionArgumentType.Int32:
                case StiUserFunctionArgumentType.UInt32:
                case StiUserFunctionArgumentType.Int64:
                case StiUserFunctionArgumentType.UInt64:
                case StiUserFunctionArgumentType.Byte:
                    image = StiControlsWpfImages.Dictionary.VariableInt().ToImage();
                    break;

                case StiUserFunctionArgumentType.Char:
                    image = StiControlsWpfImages.Dictionary.VariableChar().ToImage();
                    break;

                default:
                    image = StiControlsWpfImages.Dictionary.VariableString().ToImage();
                    break;
            }
            var text = new TextBlock
            {
                Text = funcType.Name,
                VerticalAlignment= VerticalAlignment.Center,
                Margin = new Thickness(6, 0, 0, 0)
            };

            par.Children.Add(image);
            par.Children.Add(text);

            return par;
        }

        /// <summary>
        /// Shows or hides the argument type label and combo together; the name and custom-category
        /// helpers below follow the same pattern.
        /// </summary>
        private void SetPanelArgumentTypeVisibleState(bool state)
        {
            var vis = state.ToVisibility();
            this.labelArgumentType.Visibility = vis;
            this.comboBoxArgumentType.Visibility = vis;
        }

        private void SetPanelArgumentNameVisibleState(bool state)
        {
            var vis = state.ToVisibility();
            this.labelArgumentName.Visibility = vis;
            this.textBoxArgumentName.Visibility = vis;
        }

        private void SetPanelCustomCategoryVisibleState(bool state)
        {
            var vis = state.ToVisibility();
            this.labelCustomCategory.Visibility = vis;
            this.textBoxCustomCategory.Visibility = vis;

        }

        /// <summary>
        /// Loads the edit-button icons and the Blockly placeholder image, the latter at medium size
        /// with smart-medium scaling.
        /// </summary>
        private void DoScaling()
        {
            this.buttonEditBlockly.Content = StiControlsWpfImages.Actions.Edit().ToImage();
            this.buttonEditCSharp.Content = StiControlsWpfImages.Actions.Edit().ToImage();
            this.buttonEditVB.Content = StiControlsWpfImages.Actions.Edit().ToImage();
            this.buttonEditJS.Content = StiControlsWpfImages.Actions.Edit().ToImage();

            StiDesignerWpfImages.Actions.Blockly(StiImageSize.Medium).InitImage(this.imageNoBlocky, StiScaleImageMode.SmartMedium);
        }

        /// <summary>
        /// Shows the sample only on the code tabs and hides it on the Blocks tab; the sample is
        /// generated by StiUserFunctionHelper for the working function in the selected tab's
        /// language, so it must be rerun after the return type or tab changes. If no code tab is
        /// selected, the label keeps its previous content.
        /// </summary>
        private void UpdateExampleScript()
        {
            this.panelCodeExample.Visibility = this.tabControl.SelectedItem == this.pageBlocks ? Visibility.Collapsed : Visibility.Visible;
            if (this.tabControl.SelectedItem == this.pageCSharp)
            {
                this.labelScriptSample2.Content = StiUserFunctionHelper.GetReturnTypeScript(StiReportLanguageType.CSharp, function);
                return;
            }
            if (this.tabControl.SelectedItem == this.pageJS)
            {
                this.labelScriptSample2.Content = StiUserFunctionHelper.GetReturnTypeScript(StiReportLanguageType.JS, function);
                return;
            }
            if (this.tabControl.SelectedItem == this.pageVB)
            {
                this.labelScriptSample2.Content = StiUserFunctionHelper.GetReturnTypeScript(StiReportLanguageType.VB, function);
            }
        }

        /// <summary>
        /// Lists every value of the argument-type enum in Enum.GetValues order, which sorts by
        /// numeric value; the selection code relies on that order so that an enum value cast to int
        /// is also its item's index in both type combo boxes.
        /// </summary>
        private StiUserFunctionType[] GetTypes()
        {
            var types = new List<StiUserFunctionType>();
            var arr = Enum.GetValues(typeof(StiUserFunctionArgumentType));
            foreach (StiUserFunctionArgumentType type in arr)
            {
                types.Add(new StiUserFunctionType(type));
            }

            return types.ToArray();
        }


        /// <summary>
        /// Fills the controls from the working clone; the argument side panels start hidden because
        /// no argument is selected yet.
        /// </summary>
        private void ReadData()
        {
            this.SetPanelArgumentTypeVisibleState(false);
            this.SetPanelArgumentNameVisibleState(false);
            var types = GetTypes();
            foreach (var type in types)
            {
                this.comboBoxArgumentType.Items.Add(GetItemContent(type));
                this.comboBoxReturnType.Items.Add(GetItemContent(type));
            }

            // Selecting by casting the enum to int picks the right item only while the enum values
            // run 0, 1, 2 and so on in GetTypes order.
            this.comboBoxReturnType.SelectedIndex = (int)this.function.ReturnType;
            this.panelNoBlocky.Visibility = Visibility.Collapsed;
            // Edit mode loads the stored scripts, with null shown as empty text; a new function
            // instead gets generated template code for each language and always starts with the
            // no-Blockly placeholder visible.
            if (this.isEditMode)
            {
                this.textBoxCSharp.Text = this.function.ScriptCSharp ?? "";
                this.textBoxJS.Text = this.function.ScriptJS ?? "";
                this.textBoxVB.Text = this.function.ScriptVB ?? "";

                // With no Blockly XML the placeholder panel is shown; otherwise the box shows the
                // localized Blocks caption in parentheses rather than the XML itself.
                if (string.IsNullOrEmpty(this.function.ScriptBlockly))
                {
                    this.panelNoBlocky.Visibility = Visibility.Visible;
                }
                else
                {
                    this.panelNoBlocky.Visibility = Visibility.Collapsed;
                    this.textBoxBlockly.Text = "(" + StiLocalization.Get("PropertyMain", "Blocks") + ")";
                }
            }
            else
            {
                this.textBoxCSharp.Text = StiUserFunctionHelper.GetReturnTypeScript(StiReportLanguageType.CSharp, this.function);
                this.textBoxJS.Text = StiUserFunctionHelper.GetReturnTypeScript(StiReportLanguageType.JS, this.function);
                this.textBoxVB.Text = StiUserFunctionHelper.GetReturnTypeScript(StiReportLanguageType.VB, this.function);
                this.panelNoBlocky.Visibility = Visibility.Visible;
            }

            // Each list item holds the clone's own argument object in Tag, so side-panel edits
            // change the working function directly; the list order matches Arguments, which the
            // delete handler relies on when removing by index.
            foreach (StiUserFunctionArgumentValue arg in this.function.Arguments)
            {
                var item = new StiTreeViewItemWithDelete {Tag = arg, Header = arg.ToString()};
                item.DeleteClick += this.NodeArgument_DeleteClick;
                this.listBoxArguments.Items.Add(item);
            }

            this.textBoxName.Text = this.function.Name;
            // Same index convention as in Localize: the category value cast to int must equal its
            // combo position.
            this.comboBoxCategory.SelectedIndex = (int)this.function.Category;
            this.textBoxCustomCategory.Text = this.function.CustomCategory;
            this.textBoxDescription.Text = this.function.Description;
            this.SetPanelCustomCategoryVisibleState(this.function.Category == StiFunctionCategory.Custom);
            // Handlers are not attached yet, so the header is drawn explicitly here rather than
            // through a change event.
            this.UpdateScriptArguments();

            // Collapsed here, but the constructor calls UpdateExampleScript afterwards, which sets
            // the final visibility from the selected tab.
            this.panelCodeExample.Visibility = Visibility.Collapsed;
            // The add button works only below ten arguments; a loaded function with ten or more
            // starts with it disabled.
            this.buttonAddArgument.IsEnabled = this.listBoxArguments.Items.Count < 10;
        }

        /// <summary>
        /// Called after ReadData so that filling the combos and setting their initial selections
        /// does not run these handlers, which would focus the custom-category box or redraw the
        /// header while the controls are still being filled.
        /// </summary>
        private void AttachEventsToControls()
        {
            this.listBoxArguments.SelectedItemChanged += this.ListBoxArguments_SelectedItemChanged;
            this.textBoxName.LostFocus += this.TextBoxName_LostFocus;
            this.comboBoxReturnType.SelectionChanged += this.ComboBoxReturnType_SelectionChanged;
            this.comboBoxCategory.SelectionChanged += this.ComboBoxCategory_SelectionChanged;
            this.comboBoxArgumentType.SelectionChanged += this.ComboBoxArgumentType_SelectionChanged;
            this.textBoxArgumentName.LostFocus += this.TextBoxArgumentName_LostFocus;
            this.textBoxArgumentName.KeyDown += this.TextBoxArgumentName_KeyDown;
        }

        /// <summary>
        /// Rebuilds the coloured signature line from the working function in the report's script
        /// language, with type keywords in blue and names and punctuation in grey; a language other
        /// than the three handled leaves it empty. For C# with name Sum and arguments a and b the
        /// result reads "&lt;return type&gt; Sum(&lt;type&gt; a, &lt;type&gt; b)", each type string
        /// coming from ConvertArgumentTypeToString.
        /// </summary>
        private void UpdateScriptArguments()
        {
            this.labelFunctionHeader.Inlines.Clear();
            var lang = this.report.ScriptLanguage;
            switch (lang)
            {
                case StiReportLanguageType.CSharp:
                    labelFunctionHeader.Inlines.Add(
                        new Run(StiUserFunctionHelper.ConvertArgumentTypeToString(this.function.ReturnType, StiReportLanguageType.CSharp) + " ")
                        {Foreground = new SolidColorBrush(Color.FromArgb(255, 59, 138, 213))});
                    this.labelFunctionHeader.Inlines.Add(new Run(this.function.Name + "(") {Foreground = Brushes.DimGray});
                    // The flag is true only before the first argument, so a comma goes before
                    // every argument except the first; the VB and JS branches use the same scheme.
                    var flag = true;
                    foreach (StiUserFunctionArgumentValue arg in this.function.Arguments)
                    {
                        if (!flag)
                        {
                            this.labelFunctionHeader.Inlines.Add(new Run(", ") {Foreground = Brushes.DimGray});
                        }
                        var s = StiUserFunctionHelper.ConvertArgumentTypeToString(arg.Type, StiReportLanguageType.CSharp) + " ";
                        this.labelFunctionHeader.Inlines.Add(new Run(s)
                            {Foreground = new SolidColorBrush(Color.FromArgb(255, 59, 138, 213))});
                        this.labelFunctionHeader.Inlines.Add(new Run(arg.Name) {Foreground = Brushes.DimGray});
                        flag = false;
                    }
                    this.labelFunctionHeader.Inlines.Add(new Run(")") {Foreground = Brushes.DimGray});
                    break;
                case StiReportLanguageType.VB:
                    {
                        // VB form: "Function Name(", then for each argument ByVal, the name and an
                        // As clause, and after the closing parenthesis an As clause for the return
                        // type.
                        this.labelFunctionHeader.Inlines.Add(new Run("Function " + this.function.Name + "(")
                            {Foreground = Brushes.DimGray});
                        var flag2 = true;
                        foreach (StiUserFunctionArgumentValue arg in this.function.Arguments)
                        {
                            if (!flag2)
                            {
                                this.labelFunctionHeader.Inlines.Add(new Run(", ") {Foreground = Brushes.DimGray});
                            }
                            this.labelFunctionHeader.Inlines.Add(new Run("ByVal ")
                                {Foreground = new SolidColorBrush(Color.FromArgb(255, 59, 138, 213))});
                            this.labelFunctionHeader.Inlines.Add(new Run(arg.Name) {Foreground = Brushes.DimGray});
                            this.labelFunctionHeader.Inlines.Add(new Run("As " +
                                StiUserFunctionHelper.ConvertArgumentTypeToString(arg.Type, StiReportLanguageType.VB))
                                {Foreground = new SolidColorBrush(Color.FromArgb(255, 59, 138, 213))});
                            flag2 = false;
                        }
                        this.labelFunctionHeader.Inlines.Add(new Run(")") {Foreground = Brushes.DimGray});
                        this.labelFunctionHeader.Inlines.Add(new Run(string.Format(" As {0}",
                                StiUserFunctionHelper.ConvertArgumentTypeToString(this.function.ReturnType, StiReportLanguageType.VB)))
                            {Foreground = new SolidColorBrush(Color.FromArgb(255, 59, 138, 213))});
                        break;
                    }
                case StiReportLanguageType.JS:
                    {
                        // The JS form puts the return type string first and lists only argument
                        // names, with no types.
                        this.labelFunctionHeader.Inlines.Add(new Run(StiUserFunctionHelper.ConvertArgumentTypeToString(this.function.ReturnType, StiReportLanguageType.JS) + " ")
                            {Foreground = new SolidColorBrush(Color.FromArgb(255, 59, 138, 213))});
                        this.labelFunctionHeader.Inlines.Add(new Run(this.function.Name + "(")
                            {Foreground = Brushes.DimGray});
                        var flag3 = true;
                        foreach (StiUserFunctionArgumentValue arg in this.function.Arguments)
                        {
                            if (!flag3)
                            {
                                this.labelFunctionHeader.Inlines.Add(new Run(", ") {Foreground = Brushes.DimGray});
                            }
                            this.labelFunctionHeader.Inlines.Add(new Run(arg.Name) {Foreground = Brushes.DimGray});
                            flag3 = false;
                        }
                        this.labelFunctionHeader.Inlines.Add(new Run(")") {Foreground = Brushes.DimGray});
                        break;
                    }
            }
        }

        #endregion
        #endregion

        #region Events

        /// <summary>
        /// Puts the caret in the name box when the window loads.
        /// </summary>
        private void This_Load(object sender, EventArgs e)
        {
            this.textBoxName.Focus();
        }

        private void This_Closed(object sender, EventArgs e)
        {
            // Saves the window state on close, passing a 410 by 680 size; the constructor restores
            // the saved state through LoadStateWindow.
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(410, 680));
        }

        /// <summary>
        /// Escape closes without setting DialogResult, so a modal ShowDialog returns false and the
        /// original function is left unchanged.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        /// <summary>
        /// Closes with a true result without validating anything or writing to the original
        /// function; only the flag tells this apart from OK.
        /// </summary>
        private void ButtonSaveCopy_Click(object sender, RoutedEventArgs e)
        {
            this.CopyModeActivated = true;
            this.DialogResult = true;
        }

        /// <summary>
        /// Checks the name in three steps before anything is written; each failure shows the error,
        /// refocuses the name box and keeps the dialog open.
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            this.textBoxName.Text = this.textBoxName.Text.Trim();

            if (this.textBoxName.Text.Length == 0)
            {
                this.error.Show(string.Format(StiLocalization.Get("Errors", "FieldRequire"), 
                    StiLocalization.Get("PropertyMain", "Name")));
                this.textBoxName.Focus();
                return;
            }

            // The duplicate check is skipped when the name equals the original's, so an edited
            // function does not clash with itself.
            if (this.textBoxName.Text != this.defaultFunction.Name
                && StiNameCreation.Exists(this.report, this.textBoxName.Text))
            {
                this.error.Show(StiFieldChecker.NameExists(this.textBoxName.Text));
                this.textBoxName.Focus();
                return;
            }

            bool isValidName;
            try
            {
                // Accepts a first character that is a word character but not a digit, that is a
                // letter or underscore, followed by word characters only: "_total1" and "Sum2"
                // pass, while "2Sum" and "my sum" fail. Any exception from matching counts as
                // invalid.
                isValidName = Regex.IsMatch(this.textBoxName.Text, @"^[^\d\W]\w*$");
            }
            catch
            {
                isValidName = false;
            }

            if (!isValidName)
            {
                this.error.Show("The function name is incorrect.");
                this.textBoxName.Focus();
                return;
            }

            // Name, description, custom category and scripts come from the controls, while
            // category, return type and Blockly XML come from the working clone, where their
            // handlers and the Blockly editor stored them.
            this.defaultFunction.Name = this.textBoxName.Text;
            this.defaultFunction.Description = this.textBoxDescription.Text;
            this.defaultFunction.Category = this.function.Category;
            this.defaultFunction.CustomCategory = this.textBoxCustomCategory.Text;
            this.defaultFunction.ReturnType = this.function.ReturnType;
            this.defaultFunction.ScriptBlockly = this.function.ScriptBlockly;
            this.defaultFunction.ScriptCSharp = this.textBoxCSharp.Text;
            this.defaultFunction.ScriptJS = this.textBoxJS.Text;
            this.defaultFunction.ScriptVB = this.textBoxVB.Text;

            // Arguments are replaced with clones of the list items' arguments in list order, so
            // the original never shares argument objects with the working copy.
            this.defaultFunction.Arguments.Clear();
            foreach (StiTreeViewItemWithDelete item in this.listBoxArguments.Items)
            {
                var arg = item.Tag as StiUserFunctionArgumentValue;
                var newArg = (StiUserFunctionArgumentValue)arg.Clone();
                this.defaultFunction.Arguments.Add(newArg);
            }

            // Setting DialogResult on a modal WPF window closes it and makes ShowDialog return
            // true.
            this.DialogResult = true;
        }

        /// <summary>
        /// Cancel closes without setting DialogResult, the same as Escape.
        /// </summary>
        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }


        /// <summary>
        /// Before switching, a name typed for the previously selected argument is written to it and
        /// the header redrawn, so the edit is kept even if the name box never lost focus.
        /// </summary>
        private void ListBoxArguments_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (null != this.lastSelectedArgument && this.lastSelectedArgument.Name != this.textBoxArgumentName.Text)
            {
                this.lastSelectedArgument.Name = this.textBoxArgumentName.Text;
                this.UpdateScriptArguments();
            }

            var item = this.listBoxArguments.SelectedItem as StiTreeViewItem;
            // A null or non-argument selection hides both side panels; otherwise they show the new
            // argument's type and name.
            this.lastSelectedArgument = item?.Tag as StiUserFunctionArgumentValue;
            if (this.lastSelectedArgument == null)
            {
                this.SetPanelArgumentTypeVisibleState(false);
                this.SetPanelArgumentNameVisibleState(false);
            }
            else
            {
                this.SetPanelArgumentNameVisibleState(true);
                this.SetPanelArgumentTypeVisibleState(true);
                // Setting the index raises ComboBoxArgumentType_SelectionChanged, which writes the
                // same type back and redraws the header; lastSelectedArgument is already updated,
                // so it targets the new argument.
                this.comboBoxArgumentType.SelectedIndex = (int)this.lastSelectedArgument.Type;
                this.textBoxArgumentName.Text = this.lastSelectedArgument.Name;
            }
        }

        /// <summary>
        /// Removes the argument at the clicked item's position from both the working function and
        /// the list, relying on the two being in the same order.
        /// </summary>
        private void NodeArgument_DeleteClick(object sender, EventArgs e)
        {
            var item = (StiTreeViewItemWithDelete)sender;
            var index = this.listBoxArguments.Items.IndexOf(item);
            this.function.Arguments.RemoveAt(index);
            this.listBoxArguments.Items.RemoveAt(index);

            // Picks a neighbour to select afterwards. With four items, deleting index 2 leaves
            // three; 2 equals the new last index, so it becomes 1 and item 0 is selected. Deleting
            // index 0 of three leaves index 0, which selects nothing, and with one or no items
            // left index becomes -1.
            if (this.listBoxArguments.Items.Count > 1)
            {
                if (index == this.listBoxArguments.Items.Count - 1)
                    index--;
            }
            else
            {
                index = -1;
            }

            if (index > 0 )
            {
                ((StiTreeViewItem) this.listBoxArguments.Items[index - 1]).IsSelected = true;
            }

            // Deleting can bring the count back under ten, which re-enables the add button.
            this.buttonAddArgument.IsEnabled = this.listBoxArguments.Items.Count < 10;

            this.UpdateScriptArguments();
        }

        /// <summary>
        /// Commits the typed name to the working copy only when it has changed; trimming and
        /// validation wait for ButtonOK_Click.
        /// </summary>
        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.function.Name != this.textBoxName.Text)
            {
                this.function.Name = this.textBoxName.Text;
                this.UpdateScriptArguments();
            }
        }

        private void ComboBoxReturnType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The selected item's Tag holds the enum value placed there by GetItemContent.
            var item = this.comboBoxReturnType.SelectedItem as StackPanel;
            this.function.ReturnType = (StiUserFunctionArgumentType)item.Tag;
            this.UpdateExampleScript();
            this.UpdateScriptArguments();
        }

        private void ComboBoxCategory_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The category comes from the combo index, the reverse of the cast in ReadData;
            // choosing Custom reveals its text box and moves focus to it.
            this.function.Category = (StiFunctionCategory)this.comboBoxCategory.SelectedIndex;
            if (this.function.Category == StiFunctionCategory.Custom)
            {
                this.SetPanelCustomCategoryVisibleState(true);
                this.textBoxCustomCategory.Focus();
            }
            else
            {
                this.SetPanelCustomCategoryVisibleState(false);
            }
        }

        private void ComboBoxArgumentType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Changes are ignored while no argument is selected.
            if (this.lastSelectedArgument == null)
                return;

            var item = this.comboBoxArgumentType.SelectedItem as StackPanel;
            if (item != null)
            {
                this.lastSelectedArgument.Type = (StiUserFunctionArgumentType)item.Tag;
                var node = this.listBoxArguments.SelectedItem as StiTreeViewItem;
                // The node header is rebuilt from the argument's ToString so the list shows the
                // new type.
                node.Header = ((StiUserFunctionArgumentValue)node.Tag).ToString();
                this.UpdateScriptArguments();
            }
        }

        /// <summary>
        /// Commits a changed, non-empty argument name on focus loss; an empty name is ignored and
        /// the argument keeps its old one.
        /// </summary>
        private void TextBoxArgumentName_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.lastSelectedArgument == null)
                return;

            if (this.textBoxArgumentName.Text != this.lastSelectedArgument.Name
                && !string.IsNullOrEmpty(this.textBoxArgumentName.Text))
            {
                this.lastSelectedArgument.Name = this.textBoxArgumentName.Text;
                var node = this.listBoxArguments.SelectedItem as StiTreeViewItem;
                node.Header = ((StiUserFunctionArgumentValue)node.Tag).ToString();
                this.UpdateScriptArguments();
            }
        }

        private void TextBoxArgumentName_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.lastSelectedArgument == null)
                return;

            // Enter commits the name under the same rules as losing focus; marking the key handled
            // stops further processing of it.
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                if (this.textBoxArgumentName.Text != this.lastSelectedArgument.Name
                    && !string.IsNullOrEmpty(this.textBoxArgumentName.Text))
                {
                    this.lastSelectedArgument.Name = this.textBoxArgumentName.Text;
                    var node = this.listBoxArguments.SelectedItem as StiTreeViewItem;
                    node.Header = ((StiUserFunctionArgumentValue)node.Tag).ToString();
                    this.UpdateScriptArguments();
                }
            }
        }

        /// <summary>
        /// Picks the lowest free default name of the form valueN starting at 1: with value1 and
        /// value3 present, the new argument becomes value2. Each loop pass scans the whole list for
        /// the candidate and stops at the first unused one.
        /// </summary>
        private void ButtonAddArgument_Click(object sender, RoutedEventArgs e)
        {
            var index = 1;
            string name = "value" + index;
            while (true)
            {
                var find = false;
                foreach (StiTreeViewItemWithDelete item in this.listBoxArguments.Items)
                {
                    var arg = item.Tag as StiUserFunctionArgumentValue;
                    if (arg.Name == name)
                    {
                        find = true;
                        break;
                    }
                }

                if (!find)
                    break;

                index++;
                name = "value" + index;
            }

            // A new argument starts as Object type, is added to both the working function and the
            // list, then selected so the side panel opens on it.
            var newArg = new StiUserFunctionArgumentValue(name, StiUserFunctionArgumentType.Object);
            this.function.Arguments.Add(newArg);
            var newItem = new StiTreeViewItemWithDelete {Tag = newArg, Header = newArg.ToString()};
            newItem.DeleteClick += this.NodeArgument_DeleteClick;
            this.listBoxArguments.Items.Add(newItem);

            newItem.IsSelected = true;
            newItem.BringIntoView();

            this.buttonAddArgument.IsEnabled = this.listBoxArguments.Items.Count < 10;
            
            this.UpdateScriptArguments();
        }

        /// <summary>
        /// Opens the Blockly editor on the current XML; only a true dialog result stores the
        /// returned XML, which then toggles the placeholder and the caption text.
        /// </summary>
        private void ButtonEditBlockly_Click(object sender, RoutedEventArgs e)
        {
            var edit = StiBlocklyEditorCreator.GetUserFunctionBlocklyEditorWindow(this.function.ScriptBlockly, this.report, this.function);
            edit.HideSwitchButton();
            if (edit.ShowWpfDialog(this.designerControl.Parameters.GetRootWindow()) == true)
            {
                this.function.ScriptBlockly = edit.Xml;
                if (string.IsNullOrEmpty(this.function.ScriptBlockly))
                {
                    this.panelNoBlocky.Visibility = Visibility.Visible;
                    this.textBoxBlockly.Text = "";
                }
                else
                {
                    this.panelNoBlocky.Visibility = Visibility.Collapsed;
                    this.textBoxBlockly.Text = "(" + StiLocalization.Get("PropertyMain", "Blocks") + ")";
                }
            }
        }
        
        /// <summary>
        /// Opens the text editor on this tab's current code and replaces it only when the editor
        /// returns true; the VB and JS handlers below do the same for their tabs.
        /// </summary>
        private void ButtonEditCSharp_Click(object sender, RoutedEventArgs e)
        {
            var edit = new StiTextEditorWindow(this.designerControl, this.report, this.textBoxCSharp.Text, StiCodeEditorMode.EditorCode, true)
                {
                    Owner = this.designerControl.Parameters.GetRootWindow()
                };
            edit.HideSwitchToBlockly();
            if (edit.ShowDialog() == true)
            {
                this.textBoxCSharp.Text = edit.TextValue;
            }
        }

        private void ButtonEditVB_Click(object sender, RoutedEventArgs e)
        {
            var edit = new StiTextEditorWindow(this.designerControl, this.report, this.textBoxVB.Text, StiCodeEditorMode.EditorCode, true)
                {
                    Owner = this.designerControl.Parameters.GetRootWindow()
                };
            edit.HideSwitchToBlockly();
            if (edit.ShowDialog() == true)
            {
                this.textBoxVB.Text = edit.TextValue;
            }
        }

        private void ButtonEditJS_Click(object sender, RoutedEventArgs e)
        {
            var edit = new StiTextEditorWindow(this.designerControl, this.report, this.textBoxJS.Text, StiCodeEditorMode.EditorCode, true)
                {
                    Owner = this.designerControl.Parameters.GetRootWindow()
                };
            edit.HideSwitchToBlockly();
            if (edit.ShowDialog() == true)
            {
                this.textBoxJS.Text = edit.TextValue;
            }
        }

        /// <summary>
        /// Clicking the sample replaces the current tab's code with the sample text; the as-cast
        /// gives null if the content is not a string.
        /// </summary>
        private void LabelScriptSample2_Click(object sender, RoutedEventArgs e)
        {
            if (this.tabControl.SelectedItem == this.pageCSharp)
            {
                this.textBoxCSharp.Text = this.labelScriptSample2.Content as string;
                return;
            }
            if (this.tabControl.SelectedItem == this.pageVB)
            {
                this.textBoxVB.Text = this.labelScriptSample2.Content as string;
                return;
            }
            if (this.tabControl.SelectedItem == this.pageJS)
            {
                this.textBoxJS.Text = this.labelScriptSample2.Content as string;
            }
        }

        /// <summary>
        /// Switching tabs refreshes the sample so it matches the new tab's language.
        /// </summary>
        private void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            UpdateExampleScript();
        }

        #endregion

        #region Convert to other languages

        private void ButtonConvertCSharp_Click(object sender, RoutedEventArgs e)
        {

        }

        private void ButtonConvertVB_Click(object sender, RoutedEventArgs e)
        {
 
        }

        private void ButtonConvertJS_Click(object sender, RoutedEventArgs e)
        {
          
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Order matters here: the original is kept and a clone made before Localize and ReadData,
        /// which read isEditMode and the clone; handlers are attached only after the controls are
        /// filled; the saved window state is applied last.
        /// </summary>
        public StiUserFunctionEditorWindow(StiDesignerControl designerControl, StiReport report, StiUserFunction function, bool isEditMode)
        {
            this.InitializeComponent();

            this.Icon = StiDesignerIconHelper.Get();

            this.HelpUrl = StiHelpProvider.Designer.DictionaryUserFunction;
            this.Name = StiWindowHelper.GetName(this);

            this.designerControl = designerControl;
            this.report = report;
            this.isEditMode = isEditMode;

            // All four editors use the C# indentation strategy; syntax highlighting is picked by
            // file extension for C#, VB and JS, and the Blockly box gets none.
            this.textBoxBlockly.TextArea.IndentationStrategy = new Stimulsoft.Editor.Wpf.Indentation.CSharp.CSharpIndentationStrategy(this.textBoxBlockly.Options);
            this.textBoxCSharp.TextArea.IndentationStrategy = new Stimulsoft.Editor.Wpf.Indentation.CSharp.CSharpIndentationStrategy(this.textBoxCSharp.Options);
            this.textBoxCSharp.SyntaxHighlighting = Stimulsoft.Editor.Wpf.Highlighting.HighlightingManager.Instance.GetDefinitionByExtension(".cs");

            this.textBoxVB.TextArea.IndentationStrategy = new Stimulsoft.Editor.Wpf.Indentation.CSharp.CSharpIndentationStrategy(this.textBoxVB.Options);
            this.textBoxVB.SyntaxHighlighting = Stimulsoft.Editor.Wpf.Highlighting.HighlightingManager.Instance.GetDefinitionByExtension(".vb");

            this.textBoxJS.TextArea.IndentationStrategy = new Stimulsoft.Editor.Wpf.Indentation.CSharp.CSharpIndentationStrategy(this.textBoxJS.Options);
            this.textBoxJS.SyntaxHighlighting = Stimulsoft.Editor.Wpf.Highlighting.HighlightingManager.Instance.GetDefinitionByExtension(".js");

            this.ShowIcon = false;

            this.defaultFunction = function;
            // The dialog edits this clone; the original is written only by OK.
            this.function = (StiUserFunction)function.Clone();

            this.Localize();
            this.DoScaling();

            this.ReadData();
            this.AttachEventsToControls();            
            this.UpdateExampleScript();

            // Save Copy appears only when editing an existing function.
            this.buttonSaveCopy.Visibility = this.isEditMode.ToVisibility();
            StiSettings.Load();

            StiWindowHelper.LoadStateWindow(this);
        }

        #endregion
    }
}
