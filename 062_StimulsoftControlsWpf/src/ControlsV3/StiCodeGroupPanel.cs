/*
 * Displays a header and a block of text with a copy button taken from its template. A click copies
 * the trimmed Text to the clipboard and sets ShowCopied, which the template can use to show
 * CopiedText. A DispatcherTimer clears the flag 1.5 seconds later and stops itself on its first
 * tick. Clipboard errors are swallowed, so the confirmation appears even when nothing was copied.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiCodeGroupPanel : Control, IStiWpfV3Control
    {
        public static readonly DependencyProperty HeaderProperty =
            DependencyProperty.Register("Header", typeof(string), typeof(StiCodeGroupPanel));

        public static readonly DependencyProperty TextProperty =
            DependencyProperty.Register("Text", typeof(string), typeof(StiCodeGroupPanel));

        public static readonly DependencyProperty CopyContentProperty =
            DependencyProperty.Register("CopyContent", typeof(string), typeof(StiCodeGroupPanel));

        public static readonly DependencyProperty CopiedTextProperty =
            DependencyProperty.Register("CopiedText", typeof(string), typeof(StiCodeGroupPanel));

        public static readonly DependencyProperty ShowCopiedProperty =
            DependencyProperty.Register("ShowCopied", typeof(bool), typeof(StiCodeGroupPanel));

        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiCodeGroupPanel;
        }
        #endregion

        #region Properties.DependencyProperty
        public string Header
        {
            get { return (string)GetValue(HeaderProperty); }
            set { SetValue(HeaderProperty, value); }
        }

        public string Text
        {
            get { return (string)GetValue(TextProperty); }
            set { SetValue(TextProperty, value); }
        }

        public object CopyContent
        {
            get { return GetValue(CopyContentProperty); }
            set { SetValue(CopyContentProperty, value); }
        }

        public string CopiedText
        {
            get { return (string)GetValue(CopiedTextProperty); }
            set { SetValue(CopiedTextProperty, value); }
        }

        public bool ShowCopied
        {
            get { return (bool)GetValue(ShowCopiedProperty); }
            set { SetValue(ShowCopiedProperty, value); }
        }
        #endregion

        #region Base
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (GetTemplateChild("PART_ButtonCopy") is Button buttonCopy)
            {
                // Removing before adding keeps a single handler if the template is applied again
                // with the same button.
                buttonCopy.Click -= ButtonCopy_Click;
                buttonCopy.Click += ButtonCopy_Click;
            }
        }
        #endregion

        #region Handlers
        private void ButtonCopy_Click(object sender, RoutedEventArgs e)
        {
            // Marks the click handled so ancestors listening for the bubbling Click event do not
            // react to it.
            e.Handled = true;
            ShowCopied = true;

            // Each click starts its own timer. After two clicks one second apart, the first timer
            // clears ShowCopied 1.5 seconds after the first click.
            DispatcherTimer timerShowCopied = new DispatcherTimer { Interval = System.TimeSpan.FromSeconds(1.5) };
            timerShowCopied.Tick += TimerShowCopied_Tick;
            timerShowCopied.Start();

            try
            {
                // If Text is null, Trim throws and the catch below absorbs it, so nothing is
                // copied.
                Clipboard.SetText(Text.Trim());
            }
            // Sometime we have COMException Requested Clipboard operation did not succeed. So catch and do nothing.
            catch { }
        }

        private void TimerShowCopied_Tick(object sender, System.EventArgs e)
        {
            var timer = (DispatcherTimer)sender;

            // Stopping on the first tick makes each timer clear the flag only once.
            timer.Stop();

            ShowCopied = false;
        }
        #endregion

        #region Ctor
        public StiCodeGroupPanel()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
            // This is set as a local value, so a style setter cannot replace it, though a markup
            // attribute or binding applied after construction can.
            CopiedText = "Copied";
        }
        #endregion
    }
}
