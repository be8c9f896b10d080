/*
 * Shows the expression text of a rich-text component's URL-related property and opens the system
 * rich-text editor on its hyperlink tab to edit it. UpdateHeader reads the property from each
 * selected object by reflection, casts it to an expression, and compares the Value strings. It
 * runs on construction and again after the editor is accepted, either from the ShowDialog result
 * or from the Window_Closed handler.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Stimulsoft.Base.Localization;
using ObtaFen.Components;
using ObtaFen.Editors;
using Stimulsoft.Report.Components;

namespace ObtaFen.PropertyGrid.UI
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiRichTextDataUrlEditorPropertyControl : UserControl
    {
        #region Fields
        private StiPropertyState propertyState;
        private StiPropertyDetails property;
        private object[] objs;
        #endregion

        public StiRichTextDataUrlEditorPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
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
            // The property is expected to hold an expression; its Value string, not the expression
            // object, is what gets displayed and compared.
            string value = ((StiExpression)objs[0].GetType().GetProperty(this.property.Name).GetValue(this.objs[0])).Value as string;
            if (value == null) nullCount++;

            if (objs.Length > 1)
            {
                for (int index = 1; index < objs.Length; index++)
                {
                    string newValue = ((StiExpression)objs[index].GetType().GetProperty(this.property.Name).GetValue(objs[index])).Value as string;
                    if (newValue == null) nullCount++;
                    // The first differing value clears the shared value and ends the scan. For
                    // example, "x" and "x" shows x, while "x" and "y" shows an empty box.
                    if (value != newValue)
                    {
                        value = null;
                        break;
                    }
                }
            }
            // An empty box means either every object had no value or the values disagreed.
            // nullCount only counts objects visited before a mismatch.
            if (nullCount == objs.Length) this.textBox.Text = "";
            else if (value == null) this.textBox.Text = "";
            else this.textBox.Text = value;
        }
        #endregion

        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // Only the first selected object is edited, with the hyperlink tab opened first.
            var window = new StiSystemRichTextEditorWindow(this.propertyState.Shell.designerControl, 
                this.propertyState.Shell.designerControl.Report, (StiRichText)objs[0], StiSystemRichTextEditorWindow.StartTab.Hyperlink)
            {
                Owner = this.propertyState.Shell.designerControl.Parameters.GetRootWindow()
            };
            if (window.ShowDialog() == true)
                this.UpdateHeader();

            // Designer focus is reset after the dialog regardless of its result.
            this.propertyState.Shell.DesignerResetFocus();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // The closed window is cast to a band window, and its WindowDialogResult decides
            // whether the header is refreshed.
            var window = (StiBandWindow)sender;
            if (window.WindowDialogResult) 
                this.UpdateHeader();

            this.propertyState.Shell.DesignerResetFocus();
        }
    }
}
