/*
 * A font picker for a property grid: it shows a Font as a name list, a size list and four style
 * check boxes, and builds a new Font whenever the user changes one of them. Setting FontValue
 * fills the controls through Build, and each user edit replaces the stored font and raises
 * FontChange. The full name and size lists are loaded only the first time each drop-down opens.
 * Until then each list holds just the current value. The Lock flag is shared by Build, the loaders
 * and the handlers, so that selections made in code are not treated as user edits.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using FontStyle = System.Drawing.FontStyle;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    internal sealed partial class ChangeFontControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Stays false until the name drop-down has been opened once and filled with every family;
        /// until then Build keeps a one-item list.
        /// </summary>
        private bool isInitFonts = false;
        /// <summary>
        /// Same as isInitFonts, but for the size list.
        /// </summary>
        private bool isInitFontSize = false;
        /// <summary>
        /// True while code is changing selections or check boxes, so the change handlers return at
        /// once and do not rebuild the font or raise FontChange.
        /// </summary>
        private bool Lock = false;
        private Font font;
        #endregion

        #region Properties
        public Font FontValue
        {
            get
            {
                return this.font;
            }
            // A null value is stored without updating the controls.
            set
            {
                this.font = value;
                if (this.font != null) Build();
            }
        }
        #endregion

        #region Methods
        private void Build()
        {
            this.Lock = true;

            // Once the full list is loaded, a name not in it is appended and selected, so the
            // current font is always shown.
            if (this.isInitFonts)
            {
                int index = this.comboBoxFonts.Items.IndexOf(this.font.Name);
                if (index == -1)
                {
                    this.comboBoxFonts.Items.Add(this.font.Name);
                    this.comboBoxFonts.SelectedIndex = this.comboBoxFonts.Items.Count - 1;
                }
                else
                    this.comboBoxFonts.SelectedIndex = index;
            }
            else
            {
                this.comboBoxFonts.Items.Clear();
                this.comboBoxFonts.Items.Add(this.font.Name);
                this.comboBoxFonts.SelectedIndex = 0;
            }

            if (this.isInitFontSize)
            {
                // IndexOf compares boxed floats by value, so a size of 10.5 matches an item 10.5f
                // but not an item 10.
                int index = this.comboBoxFontSize.Items.IndexOf(this.font.Size);
                if (index == -1)
                {
                    this.comboBoxFontSize.Items.Add(this.font.Size);
                    this.comboBoxFontSize.SelectedIndex = this.comboBoxFontSize.Items.Count - 1;
                }
                else
                    this.comboBoxFontSize.SelectedIndex = index;
            }
            else
            {
                this.comboBoxFontSize.Items.Clear();
                this.comboBoxFontSize.Items.Add(this.font.Size);
                this.comboBoxFontSize.SelectedIndex = 0;
            }

            this.cbFontBold.IsChecked = this.font.Bold;
            this.cbFontItalic.IsChecked = this.font.Italic;
            this.cbFontUnderline.IsChecked = this.font.Underline;
            this.cbFontStrikeout.IsChecked = this.font.Strikeout;

            // Cleared at the end so later check box and list changes made by the user rebuild the
            // font again.
            this.Lock = false;
        }

        private Font GetFont(string name, float fontSize, FontStyle fontStyle)
        {
            // Custom fonts are looked up by name in StiFontCollection and built from that family.
            // Other names go to the Font constructor, which resolves them among installed fonts.
            if (StiFontCollection.IsCustomFont(name))
                return new Font(StiFontCollection.GetFontFamily(name, System.Drawing.FontStyle.Regular, false), fontSize, fontStyle);

            return new Font(name, fontSize, fontStyle);
        }

        private void Localize()
        {
            this.cbFontBold.Content = StiLocalization.Get("PropertyMain", "FontBold");
            this.cbFontItalic.Content = StiLocalization.Get("PropertyMain", "FontItalic");
            this.cbFontUnderline.Content = StiLocalization.Get("PropertyMain", "FontUnderline");
            this.cbFontStrikeout.Content = StiLocalization.Get("PropertyMain", "FontStrikeout");
        }
        #endregion

        #region Events
        public event RoutedEventHandler FontChange;
        /// <summary>
        /// Raised after the font has been replaced, so listeners read the new value from FontValue.
        /// </summary>
        private void OnFontChange()
        {
            if (this.FontChange != null)
                this.FontChange(this, new RoutedEventArgs());
        }
        #endregion

        #region Handlers
        private void chechBoxFontBoldCheckedChanged(Object sender, RoutedEventArgs e)
        {
            if (this.Lock)
                return;

            // The style is rebuilt from the current font's other three flags plus this box's
            // state. XOR on distinct flags starting from Regular works like OR. Example: the font
            // is Bold and Italic and Bold is unchecked, so the result is Regular ^ Italic =
            // Italic.
            FontStyle fontStyle = System.Drawing.FontStyle.Regular;

            if (this.font.Italic) fontStyle ^= System.Drawing.FontStyle.Italic;
            if (this.font.Strikeout) fontStyle ^= System.Drawing.FontStyle.Strikeout;
            if (this.font.Underline) fontStyle ^= System.Drawing.FontStyle.Underline;
            if (this.cbFontBold.IsChecked ?? false) fontStyle ^= System.Drawing.FontStyle.Bold;

            this.font = GetFont(this.font.Name, this.font.Size, fontStyle);
            OnFontChange();
        }

        private void chechBoxFontItalicCheckedChanged(Object sender, RoutedEventArgs e)
        {
            if (this.Lock)
                return;

            FontStyle fontStyle = System.Drawing.FontStyle.Regular;

            if (this.font.Bold) fontStyle ^= System.Drawing.FontStyle.Bold;
            if (this.font.Strikeout) fontStyle ^= System.Drawing.FontStyle.Strikeout;
            if (this.font.Underline) fontStyle ^= System.Drawing.FontStyle.Underline;
            if (this.cbFontItalic.IsChecked ?? false) fontStyle ^= System.Drawing.FontStyle.Italic;

            this.font = GetFont(this.font.Name, this.font.Size, fontStyle);
            OnFontChange();
        }

        private void chechBoxFontUnderlineCheckedChanged(Object sender, RoutedEventArgs e)
        {
            if (this.Lock)
                return;

            FontStyle fontStyle = System.Drawing.FontStyle.Regular;

            if (this.font.Bold) fontStyle ^= System.Drawing.FontStyle.Bold;
            if (this.font.Strikeout) fontStyle ^= System.Drawing.FontStyle.Strikeout;
            if (this.font.Italic) fontStyle ^= System.Drawing.FontStyle.Italic;
            if (this.cbFontUnderline.IsChecked ?? false) fontStyle ^= System.Drawing.FontStyle.Underline;

            this.font = GetFont(this.font.Name, this.font.Size, fontStyle);
            OnFontChange();
        }

        private void chechBoxFontStrikeoutCheckedChanged(Object sender, RoutedEventArgs e)
        {
            if (this.Lock)
                return;

            FontStyle fontStyle = System.Drawing.FontStyle.Regular;

            if (this.font.Bold) fontStyle ^= System.Drawing.FontStyle.Bold;
            if (this.font.Underline) fontStyle ^= System.Drawing.FontStyle.Underline;
            if (this.font.Italic) fontStyle ^= System.Drawing.FontStyle.Italic;
            if (this.cbFontStrikeout.IsChecked ?? false) fontStyle ^= System.Drawing.FontStyle.Strikeout;

            this.font = GetFont(this.font.Name, this.font.Size, fontStyle);
            OnFontChange();
        }

        /// <summary>
        /// The handler removes itself, so the size list is loaded only once. SelectionChanged is
        /// attached only after loading, so filling the list does not count as an edit.
        /// </summary>
        private void comboBoxFontSizeDropDownOpened(Object sender, EventArgs e)
        {
            this.Lock = true;
            ((ComboBox)this.comboBoxFontSize).DropDownOpened -= new System.EventHandler(this.comboBoxFontSizeDropDownOpened);
            this.isInitFontSize = true;
            this.comboBoxFontSize.Items.Clear();
            this.comboBoxFontSize.BeginInit();

            var sizes = StiFontHelper.GetSizesFont();
            foreach (var size in sizes)
            {
                this.comboBoxFontSize.Items.Add(size);
            }

            this.comboBoxFontSize.EndInit();
            // A size that is not among the standard sizes, for example 13.5, is appended at the
            // end and selected.
            int index = this.comboBoxFontSize.Items.IndexOf(this.font.Size);
            if (index == -1)
            {
                this.comboBoxFontSize.Items.Add(this.font.Size);
                this.comboBoxFontSize.SelectedIndex = this.comboBoxFontSize.Items.Count - 1;
            }
            else
                this.comboBoxFontSize.SelectedIndex = index;

            this.comboBoxFontSize.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.comboBoxFontSizeSelectionChanged);
            this.Lock = false;
        }

        private void comboBoxFontsDropDownOpened(Object sender, EventArgs e)
        {
            this.Lock = true;
            ((ComboBox)this.comboBoxFonts).DropDownOpened -= new System.EventHandler(this.comboBoxFontsDropDownOpened);
            this.isInitFonts = true;
            this.comboBoxFonts.Items.Clear();
            this.comboBoxFonts.BeginInit();

            var fontNames = StiFontCollection.GetFontFamiliesFirstCustom();
            foreach (var fontName in fontNames)
            {
                this.comboBoxFonts.Items.Add(fontName.Name);
            }

            this.comboBoxFonts.EndInit();
            // This looks up FontFamily.Name, while Build uses Font.Name. If no match is found,
            // nothing is selected and no entry is added.
            int index = this.comboBoxFonts.Items.IndexOf(this.font.FontFamily.Name);
            if (index >= 0) this.comboBoxFonts.SelectedIndex = index;
            this.comboBoxFonts.SelectionChanged += new System.Windows.Controls.SelectionChangedEventHandler(this.comboBoxFontsSelectionChanged);
            this.Lock = false;
        }

        private void comboBoxFontsSelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            if (this.Lock)
                return;

            var name = (string)this.comboBoxFonts.SelectedItem;
            // Reselecting the current name does nothing, so no new Font is built and no event is
            // raised.
            if (name == this.font.Name)
                return;

            this.font = GetFont(name, this.font.Size, this.font.Style);
            OnFontChange();
        }

        private void comboBoxFontSizeSelectionChanged(Object sender, SelectionChangedEventArgs e)
        {
            if (this.Lock || this.comboBoxFontSize.SelectedItem == null)
                return;

            // The cast expects each list item to be a boxed float, as added by Build and the size
            // loader.
            var fontSize = (float)this.comboBoxFontSize.SelectedItem;
            if (fontSize == this.font.Size)
                return;

            this.font = GetFont(this.font.Name, fontSize, this.font.Style);
            OnFontChange();
        }

        private void fontSizeKeyDown(object sender, KeyEventArgs e)
        {
            // Typed sizes take effect only on Enter. e.Handled stops the key from reaching other
            // handlers.
            if (e.Key != Key.Enter)
                return;

            e.Handled = true;
            if (string.IsNullOrEmpty(this.comboBoxFontSize.Text)) return;

            float f;
            // Text that does not parse, or a size of 0 or less, puts back the current size, for
            // example "abc" or "-2" becomes "10".
            if (!float.TryParse(this.comboBoxFontSize.Text, out f) || f <= 0)
            {
                this.comboBoxFontSize.Text = this.font.Size.ToString();
                return;
            }
            if (f == this.font.Size) return;

            // Rewrites the text in the culture's float format, so "12.0" is shown as "12" in a
            // culture that uses a period.
            this.comboBoxFontSize.Text = f.ToString();
            this.font = GetFont(this.font.Name, f, this.font.Style);
            OnFontChange();
        }
        #endregion

        public ChangeFontControl()
        {
            InitializeComponent();
            // In the designer there is no localization and no lazy loading, so only the XAML
            // layout is shown.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            Localize();

            ((ComboBox)this.comboBoxFonts).DropDownOpened +=
                new System.EventHandler(this.comboBoxFontsDropDownOpened);
            ((ComboBox)this.comboBoxFontSize).DropDownOpened +=
                new System.EventHandler(this.comboBoxFontSizeDropDownOpened);
        }
    }
}
