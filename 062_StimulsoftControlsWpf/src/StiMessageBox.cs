/*
 * Shows a modal message box and returns the button the user chose, picking one of two dialog
 * windows by message length. Every Show overload fills in defaults and ends in the object-owner
 * overload, which does all the work. That method creates the window and attaches an owner. It
 * presets the result returned when no button is pressed, reveals one button panel, and picks an
 * icon and a system sound. It then blocks in ShowDialog and reads the window's Result.
 */
#region Using

using System;
using System.Media;
using System.Windows;
using System.Windows.Interop;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Images;

#endregion

namespace Stimulsoft.Controls.Wpf
{
    public static class StiMessageBox
    {
        #region Methods
        /// <summary>
        /// Defaults used across these overloads are an empty caption, the OK button, no icon and no
        /// OK caption override; a missing owner is passed as null.
        /// </summary>
        public static MessageBoxResult Show(string messageBoxText)
        {
            return Show((Window)null, messageBoxText, string.Empty);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption)
        {
            return Show((Window)null, messageBoxText, caption);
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
            return Show((Window)null, messageBoxText, caption, button);
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button)
        {
            return Show(owner, messageBoxText, caption, button, MessageBoxImage.None, null);
        }

        public static MessageBoxResult Show(string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return Show((Window)null, messageBoxText, caption, button, icon, null);
        }

        public static MessageBoxResult Show(string messageBoxText, MessageBoxImage icon)
        {
            return Show((Window)null, messageBoxText, string.Empty, MessageBoxButton.OK, icon, null);
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText, MessageBoxImage icon)
        {
            return Show(owner, messageBoxText, string.Empty, MessageBoxButton.OK, icon, null);
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxImage icon)
        {
            return Show(owner, messageBoxText, caption, MessageBoxButton.OK, icon, null);
        }

        public static MessageBoxResult Show(Window owner, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, string okText = null)
        {
            // Casting to object routes the call into the object-owner overload; without the cast
            // the call would resolve to this same method and recurse forever.
            return Show((object)owner, messageBoxText, caption, button, icon, okText);
        }

        /// <summary>
        /// owner may be a Window, a native window handle boxed as IntPtr, or null. messageBoxText
        /// must not be null, because its Length is read first and a null reference throws.
        /// </summary>
        public static MessageBoxResult Show(object owner, string messageBoxText, string caption, MessageBoxButton button, MessageBoxImage icon, string okText = null)
        {
            // Messages over 300 characters go to StiLongMessageBoxWindow, which receives text,
            // caption, button set and icon in its constructor. A message of exactly 300 characters
            // still uses the standard window, while 301 characters does not.
            if (messageBoxText.Length > 300)
            {
                var longWindow = new StiLongMessageBoxWindow(messageBoxText, caption, button, icon);

                // A Window owner is set through the WPF Owner property, and an IntPtr through
                // WindowInteropHelper so a non-WPF window can own the dialog. Any other type
                // leaves the dialog unowned.
                if (owner is Window)
                {
                    longWindow.Owner = (Window)owner;
                }
                else if (owner is IntPtr)
                {
                    new WindowInteropHelper(longWindow).Owner = (IntPtr)owner;
                }

                // Any non-null owner, whatever its type, asks for centering on the owner.
                if (owner != null)
                {
                    longWindow.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                }

                // Each case presets Result to the value returned if the dialog closes without a
                // button click, shows the panel for that button set and focuses its first button.
                // For example, YesNo presets No, so closing the window any other way reads as No.
                switch (button)
                {
                    case MessageBoxButton.OK:
                        longWindow.Result = MessageBoxResult.OK;
                        longWindow.messageButtonOK.Visibility = Visibility.Visible;
                        longWindow.buttonOk1.Focus();
                        break;

                    case MessageBoxButton.OKCancel:
                        longWindow.Result = MessageBoxResult.Cancel;
                        longWindow.messageButtonOKCancel.Visibility = Visibility.Visible;
                        longWindow.buttonOk2.Focus();
                        // Button sets with more than one choice fall back to the Question icon
                        // when none is given. A plain OK box with None keeps no icon and plays no
                        // sound.
                        if (icon == MessageBoxImage.None)
                        {
                            icon = MessageBoxImage.Question;
                        }
                        break;

                    case MessageBoxButton.YesNo:
                        longWindow.Result = MessageBoxResult.No;
                        longWindow.messageButtonYesNo.Visibility = Visibility.Visible;
                        longWindow.buttonYes3.Focus();
                        if (icon == MessageBoxImage.None)
                        {
                            icon = MessageBoxImage.Question;
                        }
                        break;

                    case MessageBoxButton.YesNoCancel:
                        longWindow.Result = MessageBoxResult.Cancel;
                        longWindow.messageButtonYesNoCancel.Visibility = Visibility.Visible;
                        longWindow.buttonYes4.Focus();
                        if (icon == MessageBoxImage.None)
                        {
                            icon = MessageBoxImage.Question;
                        }
                        break;
                }

                // The icon chooses both the image, loaded at double size into imageIcon, and the
                // matching system sound, while None shows no image and plays nothing. Aliases such
                // as Stop or Exclamation share values with Error and Warning, so they match those
                // cases.
                switch (icon)
                {
                    case MessageBoxImage.Error:
                        StiControlsWpfImages.InitImage(StiControlsWpfImages.Actions.Error(StiImageSize.Double), longWindow.imageIcon, default(StiScaleImageMode), false);
                        SystemSounds.Beep.Play();
                        break;

                    case MessageBoxImage.Information:
                        StiControlsWpfImages.InitImage(StiControlsWpfImages.Actions.Information(StiImageSize.Double), longWindow.imageIcon, default(StiScaleImageMode), false);
                        SystemSounds.Asterisk.Play();
                        break;

                    case MessageBoxImage.Question:
                        StiControlsWpfImages.InitImage(StiControlsWpfImages.Actions.Question(StiImageSize.Double), longWindow.imageIcon, default(StiScaleImageMode), false);
                        SystemSounds.Question.Play();
                        break;

                    case MessageBoxImage.Warning:
                        StiControlsWpfImages.InitImage(StiControlsWpfImages.Actions.Warning(StiImageSize.Double), longWindow.imageIcon, default(StiScaleImageMode), false);
                        SystemSounds.Exclamation.Play();
                        break;
                }

                longWindow.textBlockMessage.Margin = new Thickness(4, 4, 36, 4);
                // ShowDialog blocks until the window closes. Result then holds either the preset
                // value or the one a button handler wrote.
                longWindow.ShowDialog();
                return longWindow.Result;
            }

            // Messages of 300 characters or fewer take the same steps in StiMessageBoxWindow,
            // whose constructor has already filled the buttons with localized captions.
            var window = new StiMessageBoxWindow();
            window.textBlockMessage.Text = messageBoxText;
            window.Title = caption;

            if (owner is Window)
            {
                window.Owner = (Window)owner;
            }
            else if (owner is IntPtr)
            {
                new WindowInteropHelper(window).Owner = (IntPtr)owner;
            }

            if (owner != null)
            {
                window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
            }

            // The presets match the long branch: OK for OK, Cancel for OKCancel and YesNoCancel,
            // and No for YesNo. This window's Escape key closes it without touching Result, so
            // these values are what Escape returns.
            switch (button)
            {
                case MessageBoxButton.OK:
                    window.Result = MessageBoxResult.OK;
                    window.messageButtonOK.Visibility = Visibility.Visible;
                    window.buttonOk1.Focus();
                    break;

                case MessageBoxButton.OKCancel:
                    window.Result = MessageBoxResult.Cancel;
                    window.messageButtonOKCancel.Visibility = Visibility.Visible;
                    window.buttonOk2.Focus();
                    if (icon == MessageBoxImage.None)
                    {
                        icon = MessageBoxImage.Question;
                    }
                    break;

                case MessageBoxButton.YesNo:
                    window.Result = MessageBoxResult.No;
                    window.messageButtonYesNo.Visibility = Visibility.Visible;
                    window.buttonYes3.Focus();
                    if (icon == MessageBoxImage.None)
                    {
                        icon = MessageBoxImage.Question;
                    }
                    break;

                case MessageBoxButton.YesNoCancel:
                    window.Result = MessageBoxResult.Cancel;
                    window.messageButtonYesNoCancel.Visibility = Visibility.Visible;
                    window.buttonYes4.Focus();
                    if (icon == MessageBoxImage.None)
                    {
                        icon = MessageBoxImage.Question;
                    }
                    break;
            }

            // okText overrides the caption of both OK buttons, the one in the OK panel and the one
            // in the OKCancel panel. It runs after the constructor, so the localized text cannot
            // overwrite it.
            if (okText != null)
            {
                window.buttonOk1.Content = okText;
                window.buttonOk2.Content = okText;
            }

            switch (icon)
            {
                case MessageBoxImage.Error:
                    StiControlsWpfImages.InitImage(StiControlsWpfImages.Actions.Error(StiImageSize.Double), window.imageIcon, default(StiScaleImageMode), false);
                    SystemSounds.Beep.Play();
                    break;

                case MessageBoxImage.Information:
                    StiControlsWpfImages.InitImage(StiControlsWpfImages.Actions.Information(StiImageSize.Double), window.imageIcon, default(StiScaleImageMode), false);
                    SystemSounds.Asterisk.Play();
                    break;

                case MessageBoxImage.Question:
                    StiControlsWpfImages.InitImage(StiControlsWpfImages.Actions.Question(StiImageSize.Double), window.imageIcon, default(StiScaleImageMode), false);
                    SystemSounds.Question.Play();
                    break;

                case MessageBoxImage.Warning:
                    StiControlsWpfImages.InitImage(StiControlsWpfImages.Actions.Warning(StiImageSize.Double), window.imageIcon, default(StiScaleImageMode), false);
                    SystemSounds.Exclamation.Play();
                    break;
            }

            window.textBlockMessage.Margin = new Thickness(4, 4, 36, 4);
            window.ShowDialog();
            return window.Result;
        }
        #endregion
    }
}
