/*
 * A modal dialog that asks for a data set name. It localizes its title, label and buttons on
 * construction, and reports acceptance through its dialog result when OK is pressed.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.ComponentModel;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiDataSetNameWindow : StiWindow
    {
        public StiDataSetNameWindow()
        {
            this.InitializeComponent();

            // In the visual designer, only the XAML layout is built; naming, focusing and
            // localization run only at run time.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.Name = StiWindowHelper.GetName(this);
            this.tbDataSetName.Focus();
            this.Localize();
        }

        public void Localize()
        {
            this.Title = StiLocalization.Get("FormTitles", "DataSetName");
            this.lbDataSetName.Text = StiLocalization.Get("Report", "LabelName");
            // Localized captions mark access keys with an ampersand, which becomes WPF's
            // underscore access-key marker.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        private void buttonOkClick(object sender, RoutedEventArgs e)
        {
            // Setting this on a window shown with ShowDialog closes it and returns true to the
            // caller.
            this.DialogResult = true;
        }
    }
}
