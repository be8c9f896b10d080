/*
 * Edits a string property of the selected objects, either inline in a text box or in a modal text
 * editor. The text box's IsChanged flag tracks pending edits, and ApplyNewValue commits them on
 * Enter, on focus loss, or after the editor closes with a positive result. A commit writes the
 * text to every object by reflection, asks the designer shell to update, raises a global change
 * notification and stores the text as oldValue. With a single selection, renaming a report also
 * rewrites the class name in its script, and renaming a component renames its globalization
 * strings.
 */
using ObtaFen.Editors;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Base;
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Label = Stimulsoft.Controls.Wpf.ControlsV3.StiLabel;

namespace ObtaFen.PropertyGrid.UI
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiSimpleTextEditorPropertyControl : UserControl
    {
        #region Fields
        private StiPropertyState propertyState;
        private StiPropertyDetails property;
        private object[] objs;

        /// <summary>
        /// Last committed text. It is used to skip unchanged commits and to restore the box when an
        /// empty value is rejected.
        /// </summary>
        private string oldValue;
        #endregion

        #region Methods
        private string GetActualValue()
        {
            var actualValue = (string)this.objs[0].GetType().GetProperty(property.Name).GetValue(this.objs[0]);
            if (this.objs.Length > 1)
            {
                for (int index = 1; index < this.objs.Length; index++)
                {
                    var value = (string)this.objs[index].GetType().GetProperty(property.Name).GetValue(this.objs[index]);
                    // Objects that disagree show an empty box, so oldValue starts empty.
                    // Committing an empty box then does nothing, because it equals oldValue.
                    if (actualValue != value) return string.Empty;
                }
            }
            return actualValue;
        }

        private void ApplyNewValue()
        {
            // The flag is cleared before anything else, so the Enter path and the focus loss it
            // causes do not both commit the same edit.
            if (!this.textBox.IsChanged) return;

            this.textBox.IsChanged = false;

            var newValue = this.textBox.Text;

            if (oldValue == newValue) return;

            // Setting Text below raises TextChanged, which sets IsChanged again, so the flag is
            // cleared once more after the restore.
            if (this.property.DetailsAttribute is not null && this.property.DetailsAttribute.CannotBeEmpty && string.IsNullOrEmpty(newValue))
            {
                PropertyGridV2Helper.ShowError(this.propertyState.Shell);
                this.textBox.Text = oldValue;
                this.textBox.IsChanged = false;
                return;
            }

            // The rename side effects run only for a single selected object. With several objects
            // the value is just written to each.
            if (this.objs.Length == 1)
            {
                if (this.property.Name == "Name" || this.property.Name == "ReportName")
                {
                    string name = newValue;

                    var report = this.objs[0] as StiReport;
                    if (report != null)
                    {
                        // The corrected name feeds only the script rename; the property itself
                        // still receives the raw typed text. The old name is corrected the same
                        // way, so the rename finds the class name the script holds.
                        name = StiNameValidator.CorrectName(name, this.propertyState.Shell.Report, false);

                        // The keyword that introduces a class in the report's script language,
                        // taken from that language's code generator.
                        var language = ((StiCodeGenerator)this.propertyState.Shell.Report.Language.GetProvider().CreateGenerator()).GetClassKeyword();

                        var oldClassName = StiNameValidator.CorrectName(oldValue, this.propertyState.Shell.Report, false);
                        // A blank corrected name falls back to the same placeholder the new name
                        // gets below, so an empty old name can still be matched in the script.
                        if (string.IsNullOrWhiteSpace(oldClassName)) oldClassName = "ReportEmptyName";

                        if (string.IsNullOrWhiteSpace(name)) name = "ReportEmptyName";

                        // Two passes: one renames the class declared with the language's class
                        // keyword, the other renames occurrences that follow "public".
                        this.propertyState.Shell.Report.Script = StiLexer.ReplaceWithPrefix(this.propertyState.Shell.Report.Script, language, oldClassName, name);
                        this.propertyState.Shell.Report.Script = StiLexer.ReplaceWithPrefix(this.propertyState.Shell.Report.Script, "public", oldClassName, name);
                    }
                    else
                    {
                        var component = this.objs[0] as StiComponent;
                        if (component != null)
                        {
                            // Components get the raw old and new text, since no correction is
                            // applied outside the report branch.
                            this.propertyState.Shell.Report.GlobalizationStrings.RenameComponent(component, oldValue, name);
                        }
                    }
                }
            }

            // The values are written only after the rename work, which needs the old name still in
            // oldValue.
            foreach (object obj in this.objs)
            {
                obj.GetType().GetProperty(this.property.Name).SetValue(obj, newValue);
            }

            this.propertyState.Shell.UpdateReport(this.propertyState, false);

            this.propertyState.Shell.OnGlobalChangeValue(this.property.Name, oldValue, newValue);

            this.oldValue = newValue;
        }
        #endregion

        #region Handlers.Events
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Fires also when the constructor's initial text is set only if already subscribed,
            // which is why the constructor subscribes after setting it.
            this.textBox.IsChanged = true;
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                ApplyNewValue();
                // Clearing focus raises LostFocus, but IsChanged is already false by then, so no
                // second commit happens.
                Keyboard.ClearFocus();
                FocusManager.SetFocusedElement(FocusManager.GetFocusScope(textBox), null);
            }
            else
            {
                // Any key other than Enter marks the box as changed, so the next focus loss
                // attempts a commit.
                this.textBox.IsChanged = true;
            }
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!this.textBox.IsChanged) return;
            e.Handled = true;
            ApplyNewValue();
        }

        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            // The editor starts from the last committed value and reports back through
            // Editor_Closed.
            StiModalDialogLauncher.RunTextEditorWindow(
                this.propertyState.Shell.designerControl,
                this.propertyState.Shell.DesignerControl.Report,
                this.oldValue,
                StiCodeEditorMode.EditorText,
                null,
                Editor_Closed,
                null,
                Visibility.Collapsed);
        }

        private void Editor_Closed(object sender, EventArgs e)
        {
            var editor = (StiTextEditorWindow)sender;
            if (editor.ResDialogResult)
            {
                // Setting Text raises TextChanged, which sets IsChanged. ApplyNewValue requires
                // that flag to proceed.
                this.textBox.Text = editor.TextValue;
                ApplyNewValue();
            }
        }
        #endregion

        #region Constructors
        public StiSimpleTextEditorPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            this.InitializeComponent();

            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            this.textBox.Text = GetActualValue();
            this.textBox.TextChanged += new TextChangedEventHandler(this.TextBox_TextChanged);

            // Taken from the box, so for a mixed selection it is the empty string GetActualValue
            // returned.
            this.oldValue = this.textBox.Text;

            PropertyGridV2Helper.ApplyLocalizeName(labelName, property, this.propertyState.Shell);
        }
        #endregion
    }
}
