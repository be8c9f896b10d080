/*
 * Holds the code-behind for the modal window that StiMessageBox fills in and shows. StiMessageBox
 * makes one of four button panels visible and presets Result. Each button handler overwrites
 * Result and closes the window. Escape closes it and keeps the preset. Ctrl+C or Ctrl+Insert
 * copies a plain-text summary of the box to the clipboard.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Wpf.ControlsV2;
using System.ComponentModel;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Report.Wpf
{
    /// <summary>
    /// Interaction logic for StiMessageBoxWindow.xaml
    /// </summary>
    public partial class StiMessageBoxWindow : StiWindow
    {
        #region Methods
        /// <summary>
        /// Each button panel has its own button instances, so every label is set once per panel.
        /// WPF marks access keys with an underscore, so the ampersand in localized strings is
        /// swapped for one.
        /// </summary>
        private void Localize()
        {
            buttonOk1.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            buttonOk2.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            buttonCancel2.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            buttonCancel4.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            buttonYes3.Content = StiLocalization.Get("Buttons", "Yes").Replace("&", "_");
            buttonYes4.Content = StiLocalization.Get("Buttons", "Yes").Replace("&", "_");
            buttonNo3.Content = StiLocalization.Get("Buttons", "No").Replace("&", "_");
            buttonNo4.Content = StiLocalization.Get("Buttons", "No").Replace("&", "_");
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds dashed-line sections for title, message and button names. Only the first visible
        /// panel is named, checked in this order. Example: caption "Save" with an OK box gives the
        /// title line "Save" and the button line "OK".
        /// </summary>
        private string GetInformation()
        {
            string information = "---------------------------\r\n";
            information = information + Title + "\r\n";
            information = information + "---------------------------\r\n";
            information = information + textBlockMessage.Text + "\r\n";
            information = information + "---------------------------\r\n";
            if (messageButtonYesNoCancel.Visibility == Visibility.Visible)
                information = information + "Yes   No   Cancel\r\n";
            else if (messageButtonOK.Visibility == Visibility.Visible)
                information = information + "OK\r\n";
            else if (messageButtonYesNo.Visibility == Visibility.Visible)
                information = information + "Yes   No\r\n";
            else if (messageButtonOKCancel.Visibility == Visibility.Visible)
                information = information + "OK Cancel\r\n";
            information = information + "---------------------------\r\n";

            return information;                
        }
        #endregion

        #region Properties
        internal MessageBoxResult Result { get; set; }
        #endregion

        #region Handlers
        private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The bitwise test also passes when Shift or Alt is held with Ctrl.
            if ((e.Key == Key.C) && ((Keyboard.Modifiers & ModifierKeys.Control) > 0))
            {
                e.Handled = true;
                Clipboard.SetText(GetInformation());
            }
            else if ((e.Key == Key.Insert) && ((Keyboard.Modifiers & ModifierKeys.Control) > 0))
            {
                e.Handled = true;
                Clipboard.SetText(GetInformation());
            }
            else if (e.Key == Key.Escape)
            {
                e.Handled = true;
                // Closes without changing Result, so the caller receives the preset value.
                this.Close();
            }
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Activate();
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            Result = MessageBoxResult.OK;
            Close();
        }

        private void ButtBnCancel_Click(object sender, RoutedEventArgs e)
        {
            Result = MessageBoxResult.Cancel;
            Close();
        }

        private void ButtonYes_Click(object sender, RoutedEventArgs e)
        {
            Result = MessageBoxResult.Yes;
            Close();
        }

        private void ButtonNo_Click(object sender, RoutedEventArgs e)
        {
            Result = MessageBoxResult.No;
            Close();
        }
        #endregion

        #region Constructors
        public StiMessageBoxWindow()
        {
            InitializeComponent();

            // In the designer, setup stops here, skipping the app icon and localization lookups.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;            

            Icon = StiAppIconHelper.Get();                        
            Localize();
        }
        #endregion
    }
}
