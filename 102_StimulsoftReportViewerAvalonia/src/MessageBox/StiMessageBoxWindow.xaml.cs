/*
 * Shows a message box window with caller-supplied text and caption, and closes it with a
 * StiMessageBoxResult when a button or Escape is pressed. The constructor first loads the XAML and
 * binds the named controls to fields, then applies theme colors and localized button captions,
 * both of which use those fields. The four button panels share the window, and GetInformation
 * reads their visibility to build the plain-text copy placed on the clipboard by Ctrl+C or
 * Ctrl+Insert.
 */
using Avalonia.Controls;
using Avalonia.Input;
using Avalonia.Interactivity;
using Avalonia.Layout;
using Avalonia.Markup.Xaml;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Viewer.Avalonia.Theme;
using System;

namespace Stimulsoft.Report.Viewer.Avalonia.MessageBox
{
    public class StiMessageBoxWindow : Window
    {
        /// <summary>
        /// Named controls from the XAML, filled by InitializeComponent; a field stays null if no
        /// name scope exists or the name is not found.
        /// </summary>
        internal global::Avalonia.Controls.Image imageIcon;
        internal global::Avalonia.Controls.TextBlock textBlockMessage;
        internal global::Avalonia.Controls.StackPanel messageButtonOK;
        internal global::Avalonia.Controls.Button buttonOk1;
        internal global::Avalonia.Controls.StackPanel messageButtonOKCancel;
        internal global::Avalonia.Controls.Button buttonOk2;
        internal global::Avalonia.Controls.Button buttonCancel2;
        internal global::Avalonia.Controls.StackPanel messageButtonYesNo;
        internal global::Avalonia.Controls.Button buttonYes3;
        internal global::Avalonia.Controls.Button buttonNo3;
        internal global::Avalonia.Controls.StackPanel messageButtonYesNoCancel;
        internal global::Avalonia.Controls.Button buttonYes4;
        internal global::Avalonia.Controls.Button buttonNo4;
        internal global::Avalonia.Controls.Button buttonCancel4;

        /// <summary>
        /// Passes empty strings, so the window starts with no message and no title.
        /// </summary>
        public StiMessageBoxWindow()
            : this("", "")
        {
        }

        public StiMessageBoxWindow(string messageBoxText, string caption)
        {
            // Must run before DoTheming and Localize, which dereference the fields it fills.
            this.InitializeComponent();

            this.textBlockMessage.Text = messageBoxText;
            this.Title = caption;
            this.Icon = new WindowIcon(StiAppIcons.GetIconStream());

            this.DoTheming();
            this.Localize();
        }

        private void InitializeComponent()
        {
            AvaloniaXamlLoader.Load(this);

            var scope = this.FindNameScope();
            if (scope != null)
            {
                this.imageIcon = scope.Find<global::Avalonia.Controls.Image>("imageIcon");
                this.textBlockMessage = scope.Find<global::Avalonia.Controls.TextBlock>("textBlockMessage");
                this.messageButtonOK = scope.Find<global::Avalonia.Controls.StackPanel>("messageButtonOK");
                this.buttonOk1 = scope.Find<global::Avalonia.Controls.Button>("buttonOk1");
                this.messageButtonOKCancel = scope.Find<global::Avalonia.Controls.StackPanel>("messageButtonOKCancel");
                this.buttonOk2 = scope.Find<global::Avalonia.Controls.Button>("buttonOk2");
                this.buttonCancel2 = scope.Find<global::Avalonia.Controls.Button>("buttonCancel2");
                this.messageButtonYesNo = scope.Find<global::Avalonia.Controls.StackPanel>("messageButtonYesNo");
                this.buttonYes3 = scope.Find<global::Avalonia.Controls.Button>("buttonYes3");
                this.buttonNo3 = scope.Find<global::Avalonia.Controls.Button>("buttonNo3");
                this.messageButtonYesNoCancel = scope.Find<global::Avalonia.Controls.StackPanel>("messageButtonYesNoCancel");
                this.buttonYes4 = scope.Find<global::Avalonia.Controls.Button>("buttonYes4");
                this.buttonNo4 = scope.Find<global::Avalonia.Controls.Button>("buttonNo4");
                this.buttonCancel4 = scope.Find<global::Avalonia.Controls.Button>("buttonCancel4");
            }
        }


        private void Localize()
        {
            // Localized captions mark the access key with "&", while Avalonia uses "_", so each
            // caption is converted before use.
            this.buttonOk1.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonOk2.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel2.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            this.buttonCancel4.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");
            this.buttonYes3.Content = StiLocalization.Get("Buttons", "Yes").Replace("&", "_");
            this.buttonYes4.Content = StiLocalization.Get("Buttons", "Yes").Replace("&", "_");
            this.buttonNo3.Content = StiLocalization.Get("Buttons", "No").Replace("&", "_");
            this.buttonNo4.Content = StiLocalization.Get("Buttons", "No").Replace("&", "_");
        }

        private void DoTheming()
        {
            this.Background = StiAvaloniaTheme.Current.WindowBrush;
            this.textBlockMessage.Foreground = StiAvaloniaTheme.Current.WindowLabelForeground;
        }

        /// <summary>
        /// Builds a text copy framed by dashed lines; for title "Error", message "Failed" and the
        /// OK panel visible it yields the title, the message and "OK", each followed by a dashed
        /// separator. The panels are checked in a fixed order and only the first visible one adds a
        /// button line; if none is visible, that line is left out.
        /// </summary>
        private string GetInformation()
        {
            string text = "---------------------------\r\n";

            text += $"{this.Title}\r\n";
            text += "---------------------------\r\n";

            text += $"{this.textBlockMessage.Text}\r\n";
            text += "---------------------------\r\n";

            if (this.messageButtonYesNoCancel.IsVisible)
            {
                text += "Yes   No   Cancel\r\n";
            }
            else if (this.messageButtonOK.IsVisible)
            {
                text += "OK\r\n";
            }
            else if (this.messageButtonYesNo.IsVisible)
            {
                text += "Yes   No\r\n";
            }
            else if (this.messageButtonOKCancel.IsVisible)
            {
                text += "OK Cancel\r\n";
            }

            text += "---------------------------\r\n";

            return text;
        }


        #region Events
        private async void InputElement_KeyDown(object sender, KeyEventArgs e)
        {
            // Since && binds tighter than ||, either Ctrl+C or Ctrl+Insert matches.
            if (e.Key == Key.C && e.KeyModifiers.HasFlag(KeyModifiers.Control) || e.Key == Key.Insert && e.KeyModifiers.HasFlag(KeyModifiers.Control))
            {
                e.Handled = true;

                // Any exception from the clipboard is ignored, so a failed copy ends only the copy
                // and leaves the window open.
                try
                {
                    if (this.Clipboard != null)
                    {
                        await this.Clipboard.SetTextAsync(this.GetInformation());
                    }
                }
                catch
                {
                }
            }

            // Escape returns Cancel whichever button panel is shown, including OK-only and Yes/No.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close(StiMessageBoxResult.Cancel);
            }
        }

        /// <summary>
        /// Each button handler marks the click handled and passes its result to Close, which
        /// becomes the value returned by the dialog.
        /// </summary>
        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.Close(StiMessageBoxResult.OK);
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.Close(StiMessageBoxResult.Cancel);
        }

        private void ButtonYes_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.Close(StiMessageBoxResult.Yes);
        }

        private void ButtonNo_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            this.Close(StiMessageBoxResult.No);
        }
        #endregion

        #region Methods.Xaml
        /// <summary>
        /// Public variant that can skip loading the XAML; it looks up the name scope separately for
        /// each field and leaves a field null when no scope exists.
        /// </summary>
        public void InitializeComponent(bool loadXaml = true, bool attachDevTools = true)
        {
            if (loadXaml)
                AvaloniaXamlLoader.Load(this);

            this.imageIcon = this.FindNameScope()?.Find<global::Avalonia.Controls.Image>("imageIcon");
            this.textBlockMessage = this.FindNameScope()?.Find<global::Avalonia.Controls.TextBlock>("textBlockMessage");
            this.messageButtonOK = this.FindNameScope()?.Find<global::Avalonia.Controls.StackPanel>("messageButtonOK");
            this.buttonOk1 = this.FindNameScope()?.Find<global::Avalonia.Controls.Button>("buttonOk1");
            this.messageButtonOKCancel = this.FindNameScope()?.Find<global::Avalonia.Controls.StackPanel>("messageButtonOKCancel");
            this.buttonOk2 = this.FindNameScope()?.Find<global::Avalonia.Controls.Button>("buttonOk2");
            this.buttonCancel2 = this.FindNameScope()?.Find<global::Avalonia.Controls.Button>("buttonCancel2");
            this.messageButtonYesNo = this.FindNameScope()?.Find<global::Avalonia.Controls.StackPanel>("messageButtonYesNo");
            this.buttonYes3 = this.FindNameScope()?.Find<global::Avalonia.Controls.Button>("buttonYes3");
            this.buttonNo3 = this.FindNameScope()?.Find<global::Avalonia.Controls.Button>("buttonNo3");
            this.messageButtonYesNoCancel = this.FindNameScope()?.Find<global::Avalonia.Controls.StackPanel>("messageButtonYesNoCancel");
            this.buttonYes4 = this.FindNameScope()?.Find<global::Avalonia.Controls.Button>("buttonYes4");
            this.buttonNo4 = this.FindNameScope()?.Find<global::Avalonia.Controls.Button>("buttonNo4");
            this.buttonCancel4 = this.FindNameScope()?.Find<global::Avalonia.Controls.Button>("buttonCancel4");
        }
        #endregion
    }
}
