using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// The font box of a font row: the family (the system's font families), the size and the bold, italic, underline
    /// and strikeout checks. PropertyGridFont tells the font and FontChange each change.
    /// </summary>
    public class PropertyGridChangeFontControl : StackPanel
    {
        #region Fields
        private readonly PropertyGridComboBox comboBoxName = new PropertyGridComboBox { Margin = new Thickness(3, 1, 2, 1) };
        private readonly PropertyGridTextBox textBoxSize = new PropertyGridTextBox { Margin = new Thickness(3, 1, 2, 1) };
        private readonly PropertyGridCheckBox checkBoxBold = new PropertyGridCheckBox { Content = "Bold" };
        private readonly PropertyGridCheckBox checkBoxItalic = new PropertyGridCheckBox { Content = "Italic" };
        private readonly PropertyGridCheckBox checkBoxUnderline = new PropertyGridCheckBox { Content = "Underline" };
        private readonly PropertyGridCheckBox checkBoxStrikeout = new PropertyGridCheckBox { Content = "Strikeout" };
        private Font font = new Font("Arial", 8);
        private bool isUpdating;
        #endregion

        #region Properties
        public Font PropertyGridFont
        {
            get { return font; }
            set
            {
                font = value ?? new Font("Arial", 8);
                isUpdating = true;
                comboBoxName.SelectedItem = font.Name;
                if (comboBoxName.SelectedItem == null)
                {
                    comboBoxName.Items.Add(font.Name);
                    comboBoxName.SelectedItem = font.Name;
                }
                textBoxSize.Text = font.Size.ToString();
                checkBoxBold.IsChecked = font.Bold;
                checkBoxItalic.IsChecked = font.Italic;
                checkBoxUnderline.IsChecked = font.Underline;
                checkBoxStrikeout.IsChecked = font.Strikeout;
                isUpdating = false;
            }
        }
        #endregion

        #region Events
        public event RoutedEventHandler FontChange;
        #endregion

        #region Methods
        private void ApplyChange()
        {
            if (isUpdating) return;
            float size;
            if (!float.TryParse(textBoxSize.Text, out size) || size <= 0) size = font.Size;

            var style = System.Drawing.FontStyle.Regular;
            if (checkBoxBold.IsChecked) style |= System.Drawing.FontStyle.Bold;
            if (checkBoxItalic.IsChecked) style |= System.Drawing.FontStyle.Italic;
            if (checkBoxUnderline.IsChecked) style |= System.Drawing.FontStyle.Underline;
            if (checkBoxStrikeout.IsChecked) style |= System.Drawing.FontStyle.Strikeout;

            PropertyGridFont = new Font(comboBoxName.SelectedItem as string ?? font.Name, size, style, font.Unit, font.GdiCharSet);
            FontChange?.Invoke(this, new RoutedEventArgs());
        }
        #endregion

        public PropertyGridChangeFontControl()
        {
            foreach (var name in System.Windows.Media.Fonts.SystemFontFamilies.Select(f => f.Source).OrderBy(n => n))
                comboBoxName.Items.Add(name);

            comboBoxName.SelectionChanged += (s, e) => ApplyChange();
            textBoxSize.KeyDown += (s, e) => { if (e.Key == Key.Enter) ApplyChange(); };
            textBoxSize.LostFocus += (s, e) => { if (textBoxSize.Text != font.Size.ToString()) ApplyChange(); };
            foreach (var checkBox in new[] { checkBoxBold, checkBoxItalic, checkBoxUnderline, checkBoxStrikeout })
            {
                checkBox.Margin = new Thickness(3, 1, 2, 1);
                checkBox.CheckedChanged += (s, e) => ApplyChange();
            }

            Children.Add(comboBoxName);
            Children.Add(textBoxSize);
            Children.Add(checkBoxBold);
            Children.Add(checkBoxItalic);
            Children.Add(checkBoxUnderline);
            Children.Add(checkBoxStrikeout);
        }
    }
}
