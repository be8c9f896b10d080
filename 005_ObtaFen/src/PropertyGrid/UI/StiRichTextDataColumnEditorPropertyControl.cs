/*
 * Shows a rich-text component's string property in a read-only text box and opens the system
 * rich-text editor on its data-column tab to change it. UpdateHeader reads the property by
 * reflection from every selected object. It runs once in the constructor and again after the
 * editor is accepted, either through the modal ShowDialog result or through the Window_Closed
 * handler, which checks WindowDialogResult.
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
    public partial class StiRichTextDataColumnEditorPropertyControl : UserControl
    {
        #region Fields
        private StiPropertyState propertyState;
        private StiPropertyDetails property;
        private object[] objs;
        #endregion

        public StiRichTextDataColumnEditorPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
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
            // String != compares contents. For example, values "A" and "A" show A, while "A" and
            // "B" set value to null, stop the loop, and leave the box empty.
            string value = objs[0].GetType().GetProperty(this.property.Name).GetValue(this.objs[0]) as string;
            if (value == null) nullCount++;

            if (objs.Length > 1)
            {
                for (int index = 1; index < objs.Length; index++)
                {
                    string newValue = objs[index].GetType().GetProperty(this.property.Name).GetValue(objs[index]) as string;
                    if (newValue == null) nullCount++;
                    if (value != newValue)
                    {
                        value = null;
                        break;
                    }
                }
            }
            // Both blank cases end the same way: all objects null, or a mismatch that cleared
            // value. Because the loop breaks on the first mismatch, nullCount can stop short of
            // the object count.
            if (nullCount == objs.Length) this.textBox.Text = "";
            else if (value == null) this.textBox.Text = "";
            else this.textBox.Text = value;
        }
        #endregion

        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // The editor is opened on the first selected object only, cast to a rich-text
            // component, with the data-column tab active.
            var window = new StiSystemRichTextEditorWindow(this.propertyState.Shell.designerControl, 
                this.propertyState.Shell.designerControl.Report, (StiRichText)objs[0], StiSystemRichTextEditorWindow.StartTab.DataColumn)
            {
                Owner = this.propertyState.Shell.designerControl.Parameters.GetRootWindow()
            };
            if (window.ShowDialog() == true)
                this.UpdateHeader();

            // Focus goes back to the designer whether or not the dialog was accepted.
            this.propertyState.Shell.DesignerResetFocus();
        }

        private void Window_Closed(object sender, EventArgs e)
        {
            // The sender is cast to a band window; the header is refreshed only when that window
            // reports an accepted result.
            var window = (StiBandWindow)sender;
            if (window.WindowDialogResult) 
                this.UpdateHeader();

            this.propertyState.Shell.DesignerResetFocus();
        }
    }
}
