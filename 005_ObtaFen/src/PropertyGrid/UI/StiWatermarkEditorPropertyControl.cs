using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Report.Components;
using ObtaFen.Components;

namespace ObtaFen.PropertyGrid.UI
{
    /// <summary>
    /// The editor of a page's watermark: "(Watermark)" and a button that opens the page setup on its watermark
    /// page; the page is redrawn after it closes.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiWatermarkEditorPropertyControl : UserControl
    {
        #region Fields
        private readonly StiPropertyState propertyState;
        private readonly object[] objs;
        private readonly StiLabel labelName;
        #endregion

        #region Handlers
        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            var designerControl = this.propertyState.Shell.designerControl;
            try
            {
                var window = new StiPageSetupWindow(designerControl, (StiPage)this.objs[0], StiPageSetupWindow.StartPage.Watermark)
                {
                    Owner = designerControl.Parameters.GetRootWindow()
                };
                if (window.ShowDialog() == true)
                    this.propertyState.Shell.UpdateReport(true, false, false, false);
            }
            catch (Exception ex)
            {
                StiWpfExceptionProvider.Show(ex);
            }

            this.propertyState.Shell.DesignerResetFocus();
        }
        #endregion

        public StiWatermarkEditorPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            this.propertyState = propertyState;
            this.objs = objs;

            var textBox = StiPropertyControlLayout.CreateEditorBox(this.ButtonOpen_Click);
            textBox.Text = "(" + StiLocalization.Get("PropertyMain", "Watermark") + ")";
            StiPropertyControlLayout.Create(this, out this.labelName, textBox);

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }
    }
}
