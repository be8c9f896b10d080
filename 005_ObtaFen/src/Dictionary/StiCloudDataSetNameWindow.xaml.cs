/*
 * Shows a modal dialog that asks for a data set name. The constructor builds and localizes the
 * controls, and the first Loaded event puts focus in the name box. Escape or Cancel closes the
 * window without a result. OK marks the designer's report as modified and sets DialogResult to
 * true.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.Dictionary
{
    public sealed partial class StiCloudDataSetNameWindow : StiWindow
    {
        #region Fields
        private StiDesignerControl designerControl;
        #endregion

        #region Methods
        public void Localize()
        {
            this.Title = StiLocalization.Get("FormTitles", "DataSetName");
            // The colon is removed from the label text, and the & access-key markers are removed
            // from the button captions.
            this.labelDataSetName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing means focus is set only the first time the window loads.
            this.Loaded -= this.OnWindowLoaded;
            this.textBoxDataSetName.Focus();
        }

        private void ThisKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                // Marking the key handled stops the Escape press from routing further.
                e.Handled = true;
                Close();
            }
        }

        private void buttonCancelClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void buttonOKClick(object sender, RoutedEventArgs e)
        {
            if (designerControl.Report != null)
                designerControl.Report.IsModified = true;

            // For a window shown with ShowDialog, setting DialogResult closes it and returns true
            // to the caller.
            DialogResult = true;
        }
        #endregion

        public StiCloudDataSetNameWindow(StiDesignerControl designerControl)
        {
            this.InitializeComponent();

            // In the designer, this returns before the control is stored or localized, so
            // designerControl stays null.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;
            this.Localize();
        }
    }
}
