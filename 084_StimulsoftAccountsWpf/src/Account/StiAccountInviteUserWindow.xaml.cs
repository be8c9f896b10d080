/*
 * A WPF dialog that collects an email address, validates it and sends an invite command over the
 * signed-in user's connection. ShowDialog requires a passing login check before the window
 * appears. The OK handler validates the text, then awaits RunInvite, which disables the window and
 * shows progress while the command runs. A session-related server error triggers a fresh login
 * check and a retry. Other errors are shown inside the window, and only a success closes it with a
 * true result.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Threading;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Interop;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Server.Objects;
using Stimulsoft.Accounts.Wpf.Authorization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;

namespace Stimulsoft.Accounts.Wpf.Account
{
	public partial class StiAccountInviteUserWindow : StiWindow
	{
		#region Methods

		private void Localize()
		{
			Title = StiLocalization.Get("Cloud", "Invite");
			this.textBlockEmail.Text = Loc.GetCleaned("Cloud", "TextUserName");
			this.textBlockEmailDescription.Text = Loc.GetCleaned("Cloud", "LabelInviteUser");

			// Localized strings mark access keys with "&", while WPF content uses "_", so the
			// marker is converted.
			this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
			this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
		}

		/// <summary>
		/// Открывает модальное окно.
		/// </summary>
		/// <param name="owner">Родитель.</param>
		/// <returns>Диалоговый результат, отменено/закрыто или подтверждённо/закрыто.</returns>
		public new bool? ShowDialog(nint owner)
		{
			// If the login check fails, the window is never shown and the result is false.
			if (!StiAccountHelper.CheckIsLogin(owner))
				return false;

			StiWindowHelper.SetOwner(this, owner);
			return ShowDialog();
		}
		
		private async Task<bool> RunInvite(string email)
		{
			// Disabling the whole window blocks a second OK click while the request is pending;
			// the finally block re-enables it on every path.
			IsEnabled = false;
			this.progress.IsActive = true;

			try
			{
				var commandObject = new StiUserCommands.Invite
				{
					UserName = email
				};

				await StiUserInfo.Connection.RunCommandAsync(commandObject);
			}
			catch (Exception ex)
			{

				// After a successful re-login the invite is retried by a recursive call, which
				// runs its own progress and finally handling.
				if (ex is StiServerException serverEx && StiAccountSettings.CurrentAccount.AccountChecker.CheckSessionNotice(serverEx.Notice))
				{
					var owner = new WindowInteropHelper(this).Handle;
					var result = StiAccountSettings.CurrentAccount.AccountChecker.CheckIsLogin(owner);
					if (result)
						return await RunInvite(email);

					return false;
				}

				// The window stays open with the message shown, so the user can edit the address
				// and try again.
				this.error.Visibility = Visibility.Visible;
				this.error.Text = ex.Message;
				return false;
			}
			finally
			{
				this.progress.IsActive = false;
				IsEnabled = true;
			}

		    return true;
		}

		#endregion

		#region Handlers
		
		private async void ButtonOK_Click(object sender, RoutedEventArgs e)
		{
			if (string.IsNullOrWhiteSpace(this.textBoxEmail.Text))
			{
				this.textBoxEmail.Focus();
				ErrorProviderHelper.ShowError2(this.textBoxEmail, StiLocalization.Get("Messages", "ThisFieldIsNotSpecified"), PlacementMode.Right);
				return;
			}

			if (!StiEmailValidator.IsValid(this.textBoxEmail.Text))
			{
				this.textBoxEmail.Focus();
				ErrorProviderHelper.ShowError2(this.textBoxEmail, StiLocalization.Get("Notices", "AuthUserNameShouldLookLikeAnEmailAddress"), PlacementMode.Right);
				return;
			}

			// On failure the dialog stays open; only a successful invite sets the result and
			// closes it.
			if (await RunInvite(this.textBoxEmail.Text))
			{
				DialogResult = true;
				Close();
			}
		}

		/// <summary>
		/// Closing without setting DialogResult makes ShowDialog return false.
		/// </summary>
		private void This_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
		{
			if (e.Key == System.Windows.Input.Key.Escape)
			{
				e.Handled = true;
				Close();
			}
		}

		private void This_Loaded(object sender, RoutedEventArgs e)
		{
			// A one-shot 10 ms timer, stopped on its first tick, moves focus to the text box on a
			// later dispatcher pass than Loaded.
			DispatcherTimer timer = new DispatcherTimer
			{
				Interval = TimeSpan.FromMilliseconds(10),
			};

			timer.Tick += (sender1, e1) =>
			{
				var t = (DispatcherTimer)sender1;
				t.Stop();

				this.textBoxEmail.Focus();
			};

			timer.Start();
		}

		#endregion

		public StiAccountInviteUserWindow()
		{
			InitializeComponent();
			// Localize writes to named controls, so it must run after InitializeComponent creates
			// them.
			Localize();
		}
	}
}
