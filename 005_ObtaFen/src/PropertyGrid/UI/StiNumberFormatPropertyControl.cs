/*
 * Shows which number format service the selected objects share and opens a text format editor for
 * them. The constructor and a confirmed editor dialog both refresh the text from CheckActualValue;
 * a cancelled dialog leaves the text as it was.
 */
using ObtaFen.Components.TextFormats;
using ObtaFen.Services;
using Stimulsoft.Report.Components;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using ObtaFen;

namespace ObtaFen.PropertyGrid.UI
{
    [DesignTimeVisible(false)]
    public partial class StiNumberFormatPropertyControl : UserControl
    {
        #region Fields
        private StiPropertyState propertyState;
        private StiPropertyDetails property;
        private object[] objs;
        #endregion

        #region Methods
        /// <summary>
        /// Compares only the runtime types of the format services. Two objects with differently
        /// configured formats of the same type therefore still show the first one's ServiceName,
        /// while mixed types give an empty string.
        /// </summary>
        private string CheckActualValue()
        {
            Stimulsoft.Report.Components.TextFormats.StiFormatService value = (Stimulsoft.Report.Components.TextFormats.StiFormatService)this.objs[0].GetType().GetProperty(this.property.Name).GetValue(this.objs[0]);

            if (this.objs.Length > 1)
            {
                for (int index = 1; index < this.objs.Length; index++)
                {
                    Stimulsoft.Report.Components.TextFormats.StiFormatService newValue = (Stimulsoft.Report.Components.TextFormats.StiFormatService)this.objs[index].GetType().GetProperty(this.property.Name).GetValue(this.objs[index]);

                    if (value.GetType() != newValue.GetType())
                    {
                        return string.Empty;
                    }
                }
            }
            return value.ServiceName;
        }
        #endregion

        #region Handlers
        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            // The editor gets only the first object, cast to IStiNumberFormat. It is owned by the
            // designer's root window, so the modal dialog stays above that window.
            var editor = new StiTextFormatEditorWindow(this.propertyState.Shell.designerControl, (IStiNumberFormat)this.objs[0]);
            editor.Owner = this.propertyState.Shell.designerControl.Parameters.GetRootWindow();
            if (editor.ShowDialog() == true)
                textBox.Text = this.CheckActualValue();
            this.propertyState.Shell.DesignerResetFocus();
        }
        #endregion

        public StiNumberFormatPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            this.InitializeComponent();

            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            this.textBox.Text = this.CheckActualValue();

            PropertyGridV2Helper.ApplyLocalizeName(labelName, property, propertyState.Shell);
        }
    }
}
