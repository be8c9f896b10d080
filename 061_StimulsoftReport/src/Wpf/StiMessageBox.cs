/*
 * Shows a themed replacement for the WPF MessageBox. Every overload fills in defaults and ends in
 * the object-owner version: no owner, an empty caption, the OK button and no icon. That version
 * builds a StiMessageBoxWindow, sets its owner, and picks the button panel, preset result, focused
 * button, icon and system sound. It shows the window modally and returns the result the window
 * holds when it closes. If the window closes without a button, as with Escape, the preset result
 * is returned.
 */
using System;
using System.Windows;
using Stimulsoft.Report.Wpf.Images;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using System.Windows.Interop;
using System.Windows.Controls;
using System.Windows.Markup;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace Stimulsoft.Report.Wpf
{
    public static class StiMessageBox
    {
        public static MessageBoxResult Show(string messageBoxText)
        {
            return Show(null, messageBoxText, string.Empty);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption)
        {
            return Show(null, messageBoxText, caption);
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText)
        {
            return Show(owner, messageBoxText, string.Empty);
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption)
        {
            return Show(owner, messageBoxText, caption, MessageBoxButton.OK);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button)
        {
            return Show(null, messageBoxText, caption, button);
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button)
        {
            return Show(owner, messageBoxText, caption, button, MessageBoxImage.None);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return Show(null, messageBoxText, caption, button, icon);
        }

        public static MessageBoxResult Show(string messageBoxText, MessageBoxImage icon)
        {
            return Show(null, messageBoxText, string.Empty, MessageBoxButton.OK, icon);
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText, MessageBoxImage icon)
        {
            return Show(owner, messageBoxText, string.Empty, MessageBoxButton.OK, icon);
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxImage icon)
        {
            return Show(owner, messageBoxText, caption, MessageBoxButton.OK, icon);
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            // The cast sends the call to the object overload. Without it, this overload would call
            // itself.
            return Show((object)owner, messageBoxText, caption, button, icon);
        }

        public static MessageBoxResult Show(object owner, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {

            StiMessageBoxWindow formMessageBox = new StiMessageBoxWindow
            {
                textBlockMessage = { Text = messageBoxText },
                Title = caption
            };

            // The owner may be a WPF Window or a native window handle. For a handle,
            // WindowInteropHelper sets the owner.
            if (owner is Window)
                formMessageBox.Owner = (Window)owner;
            else if (owner is IntPtr)
                new WindowInteropHelper(formMessageBox).Owner = (IntPtr)owner;

            if (owner != null)
                formMessageBox.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                       

            // Each case shows one button panel and focuses its first button. It also presets the
            // result returned when the window closes another way. Example: YesNo closed with
            // Escape returns No, and OKCancel returns Cancel.
            switch (button)
            {
                case MessageBoxButton.OK:
                    formMessageBox.Result = MessageBoxResult.OK;
                    formMessageBox.messageButtonOK.Visibility = Visibility.Visible;
                    formMessageBox.buttonOk1.Focus();
                    break;

                case MessageBoxButton.OKCancel:
                    formMessageBox.Result = MessageBoxResult.Cancel;
                    formMessageBox.messageButtonOKCancel.Visibility = Visibility.Visible;
                    formMessageBox.buttonOk2.Focus();
                    // Any multi-button box with no icon gets the question icon. This is why the
                    // button switch runs before the icon switch.
                    if (icon == MessageBoxImage.None)
                        icon = MessageBoxImage.Question;
                    break;

                case MessageBoxButton.YesNo:
                    formMessageBox.Result = MessageBoxResult.No;
                    formMessageBox.messageButtonYesNo.Visibility = Visibility.Visible;
                    formMessageBox.buttonYes3.Focus();
                    if (icon == MessageBoxImage.None)
                        icon = MessageBoxImage.Question;
                    break;

                case MessageBoxButton.YesNoCancel:
                    formMessageBox.Result = MessageBoxResult.Cancel;
                    formMessageBox.messageButtonYesNoCancel.Visibility = Visibility.Visible;
                    formMessageBox.buttonYes4.Focus();
                    if (icon == MessageBoxImage.None)
                        icon = MessageBoxImage.Question;
                    break;
            }
            // The enum's aliases Hand, Stop, Exclamation and Asterisk share values with Error,
            // Warning and Information, so they land in these cases too. None shows no image and
            // plays no sound.
            switch (icon)
            {
                case MessageBoxImage.Error:
                    StiReportWpfImages.InitImage(formMessageBox.imageIcon, StiReportWpfImages.MessageBox.Error(), false);
                    System.Media.SystemSounds.Beep.Play();
                    break;

                case MessageBoxImage.Information:
                    StiReportWpfImages.InitImage(formMessageBox.imageIcon, StiReportWpfImages.MessageBox.Information(), false);
                    System.Media.SystemSounds.Asterisk.Play();
                    break;

                case MessageBoxImage.Question:
                    StiReportWpfImages.InitImage(formMessageBox.imageIcon, StiReportWpfImages.MessageBox.Question(), false);
                    System.Media.SystemSounds.Question.Play();
                    break;                                                                                

                case MessageBoxImage.Warning:
                    StiReportWpfImages.InitImage(formMessageBox.imageIcon, StiReportWpfImages.MessageBox.Warning(), false);
                    System.Media.SystemSounds.Exclamation.Play();
                    break;
            }
            formMessageBox.textBlockMessage.Margin = new Thickness(4, 4, 36, 4);            
            // Blocks until the window closes. Result is then either the preset value or the one
            // set by a button handler.
            formMessageBox.ShowDialog();

            return formMessageBox.Result;
        }
    }    
}
