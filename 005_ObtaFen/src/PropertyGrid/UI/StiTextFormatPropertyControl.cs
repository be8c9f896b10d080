using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using ObtaFen.Components.TextFormats;

namespace ObtaFen.PropertyGrid.UI
{
    /// <summary>
    /// The editor of a text's format: the format's name (empty when the selected texts differ) and a button that
    /// opens the text format window on the first text; on OK the others take a copy of its format.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiTextFormatPropertyControl : UserControl
    {
        #region Fields
        private readonly StiPropertyState propertyState;
        private readonly StiPropertyDetails property;
        private readonly object[] objs;
        private readonly StiTextBox textBox;
        private readonly StiLabel labelName;
        #endregion

        #region Methods
        private StiFormatService GetFormat(object obj)
        {
            return obj.GetType().GetProperty(this.property.Name)?.GetValue(obj) as StiFormatService;
        }

        private void UpdateText()
        {
            this.textBox.Text = this.objs.Length > 1 ? string.Empty : this.GetFormat(this.objs[0])?.ServiceName;
        }
        #endregion

        #region Handlers
        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var designerControl = this.propertyState.Shell.designerControl;
            var window = new StiTextFormatEditorWindow(designerControl, (IStiTextFormat)this.objs[0])
            {
                Owner = designerControl.Parameters.GetRootWindow()
            };
            if (window.ShowDialog() == true)
            {
                var format = this.GetFormat(this.objs[0]);
                for (var index = 1; index < this.objs.Length; index++)
                    this.objs[index].GetType().GetProperty(this.property.Name)?.SetValue(this.objs[index], format.Clone());

                this.UpdateText();
                this.propertyState.Shell.UpdateReport(false, true, false, false);
                this.propertyState.Shell.OnGlobalChangeValue(this.property.Name, null, format, this.objs);
            }

            this.propertyState.Shell.DesignerResetFocus();
        }
        #endregion

        public StiTextFormatPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            this.textBox = StiPropertyControlLayout.CreateEditorBox(this.ButtonOpen_Click);
            StiPropertyControlLayout.Create(this, out this.labelName, this.textBox);
            this.UpdateText();

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }
    }
}
