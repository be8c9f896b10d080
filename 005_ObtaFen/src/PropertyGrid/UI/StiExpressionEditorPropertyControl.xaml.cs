/*
 * Edits a string property on one or more selected objects through a text box and a button that
 * opens a text editor dialog. Typed text is committed on Enter or when focus leaves, tracked by
 * the text box's IsChanged flag. Dialog text is committed when the dialog closes with a positive
 * result. Each commit writes the string to every object by reflection, notifies the shell and
 * resyncs the text box.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Editors;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Components;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ObtaFen.PropertyGrid.UI
{
    [DesignTimeVisible(false)]
    public partial class StiExpressionEditorPropertyControl : UserControl
    {
        #region Fields

        private StiPropertyState propertyState;
        private StiPropertyDetails property;
        private object[] objs;
        /// <summary>
        /// Last committed string, or null when the objects held different values. Null shows as an
        /// empty text box.
        /// </summary>
        private string oldValue;

        #endregion

        #region Methods

        /// <summary>
        /// Reads the property as a string from each object and returns null when any differs from
        /// the first. A value that is not a string also reads as null through the as cast.
        /// </summary>
        private string GetActualValue()
        {
            var actualValue = objs[0].GetType().GetProperty(property.Name).GetValue(objs[0]) as string;
            if (objs.Length > 1)
            {
                for (int index = 1; index < objs.Length; index++)
                {
                    string value2 = objs[index].GetType().GetProperty(property.Name).GetValue(objs[index]) as string;
                    if (actualValue != value2) return null;
                }
            }
            return actualValue;
        }

        private void ApplyNewValue(string newValue)
        {
            // Skips the write, the notifications and the text reset when the string is unchanged.
            if (oldValue == newValue) return;

            foreach (object obj in objs)
                obj.GetType().GetProperty(property.Name).SetValue(obj, newValue);

            this.propertyState.Shell.UpdateReport(propertyState);
            this.propertyState.Shell.OnGlobalChangeValue(property.Name, this.oldValue, newValue, null);
            this.oldValue = newValue;

            // Resyncs the box and clears IsChanged, so a later Enter or loss of focus does not
            // commit the same text again.
            this.textBox.Text = newValue;
            this.textBox.IsChanged = false;
        }

        #endregion
        
        #region Handlers

        private void ButtonEdit_Click(object sender, RoutedEventArgs e)
        {
            // Passes Editor_Closed as the callback that receives the dialog result, with the text
            // box content as the starting text.
            StiModalDialogLauncher.RunTextEditorWindow(propertyState.Shell.designerControl, propertyState.Shell.DesignerControl.Report, 
                this.textBox.Text, StiCodeEditorMode.EditorText, null, Editor_Closed, textBox, Visibility.Collapsed);
        }

        private void Editor_Closed(object sender, EventArgs e)
        {
            var editor = (StiTextEditorWindow)sender;

            if (editor.ResDialogResult == true)
                ApplyNewValue(editor.TextValue);

            // Focus is reset whether or not the dialog was accepted.
            this.propertyState.Shell.DesignerResetFocus();
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.textBox.IsChanged = true;
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Enter is consumed, and it commits only when there are pending edits.
                e.Handled = true;
                if (this.textBox.IsChanged) ApplyNewValue(this.textBox.Text);
            }
            else if (this.textBox.Text != (this.oldValue ?? string.Empty))
                this.textBox.IsChanged = true;
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            // With nothing pending, leaving the box writes nothing.
            if (!this.textBox.IsChanged) return;

            e.Handled = true;
            if (this.textBox.IsChanged) ApplyNewValue(this.textBox.Text);
        }

        #endregion

        #region Constructor

        public StiExpressionEditorPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            InitializeComponent();

            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            this.oldValue = GetActualValue();

            this.textBox.Text = this.oldValue ?? string.Empty;
            this.textBox.KeyDown += TextBox_KeyDown;
            this.textBox.TextChanged += TextBox_TextChanged;
            this.textBox.LostFocus += TextBox_LostFocus;

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, this.propertyState.Shell);
        }
        #endregion
    }
}
