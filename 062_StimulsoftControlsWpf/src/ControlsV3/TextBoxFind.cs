using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// A search box: a text box with a watermark whose theme template holds a find button
    /// (PART_ButtonFind, raises Find) and a clear button (PART_ButtonClear, empties the text and
    /// raises ClearText).
    /// </summary>
    [DesignTimeVisible(false)]
    public class TextBoxFind : StiTextBoxWithWatermark
    {
        #region Events
        public event EventHandler Find;

        public event EventHandler ClearText;
        #endregion

        #region IStiWpfV3Control
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.TextBoxFind;
        }
        #endregion

        #region Methods
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            var findButton = GetTemplateChild("PART_ButtonFind") as Button;
            if (findButton != null)
            {
                findButton.Click -= this.ButtonFind_Click;
                findButton.Click += this.ButtonFind_Click;
            }

            var clearButton = GetTemplateChild("PART_ButtonClear") as Button;
            if (clearButton != null)
            {
                clearButton.Click -= this.ButtonClear_Click;
                clearButton.Click += this.ButtonClear_Click;
            }
        }

        private void ButtonFind_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Find?.Invoke(this, EventArgs.Empty);
        }

        private void ButtonClear_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.Text = string.Empty;
            this.ClearText?.Invoke(this, EventArgs.Empty);
        }
        #endregion
    }
}
