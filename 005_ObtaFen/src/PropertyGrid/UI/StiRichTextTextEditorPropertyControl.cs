/*
 * Represents a rich-text component's text property in the grid and opens the system rich-text
 * editor, with no specific start tab, to edit it. UpdateHeader compares the expression Values
 * across the selected objects. When they agree and are non-null, it shows the localized property
 * name instead of the text itself; otherwise the box is empty. The header is refreshed after the
 * editor is accepted, either from ShowDialog or from the Window_Closed handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using ObtaFen.Components;
using ObtaFen.Editors;
using Stimulsoft.Report.Components;

namespace ObtaFen.PropertyGrid.UI
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiRichTextTextEditorPropertyControl : UserControl
    {
        #region Fields
        private StiPropertyState propertyState;
        private StiPropertyDetails property;
        private object[] objs;
        #endregion

        public StiRichTextTextEditorPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            InitializeComponent();
            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;
            this.UpdateHeader();

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, this.property, this.propertyState.Shell);
        }

        #region Methods
        private void UpdateHeader()
        {
            int nullCount = 0;
            // Each object's property is cast to an expression and only its Value string takes part
            // in the comparison.
            string value = ((StiExpression)objs[0].GetType().GetProperty(this.property.Name).GetValue(this.objs[0])).Value as string;
            if (value == null) nullCount++;

            if (objs.Length > 1)
            {
                for (int index = 1; index < objs.Length; index++)
                {
                    string newValue = ((StiExpression)objs[index].GetType().GetProperty(this.property.Name).GetValue(objs[index])).Value as string;
                    if (newValue == null) nullCount++;
                    // A mismatch clears value and stops scanning, so "a","b" ends blank while
                    // "a","a" keeps a shared value.
                    if (value != newValue)
                    {
                        value = null;
                        break;
                    }
                }
            }
            // Blank when all values are null or they differ. A shared non-null text is represented
            // by the localized property name, or an empty string if that lookup gives null, rather
            // than by the rich text.
            if (nullCount == objs.Length) this.textBox.Text = "";
            else if (value == null) this.textBox.Text = "";
            else this.textBox.Text = PropertyGridV2Helper.GetLocalizeProperty(this.property.Name, this.property.ParenthesizePropertyName) ?? "";
        }
        #endregion

        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // The editor is opened on the first selected object, cast to a rich-text component,
            // with no tab preselected.
            var window = new StiSystemRichTextEditorWindow(this.propertyState.Shell.designerControl, 
                this.propertyState.Shell.designerControl.Report, (StiRichText)objs[0], StiSystemRichTextEditorWindow.StartTab.None)
            {
                Owner = this.propertyState.Shell.designerControl.Parameters.GetRootWindow()
            };
            if (window.ShowDialog() == true)
                this.UpdateHeader();

            // Focus returns to the designer after the dialog closes, accepted or not.
            this.propertyState.Shell.DesignerResetFocus();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // The header is refreshed only when the closed band window reports an accepted result.
            var window = (StiBandWindow)sender;
            if (window.WindowDialogResult) 
                this.UpdateHeader();

            this.propertyState.Shell.DesignerResetFocus();
        }
    }
}
