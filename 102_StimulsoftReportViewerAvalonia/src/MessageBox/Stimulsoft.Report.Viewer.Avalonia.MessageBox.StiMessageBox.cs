/*
 * Shows a modal message box and returns the button the user chose. A StiMessageBoxWindow is built
 * from the text and caption, then the button set decides which button panel is shown and which
 * button takes focus first. The icon value picks one large viewer image for the icon slot. The
 * dialog is then shown modally over an owner window; if there is none, it falls back to the
 * desktop main window.
 */
using System;
using System.Threading.Tasks;
using Avalonia;
using Avalonia.Controls;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Input;
using Stimulsoft.Base;
using Stimulsoft.Report.Viewer.Avalonia.Images;

namespace Stimulsoft.Report.Viewer.Avalonia.MessageBox
{
    public static class StiMessageBox
    {
        public static async Task<StiMessageBoxResult> ShowAsync(
            Window owner,
            string messageBoxText,
            string caption,
            StiMessageBoxButton button,
            StiMessageBoxImage icon)
        {
            var win = new StiMessageBoxWindow(messageBoxText, caption);

            // Each case shows one button panel and focuses its affirmative button, so Enter would
            // pick OK or Yes. A value outside these four cases makes no panel visible here.
            switch (button)
            {
                case StiMessageBoxButton.OK:
                    win.messageButtonOK.IsVisible = true;
                    win.buttonOk1.Focus();
                    break;

                case StiMessageBoxButton.OKCancel:
                    win.messageButtonOKCancel.IsVisible = true;
                    win.buttonOk2.Focus();
                    break;

                case StiMessageBoxButton.YesNo:
                    win.messageButtonYesNo.IsVisible = true;
                    win.buttonYes3.Focus();
                    break;

                case StiMessageBoxButton.YesNoCancel:
                    win.messageButtonYesNoCancel.IsVisible = true;
                    win.buttonYes4.Focus();
                    break;
            }

            // Any icon value not listed here leaves imageIcon as the window built it, so no image
            // is loaded.
            switch (icon)
            {
                case StiMessageBoxImage.Error:
                    StiScaleImagesHelper.InitImage(StiReportViewerImages.Actions.Error(StiImageSize.Large), win.imageIcon);
                    break;

                case StiMessageBoxImage.Information:
                    StiScaleImagesHelper.InitImage(StiReportViewerImages.Actions.Information(StiImageSize.Large), win.imageIcon);
                    break;

                case StiMessageBoxImage.Question:
                    StiScaleImagesHelper.InitImage(StiReportViewerImages.Actions.Question(StiImageSize.Large), win.imageIcon);
                    break;

                case StiMessageBoxImage.Warning:
                    StiScaleImagesHelper.InitImage(StiReportViewerImages.Actions.Warning(StiImageSize.Large), win.imageIcon);
                    break;
            }

            // The awaited result is the StiMessageBoxResult that the window is closed with.
            if (owner != null)
            {
                return await win.ShowDialog<StiMessageBoxResult>(owner);
            }

            // Needs a classic desktop lifetime with a main window. Other lifetimes, or no running
            // Application, give a null here and skip this branch.
            var desktop = Application.Current?.ApplicationLifetime as IClassicDesktopStyleApplicationLifetime;
            if (desktop?.MainWindow != null)
            {
                return await win.ShowDialog<StiMessageBoxResult>(desktop.MainWindow);
            }

            // Reached when there is no window to parent the dialog, so nothing is shown and None
            // is returned without waiting for the user.
            return StiMessageBoxResult.None;
        }
    }
}
