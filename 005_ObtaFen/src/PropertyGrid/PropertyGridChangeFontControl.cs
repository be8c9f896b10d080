/*
 * Font editor that keeps a System.Drawing.Font in step with a font-name combo box, a size combo
 * box and four style check boxes. Assigning FontValue runs Build, which pushes the font into the
 * controls while Lock is set, so the controls' own change handlers ignore those updates. The full
 * name and size lists load only the first time each drop-down opens; until then each combo holds
 * just the current value. Every user edit builds a new Font through GetFont, stores it in the font
 * field and raises FontChange, so listeners read the result from FontValue.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using ObtaFen.Helpers;
using FontStyle = System.Drawing.FontStyle;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    internal sealed partial class PropertyGridChangeFontControl
    {
        #region Variables
        /// <summary>
        /// Set once the matching drop-down has loaded its full list; after that, Build selects
        /// within the list instead of replacing it.
        /// </summary>
        private bool isInitFonts;
        private bool isInitFontSize;
        /// <summary>
        /// Guard that is true while code, not the user, is changing the controls; every change
        /// handler returns early while it is set.
        /// </summary>
        private bool Lock;
        /// <summary>
        /// The current value. Each edit replaces it with a new Font built by GetFont.
        /// </summary>
        private Font font;
        #endregion

        #region Properties
        /// <summary>
        /// Setting null stores null and leaves the controls as they are; a non-null value is shown
        /// at once through Build.
        /// </summary>
        public Font FontValue
        {
            get
            {
                return font;
            }
            set
            {
                font = value;
                if (font != null)
                    Build();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Example: with the size list loaded and a 13.5-point font that is not in it, 13.5 is
        /// appended at the end and selected. Before the list has loaded, the box is cleared so it
        /// holds only 13.5.
        /// </summary>
        private void Build()
        {
            Lock = true;

            if (isInitFonts)
            {
                // The name is compared against the stored string items. An unknown name is
                // appended and selected, so the box never shows a blank.
                int index = comboBoxFonts.Items.IndexOf(font.Name);
                if (index == -1)
                {
                    comboBoxFonts.Items.Add(font.Name);
                    comboBoxFonts.SelectedIndex = comboBoxFonts.Items.Count - 1;
                }
                else
                {
                    comboBoxFonts.SelectedIndex = index;
                }
            }
            else
            {
                comboBoxFonts.Items.Clear();
                comboBoxFonts.Items.Add(font.Name);
                comboBoxFonts.SelectedIndex = 0;
            }

            if (isInitFontSize)
            {
                // font.Size is boxed as a float, so it matches only items that were added as
                // floats, as the loaded size list is.
                int fontSize = comboBoxFontSize.Items.IndexOf(font.Size);
                if (fontSize == -1)
                {
                    comboBoxFontSize.Items.Add(font.Size);
                    comboBoxFontSize.SelectedIndex = comboBoxFontSize.Items.Count - 1;
                }
                else
                {
                    comboBoxFontSize.SelectedIndex = fontSize;
                }
            }
            else
            {
                comboBoxFontSize.Items.Clear();
                comboBoxFontSize.Items.Add(font.Size);
                comboBoxFontSize.SelectedIndex = 0;
            }

            // Lock is still true here, so the check boxes' change handlers return without
            // rebuilding the font.
            cbFontBold.IsChecked = font.Bold;
            cbFontItalic.IsChecked = font.Italic;
            cbFontUnderline.IsChecked = font.Underline;
            cbFontStrikeout.IsChecked = font.Strikeout;

            Lock = false;
        }

        /// <summary>
        /// A custom font registered in StiFontCollection is built from its FontFamily object; any
        /// other name goes to the Font constructor that looks the family up by name.
        /// </summary>
        private Font GetFont(string name, float fontSize, FontStyle fontStyle)
        {
            if (StiFontCollection.IsCustomFont(name))
                return new Font(StiFontCollection.GetFontFamily(name), fontSize, fontStyle);

            return new Font(name, fontSize, fontStyle);
        }

        /// <summary>
        /// Check box captions come from the PropertyMain localization category.
        /// </summary>
        private void Localize()
        {
            cbFontBold.Content = StiLocalization.Get("PropertyMain", "FontBold");
            cbFontItalic.Content = StiLocalization.Get("PropertyMain", "FontItalic");
            cbFontUnderline.Content = StiLocalization.Get("PropertyMain", "FontUnderline");
            cbFontStrikeout.Content = StiLocalization.Get("PropertyMain", "FontStrikeout");
        }
        #endregion

        #region Events
        /// <summary>
        /// Carries no data; subscribers read the new font from FontValue.
        /// </summary>
        public event RoutedEventHandler FontChange;

        private void OnFontChange()
        {
            if (FontChange != null)
            {
                FontChange(this, new RoutedEventArgs());
            }
        }
        #endregion

        #region Handlers.CheckBox
        /// <summary>
        /// Rebuilds the style from the current font, taking Bold from the check box and the other
        /// three flags from the font. XOR starting from Regular (zero) sets each flag at most once,
        /// so it acts like OR. Example: for a Bold Italic font with Bold unchecked, Regular ^
        /// Italic gives Italic.
        /// </summary>
        private void chechBoxFontBoldCheckedChanged(object sender, RoutedEventArgs e)
        {
            if (Lock)
                return;

            FontStyle fontStyle = System.Drawing.FontStyle.Regular;

            if (font.Italic)
                fontStyle ^= System.Drawing.FontStyle.Italic;

            if (font.Strikeout)
                fontStyle ^= System.Drawing.FontStyle.Strikeout;

            if (font.Underline)
                fontStyle ^= System.Drawing.FontStyle.Underline;

            if (cbFontBold.IsChecked == true)
                fontStyle ^= System.Drawing.FontStyle.Bold;

            font = GetFont(font.Name, font.Size, fontStyle);
            OnFontChange();
        }

        /// <summary>
        /// Same scheme as the bold handler, but Italic comes from its check box and the other flags
        /// come from the font.
        /// </summary>
        private void chechBoxFontItalicCheckedChanged(object sender, RoutedEventArgs e)
        {
            if (Lock)
                return;

            FontStyle fontStyle = System.Drawing.FontStyle.Regular;

            if (font.Bold)
                fontStyle ^= System.Drawing.FontStyle.Bold;

            if (font.Strikeout)
                fontStyle ^= System.Drawing.FontStyle.Strikeout;

            if (font.Underline)
                fontStyle ^= System.Drawing.FontStyle.Underline;

            if (cbFontItalic.IsChecked == true)
                fontStyle ^= System.Drawing.FontStyle.Italic;

            font = GetFont(font.Name, font.Size, fontStyle);
            OnFontChange();
        }

        /// <summary>
        /// Same scheme, with Underline taken from its check box.
        /// </summary>
        private void chechBoxFontUnderlineCheckedChanged(object sender, RoutedEventArgs e)
        {
            if (Lock)
                return;

            FontStyle fontStyle = System.Drawing.FontStyle.Regular;

            if (font.Bold)
                fontStyle ^= System.Drawing.FontStyle.Bold;

            if (font.Strikeout)
                fontStyle ^= System.Drawing.FontStyle.Strikeout;

            if (font.Italic)
                fontStyle ^= System.Drawing.FontStyle.Italic;

            if (cbFontUnderline.IsChecked == true)
                fontStyle ^= System.Drawing.FontStyle.Underline;

            font = GetFont(font.Name, font.Size, fontStyle);
            OnFontChange();
        }

        /// <summary>
        /// Same scheme, with Strikeout taken from its check box.
        /// </summary>
        private void chechBoxFontStrikeoutCheckedChanged(object sender, RoutedEventArgs e)
        {
            if (Lock)
                return;

            FontStyle fontStyle = System.Drawing.FontStyle.Regular;

            if (font.Bold)
                fontStyle ^= System.Drawing.FontStyle.Bold;

            if (font.Underline)
                fontStyle ^= System.Drawing.FontStyle.Underline;

            if (font.Italic)
                fontStyle ^= System.Drawing.FontStyle.Italic;

            if (cbFontStrikeout.IsChecked == true)
                fontStyle ^= System.Drawing.FontStyle.Strikeout;

            font = GetFont(font.Name, font.Size, fontStyle);
            OnFontChange();
        }
        #endregion

        #region Handlers.ComboBoxFontSize
        /// <summary>
        /// Runs only once: it unsubscribes itself, fills the list from StiFontHelper.GetSizesFont,
        /// and only then attaches SelectionChanged. As a result, selections made before the first
        /// opening or while the list is filling never reach the handler.
        /// </summary>
        private void comboBoxFontSizeDropDownOpened(object sender, EventArgs e)
        {
            Lock = true;
            comboBoxFontSize.DropDownOpened -= new EventHandler(comboBoxFontSizeDropDownOpened);

            //Init
            isInitFontSize = true;
            comboBoxFontSize.Items.Clear();
            comboBoxFontSize.BeginInit();
            float[] fontSizes = StiFontHelper.GetSizesFont();
            foreach (float size in fontSizes)
            {
                comboBoxFontSize.Items.Add(size);
            }
            comboBoxFontSize.EndInit();

            // A current size that is missing from the standard list, such as 13.5, is appended and
            // selected.
            int index = comboBoxFontSize.Items.IndexOf(font.Size);
            if (index == -1)
            {
                comboBoxFontSize.Items.Add(font.Size);
                comboBoxFontSize.SelectedIndex = comboBoxFontSize.Items.Count - 1;
            }
            else
            {
                comboBoxFontSize.SelectedIndex = index;
            }

            comboBoxFontSize.SelectionChanged += new SelectionChangedEventHandler(comboBoxFontSizeSelectionChanged);
            Lock = false;
        }
        #endregion

        #region Handlers.ComboBoxFonts
        /// <summary>
        /// Same one-time lazy load as the size list, using names from
        /// StiFontCollection.GetFontFamiliesFirstCustom with custom families first.
        /// </summary>
        private void comboBoxFontsDropDownOpened(object sender, EventArgs e)
        {
            Lock = true;
            comboBoxFonts.DropDownOpened -= new EventHandler(comboBoxFontsDropDownOpened);
            //Init
            isInitFonts = true;
            comboBoxFonts.Items.Clear();
            comboBoxFonts.BeginInit();
            List<FontFamily> families = StiFontCollection.GetFontFamiliesFirstCustom();

            foreach (FontFamily item in families)
            {
                comboBoxFonts.Items.Add(item.Name);
            }

            comboBoxFonts.EndInit();

            // Looks up FontFamily.Name. If that name is not in the list, nothing is selected,
            // because the cleared box no longer holds the earlier entry.
            int index = comboBoxFonts.Items.IndexOf(font.FontFamily.Name);
            if (index >= 0) comboBoxFonts.SelectedIndex = index;

            comboBoxFonts.SelectionChanged += new SelectionChangedEventHandler(comboBoxFontsSelectionChanged);

            Lock = false;
        }

        /// <summary>
        /// Reselecting the current name does nothing; otherwise the size and style carry over to
        /// the new family.
        /// </summary>
        private void comboBoxFontsSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Lock)
                return;

            string fontName = (string)comboBoxFonts.SelectedItem;
            if (fontName == font.Name)
                return;

            font = GetFont(fontName, font.Size, font.Style);
            OnFontChange();
        }
        #endregion

        #region Handlers.ComboBoxFontSize
        /// <summary>
        /// A null selection is ignored. The item is unboxed as a float, which matches how sizes are
        /// added.
        /// </summary>
        private void comboBoxFontSizeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (Lock || comboBoxFontSize.SelectedItem == null)
                return;

            float fontSize = (float)comboBoxFontSize.SelectedItem;
            if (fontSize == font.Size)
                return;

            font = GetFont(font.Name, fontSize, font.Style);
            OnFontChange();
        }

        /// <summary>
        /// A typed size is committed only on Enter, and the key is marked handled. Empty text is
        /// ignored. Text that does not parse in the current culture, or a size of zero or less, is
        /// replaced by the current size. Example: typing 12.50 parses to 12.5, the text is
        /// rewritten as 12.5 and a new font is built; typing -3 restores the old size.
        /// </summary>
        private void fontSizeKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Return)
                return;

            e.Handled = true;

            if (string.IsNullOrEmpty(comboBoxFontSize.Text))
                return;

            float fontSize;
            if (!float.TryParse(comboBoxFontSize.Text, out fontSize) || fontSize <= 0)
            {
                comboBoxFontSize.Text = font.Size.ToString();
                return;
            }

            if (fontSize == font.Size)
                return;

            comboBoxFontSize.Text = fontSize.ToString();
            font = GetFont(font.Name, fontSize, font.Style);
            OnFontChange();
        }
        #endregion

        /// <summary>
        /// In the designer only the markup loads; localization and the lazy list loading are
        /// skipped.
        /// </summary>
        public PropertyGridChangeFontControl()
        {
            this.InitializeComponent();
            if (DesignerProperties.GetIsInDesignMode(this))
                return;
            Localize();

            comboBoxFonts.DropDownOpened += new EventHandler(comboBoxFontsDropDownOpened);
            comboBoxFontSize.DropDownOpened += new EventHandler(comboBoxFontSizeDropDownOpened);
        }
    }
}
