/*
 * Modal password prompt used when saving, with the caller reading Password after the dialog
 * returns true. OK accepts only a non-empty password, Enter goes through the same check, and
 * Escape or Cancel close the window with no result. In the designer the constructor stops after
 * InitializeComponent, so no localization runs there.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using ObtaFen.Images;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Base.Drawing;
using ObtaFen.Native;

namespace ObtaFen.Password
{
    public sealed partial class StiCloudSavePasswordWindow : StiWindow
    {
        #region Properties
        /// <summary>
        /// Text currently typed in the password box; may be empty if the window was closed by
        /// Cancel.
        /// </summary>
        public string Password
        {
            get
            {
                return this.passwordBoxPassword.Password;
            }
        }
        #endregion

        #region Methods
        public void Localize()
        {
            this.Title = StiLocalization.Get("Password", "StiSavePasswordForm");
            // The colon is stripped from the localized label text before it is shown.
            this.labelPassword.Text = StiLocalization.Get("Password", "lbPasswordSave").Replace(":", "");
            this.groupBoxPassword.Header = StiLocalization.Get("Password", "gbPassword");
            // WPF marks access keys with "_" rather than "&", so the localized mnemonic is
            // converted.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing makes the focus move happen only on the first load.
            this.Loaded -= this.OnWindowLoaded;
            this.passwordBoxPassword.Focus();
        }

        #region Event handlers
        /// <summary>
        /// Enter behaves like the OK button, so a typed password confirms the dialog.
        /// Escape closes without a result, as Cancel does.
        /// </summary>
        private void ThisKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                // Routing Enter through the OK handler means an empty password keeps the window
                // open here too.
                this.buttonOKClick(sender, e);
            }
            else if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void buttonCancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void buttonOKClick(object sender, RoutedEventArgs e)
        {
            // With an empty password the window stays open and focus returns to the box, so a true
            // result always comes with some text.
            if (this.passwordBoxPassword.Password.Length == 0)
            {
                this.passwordBoxPassword.Focus();
                return;
            }
            // For a window shown with ShowDialog, setting DialogResult closes it and returns true
            // to the caller.
            this.DialogResult = true;
        }
        #endregion
        #endregion

        #region Fields
        private StiDesignerControl designerControl;
        #endregion

        /// <summary>
        /// Creates the object.
        /// </summary>
        /// <param name="designerControl">Designer control.</param>
        public StiCloudSavePasswordWindow(StiDesignerControl designerControl)
        {
            InitializeComponent();

            // Stops before Localize when running inside a visual designer.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;
            this.Localize();
        }
    }
}
