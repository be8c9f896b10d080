/*
 * Modal prompt for the password to save with. OK stores non-empty text in Password and sets
 * DialogResult to true, while an empty box just gets focus back. Cancel or Escape close the window
 * and leave Password at its previous value, initially an empty string.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Xbap;

namespace Stimulsoft.Report.Wpf
{
	/// <summary>
	/// Interaction logic for StiSavePasswordWindow.xaml
	/// </summary>
	public partial class StiSavePasswordWindow : StiWindow
	{
		#region Properties
        private string password = string.Empty;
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
        #endregion

        #region Methods
		private void Localize()
        {
            this.Title = StiLocalization.Get("Password", "StiSavePasswordForm");
            this.lbPassword.Content = StiLocalization.Get("Password", "lbPasswordSave");
            this.gbPassword.Header = StiLocalization.Get("Password", "gbPassword");
            this.btOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.btCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
        }

        private void btCancel_Click(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		private void btOk_Click(object sender, RoutedEventArgs e)
		{
			if (this.tbPassword.Text.Length == 0)
			{
				this.tbPassword.Focus();
				return;
			}
			this.password = this.tbPassword.Text;
			this.DialogResult = true;
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Key == Key.Escape)
            {
                // Marking the key handled stops Escape from reaching later handlers on its route
                // once the window closes.
                e.Handled = true;
                this.Close();
            }
        }

		#endregion

		public StiSavePasswordWindow()
		{
            this.Name = StiWindowHelper.GetName(this);
            InitializeComponent();
			this.Localize();
			// Focus is requested in the constructor, right after the controls are built and before
			// the window is shown.
			this.tbPassword.Focus();
		}
	}
}
