/*
 * Edits a string expression property shared by one or more selected objects, either in an inline
 * text box or in a modal text editor. The constructor reads the common value by reflection. Both
 * ways of editing end in ApplyNewValue. The text box's IsChanged flag is set by typing and cleared
 * after each write, and it decides whether Enter or losing focus commits anything. A write changes
 * the Value of each object's existing StiExpression, then refreshes the designer and raises a
 * global change notification.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Events;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using ObtaFen.Components;
using ObtaFen.Editors;
using Stimulsoft.Report.Dialogs;

namespace ObtaFen.PropertyGrid.UI
{
    /// <summary>
    /// Interaction logic for StiExpressionPropertyControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiExpressionPropertyControl : UserControl
    {
        #region Fields
        StiPropertyState propertyState;
        StiPropertyDetails property;
        object[] objs;
        /// <summary>
        /// Last value read or applied; null when the selected objects hold different expressions.
        /// </summary>
        string oldValue;
        #endregion

        #region Methods
        /// <summary>
        /// Returns the expression text when every object agrees and null otherwise; for texts "A",
        /// "A", "B" it returns null at the third object. The strings are compared by content.
        /// </summary>
        private string GetActualValue()
        {
            var actualValue = ((StiExpression)objs[0].GetType().GetProperty(property.Name).GetValue(objs[0])).Value;
            if (objs.Length > 1)
            {
                for (int index = 1; index < objs.Length; index++)
                {
                    string value = ((StiExpression)objs[index].GetType().GetProperty(property.Name).GetValue(objs[index])).Value;
                    if (actualValue != value)
                        return null;
                }
            }
            return actualValue;
        }

        /// <summary>
        /// Returns early when newValue equals the last applied value, so pressing OK in the editor
        /// without editing causes no report update.
        /// </summary>
        private void ApplyNewValue(string newValue)
        {
            if (this.oldValue == newValue) return;

            foreach (var obj in objs)
            {
                // Changes the StiExpression instance that the getter returns rather than assigning
                // a new object to the property.
                var oldValue = (StiExpression)obj.GetType().GetProperty(property.Name).GetValue(obj);
                oldValue.Value = newValue;
            }

            propertyState.Shell.UpdateReport(propertyState, false);
            propertyState.Shell.OnGlobalChangeValue(this.property.Name, this.oldValue, newValue, null);
            this.oldValue = newValue;
            // Setting Text fires TextChanged, which marks the box as edited, so the next line must
            // come after it to clear that flag.
            this.textBox.Text = newValue;
            this.textBox.IsChanged = false;
        }
        #endregion

        #region Handlers
        private void ButtonEdit_Click(object sender,RoutedEventArgs e)
        {
            StiModalDialogLauncher.RunTextEditorWindow(propertyState.Shell.designerControl, propertyState.Shell.DesignerControl.Report,
                this.textBox.Text, StiCodeEditorMode.EditorText, null, this.Editor_Closed, this.textBox, Visibility.Collapsed);
        }

        private void Editor_Closed(object sender, EventArgs e)
        {
            var res = (StiTextEditorWindow)sender;
            // Only an accepted dialog writes; cancelling leaves the objects and the text box as
            // they were.
            if (res.ResDialogResult) ApplyNewValue(res.TextValue);
            this.propertyState.Shell.DesignerResetFocus();
        }

        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            textBox.IsChanged = true;
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                if (this.textBox.IsChanged) ApplyNewValue(this.textBox.Text);
                return;
            }
            // Any other key marks the text as edited only when it differs from the shown value,
            // so leaving a mixed selection's empty box with Tab writes nothing.
            if (this.textBox.Text != (this.oldValue ?? string.Empty))
                this.textBox.IsChanged = true;
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.textBox.IsChanged == false) return;
            e.Handled = true;
            if (this.textBox.IsChanged) ApplyNewValue(this.textBox.Text);
        }
        #endregion

        #region Builder
        public StiExpressionPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            InitializeComponent();
            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            this.oldValue = this.GetActualValue();
            this.textBox.Text = this.oldValue ?? string.Empty;
            // The handlers are attached after the initial Text is set, so loading the value does
            // not mark the box as edited.
            this.textBox.KeyDown += new KeyEventHandler(this.TextBox_KeyDown);
            this.textBox.TextChanged += new TextChangedEventHandler(this.TextBox_TextChanged);
            this.textBox.LostFocus += new RoutedEventHandler(this.TextBox_LostFocus);

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }
        #endregion
    }
}
