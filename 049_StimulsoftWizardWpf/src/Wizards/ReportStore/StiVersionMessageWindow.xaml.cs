/*
 * Modal warning shown when a file comes from a newer version, with that version placed in the
 * message text. ShowDialog(IntPtr) lets a native window handle own the window. The handle is kept
 * so the update window opened from the Update button gets the same owner. StiLocaleHelper.IsRu
 * picks the message between two built-in languages, and StiLocalization supplies the button
 * captions.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Stimulsoft.Base;
using Stimulsoft.Base.Theme;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Wizard.Wpf.Images;
using Stimulsoft.Wizard.Wpf.Helpers;

namespace Stimulsoft.Wizard.Wpf.Wizards.ReportStore
{
    [DesignTimeVisible(false)]
    public partial class StiVersionMessageWindow : Stimulsoft.Controls.Wpf.ControlsV3.StiWindow
    {
        private IntPtr IntPtr;

        public StiVersionMessageWindow(string version)
        {
            // Hide any icon
            this.Icon = BitmapSource.Create(1, 1, 96, 96, PixelFormats.Bgra32, null, new byte[]
            {
                0,0,0,0,
            }, 4);

            this.InitializeComponent();

            StiUXTheme.IsWinFormsMode = true;

            this.textBlockTitle.Text = StiNotice.Warning().ToString();
            this.textBlockMessage.Text = StiLocaleHelper.IsRu ? $"Невозможно открыть документ. Он был создан в более новой версии ({version}) дизайнера. Обновите Stimulsoft Designer, чтобы открыть файл." : $"Unable to open the file. It was created in a newer version ({version}) of the software. Update Stimulsoft Designer to open it.";
            this.BuildIcon();

            this.Localize();
        }

        /// <summary>
        /// Any '&amp;' characters are stripped from the localized Ok caption before it is shown.
        /// </summary>
        private void Localize()
        {
            this.buttonClose.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "");
            this.buttonUpdate.Content = StiLocalization.Get("Permissions", "SystemUpdate");
        }

        /// <summary>
        /// WindowInteropHelper attaches this window to the native owner handle. The handle is also
        /// stored for ButtonUpdate_Click.
        /// </summary>
        public bool? ShowDialog(IntPtr intPtr)
        {
            this.IntPtr = intPtr;
            var helper = new WindowInteropHelper(this);
            helper.Owner = intPtr;

            return base.ShowDialog();
        }

        private void BuildIcon()
        {
            StiControlsWpfImages.InitImage(StiWizardWpfImages.Message.Update(), imageMessage, StiScaleImageMode.Always, false);
        }

        #region Handles
        /// <summary>
        /// This window closes before the update window is shown modally with the same owner handle.
        /// If ShowDialog(IntPtr) was never used, that handle is IntPtr.Zero.
        /// </summary>
        private void ButtonUpdate_Click(object sender, RoutedEventArgs e)
        {
            IStiUpdateWindow updateWindow = StiAccountSettings.CurrentAccount.AccountCreater.GetUpdateWindow();
            this.Close();
            updateWindow.ShowDialog(this.IntPtr);
        }

        private void ButtonClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Escape closes the window and is marked handled, which stops the key event from routing
        /// further.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }
        #endregion
    }
}
