/*
 * Edits a font for a property grid, either as a concrete font (family, size and four style
 * toggles) or as an app expression typed into a modal text editor. The constructor stores the
 * font, which Build pushes into the controls, and picks the starting radio button from the
 * component's stored expression. Each later font edit replaces the held font with a new one and
 * raises FontChange; an accepted expression raises ExpressionChange instead. The family and size
 * lists are filled on their first drop-down opening, which also subscribes their SelectionChanged
 * handlers, so until then each combo holds only the current value.
 */
using System;
using System.ComponentModel;
using System.Windows;
using ObtaFen.Editors;
using ObtaFen.Images;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;

namespace ObtaFen.PropertyGrid
{
	[DesignTimeVisible(false)]
	internal sealed partial class ChangeExpressionFontControl
	{

		#region Fields
		/// <summary>
		/// Set once the family drop-down has been filled; until then Build replaces the combo
		/// contents with just the current name.
		/// </summary>
		private bool isInitFonts;
		/// <summary>
		/// Set once the size drop-down has been filled; until then Build replaces the combo
		/// contents with just the current size.
		/// </summary>
		private bool isInitFontSize;
		/// <summary>
		/// True while this code itself sets control values, so the checkbox and selection handlers
		/// return without rebuilding the font or raising FontChange.
		/// </summary>
		private bool Lock;
		/// <summary>
		/// Stays false while the constructor checks the expression radio button for a stored
		/// expression, so the editor dialog opens only on later checks.
		/// </summary>
		private bool isExpressionInit;
        private StiPropertyState propertyState;
        private StiPropertyDetails property;

	    /// <summary>
	    /// Never mutated in place: every edit assigns a newly built font, because
	    /// System.Drawing.Font properties are read-only.
	    /// </summary>
	    private System.Drawing.Font font;
        #endregion        

        #region Methods
        /// <summary>
        /// For a loaded list, selects the matching entry or appends the value and selects it; for
        /// an unloaded list, the list becomes that single value. Example: size 9.5 missing from a
        /// loaded size list is appended at the end and selected.
        /// </summary>
        private void Build()
		{
            this.Lock = true;

            if (this.isInitFonts)
            {
                var index = this.comboBoxFonts.Items.IndexOf(this.font.Name);
                if (index == -1)
                {
                    this.comboBoxFonts.Items.Add(this.font.Name);
                    this.comboBoxFonts.SelectedIndex = this.comboBoxFonts.Items.Count - 1;
                }
                else
                {
                    this.comboBoxFonts.SelectedIndex = index;
                }
            }
            else
            {
                this.comboBoxFonts.Items.Clear();
                this.comboBoxFonts.Items.Add(this.font.Name);
                this.comboBoxFonts.SelectedIndex = 0;
            }

            if (this.isInitFontSize)
            {
                var index = this.comboBoxFontSize.Items.IndexOf(this.font.Size);
                if (index == -1)
                {
                    this.comboBoxFontSize.Items.Add(this.font.Size);
                    this.comboBoxFontSize.SelectedIndex = this.comboBoxFontSize.Items.Count - 1;
                }
                else
                {
                    this.comboBoxFontSize.SelectedIndex = index;
                }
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
        /// Fonts registered in StiFontCollection are built from their family object, since the
        /// name-based constructor resolves only installed families.
        /// </summary>
        private System.Drawing.Font GetFont(string name, float fontSize, System.Drawing.FontStyle fontStyle)
        {
            if (StiFontCollection.IsCustomFont(name))
                return new System.Drawing.Font(StiFontCollection.GetFontFamily(name), fontSize, fontStyle);

            else
                return new System.Drawing.Font(name, fontSize, fontStyle);
        }

        private void InsertExpression()
        {
            // An empty text box seeds the editor with a FontValue sample, so the dialog never
            // opens blank.
            var textExpression = string.IsNullOrEmpty(this.textBoxExpression.Text) ? "FontValue(\"Arial\", 8)" : this.textBoxExpression.Text;
            var editor = new StiTextEditorWindow(this.propertyState.Shell.designerControl, this.propertyState.Shell.designerControl.Report, textExpression, StiCodeEditorMode.EditorAppExpression, true, new []
            {   
                "\"Arial, 10\"",
                "\"Arial, 10, Bold\"",                
                "FontValue(\"Arial\", 8)",
                "MyVariable",
                "MyData.MyColumn"
            });
            // Parents the dialog to the designer's root window so ShowDialog blocks over it.
            editor.Owner = this.propertyState.Shell.designerControl.Parameters.GetRootWindow();
            editor.ShowDialog();

            if (editor.ResDialogResult)
            {
                // Accepting empty text returns to font mode: checking the font radio runs
                // RadioButtonFont_Checked, which clears the text and raises FontChange.
                if (string.IsNullOrEmpty(editor.TextValue))
                {
                    this.radioButtonFont.IsChecked = true;
                    this.textBoxExpression.Text = "";
                }
                else
                {
                    this.textBoxExpression.Text = editor.TextValue;
                    InvokeExpressionChange();
                }
            }
            else
            {
                // On cancel with no expression entered yet, the expression radio that was just
                // checked is reverted to font mode.
                if (string.IsNullOrEmpty(this.textBoxExpression.Text))
                    this.radioButtonFont.IsChecked = true;
            }
        }

        /// <summary>
        /// Called once from the constructor; every caption comes from the "PropertyMain"
        /// localization category.
        /// </summary>
        private void Localize()
        {
            this.cbFontBold.Content = StiLocalization.Get("PropertyMain", "FontBold");
            this.cbFontItalic.Content = StiLocalization.Get("PropertyMain", "FontItalic");
            this.cbFontUnderline.Content = StiLocalization.Get("PropertyMain", "FontUnderline");
            this.cbFontStrikeout.Content = StiLocalization.Get("PropertyMain", "FontStrikeout");
            this.radioButtonFont.Content = StiLocalization.Get("PropertyMain", "Font");
            this.radioButtonExpression.Content = StiLocalization.Get("PropertyMain", "Expression");
        }
        #endregion

        #region Properties
        /// <summary>
        /// A null value is stored without touching the controls; a non-null value goes through
        /// Build, which holds Lock so no FontChange is raised.
        /// </summary>
        public System.Drawing.Font FontValue
        {
            get
            {
                return this.font;
            }
            set
            {
                this.font = value;
                if (this.font != null)
                    Build();
            }
        }

        /// <summary>
        /// Empty whenever font mode has been selected, because checking the font radio clears the
        /// text box.
        /// </summary>
        public string Expression => this.textBoxExpression.Text;
        #endregion

        #region Events
        /// <summary>
        /// Raised after a user edit replaces the font, and whenever font mode is checked.
        /// </summary>
        public event EventHandler FontChange;
        private void InvokeFontChange()
        {
            FontChange?.Invoke(this, new EventArgs());
        }

        /// <summary>
        /// Raised only when the editor dialog is accepted with non-empty text.
        /// </summary>
        public event EventHandler ExpressionChange;
        private void InvokeExpressionChange()
        {
            ExpressionChange?.Invoke(this, new EventArgs());
        }
        #endregion

        #region Handlers
        private void ButtonInsertExpression_Click(object sender, RoutedEventArgs e)
        {
            InsertExpression();
        }

        /// <summary>
        /// The null check skips calls made before the other radio button field is assigned; the
        /// partner is unchecked explicitly here.
        /// </summary>
        private void RadioButtonExpression_Checked(object sender, RoutedEventArgs e)
        {
            if (this.radioButtonFont != null)
            {
                this.radioButtonFont.IsChecked = false;
                if (this.isExpressionInit)
                    InsertExpression();
            }
        }

        /// <summary>
        /// Clearing the text drops the expression, and FontChange lets the listener apply the plain
        /// font again.
        /// </summary>
        private void RadioButtonFont_Checked(object sender, RoutedEventArgs e)
        {
            if (this.radioButtonExpression != null)
            {
                this.radioButtonExpression.IsChecked = false;
                this.textBoxExpression.Text = "";

                InvokeFontChange();
            }
        }

        /// <summary>
        /// Rebuilds the style from the font's other three flags plus this checkbox; starting from
        /// no flags and toggling each at most once, XOR acts as OR. Example: an Italic and
        /// Underline font with Bold checked gives Italic, Underline and Bold.
        /// </summary>
        private void chechBoxFontBoldCheckedChanged(object sender, RoutedEventArgs e)
        {
            if (this.Lock) return;

            var fontStyle = new System.Drawing.FontStyle();

            if (this.font.Italic) fontStyle ^= System.Drawing.FontStyle.Italic;
            if (this.font.Strikeout) fontStyle ^= System.Drawing.FontStyle.Strikeout;
            if (this.font.Underline) fontStyle ^= System.Drawing.FontStyle.Underline;

            if (this.cbFontBold.IsChecked == true)
                fontStyle ^= System.Drawing.FontStyle.Bold;

            this.font = GetFont(this.font.Name, this.font.Size, fontStyle);
            InvokeFontChange();
        }

        /// <summary>
        /// Same scheme as the bold handler, with italic taken from its checkbox and the other flags
        /// from the current font.
        /// </summary>
        private void chechBoxFontItalicCheckedChanged(object sender, RoutedEventArgs e)
        {
            if (this.Lock) return;

            var fontStyle = new System.Drawing.FontStyle();

            if (this.font.Bold) fontStyle ^= System.Drawing.FontStyle.Bold;
            if (this.font.Strikeout) fontStyle ^= System.Drawing.FontStyle.Strikeout;
            if (this.font.Underline) fontStyle ^= System.Drawing.FontStyle.Underline;

            if (this.cbFontItalic.IsChecked == true)
                fontStyle ^= System.Drawing.FontStyle.Italic;

            this.font = GetFont(this.font.Name, this.font.Size, fontStyle);
            InvokeFontChange();
        }

        /// <summary>
        /// Same scheme as the bold handler, with underline taken from its checkbox.
        /// </summary>
        private void chechBoxFontUnderlineCheckedChanged(object sender, RoutedEventArgs e)
        {
            if (this.Lock) return;

            var fontStyle = new System.Drawing.FontStyle();

            if (this.font.Bold) fontStyle ^= System.Drawing.FontStyle.Bold;
            if (this.font.Strikeout) fontStyle ^= System.Drawing.FontStyle.Strikeout;
            if (this.font.Italic) fontStyle ^= System.Drawing.FontStyle.Italic;

            if (this.cbFontUnderline.IsChecked == true)
                fontStyle ^= System.Drawing.FontStyle.Underline;

            this.font = GetFont(this.font.Name, this.font.Size, fontStyle);
            InvokeFontChange();
        }

        /// <summary>
        /// Same scheme as the bold handler, with strikeout taken from its checkbox.
        /// </summary>
        private void chechBoxFontStrikeoutCheckedChanged(object sender, RoutedEventArgs e)
        {
            if (this.Lock) return;

            var fontStyle = new System.Drawing.FontStyle();

            if (this.font.Bold) fontStyle ^= System.Drawing.FontStyle.Bold;
            if (this.font.Underline) fontStyle ^= System.Drawing.FontStyle.Underline;
            if (this.font.Italic) fontStyle ^= System.Drawing.FontStyle.Italic;

            if (this.cbFontStrikeout.IsChecked == true)
                fontStyle ^= System.Drawing.FontStyle.Strikeout;

            this.font = GetFont(this.font.Name, this.font.Size, fontStyle);
            InvokeFontChange();
        }

        /// <summary>
        /// Runs once, since it unsubscribes itself: fills the size list, reselects the current size
        /// under Lock, then subscribes SelectionChanged so that later picks apply.
        /// </summary>
        private void comboBoxFontSizeDropDownOpened(object sender, EventArgs e)
        {
            this.Lock = true;
            this.comboBoxFontSize.DropDownOpened -= this.comboBoxFontSizeDropDownOpened;
            // Marks the list as loaded so later Build calls select within it rather than replacing
            // it.
            this.isInitFontSize = true;

            this.comboBoxFontSize.Items.Clear();

            // BeginInit and EndInit bracket the adds as one batch.
            this.comboBoxFontSize.BeginInit();

            var sizes = StiFontHelper.GetSizesFont();
            foreach (var size in sizes)
            {
                this.comboBoxFontSize.Items.Add(size);
            }

            this.comboBoxFontSize.EndInit();

            // A size missing from the standard list is appended and selected, so the current value
            // always stays visible.
            var index = this.comboBoxFontSize.Items.IndexOf(this.font.Size);
            if (index == -1)
            {
                this.comboBoxFontSize.Items.Add(this.font.Size);
                this.comboBoxFontSize.SelectedIndex = this.comboBoxFontSize.Items.Count - 1;
            }
            else
            {
                this.comboBoxFontSize.SelectedIndex = index;
            }

            this.comboBoxFontSize.SelectionChanged += this.comboBoxFontSizeSelectionChanged;
            this.Lock = false;
        }

        /// <summary>
        /// Runs once like the size handler, listing families in the order
        /// GetFontFamiliesFirstCustom returns them.
        /// </summary>
        private void comboBoxFontsDropDownOpened(object sender, EventArgs e)
        {
            this.Lock = true;
            this.comboBoxFonts.DropDownOpened -= this.comboBoxFontsDropDownOpened;
            this.isInitFonts = true;

            this.comboBoxFonts.Items.Clear();

            this.comboBoxFonts.BeginInit();

            var fonts = StiFontCollection.GetFontFamiliesFirstCustom();
            foreach (var fontFamily in fonts)
            {
                this.comboBoxFonts.Items.Add(fontFamily.Name);
            }

            this.comboBoxFonts.EndInit();

            var index = this.comboBoxFonts.Items.IndexOf(this.font.FontFamily.Name);
            // Unlike the size list, a family missing from the list is not appended, so the combo
            // is left with no selection.
            if (index >= 0)
                this.comboBoxFonts.SelectedIndex = index;

            this.comboBoxFonts.SelectionChanged += this.comboBoxFontsSelectionChanged;
            this.Lock = false;
        }

        /// <summary>
        /// Keeps the current size and style, and ignores picks equal to the current name.
        /// </summary>
        private void comboBoxFontsSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (this.Lock) return;

            var name = (string)this.comboBoxFonts.SelectedItem;
            if (name == this.font.Name) return;

            this.font = GetFont(name, this.font.Size, this.font.Style);

            InvokeFontChange();
        }

        private void comboBoxFontSizeSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // SelectedItem is null after the list is cleared, so that case is skipped before the
            // float cast.
            if (this.Lock || this.comboBoxFontSize.SelectedItem == null) return;

            var size = (float)this.comboBoxFontSize.SelectedItem;
            if (size == this.font.Size) return;

            this.font = GetFont(this.font.Name, size, this.font.Style);

            InvokeFontChange();
        }

        /// <summary>
        /// Commits a typed size on Enter; the key is marked handled before validation, so Enter is
        /// consumed even for empty or invalid text.
        /// </summary>
        private void fontSizeKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key != System.Windows.Input.Key.Enter) return;

            e.Handled = true;

            if (string.IsNullOrEmpty(this.comboBoxFontSize.Text)) return;

            float size;
            // Parsing follows the current culture; unparsable, zero or negative input restores the
            // current size text, e.g. "abc" with size 8 shows "8" again.
            if (!float.TryParse(this.comboBoxFontSize.Text, out size) || size <= 0)
            {
                this.comboBoxFontSize.Text = this.font.Size.ToString();
                return;
            }

            if (size == this.font.Size) return;

            // Rewrites the text in the parsed value's own format, e.g. "12.50" becomes "12.5".
            this.comboBoxFontSize.Text = size.ToString();
            this.font = GetFont(this.font.Name, size, this.font.Style);

            InvokeFontChange();
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Sets FontValue first, then chooses the radio button from the component's expression for
        /// this property, and only then enables dialog opening and lazy list loading.
        /// </summary>
        public ChangeExpressionFontControl(object component, System.Drawing.Font font, StiPropertyState propertyState, StiPropertyDetails property)
        {
            InitializeComponent();

            // In the XAML designer the constructor stops after layout, leaving the font, state and
            // handlers unset.
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.FontValue = font;
            this.propertyState = propertyState;
            this.property = property;

            // A component without an expression collection leaves both radio buttons as the XAML
            // set them.
            if ((component is IStiAppExpressionCollection componentWithExpression) && componentWithExpression.Expressions != null)
            {
                // Looks up the expression by the property's name; a null entry or empty text
                // selects font mode.
                var expression = componentWithExpression?.Expressions[property.Name];
                var expressionString = expression?.Expression;
                if (string.IsNullOrEmpty(expressionString))
                    this.radioButtonFont.IsChecked = true;
                else
                {
                    this.radioButtonExpression.IsChecked = true;
                    this.textBoxExpression.Text = expressionString;
                }
            }
            this.isExpressionInit = true;

            this.Localize();

            this.buttonInsertExpression.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.EditSmall());

            // Deferring list filling to the first opening avoids enumerating every font family
            // when the control is created.
            this.comboBoxFonts.DropDownOpened += this.comboBoxFontsDropDownOpened;
            this.comboBoxFontSize.DropDownOpened += this.comboBoxFontSizeDropDownOpened;
        }
        #endregion
    }
}
