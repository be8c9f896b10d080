using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Stimulsoft.Controls.SL
{
    /// <summary>
    /// A text box for a whole number between Minimum and Maximum: it takes digits only, and the Up/Down keys step the
    /// number within the bounds.
    /// </summary>
    public class NumericUpDown : TextBox
    {
        public static readonly DependencyProperty MinimumProperty =
            DependencyProperty.Register("Minimum", typeof(double), typeof(NumericUpDown), new PropertyMetadata(0d));

        public static readonly DependencyProperty MaximumProperty =
            DependencyProperty.Register("Maximum", typeof(double), typeof(NumericUpDown), new PropertyMetadata(100d));

        public double Minimum
        {
            get { return (double)GetValue(MinimumProperty); }
            set { SetValue(MinimumProperty, value); }
        }

        public double Maximum
        {
            get { return (double)GetValue(MaximumProperty); }
            set { SetValue(MaximumProperty, value); }
        }

        protected override void OnPreviewTextInput(TextCompositionEventArgs e)
        {
            foreach (var ch in e.Text)
            {
                if (!char.IsDigit(ch)) e.Handled = true;
            }
            base.OnPreviewTextInput(e);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                double value;
                if (!double.TryParse(this.Text, out value)) value = Minimum;
                value += e.Key == Key.Up ? 1 : -1;
                if (value > Maximum) value = Maximum;
                if (value < Minimum) value = Minimum;
                this.Text = value.ToString();
                e.Handled = true;
                return;
            }
            base.OnKeyDown(e);
        }
    }
}
