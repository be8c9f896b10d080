/*
 * A rename dialog for a report page: the constructor copies the page's current name into the text
 * box and localizes the captions, and the OK handler writes the edited text back to the page and
 * closes with a true dialog result.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Interaction logic for StiPageRenameWindow.xaml
    /// </summary>
    public partial class StiPageRenameWindow : Stimulsoft.Controls.Wpf.ControlsV3.StiWindow
    {
        #region Fields
        private Stimulsoft.Report.Components.StiPage page;
        #endregion

        #region Methods
        private void Localize()
        {
            // Every ampersand is removed from the localized button captions before they are shown.
            this.btOk.Content = Base.Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", "");
            this.btCancel.Content = Base.Localization.StiLocalization.Get("Buttons", "Cancel").Replace("&", "");
            this.Title = Base.Localization.StiLocalization.Get("Buttons", "Rename");
            this.lbName.Text = Base.Localization.StiLocalization.Get("Report", "LabelName");
        }

        private void btOkClick(object sender, RoutedEventArgs e)
        {
            // Only this handler assigns the name, so closing the window any other way leaves the
            // page unchanged.
            this.page.Name = this.ebName.Text;
            this.DialogResult = true;
            this.Close();
        }
        #endregion

        public StiPageRenameWindow(Stimulsoft.Report.Components.StiPage page)
        {
            this.InitializeComponent();
            // In design mode it returns before the page field is set, so the page is left unset
            // there.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            this.page = page;
            this.ebName.Text = page.Name;
            Localize();
        }
    }
}
