/*
 * A dialog that collects a free-text description and a persisted "Cloud /
 * RequestChangesWhenSavingToCloud" checkbox setting. OK writes the checkbox value to StiSettings,
 * saves it and returns true from ShowDialog. Cancel and Escape close the window without touching
 * the setting. The caller reads DescriptionText after the dialog closes.
 */
#region Using directives

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Plans;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Wpf;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;

#endregion

namespace Stimulsoft.Report.WpfDesign.Ribbon.Ribbon22
{
    [DesignTimeVisible(false)]
    public partial class StiRequestChangesSavingCloudWindow : StiWindow
    {
        public StiRequestChangesSavingCloudWindow()
        {
            InitializeComponent();
            // In the WPF designer, the constructor stops here, so localization and settings reads
            // never run at design time.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.Icon = null;
            this.Localize();
            // When the setting has never been stored, the checkbox starts checked.
            this.checkBoxAskChanges.IsChecked = StiSettings.GetBool("Cloud", "RequestChangesWhenSavingToCloud", true);
        }

        #region Properties
        public string DescriptionText
        {
            get
            {
                // A null or empty box both yield string.Empty, so callers never receive null.
                if (!string.IsNullOrEmpty(this.textBoxDescription.Text))
                    return this.textBoxDescription.Text;

                return string.Empty;
            }
        }
        #endregion

        #region Methods
        private void Localize()
        {
            this.Title = StiLocalization.Get("PropertyMain", "Description");
            this.labelAskChanges.Text = StiLocalization.Get("Cloud", "RequestChangesWhenSavingToCloud");
            this.labelDescription.Text = Loc.GetCleaned("Cloud", "TextDescriptionChanges");
            // Removes "&" access-key markers from the localized captions, so "&Ok" displays as
            // "Ok".
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }
        #endregion

        #region Handlers
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            // An indeterminate (null) checkbox state is stored as false.
            StiSettings.Set("Cloud", "RequestChangesWhenSavingToCloud", this.checkBoxAskChanges.IsChecked.GetValueOrDefault());
            StiSettings.Save();

            // Setting DialogResult closes a modal window and makes ShowDialog return true. Cancel
            // leaves it unset, so ShowDialog reports false.
            this.DialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Close();
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.textBoxDescription.Focus();
        }

        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void TextBlockAskChanges_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Clicking the label text flips the checkbox, so the label behaves as part of it.
            this.checkBoxAskChanges.IsChecked = !this.checkBoxAskChanges.IsChecked;
        }
        #endregion
    }
}
