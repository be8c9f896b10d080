/*
 * Shows a font picker dialog in which the user chooses a family, a style, a size and underline or
 * strikeout effects, previews them, and gets the result back through SelectedFont. The constructor
 * clones the given font, and Build then collects report resource fonts, private collection
 * families and recent fonts from settings, fills the lists, and copies the font's values into the
 * controls while isLocked holds UpdateFont back. After that, each list, text box and check box
 * change ends in UpdateFont, which swaps SelectedFont for a new Font built from the control values
 * and repaints the sample. OK saves the chosen name at the front of the recent list. While a text
 * box has focus, its list's SelectedIndexChanged and MouseClick handlers are swapped, so that
 * selections made by typing do not overwrite the typed text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Report.Win.Viewer
{
    /// <summary>
    /// Modal form; read SelectedFont after it closes, since UpdateFont replaces that instance on
    /// every change.
    /// </summary>
    public class StiFontEditorForm : StiForm
    {
        #region Fields.StiFontStyleInfo
        /// <summary>
        /// Pairs a localized display name with the FontStyle it stands for; ToString returns the
        /// name, so the style list shows it and the text-search handler matches against it.
        /// </summary>
        private class StiFontStyleInfo
        {
            #region Fields
            public FontStyle Style { get; }

            public string Name { get; }
            #endregion

            #region Methods.Override
            public override string ToString()
            {
                return Name;
            }
            #endregion

            public StiFontStyleInfo(string name, FontStyle style)
            {
                this.Style = style;
                this.Name = name;
            }
        }
        #endregion
        
        #region Fields
        /// <summary>
        /// Set only while the constructor runs Build; UpdateFont returns at once while it is true,
        /// so the control values written during filling do not rebuild SelectedFont half way.
        /// </summary>
        private bool isLocked;
        private StiReport report;
        /// <summary>
        /// Recent names read from settings slots that match a resource or installed family;
        /// SaveRecentFonts puts the current name first.
        /// </summary>
        private List<string> recentFontNames = new List<string>();
        /// <summary>
        /// Report resource font names followed by every family of StiFontCollection.Instance; empty
        /// when there is no report.
        /// </summary>
        private List<string> resourceFontNames = new List<string>();
        /// <summary>
        /// Number of settings keys used, RecentFont0 through RecentFont2.
        /// </summary>
        private int maxRecentFontsCount = 3;
        #endregion

        #region Controls
        private IContainer components;
        private StiLabel labelFont;
        private StiLabel labelFontStyle;
        private StiLabel labelSize;
        private StiTextBox textBoxFont;
        private StiTextBox textBoxFontStyle;
        private StiTextBox textBoxSize;
        private StiListBox listBoxFont;
        private StiListBox listBoxFontStyle;
        private StiListBox listBoxSize;
        private StiGroupBox groupBoxSample;
        private StiGroupBox groupBoxEffects;
        private StiButtonPanel stiGroupLine1;
        private StiButton btCancel;
        private StiButton btOk;
        private StiLabel labelSample;
        private StiCheckBox checkBoxUnderline;
        private StiCheckBox checkBoxStrikeout;
        private StiToolButton stiToolButton1;
        #endregion

        #region Properties

        /// <summary>
        /// Holds a clone of the constructor's font or a font built here, so UpdateFont may dispose
        /// the old value without touching the caller's instance.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Font SelectedFont { get; set; }
        #endregion

        #region Methods
        private void Localize()
        {
            this.Text = StiLocalization.Get("PropertyMain", "Font");
            this.labelFont.Text = StiLocalization.Get("PropertyMain", "Font") ?? "";
            this.labelFontStyle.Text = StiLocalization.Get("PropertyMain", "Style") ?? "";
            this.labelSize.Text = StiLocalization.Get("PropertyMain", "Size") ?? "";
            this.groupBoxEffects.Text = StiLocalization.Get("PropertyMain", "Effects");
            this.groupBoxSample.Text = StiLocalization.Get("FormFormatEditor", "Sample");
            this.checkBoxStrikeout.Text = StiLocalization.Get("PropertyMain", "Strikeout");
            this.checkBoxUnderline.Text = StiLocalization.Get("PropertyMain", "Underline");
            // Ampersands are removed so no mnemonic marker appears in the button captions.
            this.btOk.Text = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.btCancel.Text = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        /// <summary>
        /// The early return for a missing report also skips the private collection families, so the
        /// Custom section is then not shown at all.
        /// </summary>
        private void LoadResourceFonts()
        {
            this.resourceFontNames.Clear();
            if (this.report == null)
                return;

            var resourceFonts = StiFontResourceHelper.GetAllFonts(this.report);
            foreach (var resource in resourceFonts)
            {
                string fontName = this.report.GetResourceFontName(resource.Name);
                this.resourceFontNames.Add(fontName);
            }

            foreach (var fontFamily in StiFontCollection.Instance.Families)
            {
                this.resourceFontNames.Add(fontFamily.Name);
            }
        }

        /// <summary>
        /// Must run after LoadResourceFonts, because slot names are kept only when they match
        /// resourceFontNames or an installed family. A name is added once for each match, so it can
        /// be added again if it is found in both lists. A missing slot gives null and an unused
        /// slot gives an empty string, and neither matches.
        /// </summary>
        private void LoadRecentFonts()
        {
            this.recentFontNames.Clear();
            StiSettings.Load();
            for (int index = 0; index < this.maxRecentFontsCount; index++)
            {
                string fontName = StiSettings.GetStr("StiDesigner", "RecentFont" + index, null);
                foreach (string resourceFont in this.resourceFontNames)
                {
                    if (resourceFont.Equals(fontName))
                    {
                        this.recentFontNames.Add(fontName);
                    }
                }

                foreach (FontFamily fontFamily in FontFamily.Families)
                {
                    if (fontFamily.Name.Equals(fontName))
                    {
                        this.recentFontNames.Add(fontFamily.Name);
                    }
                }
            }
        }

        /// <summary>
        /// Example: recent [Tahoma, Arial] with Arial chosen becomes [Arial, Tahoma, Arial], then
        /// after removing repeats [Arial, Tahoma]; slot 0 gets Arial, slot 1 Tahoma, and slot 2 an
        /// empty string. The stored value is the text box text as typed, and recentFontNames itself
        /// keeps the inserted entry.
        /// </summary>
        private void SaveRecentFonts()
        {
            this.recentFontNames.Insert(0, this.textBoxFont.Text);
            List<string> newRecentFontNames = new List<string>();
            foreach (string fontName in this.recentFontNames)
            {
                if (!newRecentFontNames.Contains(fontName))
                {
                    newRecentFontNames.Add(fontName);
                }
            }

            StiSettings.Load();
            for (int index = 0; index < this.maxRecentFontsCount; index++)
            {
                if (index < newRecentFontNames.Count)
                {
                    StiSettings.Set("StiDesigner", "RecentFont" + index, newRecentFontNames[index]);
                }
                else
                {
                    StiSettings.Set("StiDesigner", "RecentFont" + index, string.Empty);
                }
            }
            
            StiSettings.Save();
        }

        /// <summary>
        /// Order matters: resource fonts must load before recent fonts are matched against them.
        /// Selecting the font inside FillFonts already runs SetSelectedItemFont, which resets the
        /// style to Regular; the later FillFontStyle and SetSelectedStyle calls bring back the
        /// font's own style.
        /// </summary>
        private void Build()
        {
            this.LoadResourceFonts();
            this.LoadRecentFonts();
            FillFonts();
            FillFontStyle();
            SetSelectedStyle(this.SelectedFont.Style);

            this.textBoxFont.Text = this.SelectedFont.FontFamily.Name;
            this.textBoxSize.Text = this.SelectedFont.Size.ToString(CultureInfo.CurrentCulture);
            this.checkBoxStrikeout.Checked = this.SelectedFont.Strikeout;
            this.checkBoxUnderline.Checked = this.SelectedFont.Underline;
        }

        /// <summary>
        /// Builds up to three sections, each headed by a marker item ("Recent", "Custom", "Fonts")
        /// that ListBoxFont_DrawItem paints as a header and SetSelectedItemFont ignores. The
        /// variable index follows the list position of the next name and skips blank names. A match
        /// in a later section replaces an earlier selection, so a name that is both recent and
        /// installed ends up selected among the system fonts.
        /// </summary>
        private void FillFonts()
        {
            int index = 0;

            this.listBoxFont.Items.Clear();
            if (this.recentFontNames.Count > 0)
            {
                this.listBoxFont.Items.Add("Recent");
                index++;
                foreach (string fontName in this.recentFontNames)
                {
                    try
                    {
                        if (string.IsNullOrWhiteSpace(fontName)) continue;
                        
                        this.listBoxFont.Items.Add(fontName);

                        if (this.SelectedFont.Name.Equals(fontName))
                        {
                            this.listBoxFont.SelectedIndex = index;
                        }

                        index++;
                    }
                    catch
                    {
                    }
                }
            }

            if (this.resourceFontNames.Count > 0)
            {
                this.listBoxFont.Items.Add("Custom");
                index++;
                foreach (string fontName in this.resourceFontNames)
                {
                    try
                    {
                        if (string.IsNullOrWhiteSpace(fontName)) continue;

                        this.listBoxFont.Items.Add(fontName);
                        if (this.SelectedFont.Name.Equals(fontName))
                        {
                            this.listBoxFont.SelectedIndex = index;
                        }

                        index++;
                    }
                    catch
                    {
                    }
                }
            }

            // The "Fonts" marker is not counted here; index is raised before each add below
            // instead. Example: "Recent" at 0 and Arial at 1 leave index 2, "Fonts" takes 2, and
            // the first family is counted as 3 and placed at 3.
            this.listBoxFont.Items.Add("Fonts");
            foreach (FontFamily fontFamily in FontFamily.Families)
            {
                try
                {
                    if (string.IsNullOrWhiteSpace(fontFamily?.Name)) continue;

                    index++;
                    this.listBoxFont.Items.Add(fontFamily.Name);

                    if (this.SelectedFont.Name.Equals(fontFamily.Name))
                    {
                        this.listBoxFont.SelectedIndex = index;
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Uses the family named in the text box when there is text, and otherwise the SelectedFont
        /// family. Adds up to four entries in the fixed order Regular, Italic, Bold, Bold Italic;
        /// underline and strikeout come only from the check boxes.
        /// </summary>
        private void FillFontStyle()
        {
            this.listBoxFontStyle.Items.Clear();

            var font = this.SelectedFont;
            if (font == null) return;

            var family = string.IsNullOrEmpty(this.textBoxFont.Text)
                ? font.FontFamily
                : StiFontCollection.GetFontFamily(this.textBoxFont.Text, FontStyle.Regular, false);

            if (family.IsStyleAvailable(FontStyle.Regular))
            {
                this.listBoxFontStyle.Items.Add(new StiFontStyleInfo(StiLocalization.Get("PropertyMain", "Regular"), FontStyle.Regular));
            }

            if (family.IsStyleAvailable(FontStyle.Italic))
            {
                this.listBoxFontStyle.Items.Add(new StiFontStyleInfo(StiLocalization.Get("PropertyMain", "Italic"), FontStyle.Italic));
            }

            if (family.IsStyleAvailable(FontStyle.Bold))
            {
                this.listBoxFontStyle.Items.Add(new StiFontStyleInfo(StiLocalization.Get("PropertyMain", "Bold"), FontStyle.Bold));
            }

            // Bold Italic is offered when Bold and Italic are each available; the combined style
            // itself is not checked.
            if (family.IsStyleAvailable(FontStyle.Bold) && family.IsStyleAvailable(FontStyle.Italic))
            {
                this.listBoxFontStyle.Items.Add(new StiFontStyleInfo(StiLocalization.Get("PropertyMain", "Bold") + " " + StiLocalization.Get("PropertyMain", "Italic"), FontStyle.Bold | FontStyle.Italic));
            }
        }

        /// <summary>
        /// The list entries carry only Regular, Bold and Italic combinations, so the Strikeout (8)
        /// and Underline (4) bits are cleared first. Example: Bold|Underline = 5, and 5 ^ 4 = 1,
        /// which is Bold. With no match, the selection is left as it is.
        /// </summary>
        private void SetSelectedStyle(FontStyle style)
        {
            if ((style & FontStyle.Strikeout) != 0)
            {
                style = style ^ FontStyle.Strikeout;
            }
            
            if ((style & FontStyle.Underline) != 0)
            {
                style = style ^ FontStyle.Underline;
            }
            
            int index = 0;
            foreach (var item in this.listBoxFontStyle.Items)
            {
                var itemStyle = ((StiFontStyleInfo)item).Style;
                if (style == itemStyle)
                {
                    this.listBoxFontStyle.SelectedIndex = index;
                    break;
                }
                index++;
            }
        }

        private FontStyle GetSelectedStyle()
        {
            string selected = this.listBoxFontStyle.SelectedItem.ToString();
            if (selected.Equals(StiLocalization.Get("PropertyMain", "Regular")))
                return FontStyle.Regular;
            else if (selected.Equals(StiLocalization.Get("PropertyMain", "Italic")))
                return FontStyle.Italic;
            else if (selected.Equals(StiLocalization.Get("PropertyMain", "Bold")))
                return FontStyle.Bold;
            else if (selected.Equals(
                StiLocalization.Get("PropertyMain", "Bold") + " " + StiLocalization.Get("PropertyMain", "Italic")))
                return FontStyle.Bold | FontStyle.Italic;
            else
                return FontStyle.Regular;
        }

        /// <summary>
        /// Does nothing until a style entry is selected. Size and style are read before the old
        /// font is disposed, and GetFont is used here only to resolve the family from the typed
        /// name. Exceptions are swallowed, so a failing step leaves the form as it is. Invalidate
        /// causes LabelSample_Paint to draw the new font.
        /// </summary>
        private void UpdateFont()
        {
            if (this.isLocked || this.listBoxFontStyle.SelectedItem == null) return;
            
            try
            {
                Font oldFont = GetFont(this.textBoxFont.Text);
                float newSize = GetSelectedFontSize();
                FontStyle style = GetSelectedFontStyle();
                this.SelectedFont.Dispose();
                this.SelectedFont = new Font(oldFont.FontFamily, newSize, style);
                this.labelSample.Invalidate();
            }
            catch
            {
            }
        }

        /// <summary>
        /// Example: the Bold entry with Underline checked gives Bold|Underline. With nothing
        /// selected the result is Regular, and the check boxes are not applied.
        /// </summary>
        private FontStyle GetSelectedFontStyle()
        {
            if (this.listBoxFontStyle.SelectedItem == null)
                return FontStyle.Regular;

            FontStyle style = ((StiFontStyleInfo) this.listBoxFontStyle.SelectedItem).Style;

            if (this.checkBoxUnderline.Checked) 
                style |= FontStyle.Underline;

            if (this.checkBoxStrikeout.Checked) 
                style |= FontStyle.Strikeout;

            return style;
        }

        /// <summary>
        /// Parses with the current culture, so "10,5" means 10.5 under a comma-decimal culture.
        /// Text that does not parse, zero and negatives all give 12.
        /// </summary>
        private float GetSelectedFontSize()
        {
            float selectedSize;
            if (float.TryParse(this.textBoxSize.Text, out selectedSize) && selectedSize > 0)
            {
                return selectedSize;
            }

            return 12f;
        }

        /// <summary>
        /// Resolves the family through StiFontCollection, so private collection fonts can be found
        /// by name as well as installed ones.
        /// </summary>
        private Font GetFont(string fontName)
        {
            var font = new Font(StiFontCollection.GetFontFamily(fontName, FontStyle.Regular, false), GetSelectedFontSize(), GetSelectedFontStyle());

            return font;
        }

        /// <summary>
        /// Set selected font to textBoxFont, fill styles.
        /// </summary>
        private void SetSelectedItemFont()
        {
            if (this.listBoxFont.SelectedItem == null)
                return;

            // Header rows return here, so clicking a section header never puts "Recent", "Custom"
            // or "Fonts" into the text box.
            if (this.listBoxFont.SelectedItem.ToString().Equals("Recent") ||
                this.listBoxFont.SelectedItem.ToString().Equals("Custom") ||
                this.listBoxFont.SelectedItem.ToString().Equals("Fonts"))
            {
                return;
            }

            if (this.listBoxFont.SelectedItem != null)
            {
                this.textBoxFont.Text = this.listBoxFont.SelectedItem.ToString();
                // The new family may offer a different set of styles, so the list is rebuilt and
                // Regular selected before the font is rebuilt.
                FillFontStyle();
                SetSelectedStyle(FontStyle.Regular);
                UpdateFont();
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// A one-shot 70 ms timer moves focus to the font box with the caret at the end once
        /// loading has finished, then stops and disposes itself. Getting that focus also triggers
        /// the handler swap in TextBoxFont_GotFocus.
        /// </summary>
        private void This_Load(object sender, EventArgs e)
        {
            var timer = new System.Windows.Forms.Timer
            {
                Interval = 70
            };
            timer.Tick += (object _a, EventArgs _c) =>
            {
                timer.Stop();
                this.textBoxFont.Focus();
                this.textBoxFont.Select(this.textBoxFont.Text.Length, 0);
                timer.Dispose();
                return;
            };
            timer.Start();
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            // Recent fonts are saved before DialogResult is set, and setting DialogResult closes
            // the modal form.
            SaveRecentFonts();
            DialogResult = DialogResult.OK;
        }

        private void This_CancelClick(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Header markers get a light grey band with localized captions. Every font name is drawn
        /// in Arial 9 rather than in its own family, in white on the selection background and black
        /// otherwise.
        /// </summary>
        private void ListBoxFont_DrawItem(object sender, DrawItemEventArgs e)
        {
            Graphics g = e.Graphics;
            object item = this.listBoxFont.Items[e.Index];

            Brush brush = Brushes.Black;

            if (item.ToString().Equals("Recent"))
            {
                using (var brushText = new SolidBrush(Color.FromArgb(238, 238, 238)))
                {
                    g.FillRectangle(brushText, e.Bounds);
                    g.DrawString(Loc.Get("PropertyMain", "RecentFonts"), Control.DefaultFont, brush, e.Bounds.X + StiScaleUI.I3, e.Bounds.Y + StiScaleUI.I1, StringFormat.GenericDefault);
                }
            }
            else if (item.ToString().Equals("Custom"))
            {
                using (var brushText = new SolidBrush(Color.FromArgb(238, 238, 238)))
                {
                    g.FillRectangle(brushText, e.Bounds);
                    g.DrawString(Loc.Get("PropertyMain", "CustomFonts"), DefaultFont, brush, e.Bounds.X + StiScaleUI.I3, e.Bounds.Y + StiScaleUI.I1, StringFormat.GenericDefault);
                }
            }
            else if (item.ToString().Equals("Fonts"))
            {
                using (var brushText = new SolidBrush(Color.FromArgb(238, 238, 238)))
                {
                    g.FillRectangle(brushText, e.Bounds);
                    g.DrawString(Loc.Get("PropertyMain", "SystemFonts"), DefaultFont, brush, e.Bounds.X + StiScaleUI.I3, e.Bounds.Y + StiScaleUI.I1, StringFormat.GenericDefault);
                }
            }
            else
            {
                brush = (e.State & DrawItemState.Selected) > 0 ? Brushes.White : Brushes.Black;
                e.DrawBackground();
                using (var font = new Font("Arial", 9))
                {
                    g.DrawString(item.ToString(), font, brush, e.Bounds, StringFormat.GenericDefault);
                }
                e.DrawFocusRectangle();
            }
        }

        /// <summary>
        /// Used while the font text box does not have focus; the focus handlers swap in the
        /// MouseClick route when it does.
        /// </summary>
        private void ListBoxFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetSelectedItemFont();
        }

        private void ListBoxFont_MouseClick(object sender, MouseEventArgs e)
        {
            SetSelectedItemFont();
        }

        private void ListBoxFontStyle_MouseClick(object sender, MouseEventArgs e)
        {
            if (this.listBoxFontStyle.SelectedItem != null)
            {
                this.textBoxFontStyle.Text = ((StiFontStyleInfo) this.listBoxFontStyle.SelectedItem).Name;
                UpdateFont();
            }
        }

        /// <summary>
        /// Only copies the text; the size text box's TextChanged handler then rebuilds the font.
        /// </summary>
        private void ListBoxSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.listBoxSize.SelectedItem != null)
            {
                this.textBoxSize.Text = this.listBoxSize.SelectedItem.ToString();
            }
        }

        /// <summary>
        /// Accepts control keys, digits and the current culture's decimal separator, and accepts
        /// the separator only while the text does not yet contain one.
        /// </summary>
        private void TextBoxSize_KeyPress(object sender, KeyPressEventArgs e)
        {
            char dec = Convert.ToChar(System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator);

            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != dec)
            {
                e.Handled = true;
            }

            if (e.KeyChar == dec && (sender as StiTextBox).Text.IndexOf(dec) > -1)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Only an exact preset such as "12" selects a list row; "12.5" clears the selection.
        /// Selecting a row makes ListBoxSize_SelectedIndexChanged assign the same text back.
        /// </summary>
        private void TextBoxSize_TextChanged(object sender, EventArgs e)
        {
            if (this.listBoxSize.Items.Contains(this.textBoxSize.Text))
                this.listBoxSize.SelectedItem = this.textBoxSize.Text;
            else
                this.listBoxSize.ClearSelected();

            UpdateFont();
        }

        private void ListBoxFontStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.textBoxFontStyle.Text = ((StiFontStyleInfo) this.listBoxFontStyle.SelectedItem).Name;
            UpdateFont();
        }

        private void CheckBoxStrikeout_CheckedChanged(object sender, EventArgs e)
        {
            UpdateFont();
        }

        private void CheckBoxUnderline_CheckedChanged(object sender, EventArgs e)
        {
            UpdateFont();
        }

        /// <summary>
        /// Text that fails to parse, or that is zero, becomes "12", the same value
        /// GetSelectedFontSize already falls back to.
        /// </summary>
        private void TextBoxSize_Leave(object sender, EventArgs e)
        {
            float fontSize;
            if (!(float.TryParse(this.textBoxSize.Text, out fontSize) && fontSize != 0))
                this.textBoxSize.Text = "12";
        }

        /// <summary>
        /// Puts back the full name of the selected style after partial typing such as "bo".
        /// </summary>
        private void TextBoxFontStyle_Leave(object sender, EventArgs e)
        {
            if (this.listBoxFontStyle.SelectedItem is StiFontStyleInfo)
            {
                this.textBoxFontStyle.Text = ((StiFontStyleInfo)this.listBoxFontStyle.SelectedItem).Name;
            }
        }

        private void LabelSample_Paint(object sender, PaintEventArgs e)
        {
            // Draws with a clone, so the using block disposes the copy and SelectedFont stays
            // alive for UpdateFont.
            using (var font = this.SelectedFont.Clone() as Font)
            {
                var format = new StringFormat
                {
                    Alignment = StringAlignment.Center,
                    LineAlignment = StringAlignment.Center,
                    FormatFlags = StringFormatFlags.NoWrap
                };

                e.Graphics.DrawString("AaBbCc", font, Brushes.Black, e.ClipRectangle, format);
            }
        }

        /// <summary>
        /// Case-insensitive substring search that takes the first match in list order, so recent
        /// entries win over custom and system ones. Marker rows are searched too; "font" can land
        /// on the "Fonts" header, which SetSelectedItemFont ignores. With no match, the selection
        /// stays where it was.
        /// </summary>
        private void TextBoxFont_TextChanged(object sender, EventArgs e)
        {
            int selectedIndex = -1;
            for (int index = 0; index < this.listBoxFont.Items.Count; index++)
            {
                string fontName = this.listBoxFont.Items[index].ToString();
                if (fontName.ToLower().Contains(this.textBoxFont.Text.ToLower()))
                {
                    selectedIndex = index;
                    break;
                }
            }

            if (selectedIndex >= 0)
                this.listBoxFont.SelectedIndex = selectedIndex;
        }

        /// <summary>
        /// Same search over style names; with the fixed order, "ital" finds Italic before Bold
        /// Italic, and "bold" finds Bold before Bold Italic.
        /// </summary>
        private void textBoxFontStyle_TextChanged(object sender, EventArgs e)
        {
            int selectedIndex = -1;
            for (int index = 0; index < this.listBoxFontStyle.Items.Count; index++)
            {
                string fontName = this.listBoxFontStyle.Items[index].ToString();
                if (fontName.ToLower().Contains(this.textBoxFontStyle.Text.ToLower()))
                {
                    selectedIndex = index;
                    break;
                }
            }

            if (selectedIndex >= 0)
                this.listBoxFontStyle.SelectedIndex = selectedIndex;
        }

        private void TextBoxFont_LostFocus(object sender, EventArgs e)
        {
            // On leaving the text box, list selection applies the font again, and clicks no longer
            // need to.
            this.listBoxFont.SelectedIndexChanged += new EventHandler(this.ListBoxFont_SelectedIndexChanged);
            this.listBoxFont.MouseClick -= new MouseEventHandler(this.ListBoxFont_MouseClick);
        }

        private void TextBoxFont_GotFocus(object sender, EventArgs e)
        {
            // While the user types, selection moves made by TextBoxFont_TextChanged must not call
            // SetSelectedItemFont, which would replace the partial text with the full name; a
            // mouse click still applies it.
            this.listBoxFont.SelectedIndexChanged -= new EventHandler(this.ListBoxFont_SelectedIndexChanged);
            this.listBoxFont.MouseClick += new MouseEventHandler(this.ListBoxFont_MouseClick);
        }

        private void TextBoxFontStyle_LostFocus(object sender, EventArgs e)
        {
            this.listBoxFontStyle.SelectedIndexChanged += new EventHandler(this.ListBoxFontStyle_SelectedIndexChanged);
            this.listBoxFontStyle.MouseClick -= new MouseEventHandler(this.ListBoxFontStyle_MouseClick);
        }

        private void TextBoxFontStyle_GotFocus(object sender, EventArgs e)
        {
            // Same swap for the style box, so typing moves the style selection without resetting
            // the typed text.
            this.listBoxFontStyle.SelectedIndexChanged -= new EventHandler(this.ListBoxFontStyle_SelectedIndexChanged);
            this.listBoxFontStyle.MouseClick += new MouseEventHandler(this.ListBoxFontStyle_MouseClick);
        }
        #endregion

        #region Designer
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Wires the handlers that exist from the start; the focus handlers are added later by the
        /// constructor. Size presets run from 8 to 72, and OK and Cancel are set as the form's
        /// accept and cancel buttons.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelFont = new StiLabel();
            this.labelFontStyle = new StiLabel();
            this.labelSize = new StiLabel();
            this.textBoxFont = new StiTextBox();
            this.textBoxFontStyle = new StiTextBox();
            this.textBoxSize = new StiTextBox();
            this.listBoxFont = new StiListBox();
            this.listBoxFontStyle = new StiListBox();
            this.listBoxSize = new StiListBox();
            this.groupBoxSample = new StiGroupBox();
            this.labelSample = new StiLabel();
            this.groupBoxEffects = new StiGroupBox();
            this.checkBoxUnderline = new StiCheckBox();
            this.checkBoxStrikeout = new StiCheckBox();
            this.btCancel = new StiButton();
            this.stiGroupLine1 = new StiButtonPanel();
            this.btOk = new StiButton();
            this.stiToolButton1 = new StiToolButton();
            this.groupBoxSample.SuspendLayout();
            this.groupBoxEffects.SuspendLayout();
            this.stiGroupLine1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelFont
            // 
            this.labelFont.AutoSize = true;
            this.labelFont.Location = new Point(24, 21);
            this.labelFont.Margin = new Padding(6, 0, 6, 0);
            this.labelFont.Name = "labelFont";
            this.labelFont.Size = new Size(55, 25);
            this.labelFont.TabIndex = 0;
            this.labelFont.Text = "Font";
            // 
            // labelFontStyle
            // 
            this.labelFontStyle.AutoSize = true;
            this.labelFontStyle.Location = new Point(564, 19);
            this.labelFontStyle.Margin = new Padding(6, 0, 6, 0);
            this.labelFontStyle.Name = "labelFontStyle";
            this.labelFontStyle.Size = new Size(103, 25);
            this.labelFontStyle.TabIndex = 1;
            this.labelFontStyle.Text = "FontStyle";
            // 
            // labelSize
            // 
            this.labelSize.AutoSize = true;
            this.labelSize.Location = new Point(830, 19);
            this.labelSize.Margin = new Padding(6, 0, 6, 0);
            this.labelSize.Name = "labelSize";
            this.labelSize.Size = new Size(54, 25);
            this.labelSize.TabIndex = 2;
            this.labelSize.Text = "Size";
            // 
            // textBoxFont
            // 
            this.textBoxFont.Location = new Point(24, 58);
            this.textBoxFont.Margin = new Padding(6);
            this.textBoxFont.Name = "textBoxFont";
            this.textBoxFont.Size = new Size(520, 48);
            this.textBoxFont.TabIndex = 0;
            this.textBoxFont.TextChanged += new EventHandler(this.TextBoxFont_TextChanged);
            // 
            // textBoxFontStyle
            // 
            this.textBoxFontStyle.Location = new Point(570, 58);
            this.textBoxFontStyle.Margin = new Padding(6);
            this.textBoxFontStyle.Name = "textBoxFontStyle";
            this.textBoxFontStyle.Size = new Size(240, 48);
            this.textBoxFontStyle.TabIndex = 1;
            this.textBoxFontStyle.TextChanged += new EventHandler(this.textBoxFontStyle_TextChanged);
            this.textBoxFontStyle.Leave += new EventHandler(this.TextBoxFontStyle_Leave);
            // 
            // textBoxSize
            // 
            this.textBoxSize.Location = new Point(836, 58);
            this.textBoxSize.Margin = new Padding(6);
            this.textBoxSize.Name = "textBoxSize";
            this.textBoxSize.Size = new Size(190, 48);
            this.textBoxSize.TabIndex = 2;
            this.textBoxSize.TextChanged += new EventHandler(this.TextBoxSize_TextChanged);
            this.textBoxSize.KeyPress += new KeyPressEventHandler(this.TextBoxSize_KeyPress);
            this.textBoxSize.Leave += new EventHandler(this.TextBoxSize_Leave);
            // 
            // listBoxFont
            // 
            this.listBoxFont.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.listBoxFont.BackFill = StiFill.Window;
            this.listBoxFont.Location = new Point(24, 122);
            this.listBoxFont.Margin = new Padding(6);
            this.listBoxFont.Name = "listBoxFont";
            this.listBoxFont.Size = new Size(520, 343);
            this.listBoxFont.TabIndex = 3;
            this.listBoxFont.SelectedIndexChanged += new EventHandler(this.ListBoxFont_SelectedIndexChanged);
            this.listBoxFont.DrawItem += new DrawItemEventHandler(this.ListBoxFont_DrawItem);
            this.listBoxFont.MouseClick += new MouseEventHandler(this.ListBoxFont_MouseClick);
            // 
            // listBoxFontStyle
            // 
            this.listBoxFontStyle.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.listBoxFontStyle.BackFill = StiFill.Window;
            this.listBoxFontStyle.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.listBoxFontStyle.FormattingEnabled = true;
            this.listBoxFontStyle.Location = new Point(570, 122);
            this.listBoxFontStyle.Margin = new Padding(6);
            this.listBoxFontStyle.Name = "listBoxFontStyle";
            this.listBoxFontStyle.Size = new Size(240, 343);
            this.listBoxFontStyle.TabIndex = 4;
            this.listBoxFontStyle.SelectedIndexChanged += new EventHandler(this.ListBoxFontStyle_SelectedIndexChanged);
            this.listBoxFontStyle.MouseClick += new MouseEventHandler(this.ListBoxFontStyle_MouseClick);
            // 
            // listBoxSize
            // 
            this.listBoxSize.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.listBoxSize.BackFill = StiFill.Window;
            this.listBoxSize.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.listBoxSize.FormattingEnabled = true;
            this.listBoxSize.Items.AddRange(new object[]
            {
                "8",
                "9",
                "10",
                "11",
                "12",
                "14",
                "16",
                "18",
                "20",
                "22",
                "24",
                "26",
                "28",
                "36",
                "48",
                "72"
            });
            this.listBoxSize.Location = new Point(836, 122);
            this.listBoxSize.Margin = new Padding(6);
            this.listBoxSize.Name = "listBoxSize";
            this.listBoxSize.Size = new Size(190, 343);
            this.listBoxSize.TabIndex = 5;
            this.listBoxSize.SelectedIndexChanged += new EventHandler(this.ListBoxSize_SelectedIndexChanged);
            // 
            // groupBoxSample
            // 
            this.groupBoxSample.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.groupBoxSample.Controls.Add(this.labelSample);
            this.groupBoxSample.Location = new Point(570, 488);
            this.groupBoxSample.Name = "groupBoxSample";
            this.groupBoxSample.Size = new Size(456, 202);
            this.groupBoxSample.TabIndex = 7;
            this.groupBoxSample.TabStop = false;
            this.groupBoxSample.Text = "Sample";
            // 
            // labelSample
            // 
            this.labelSample.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.labelSample.Location = new Point(21, 33);
            this.labelSample.Margin = new Padding(6, 0, 6, 0);
            this.labelSample.MaximumSize = new Size(416, 148);
            this.labelSample.Name = "labelSample";
            this.labelSample.Size = new Size(416, 148);
            this.labelSample.TabIndex = 0;
            this.labelSample.TextAlign = ContentAlignment.MiddleCenter;
            this.labelSample.Paint += new PaintEventHandler(this.LabelSample_Paint);
            // 
            // groupBoxEffects
            // 
            this.groupBoxEffects.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.groupBoxEffects.Controls.Add(this.checkBoxUnderline);
            this.groupBoxEffects.Controls.Add(this.checkBoxStrikeout);
            this.groupBoxEffects.Location = new Point(26, 488);
            this.groupBoxEffects.Name = "groupBoxEffects";
            this.groupBoxEffects.Size = new Size(518, 202);
            this.groupBoxEffects.TabIndex = 6;
            this.groupBoxEffects.TabStop = false;
            this.groupBoxEffects.Text = "Effects";
            // 
            // checkBoxUnderline
            // 
            this.checkBoxUnderline.Location = new Point(24, 96);
            this.checkBoxUnderline.Margin = new Padding(6);
            this.checkBoxUnderline.Name = "checkBoxUnderline";
            this.checkBoxUnderline.Size = new Size(468, 48);
            this.checkBoxUnderline.TabIndex = 1;
            this.checkBoxUnderline.Text = "Underline";
            this.checkBoxUnderline.CheckedChanged += new EventHandler(this.CheckBoxUnderline_CheckedChanged);
            // 
            // checkBoxStrikeout
            // 
            this.checkBoxStrikeout.Location = new Point(24, 46);
            this.checkBoxStrikeout.Margin = new Padding(6);
            this.checkBoxStrikeout.Name = "checkBoxStrikeout";
            this.checkBoxStrikeout.Size = new Size(468, 48);
            this.checkBoxStrikeout.TabIndex = 0;
            this.checkBoxStrikeout.Text = "Strikeout";
            this.checkBoxStrikeout.CheckedChanged += new EventHandler(this.CheckBoxStrikeout_CheckedChanged);
            // 
            // btCancel
            // 
            this.btCancel.DialogResult = DialogResult.Cancel;
            this.btCancel.Dock = DockStyle.Right;
            this.btCancel.FixedHeight = true;
            this.btCancel.Location = new Point(878, 24);
            this.btCancel.Margin = new Padding(6);
            this.btCancel.Name = "btCancel";
            this.btCancel.Size = new Size(150, 52);
            this.btCancel.TabIndex = 1;
            this.btCancel.Text = "Cancel";
            this.btCancel.UseVisualStyleBackColor = true;
            this.btCancel.Click += new EventHandler(this.This_CancelClick);
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.stiGroupLine1.Controls.Add(this.btOk);
            this.stiGroupLine1.Controls.Add(this.stiToolButton1);
            this.stiGroupLine1.Controls.Add(this.btCancel);
            this.stiGroupLine1.Location = new Point(0, 715);
            this.stiGroupLine1.Margin = new Padding(6);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new Size(1052, 100);
            this.stiGroupLine1.TabIndex = 8;
            // 
            // btOk
            // 
            this.btOk.Dock = DockStyle.Right;
            this.btOk.FixedHeight = true;
            this.btOk.Location = new Point(712, 24);
            this.btOk.Margin = new Padding(6);
            this.btOk.Name = "btOk";
            this.btOk.Size = new Size(150, 52);
            this.btOk.TabIndex = 0;
            this.btOk.Text = "Ok";
            this.btOk.UseVisualStyleBackColor = true;
            this.btOk.Click += new EventHandler(this.This_OkClick);
            // 
            // stiToolButton1
            // 
            this.stiToolButton1.Dock = DockStyle.Right;
            this.stiToolButton1.Location = new Point(862, 24);
            this.stiToolButton1.Name = "stiToolButton1";
            this.stiToolButton1.Size = new Size(16, 52);
            this.stiToolButton1.Style = StiToolBarButtonStyle.Separator;
            this.stiToolButton1.TabIndex = 3;
            // 
            // StiFontEditorForm
            // 
            this.AcceptButton = this.btOk;
            this.AutoScaleDimensions = new SizeF(12F, 25F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.btCancel;
            this.ClientSize = new Size(1052, 804);
            this.Controls.Add(this.stiGroupLine1);
            this.Controls.Add(this.groupBoxEffects);
            this.Controls.Add(this.groupBoxSample);
            this.Controls.Add(this.listBoxSize);
            this.Controls.Add(this.listBoxFontStyle);
            this.Controls.Add(this.listBoxFont);
            this.Controls.Add(this.textBoxSize);
            this.Controls.Add(this.textBoxFontStyle);
            this.Controls.Add(this.textBoxFont);
            this.Controls.Add(this.labelSize);
            this.Controls.Add(this.labelFontStyle);
            this.Controls.Add(this.labelFont);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.Margin = new Padding(6);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiFontEditorForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "StiFontEditorForm";
            this.Load += new EventHandler(this.This_Load);
            this.groupBoxSample.ResumeLayout(false);
            this.groupBoxEffects.ResumeLayout(false);
            this.stiGroupLine1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        public StiFontEditorForm(Font font, StiReport report)
        {
            // Fix displaying incorrect fonts in .NET Core
            StiFormExt.InitializeNetCoreFont(this);

            this.DoubleBuffered = true;
            this.InitializeComponent();
            // In the designer, only the layout is built.
            if (DesignMode)
            {
                return;
            }
            
            this.Localize();

            this.report = report;
            // Without a font, Arial 8 is used; the clone lets UpdateFont dispose SelectedFont
            // freely.
            this.SelectedFont = font != null ? font.Clone() as Font : new Font("Arial", 8);
            // Keeps UpdateFont idle while Build fills the controls, whose change events would
            // otherwise call it.
            this.isLocked = true;
            Build();
            this.isLocked = false;
            this.labelSample.Font = new Font(this.SelectedFont, GetSelectedFontStyle());
            // Now that the lock is released, SelectedFont is rebuilt once from the filled
            // controls, so it reflects the resolved family, size text and check boxes.
            UpdateFont();

            // Added after Build, so the handler swap only starts once the controls are filled.
            this.textBoxFont.GotFocus += new EventHandler(this.TextBoxFont_GotFocus);
            this.textBoxFont.LostFocus += new EventHandler(this.TextBoxFont_LostFocus);
            this.textBoxFontStyle.GotFocus += new EventHandler(this.TextBoxFontStyle_GotFocus);
            this.textBoxFontStyle.LostFocus += new EventHandler(this.TextBoxFontStyle_LostFocus);

            // Correct listboxlines size in UIScale
            this.listBoxFont.ItemHeight = StiScaleUI.YYI(this.listBoxFont.ItemHeight);
            this.listBoxFontStyle.ItemHeight = StiScaleUI.YYI(this.listBoxFontStyle.ItemHeight);
            this.listBoxSize.ItemHeight = StiScaleUI.YYI(this.listBoxSize.ItemHeight);
        }
    }
}
