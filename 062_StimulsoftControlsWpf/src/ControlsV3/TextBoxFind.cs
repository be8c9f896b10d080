using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls.Primitives;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Search box of the designers' panels and wizards: a text box with a hint (Watermark), a find button
    /// that raises Find and a clear button that empties the text and raises ClearText. The buttons are the
    /// parts "PART_Find" and "PART_Clear" of its theme template.
    /// </summary>
    [DesignTimeVisible(false)]
    public class TextBoxFind : StiTextBox
    {
        #region Properties
        public static readonly DependencyProperty WatermarkProperty = DependencyProperty.Register(
            "Watermark", typeof(string), typeof(TextBoxFind));

        public string Watermark
        {
            get => (string)GetValue(WatermarkProperty);
            set => SetValue(WatermarkProperty, value);
        }
        #endregion

        #region Events
        public event EventHandler Find;

        public event EventHandler ClearText;
        #endregion

        #region Methods
        public override StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.TextBoxFind;
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();

            if (GetTemplateChild("PART_Find") is ButtonBase buttonFind)
                buttonFind.Click += (s, e) =>
                {
                    e.Handled = true;
                    Find?.Invoke(this, EventArgs.Empty);
                };

            if (GetTemplateChild("PART_Clear") is ButtonBase buttonClear)
                buttonClear.Click += (s, e) =>
                {
                    e.Handled = true;
                    Text = string.Empty;
                    ClearText?.Invoke(this, EventArgs.Empty);
                };
        }
        #endregion
    }
}
