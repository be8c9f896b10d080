/*
 * Modal prompt for the password of a file being loaded. OK copies the typed text into Password and
 * sets DialogResult to true, but refuses empty input by refocusing the box. Cancel and Escape just
 * close the window, so Password keeps its prior value, which starts as an empty string. FileName
 * is write-only and only fills the label.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Xbap;

namespace Stimulsoft.Report.Wpf
{
	/// <summary>
	/// Interaction logic for StiLoadPasswordWindow.xaml
	/// </summary>
	public partial class StiLoadPasswordWindow : StiWindow
	{
		#region Properties
        private string password = string.Empty;
        /// <summary>
        /// Gets a value indicating the password.
        /// </summary>
        public string Password
        {
            get
            {
                return this.password;
            }
            set
            {
                this.password = value;
            }
        }

        public string FileName
        {
            set
            {
                this.lbFileName.Content = value;
            }
        }
        #endregion

        #region Methods
        private void Localize()
        {
            this.lbPassword.Content = StiLocalization.Get("Password", "lbPasswordLoad");
            this.Title = StiLocalization.Get("Password", "StiLoadPasswordForm");
            // WPF marks access keys with an underscore, so the ampersand in the localized caption
            // is replaced with one.
            this.btOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.btCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        private void btOk_Click(object sender, RoutedEventArgs e)
        {
            if (this.tbPassword.Text.Length == 0)
            {
                this.tbPassword.Focus();
                return;
            }
            this.password = this.tbPassword.Text;
            // Setting DialogResult closes a window opened with ShowDialog and makes that call
            // return true.
            this.DialogResult = true;
        }

        private void btCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Key == Key.Escape) this.Close();
        }

        private void StiWindow_Loaded(object sender, RoutedEventArgs e)
        {
            this.tbPassword.Focus();
        }

        #endregion

        public StiLoadPasswordWindow()
		{
            // The name is set before InitializeComponent, and Localize runs after it because it
            // writes to the named controls.
            this.Name = StiWindowHelper.GetName(this);
            InitializeComponent();
            this.Localize();
		}
	}
}
