/*
 * Shows a modal setup dialog for XML export whose only option is whether to open the file
 * afterwards. The constructor names the window, localizes it and restores that checkbox from
 * StiSettings. This_Closed saves it back under the same window name, so the choice persists
 * between sessions. OK closes the dialog with a true result.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report.Help;

namespace Stimulsoft.Report.Export.Wpf
{
    public partial class StiXmlExportSetupForm : StiWindow
    {
        /// <summary>
        /// An indeterminate (null) check state counts as unchecked.
        /// </summary>
        public bool OpenAfterExport => checkBoxOpenAfterExport.IsChecked ?? false;

        public bool OpenAfterExportVisible
        {
            get => checkBoxOpenAfterExport.Visibility == Visibility.Visible;
            // Collapsed removes the checkbox from layout. The getter returns false for both Hidden
            // and Collapsed.
            set => checkBoxOpenAfterExport.Visibility = value ? Visibility.Visible : Visibility.Collapsed;
        }

        public bool OpenAfterExportEnabled
        {
            get => checkBoxOpenAfterExport.IsEnabled;
            set => checkBoxOpenAfterExport.IsEnabled = value;
        }

        #region Methods
        private void Localize()
        {
            // '&' access-key markers in the localized strings become WPF '_' markers.
            Title = StiLocalization.Get("Export", "title").Replace("&", "_");

            checkBoxOpenAfterExport.Content = StiLocalization.Get("Export", "OpenAfterExport").Replace("&", "_");

            buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        private void This_Closed(object sender, EventArgs e)
        {
            // Runs on every close, OK or Cancel. It reloads the store, sets the one key and saves
            // it.
            StiSettings.Load();
            StiSettings.Set(Name, "OpenAfterExport", checkBoxOpenAfterExport.IsChecked ?? false);
            StiSettings.Save();
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // Handling the click stops further routing, and DialogResult = true closes the dialog.
            e.Handled = true;
            DialogResult = true;
        }
        #endregion

        #region Ctor
        public StiXmlExportSetupForm()
        {
            InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            HelpUrl = StiHelpProvider.Viewer.ExportsDataXml;

            Icon = StiAppIconHelper.Get();
            // Name is the settings key prefix, so it is assigned before the settings read below
            // and must match the one used in This_Closed.
            Name = StiWindowHelper.GetName(this);
            Localize();

            StiSettings.Load();
            // A missing key keeps the checkbox's XAML default state.
            checkBoxOpenAfterExport.IsChecked = StiSettings.GetBool(Name, "OpenAfterExport", checkBoxOpenAfterExport.IsChecked ?? false);
        }

        #endregion
    }
}
