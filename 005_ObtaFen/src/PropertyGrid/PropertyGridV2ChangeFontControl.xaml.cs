/*
 * A WPF user control that edits a System.Drawing.Font through a font-name combo box, a size combo
 * box that also accepts typed sizes, and four style check boxes. Assigning FontValue copies the
 * font into the controls through Build, with Lock raised so the change handlers ignore those
 * updates. Each combo box first holds only the current value, and its full list is loaded the
 * first time its drop-down opens. Each user edit builds a new Font from the current one with the
 * one changed part, stores it and raises FontChange.
 */
using System.Windows.Input;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Helpers;

namespace ObtaFen.PropertyGrid
{
    [System.ComponentModel.DesignTimeVisible(false)]
    internal sealed partial class PropertyGridV2ChangeFontControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Контрол уже был инициализирован при открытии списка.
        /// </summary>
        private bool isInitFonts;

        /// <summary>
        /// Контрол уже был инициализирован при открытии списка.
        /// </summary>
        private bool isInitFontSize;

        /// <summary>
        /// Происходит построение свойств.
        /// </summary>
        private bool Lock;

        /// <summary>
        /// The font being edited. Edits replace it with a new instance rather than changing it.
        /// </summary>
        private Font font;
        #endregion

        #region Properties
        /// <summary>
        /// Get and set font value.
        /// </summary>
        public Font FontValue
        {
            get
            {
                return this.font;
            }
            // A null value is stored but Build is skipped, so the controls keep showing the
            // previous font.
            set
            {
                this.font = value;
                if (this.font != null)
                    Build();
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Copies the current font into the controls while Lock is set, so the handlers do not
        /// treat these changes as user edits. A combo box whose full list is already loaded gets
        /// the matching entry selected, and a missing value is appended and selected. For example,
        /// size 9.75 missing from the size list is added at the end and selected.
        /// </summary>
        private void Build()
        {
            this.Lock = true;

            if (this.isInitFonts)
            {
                int index = this.comboBoxFonts.Items.IndexOf(this.font.Name);
                if (index == -1)
                {
                    this.comboBoxFonts.Items.Add(this.font.Name);
                    this.comboBoxFonts.SelectedIndex = this.comboBoxFonts.Items.Count - 1;
                }
                else this.comboBoxFonts.SelectedIndex = index;
            }
            else
            {
                // Before the drop-down has been opened, the list holds only the current name, so
                // the closed combo box shows it without enumerating every family.
                this.comboBoxFonts.Items.Clear();
                this.comboBoxFonts.Items.Add(this.font.Name);
                this.comboBoxFonts.SelectedIndex = 0;
            }

            if (this.isInitFontSize)
            {
                int index = this.comboBoxFontSize.Items.IndexOf(this.font.Size);
                if (index == -1)
                {
                    this.comboBoxFontSize.Items.Add(this.font.Size);
                    this.comboBoxFontSize.SelectedIndex = this.comboBoxFontSize.Items.Count - 1;
                }
                else this.comboBoxFontSize.SelectedIndex = index;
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

            this.Lock = false;
        }

        /// <summary>
        /// Fonts registered in StiFontCollection as custom are built from their FontFamily object,
        /// looked up with the Regular style. Any other name goes to the name-based Font
        /// constructor.
        /// </summary>
        private Font GetFont(string name, float fontSize, System.Drawing.FontStyle fontStyle)
        {

            if (StiFontCollection.IsCustomFont(name))
                return new Font(StiFontCollection.GetFontFamily(name, System.Drawing.FontStyle.Regular, false), fontSize, fontStyle);

            return new Font(name, fontSize, fontStyle);
        }

        /// <summary>
        /// Check box captions come from the PropertyMain localization category.
        /// </summary>
        private void Localize()
        {
            this.cbFontBold.Content = StiLocalization.Get("PropertyMain", "FontBold");
            this.cbFontItalic.Content = StiLocalization.Get("PropertyMain", "FontItalic");
            this.cbFontUnderline.Content = StiLocalization.Get("PropertyMain", "FontUnderline");
            this.cbFontStrikeout.Content = StiLocalization.Get("PropertyMain", "FontStrikeout");
        }
        #endregion

        #region Events
        /// <summary>
        /// Raised after the font field has already been replaced, so subscribers read the new font
        /// from FontValue.
        /// </summary>
        public event RoutedEventHandler FontChange;
        private void OnFontChange()
        {
            if (this.FontChange != null)
                this.FontChange(this, new RoutedEventArgs());
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Rebuilds the style from the current font's other three flags plus the check box state.
        /// XOR on Regular, which is zero, acts as OR here because each flag is added at most once.
        /// For example, an italic underlined font with Bold checked gives Italic | Underline |
        /// Bold. Unchecking leaves Bold out.
        /// </summary>
        private void chechBoxFontBoldCheckedChanged(object sender, RoutedEventArgs e)
        {
            if (this.Lock) return;

            System.Drawing.FontStyle newFontStyle = System.Drawing.FontStyle.Regular;
            if (this.font.Italic) newFontStyle ^= System.Drawing.FontStyle.Italic;
            if (this.font.Strikeout) newFontStyle ^= System.Drawing.FontStyle.Strikeout;
            if (this.font.Underline) newFontStyle ^= System.Drawing.FontStyle.Underline;
            if (this.cbFontBold.IsChecked == true) newFontStyle ^= System.Drawing.FontStyle.Bold;
            this.font = GetFont(this.font.Name, this.font.Size, newFontStyle);
            OnFontChange();
        }

        /// <summary>
        /// Same scheme as the Bold handler, with Italic taken from the check box and the other
        /// flags from the font.
        /// </summary>
        private void chechBoxFontItalicCheckedChanged(object sender, RoutedEventArgs e)
        {
            if (this.Lock) return;

            System.Drawing.FontStyle newFontStyle = System.Drawing.FontStyle.Regular;
            if (this.font.Bold) newFontStyle ^= System.Drawing.FontStyle.Bold;
            if (this.font.Strikeout) newFontStyle ^= System.Drawing.FontStyle.Strikeout;
            if (this.font.Underline) newFontStyle ^= System.Drawing.FontStyle.Underline;
            if (this.cbFontItalic.IsChecked == true) newFontStyle ^= System.Drawing.FontStyle.Italic;
            this.font = GetFont(this.font.Name, this.font.Size, newFontStyle);
            OnFontChange();
        }

        /// <summary>
        /// Same scheme, with Underline taken from the check box.
        /// </summary>
        private void chechBoxFontUnderlineCheckedChanged(object sender, RoutedEventArgs e)
        {
            if (this.Lock) return;

            System.Drawing.FontStyle newFontStyle = System.Drawing.FontStyle.Regular;
            if (this.font.Bold) newFontStyle ^= System.Drawing.FontStyle.Bold;
            if (this.font.Strikeout) newFontStyle ^= System.Drawing.FontStyle.Strikeout;
            if (this.font.Italic) newFontStyle ^= System.Drawing.FontStyle.Italic;
            if (this.cbFontUnderline.IsChecked == true) newFontStyle ^= System.Drawing.FontStyle.Underline;
            this.font = GetFont(this.font.Name, this.font.Size, newFontStyle);
            OnFontChange();
        }

        /// <summary>
        /// Same scheme, with Strikeout taken from the check box.
        /// </summary>
        private void chechBoxFontStrikeoutCheckedChanged(object sender, RoutedEventArgs e)
        {
            if (this.Lock) return;

            System.Drawing.FontStyle newFontStyle = System.Drawing.FontStyle.Regular;
            if (this.font.Bold) newFontStyle ^= System.Drawing.FontStyle.Bold;
            if (this.font.Underline) newFontStyle ^= System.Drawing.FontStyle.Underline;
            if (this.font.Italic) newFontStyle ^= System.Drawing.FontStyle.Italic;
            if (this.cbFontStrikeout.IsChecked == true) newFontStyle ^= System.Drawing.FontStyle.Strikeout;
            this.font = GetFont(this.font.Name, this.font.Size, newFontStyle);
            OnFontChange();
        }

        /// <summary>
        /// Runs once, because it unsubscribes itself. Setting isInitFontSize switches Build to
        /// looking up sizes in the full list. The selection handler is attached only after the list
        /// is filled and the current size selected, so filling it raises no edit.
        /// </summary>
        private void comboBoxFontSizeDropDownOpened(object sender, System.EventArgs e)
        {
            this.Lock = true;

            this.comboBoxFontSize.DropDownOpened -= comboBoxFontSizeDropDownOpened;
            this.isInitFontSize = true;

            this.comboBoxFontSize.Items.Clear();
            this.comboBoxFontSize.BeginInit();
            var sizes = StiFontHelper.GetSizesFont();
            foreach (float item in sizes)
                this.comboBoxFontSize.Items.Add(item);
            this.comboBoxFontSize.EndInit();

            // Items are boxed floats, so IndexOf matches by value. A size missing from the
            // standard list is appended so it stays selectable.
            int index = this.comboBoxFontSize.Items.IndexOf(this.font.Size);
            if (index == -1)
            {
                this.comboBoxFontSize.Items.Add(this.font.Size);
                this.comboBoxFontSize.SelectedIndex = this.comboBoxFontSize.Items.Count - 1;
            }
            else this.comboBoxFontSize.SelectedIndex = index;

            this.comboBoxFontSize.SelectionChanged += comboBoxFontSizeSelectionChanged;

            this.Lock = false;
        }

        /// <summary>
        /// Runs once, like the size handler, and fills the list with family names from
        /// StiFontCollection, custom families first. If the current family is not in the list,
        /// nothing is selected.
        /// </summary>
        private void comboBoxFontsDropDownOpened(object sender, System.EventArgs e)
        {
            this.Lock = true;

            this.comboBoxFonts.DropDownOpened -= comboBoxFontsDropDownOpened;
            this.isInitFonts = true;

            this.comboBoxFonts.Items.Clear();
            this.comboBoxFonts.BeginInit();
            List<System.Drawing.FontFamily> familys = StiFontCollection.GetFontFamiliesFirstCustom();
            foreach (System.Drawing.FontFamily item in familys)
                this.comboBoxFonts.Items.Add(item.Name);
            this.comboBoxFonts.EndInit();

            int index = this.comboBoxFonts.Items.IndexOf(this.font.FontFamily.Name);
            if (index >= 0)
                this.comboBoxFonts.SelectedIndex = index;

            this.comboBoxFonts.SelectionChanged += comboBoxFontsSelectionChanged;

            this.Lock = false;
        }

        /// <summary>
        /// Returns early when the selected name equals the current one, so reselecting the same
        /// font raises no event. The items are strings, so the cast holds.
        /// </summary>
        private void comboBoxFontsSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (this.Lock) return;

            string newName = (string)this.comboBoxFonts.SelectedItem;
            if (newName == this.font.Name)
                return;

            this.font = GetFont(newName, this.font.Size, this.font.Style);
            OnFontChange();
        }

        private void comboBoxFontSizeSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // SelectedItem becomes null when the items are cleared or the text is edited by hand,
            // so null is ignored.
            if (this.Lock || this.comboBoxFontSize.SelectedItem == null) return;

            float newSize = (float)this.comboBoxFontSize.SelectedItem;
            if (newSize == this.font.Size) return;

            this.font = GetFont(this.font.Name, newSize, this.font.Style);
            OnFontChange();
        }

        /// <summary>
        /// Commits a typed size only on Enter. The key is marked handled so the Enter key does not
        /// travel further.
        /// </summary>
        private void fontSizeKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key != Key.Enter) return;

            e.Handled = true;
            // Empty text is ignored, and the font and text stay as they are.
            if (string.IsNullOrEmpty(this.comboBoxFontSize.Text))
                return;

            float newSize;
            // Parsing uses the current culture. Text that does not parse, or a size that is not
            // positive, is replaced with the current size, and no event is raised.
            if (!float.TryParse(this.comboBoxFontSize.Text, out newSize) || newSize <= 0)
            {
                this.comboBoxFontSize.Text = this.font.Size.ToString();
                return;
            }

            // An unchanged size raises no event.
            if (newSize == this.font.Size)
                return;

            // Writing the parsed value back normalizes the text, for example "012" becomes "12".
            this.comboBoxFontSize.Text = newSize.ToString();
            this.font = GetFont(this.font.Name, newSize, this.font.Style);
            OnFontChange();
        }
        #endregion

        #region Constructors
        /// <summary>
        /// In the designer, localization and the lazy list loading are skipped, and only the XAML
        /// layout is built.
        /// </summary>
        public PropertyGridV2ChangeFontControl()
        {
            InitializeComponent();

            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;

            Localize();
            this.comboBoxFonts.DropDownOpened += comboBoxFontsDropDownOpened;
            this.comboBoxFontSize.DropDownOpened += comboBoxFontSizeDropDownOpened;
        }
        #endregion
    }
}
