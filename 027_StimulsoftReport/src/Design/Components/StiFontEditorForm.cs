/*
 * A modal font picker for the report designer, where the user sets family, Bold/Italic style,
 * size, strikeout and underline through paired text boxes and lists, with a live sample. Every
 * edit goes through UpdateCurrentFont, which builds a new Font from the current one plus the
 * changed parts and snaps Bold/Italic to a combination the family offers. It then refreshes the
 * controls through UpdateVisual, while changeHandlersAreLocked makes the change handlers ignore
 * the events that refreshing raises. The font list joins three static name lists under header
 * rows: recent names kept in StiSettings, report resource and StiFontCollection names, and system
 * families. The Add button creates a new font resource in the report and rebuilds the dialog, and
 * OK stores the chosen family as a recent font.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Extensions;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Design.Dictionary;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Report.Design.Components
{
    public class StiFontEditorForm : StiForm
    {
        #region Class StiFontStyleInfo
        /// <summary>
        /// Pairs a localized display name with one Bold/Italic combination; ToString returns the
        /// name, so the style list box shows it directly.
        /// </summary>
        private class StiFontStyleInfo
        {
            #region Properties
            public string Name { get; }
            public FontStyle Style { get; }
            #endregion

            #region Methods
            public override string ToString()
            {
                return this.Name;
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
        /// Set while the form writes to its own controls, so the TextChanged, SelectedIndexChanged
        /// and CheckedChanged handlers return at once instead of feeding those values back into
        /// UpdateCurrentFont.
        /// </summary>
        private bool changeHandlersAreLocked;

        // required info to create fonts
        private StiReport report;

        // stored data
        private static readonly int maxRecentFontsCount = 3;
        /// <summary>
        /// Static, so every instance of the dialog shares it; it is rebuilt by LoadRecentFonts and
        /// prepended by SaveRecentFonts.
        /// </summary>
        internal static List<string> RecentFontNames { get; } = new List<string>();
        /// <summary>
        /// Static and shared; it must be filled before LoadRecentFonts runs, because that method
        /// keeps only recent names found here or among system families.
        /// </summary>
        internal static List<string> ResourceFontNames { get; } = new List<string>();

        // current Font
        private Font currentFont;

        // visual data
        private readonly List<StiFontStyleInfo> availableStyleInfos = new List<StiFontStyleInfo>();
        #endregion

        /// <summary>
        /// InitializeComponent must run before Localize and Build, since both touch the controls.
        /// In design mode the constructor stops after building the controls. Owner drawing lets
        /// ListBoxFont_DrawItem paint the header rows.
        /// </summary>
        public StiFontEditorForm(Font initialFont, StiReport report)
        {
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;

            this.InitializeComponent();

            if (this.DesignMode)
                return;

            this.Localize();

            this.Build(initialFont, null, report);

            this.listBoxFont.DrawMode = DrawMode.OwnerDrawFixed;

            this.report = report;
        }

        #region Properties
        /// <summary>
        /// Holds a new Font object after each accepted change; callers read it once the dialog
        /// returns OK.
        /// </summary>
        public Font SelectedFont => this.currentFont;
        #endregion

        #region Methods
        /// <summary>
        /// The order matters: resource names are loaded before recent names, which are checked
        /// against them, and both come before the list is filled. currentFont is reset to an Arial
        /// 8 baseline, and UpdateCurrentFont then applies what is known. For a resource only the
        /// family name is passed, so style and size stay at the baseline. For an initial font, init
        /// is true so the controls refresh even when nothing differs from the baseline; a null font
        /// leaves Arial 8 in place.
        /// </summary>
        private void Build(Font initialFont, string resource, StiReport report)
        {
            LoadFontsFromReportResources(report);
            LoadRecentFonts();
            this.FillFontListBoxWithAvailableFontNames();

            this.currentFont = new Font("Arial", 8f);
            this.availableStyleInfos.AddRange(GetAvailableStyleInfosFor(this.currentFont.FontFamily));

            if (!string.IsNullOrWhiteSpace(resource))
            {
                string resourceFontName = report.GetResourceFontName(resource);
                this.UpdateCurrentFont(resourceFontName, init: false);
            }
            else
            {
                this.UpdateCurrentFont(initialFont?.Name, initialFont?.Style, initialFont?.Size, true);
            }
        }

        /// <summary>
        /// Clears the list and leaves it empty for a null report. It first adds the distinct family
        /// names of every font resource in the report, then appends the StiFontCollection families
        /// whose culture name is not already among them.
        /// </summary>
        internal static void LoadFontsFromReportResources(StiReport report)
        {
            ResourceFontNames.Clear();
            if (report == null)
                return;

            // Used as a set: only the keys matter, and the values are always null.
            var fontNamesHash = new Hashtable();

            var fontResources = StiFontResourceHelper.GetAllFonts(report);
            foreach (var fontResource in fontResources)
            {
                var fontNames = report.GetResourceFontNames(fontResource.Name);
                foreach (var fontName in fontNames)
                {
                    if (!fontNamesHash.ContainsKey(fontName))
                    {
                        ResourceFontNames.Add(fontName);
                        fontNamesHash[fontName] = null;
                    }
                }
            }

            foreach (var fontFamily in StiFontCollection.Instance.Families)
            {
                if (!fontNamesHash.ContainsKey(fontFamily.GetNameByCultureSetting()))
                {
                    ResourceFontNames.Add(fontFamily.GetNameByCultureSetting());
                }
            }
        }

        /// <summary>
        /// Builds the rows in the order Recent, Custom, Fonts, each group under a plain string
        /// header that ListBoxFont_DrawItem recognizes. The Recent and Custom groups are left out
        /// when their lists are empty, and blank names are skipped. A name can appear in more than
        /// one group, so selecting it by value finds its first row.
        /// </summary>
        private void FillFontListBoxWithAvailableFontNames()
        {
            this.listBoxFont.Items.Clear();

            if (RecentFontNames.Count > 0)
            {
                this.listBoxFont.Items.Add("Recent");
                foreach (var fontName in RecentFontNames)
                {
                    if (!string.IsNullOrWhiteSpace(fontName))
                        this.listBoxFont.Items.Add(fontName);
                }
            }

            if (ResourceFontNames.Count > 0)
            {
                this.listBoxFont.Items.Add("Custom");
                foreach (var fontName in ResourceFontNames)
                {
                    if (!string.IsNullOrWhiteSpace(fontName))
                        this.listBoxFont.Items.Add(fontName);
                }
            }

            this.listBoxFont.Items.Add("Fonts");
            foreach (var fontFamily in FontFamily.Families)
            {
                string fontName = fontFamily?.GetNameByCultureSetting();

                if (!string.IsNullOrWhiteSpace(fontName))
                    this.listBoxFont.Items.Add(fontName);
            }
        }

        /// <summary>
        /// Returns entries in the order Regular, Italic, Bold, Bold Italic; UpdateCurrentFont uses
        /// the first entry as its fallback. Bold Italic is offered whenever both Bold and Italic
        /// are available on their own. If no style is available the list is empty.
        /// </summary>
        private static List<StiFontStyleInfo> GetAvailableStyleInfosFor(FontFamily fontFamily)
        {
            var styles = new List<StiFontStyleInfo>();

            if (fontFamily.IsStyleAvailable(FontStyle.Regular))
                styles.Add(new StiFontStyleInfo(
                    StiLocalization.Get("PropertyMain", "Regular"),
                    FontStyle.Regular));

            if (fontFamily.IsStyleAvailable(FontStyle.Italic))
                styles.Add(new StiFontStyleInfo(
                    StiLocalization.Get("PropertyMain", "Italic"),
                    FontStyle.Italic));

            if (fontFamily.IsStyleAvailable(FontStyle.Bold))
                styles.Add(new StiFontStyleInfo(
                    StiLocalization.Get("PropertyMain", "Bold"),
                    FontStyle.Bold));

            if (fontFamily.IsStyleAvailable(FontStyle.Bold) && fontFamily.IsStyleAvailable(FontStyle.Italic))
                styles.Add(new StiFontStyleInfo(
                    StiLocalization.Get("PropertyMain", "Bold") + " " + StiLocalization.Get("PropertyMain", "Italic"),
                    FontStyle.Bold | FontStyle.Italic));

            return styles;
        }

        /// <summary>
        /// Skips the first row, so the topmost header has no line above it, and draws a horizontal
        /// line along the top edge of any later header row.
        /// </summary>
        private void DrawSeparator(DrawItemEventArgs e)
        {
            if (e.Index == 0) return;

            using (new Pen(StiUX.Separator, StiScaleUI.I1))
            {
                StiDrawing.DrawLine(e.Graphics, StiUX.Separator, e.Bounds.X, e.Bounds.Top, e.Bounds.Right, (double)e.Bounds.Top);
            }
        }

        /// <summary>
        /// A null argument means keep the current value. A font name that StiFontCollection cannot
        /// resolve is ignored. After a family or style change, the Bold/Italic part of the style is
        /// checked against the family's styles and, if missing, replaced by the first available
        /// one, while Underline and Strikeout are kept. For example, Bold|Italic|Underline moved to
        /// a family offering only Regular and Bold becomes Regular|Underline, since Regular is the
        /// first entry and equals zero.
        /// </summary>
        private void UpdateCurrentFont(
            string newFontName = null,
            FontStyle? newStyle = null,
            float? newSize = null,
            bool init = false)
        {
            bool fontFamilyUpdated = false;
            bool allNewValuesEqualCurrent = true;

            var newFontFamily = this.currentFont.FontFamily;
            // A copy, so replacing the candidate list never changes availableStyleInfos before the
            // new font is accepted.
            var newStyleInfos = this.availableStyleInfos.ToList();

            if (newFontName != null && newFontName != this.currentFont.Name)
            {
                var fontFamily = StiFontCollection.GetFontFamily(newFontName);
                if (fontFamily != null)
                {
                    newFontFamily = fontFamily;
                    newStyleInfos = GetAvailableStyleInfosFor(newFontFamily);
                    fontFamilyUpdated = true;
                    allNewValuesEqualCurrent = false;
                }
            }

            bool styleShouldBeUpdated = newStyle != null && newStyle != this.currentFont.Style;
            var newFontStyle = this.currentFont.Style;
            if (styleShouldBeUpdated)
            {
                newFontStyle = newStyle.Value;
                allNewValuesEqualCurrent = false;
            }

            if (styleShouldBeUpdated || fontFamilyUpdated) // try to save font style paramters
            {
                var currentStyleOption = newFontStyle & (FontStyle.Italic | FontStyle.Bold);
                var availableOptions = newStyleInfos.Select(info => info.Style);
                if (!availableOptions.Contains(currentStyleOption))
                {
                    var firstAvailableOption = availableOptions.FirstOrDefault();
                    newFontStyle &= ~currentStyleOption;
                    newFontStyle |= firstAvailableOption;
                    allNewValuesEqualCurrent = false;
                }
            }

            float newFontSize = this.currentFont.Size;
            if (newSize != null && newSize.Value != this.currentFont.Size)
            {
                newFontSize = newSize.Value;
                allNewValuesEqualCurrent = false;
            }

            // When nothing differs and this is not the initial call, no Font is created and no
            // control is rewritten, which also stops handlers that report back the value already
            // shown.
            if (allNewValuesEqualCurrent && !init)
                return;

            this.currentFont = new Font(newFontFamily, newFontSize, newFontStyle);

            // The style list is replaced only when the family changed, so the list UpdateVisual
            // shows always matches the new family.
            if (fontFamilyUpdated)
            {
                this.availableStyleInfos.Clear();
                this.availableStyleInfos.AddRange(newStyleInfos);
            }

            // The lock is released in finally, so an error while refreshing cannot leave every
            // change handler switched off.
            try
            {
                this.changeHandlersAreLocked = true;
                this.UpdateVisual();
            }
            finally
            {
                this.changeHandlersAreLocked = false;
            }
        }

        /// <summary>
        /// A text box that has focus is not overwritten, so text being typed is kept. For example,
        /// typing "ari" selects the matching family in the list but leaves "ari" in the box until
        /// the Leave or MouseUp handlers sync it. A style index of -1 gives empty style text. The
        /// size list only finds an entry when the current-culture text equals one of its fixed
        /// sizes, such as "10".
        /// </summary>
        private void UpdateVisual()
        {
            if (!this.textBoxFont.ContainsFocus)
                this.textBoxFont.Text = this.currentFont.FontFamily.GetNameByCultureSetting();

            this.listBoxFont.SelectedItem = this.currentFont.FontFamily.GetNameByCultureSetting();

            FontStyle currentStyleOptions = this.currentFont.Style & (FontStyle.Italic | FontStyle.Bold);
            int styleSelectionIndex = this.availableStyleInfos.FindIndex(info => info.Style == currentStyleOptions);

            if (!this.textBoxFontStyle.ContainsFocus)
                this.textBoxFontStyle.Text = styleSelectionIndex != -1 ? this.availableStyleInfos[styleSelectionIndex].Name : string.Empty;

            this.listBoxFontStyle.Items.Clear();
            this.listBoxFontStyle.Items.AddRange(this.availableStyleInfos.ToArray());
            this.listBoxFontStyle.SelectedIndex = styleSelectionIndex;

            this.checkBoxStrikeout.Checked = this.currentFont.Strikeout;
            this.checkBoxUnderline.Checked = this.currentFont.Underline;

            string fontSizeString = this.currentFont.Size.ToString(CultureInfo.CurrentCulture);
            if (!this.textBoxSize.ContainsFocus)
                this.textBoxSize.Text = fontSizeString;

            this.listBoxSize.SelectedItem = fontSizeString;

            this.labelSample.Invalidate();
        }

        /// <summary>
        /// Replaces partly typed text with the full family name once focus leaves the pair, under
        /// the lock so the write does not start a new search.
        /// </summary>
        private void ShowCurrentFontNameInFontTextBox()
        {
            if (this.textBoxFont.Text == this.currentFont.FontFamily.GetNameByCultureSetting()) return;

            this.changeHandlersAreLocked = true;
            this.textBoxFont.Text = this.currentFont.FontFamily.GetNameByCultureSetting();
            this.changeHandlersAreLocked = false;
        }

        /// <summary>
        /// Same sync for the style text box, using the localized name of the current Bold/Italic
        /// combination, or empty text when it is not in the list.
        /// </summary>
        private void ShowCurrentStyleInFontStyleTextBox()
        {
            FontStyle currentStyleOptions = this.currentFont.Style & (FontStyle.Italic | FontStyle.Bold);
            string styleName = this.availableStyleInfos.Find(info => info.Style == currentStyleOptions)?.Name ?? string.Empty;

            if (this.textBoxFontStyle.Text == styleName) return;

            this.changeHandlersAreLocked = true;
            this.textBoxFontStyle.Text = styleName;
            this.changeHandlersAreLocked = false;
        }

        /// <summary>
        /// Same sync for the size text box, formatted with the current culture like UpdateVisual.
        /// </summary>
        private void ShowCurrentSizeInFontSizeTextBox()
        {
            string fontSizeString = this.currentFont.Size.ToString(CultureInfo.CurrentCulture);

            if (this.textBoxSize.Text == fontSizeString) return;

            this.changeHandlersAreLocked = true;
            this.textBoxSize.Text = fontSizeString;
            this.changeHandlersAreLocked = false;
        }

        /// <summary>
        /// Removing "&amp;" from the button captions drops the access-key markers that the
        /// localized strings carry.
        /// </summary>
        private void Localize()
        {
            this.Text = Loc.GetMain("Font");
            this.labelFont.Text = Loc.GetMain("Font");
            this.labelFontStyle.Text = Loc.GetMain("Style");
            this.labelSize.Text = Loc.GetMain("Size");

            this.groupBoxEffects.Text = Loc.GetMain("Effects");
            this.groupBoxSample.Text = StiLocalization.Get("FormFormatEditor", "Sample");
            this.checkBoxStrikeout.Text = Loc.GetMain("Strikeout");
            this.checkBoxUnderline.Text = Loc.GetMain("Underline");

            this.buttonAdd.Text = Loc.Get("Buttons", "Add").Replace("&", string.Empty);
            this.buttonOk.Text = Loc.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Text = Loc.Get("Buttons", "Cancel").Replace("&", string.Empty);
        }

        /// <summary>
        /// Reads the keys RecentFont0 to RecentFont2 from the StiDesigner section. A name is kept
        /// only if it matches a resource name or a system family name; both loops run, so a name
        /// found in both lists is added twice. Missing keys give null and blank slots give empty
        /// strings, and neither matches.
        /// </summary>
        internal static void LoadRecentFonts()
        {
            RecentFontNames.Clear();

            StiSettings.Load();
            for (int indexFont = 0; indexFont < maxRecentFontsCount; indexFont++)
            {
                string fontName = StiSettings.GetStr("StiDesigner", "RecentFont" + indexFont.ToString(), null);

                foreach (string fontResource in ResourceFontNames)
                {
                    if (fontResource.Equals(fontName))
                    {
                        RecentFontNames.Add(fontName);
                    }
                }
                foreach (FontFamily font in FontFamily.Families)
                {
                    if (font.GetNameByCultureSetting().Equals(fontName))
                    {
                        RecentFontNames.Add(font.GetNameByCultureSetting());
                    }
                }
            }
        }

        /// <summary>
        /// Puts the name at the front of the shared list, then writes its first three distinct
        /// names to the settings slots, blanking unused slots. For example, with [Arial, Tahoma]
        /// and "Tahoma" saved, the slots become Tahoma, Arial and an empty string. The in-memory
        /// list keeps the duplicate until the next LoadRecentFonts.
        /// </summary>
        internal static void SaveRecentFonts(string fontName)
        {
            RecentFontNames.Insert(0, fontName);

            var list = new List<string>();
            foreach (var name in RecentFontNames)
            {
                if (!list.Contains(name))
                    list.Add(name);
            }

            StiSettings.Load();
            for (int indexFont = 0; indexFont < maxRecentFontsCount; indexFont++)
            {
                if (indexFont < list.Count)
                {
                    StiSettings.Set("StiDesigner", "RecentFont" + indexFont.ToString(), list[indexFont]);
                }
                else
                {
                    StiSettings.Set("StiDesigner", "RecentFont" + indexFont.ToString(), string.Empty);
                }
            }
            StiSettings.Save();
        }
        #endregion

        #region Handlers
        /// <summary>
        /// The preview size is capped at 40 points so large fonts still fit the sample box; the
        /// smoothing mode is restored in finally.
        /// </summary>
        private void LabelSample_Paint(object sender, PaintEventArgs e)
        {
            var g = e.Graphics;
            var oldMode = g.SmoothingMode;
            try
            {
                g.SmoothingMode = SmoothingMode.AntiAlias;

                var clientRectangle = new Rectangle(0, 0, this.labelSample.Width, this.labelSample.Height);

                float fontSize = this.currentFont.Size;
                if (fontSize > 40) fontSize = 40;

                using (var font = StiFontUtils.ChangeFontSize(this.currentFont, fontSize))
                {
                    var flags = TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
                    TextRenderer.DrawText(g, "AaBbCc", font, clientRectangle, StiUX.Foreground, flags);
                }
            }
            finally
            {
                g.SmoothingMode = oldMode;
            }
        }

        /// <summary>
        /// Opens the resource editor for a new font resource. On OK it records an undo step, adds
        /// the resource to the report dictionary, rebuilds the dictionary panel, and rebuilds this
        /// dialog with the new resource as the current font. Any exception is shown through
        /// StiExceptionProvider instead of escaping the handler.
        /// </summary>
        private void ButtonAdd_Click(object sender, EventArgs e)
        {
            try
            {
                var designerControl = this.report.Designer.DesignerControl as StiDesignerControl;

                using (var form = new StiResourceEditForm(this.report, false, StiResourceType.Font, null, true))
                {
                    designerControl?.AddOwnedForm(form);

                    form.Text = StiHint.CreateHint(StiLocalization.Get("FormDictionaryDesigner", "ResourceNew"));
                    form.SetBaseName(StiNameCreation.CreateResourceName(this.report, Loc.GetMain("Font")));

                    if (form.ShowDialog() == DialogResult.OK)
                    {
                        this.report.Designer.UndoRedoSave(Loc.GetMain("Font"));
                        var resource = new StiResource(form.textBoxName.Text, form.textBoxAlias.Text, form.ResourceType, form.Content);
                        this.report.Dictionary.Resources.Add(resource);
                        StiDictionaryPanelService service = StiDictionaryPanelService.GetService(designerControl);
                        service.BuildDictionary();

                        // Build resets the size to the 8-point baseline; setting the saved index
                        // again raises ListBoxSize_SelectedIndexChanged, which reapplies the size
                        // chosen before. An index of -1 leaves no selection, so the baseline
                        // stays.
                        var idx = this.listBoxSize.SelectedIndex;
                        this.Build(null, resource.Name, this.report);
                        this.listBoxSize.SelectedIndex = idx;
                    }
                }
            }
            catch (Exception exc)
            {
                StiExceptionProvider.Show(exc);
            }
        }

        /// <summary>
        /// Incremental search: it takes the first row, in list order, whose name contains the typed
        /// text in any case, skipping the three header strings. Recent and Custom names therefore
        /// win over system families. Empty text matches the first real row, and text that matches
        /// nothing leaves the font unchanged.
        /// </summary>
        private void TextBoxFont_TextChanged(object sender, EventArgs e)
        {
            if (this.changeHandlersAreLocked) return;

            string lowerInputText = this.textBoxFont.Text.ToLower();

            string foundFont = this.listBoxFont.Items.Cast<string>().FirstOrDefault(nameFromList =>
                !"Recent".Equals(nameFromList) &&
                !"Custom".Equals(nameFromList) &&
                !"Fonts".Equals(nameFromList) &&
                nameFromList.ToLower().Contains(lowerInputText));

            if (foundFont == null) return;

            this.UpdateCurrentFont(foundFont, init: false);
        }

        /// <summary>
        /// If focus moved into the paired list, the typed text stays; otherwise it is replaced by
        /// the current family name.
        /// </summary>
        private void TextBoxFont_Leave(object sender, EventArgs e)
        {
            if (this.ActiveControl == this.listBoxFont) return;

            this.ShowCurrentFontNameInFontTextBox();
        }

        /// <summary>
        /// After a click in the list, the text box is synced unless it is still the active control.
        /// </summary>
        private void ListBoxFont_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.ActiveControl == this.textBoxFont) return;

            this.ShowCurrentFontNameInFontTextBox();
        }

        /// <summary>
        /// Header rows cannot be chosen: the selection snaps back to the current font under the
        /// lock, so this handler is not run again.
        /// </summary>
        private void ListBoxFont_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.changeHandlersAreLocked) return;

            if (!(this.listBoxFont.SelectedItem is string selectedFontName)) return;

            if ("Recent".Equals(selectedFontName) || "Custom".Equals(selectedFontName) || "Fonts".Equals(selectedFontName))
            {
                this.changeHandlersAreLocked = true;
                this.listBoxFont.SelectedItem = this.currentFont.Name;
                this.changeHandlersAreLocked = false;

                return;
            }

            this.UpdateCurrentFont(selectedFontName, init: false);
        }

        /// <summary>
        /// The three header strings get a shaded background, a localized caption and a separator.
        /// Font rows are indented by StiScaleUI.I20 so they sit under their header.
        /// </summary>
        private void ListBoxFont_DrawItem(object sender, DrawItemEventArgs e)
        {
            var g = e.Graphics;
            var item = this.listBoxFont.Items[e.Index];
            var itemName = item.ToString();

            if (itemName.Equals("Recent"))
            {
                StiDrawing.FillRectangle(g, StiUX.ItemBackground, e.Bounds);
                this.listBoxFont.PaintHeader(e, e.Bounds, Loc.GetMain("RecentFonts"));
                this.DrawSeparator(e);
                return;
            }

            if (itemName.Equals("Custom"))
            {
                StiDrawing.FillRectangle(g, StiUX.ItemBackground, e.Bounds);
                this.listBoxFont.PaintHeader(e, e.Bounds, Loc.GetMain("CustomFonts"));
                this.DrawSeparator(e);
                return;
            }

            if (itemName.Equals("Fonts"))
            {
                StiDrawing.FillRectangle(g, StiUX.ItemBackground, e.Bounds);
                this.listBoxFont.PaintHeader(e, e.Bounds, Loc.Get("PropertyMain", "SystemFonts"));
                this.DrawSeparator(e);
                return;
            }

            this.listBoxFont.PaintItemBackground(e, e.Bounds);
            var rectText = e.Bounds;
            rectText.X += StiScaleUI.I20;
            rectText.Width -= StiScaleUI.I20;
            this.listBoxFont.PaintItemText(e, rectText, itemName);
        }

        /// <summary>
        /// Finds the first style whose localized name contains the text, in the order Regular,
        /// Italic, Bold, Bold Italic, so "bold" picks Bold before Bold Italic.
        /// </summary>
        private void TextBoxFontStyle_TextChanged(object sender, EventArgs e)
        {
            if (this.changeHandlersAreLocked) return;

            string lowerTextInput = this.textBoxFontStyle.Text.ToLower();
            StiFontStyleInfo styleInfo = this.availableStyleInfos.Find(info => info.Name.ToLower().Contains(lowerTextInput));

            if (styleInfo == null) return;

            // Only the Bold/Italic part is replaced; the current Underline and Strikeout flags are
            // carried over.
            var oldStyleOptions = this.currentFont.Style & (FontStyle.Underline | FontStyle.Strikeout);
            var newFontStyle = styleInfo.Style | oldStyleOptions;

            this.UpdateCurrentFont(newStyle: newFontStyle);
        }

        private void TextBoxFontStyle_Leave(object sender, EventArgs e)
        {
            if (this.ActiveControl == this.listBoxFontStyle) return;

            this.ShowCurrentStyleInFontStyleTextBox();
        }

        private void ListBoxFontStyle_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.ActiveControl == this.textBoxFontStyle) return;

            this.ShowCurrentStyleInFontStyleTextBox();
        }

        private void ListBoxFontStyle_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.changeHandlersAreLocked) return;

            var selectedStyleInfo = this.listBoxFontStyle.SelectedItem as StiFontStyleInfo;
            if (selectedStyleInfo == null) return;

            var oldStyleOptions = this.currentFont.Style & (FontStyle.Underline | FontStyle.Strikeout);
            var newFontStyle = selectedStyleInfo.Style | oldStyleOptions;

            this.UpdateCurrentFont(newStyle: newFontStyle);
        }

        /// <summary>
        /// Toggles a single flag on the current style; the Bold/Italic part is already valid for
        /// the family, so UpdateCurrentFont keeps it.
        /// </summary>
        private void CheckBoxStrikeout_CheckedChanged(object sender, EventArgs e)
        {
            if (this.changeHandlersAreLocked) return;

            var newFontStyle = this.checkBoxStrikeout.Checked
                ? this.currentFont.Style | FontStyle.Strikeout
                : this.currentFont.Style & ~FontStyle.Strikeout;

            this.UpdateCurrentFont(newStyle: newFontStyle);
        }

        private void CheckBoxUnderline_CheckedChanged(object sender, EventArgs e)
        {
            if (this.changeHandlersAreLocked) return;

            var newFontStyle = this.checkBoxUnderline.Checked
                ? this.currentFont.Style | FontStyle.Underline
                : this.currentFont.Style & ~FontStyle.Underline;

            this.UpdateCurrentFont(newStyle: newFontStyle);
        }

        /// <summary>
        /// Blocks every key except control keys, digits and the culture's decimal separator, and
        /// blocks a second separator. TextBoxSize_TextChanged still validates the text with
        /// TryParse.
        /// </summary>
        private void TextBoxSize_KeyPress(object sender, KeyPressEventArgs e)
        {
            var decimalSeparatorChar = Convert.ToChar(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator);
            if (!char.IsControl(e.KeyChar) && !char.IsDigit(e.KeyChar) && e.KeyChar != decimalSeparatorChar)
            {
                e.Handled = true;
            }

            if (e.KeyChar == decimalSeparatorChar && (sender as StiTextBox)?.Text.IndexOf(decimalSeparatorChar) > -1)
            {
                e.Handled = true;
            }
        }

        /// <summary>
        /// Parses with the current culture; text that does not parse or is zero or negative is
        /// ignored, so the last valid size stays. Typing "12" applies 1 and then 12.
        /// </summary>
        private void TextBoxSize_TextChanged(object sender, EventArgs e)
        {
            if (this.changeHandlersAreLocked) return;

            if (!float.TryParse(this.textBoxSize.Text, out float newFontSize) || newFontSize <= 0) return;

            this.UpdateCurrentFont(newSize: newFontSize);
        }

        private void TextBoxSize_Leave(object sender, EventArgs e)
        {
            if (this.ActiveControl == this.listBoxSize) return;

            this.ShowCurrentSizeInFontSizeTextBox();
        }

        private void ListBoxSize_MouseUp(object sender, MouseEventArgs e)
        {
            if (this.ActiveControl == this.textBoxSize) return;

            this.ShowCurrentSizeInFontSizeTextBox();
        }

        /// <summary>
        /// List entries are parsed the same way as typed sizes.
        /// </summary>
        private void ListBoxSize_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.changeHandlersAreLocked) return;

            if (this.listBoxSize.SelectedItem == null) return;

            if (!float.TryParse(this.listBoxSize.SelectedItem.ToString(), out float fontSize) || fontSize <= 0) return;

            this.UpdateCurrentFont(newSize: fontSize);
        }

        /// <summary>
        /// A one-shot 70 ms timer focuses the font box and puts the caret at the end after Load has
        /// returned; it stops and disposes itself on its first tick.
        /// </summary>
        private void This_Load(object sender, EventArgs e)
        {
            var timer = new System.Windows.Forms.Timer { Interval = 70 };
            timer.Tick += (a, b) =>
            {
                timer.Stop();
                this.textBoxFont.Focus();
                this.textBoxFont.Select(this.textBoxFont.Text.Length, 0);
                timer.Dispose();
            };
            timer.Start();
        }

        /// <summary>
        /// Stores the family's Name as a recent font before setting DialogResult, which closes the
        /// modal dialog.
        /// </summary>
        private void This_OkClick(object sender, EventArgs e)
        {
            SaveRecentFonts(this.currentFont.FontFamily.Name);
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// buttonCancel also carries DialogResult.Cancel, so the dialog returns Cancel.
        /// </summary>
        private void This_CancelClick(object sender, EventArgs e)
        {
            this.Close();
        }
        #endregion

        #region Windows Form Designer generated code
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
        /// <summary>
        /// Bottom panel holding the Add, OK and Cancel buttons and the separator.
        /// </summary>
        private StiButtonPanel stiGroupLine1;
        private StiButton buttonCancel;
        private StiButton buttonOk;
        private StiLabel labelSample;
        private StiCheckBox checkBoxUnderline;
        private StiCheckBox checkBoxStrikeout;
        private StiToolButton separatorButtons;
        private StiButton buttonAdd;

        /// <summary>
        /// Releases the designer component container, if one exists, before the base form is
        /// disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and places the controls and attaches every handler above. The style text box is
        /// read-only, so styles are picked from the list. The size list holds the fixed sizes 8 to
        /// 72. OK and Cancel are the accept and cancel buttons, so Enter and Esc trigger them.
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
            this.buttonCancel = new StiButton();
            this.stiGroupLine1 = new StiButtonPanel();
            this.buttonAdd = new StiButton();
            this.buttonOk = new StiButton();
            this.separatorButtons = new StiToolButton();
            this.groupBoxSample.SuspendLayout();
            this.groupBoxEffects.SuspendLayout();
            this.stiGroupLine1.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelFont
            // 
            this.labelFont.AutoSize = true;
            this.labelFont.Location = new Point(12, 11);
            this.labelFont.Name = "labelFont";
            this.labelFont.Size = new Size(28, 13);
            this.labelFont.TabIndex = 0;
            this.labelFont.Text = "Font";
            // 
            // labelFontStyle
            // 
            this.labelFontStyle.AutoSize = true;
            this.labelFontStyle.Location = new Point(282, 10);
            this.labelFontStyle.Name = "labelFontStyle";
            this.labelFontStyle.Size = new Size(51, 13);
            this.labelFontStyle.TabIndex = 1;
            this.labelFontStyle.Text = "FontStyle";
            // 
            // labelSize
            // 
            this.labelSize.AutoSize = true;
            this.labelSize.Location = new Point(415, 10);
            this.labelSize.Name = "labelSize";
            this.labelSize.Size = new Size(27, 13);
            this.labelSize.TabIndex = 2;
            this.labelSize.Text = "Size";
            // 
            // textBoxFont
            // 
            this.textBoxFont.Location = new Point(12, 30);
            this.textBoxFont.Name = "textBoxFont";
            this.textBoxFont.Size = new Size(260, 24);
            this.textBoxFont.TabIndex = 0;
            this.textBoxFont.TextChanged += new EventHandler(this.TextBoxFont_TextChanged);
            this.textBoxFont.Leave += new EventHandler(this.TextBoxFont_Leave);
            // 
            // textBoxFontStyle
            // 
            this.textBoxFontStyle.Location = new Point(285, 30);
            this.textBoxFontStyle.Name = "textBoxFontStyle";
            this.textBoxFontStyle.Size = new Size(120, 24);
            this.textBoxFontStyle.TabIndex = 1;
            this.textBoxFontStyle.IgnoreReadOnlyColors = true;
            this.textBoxFontStyle.ReadOnly = true;
            this.textBoxFontStyle.TextChanged += new EventHandler(this.TextBoxFontStyle_TextChanged);
            this.textBoxFontStyle.Leave += new EventHandler(this.TextBoxFontStyle_Leave);
            // 
            // textBoxSize
            // 
            this.textBoxSize.Location = new Point(418, 30);
            this.textBoxSize.Name = "textBoxSize";
            this.textBoxSize.Size = new Size(96, 24);
            this.textBoxSize.TabIndex = 2;
            this.textBoxSize.TextChanged += new EventHandler(this.TextBoxSize_TextChanged);
            this.textBoxSize.KeyPress += new KeyPressEventHandler(this.TextBoxSize_KeyPress);
            this.textBoxSize.Leave += new EventHandler(this.TextBoxSize_Leave);
            // 
            // listBoxFont
            // 
            this.listBoxFont.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.listBoxFont.BackFill = StiFill.Window;
            this.listBoxFont.Location = new Point(12, 63);
            this.listBoxFont.Name = "listBoxFont";
            this.listBoxFont.Size = new Size(260, 191);
            this.listBoxFont.TabIndex = 3;
            this.listBoxFont.SelectedIndexChanged += new EventHandler(this.ListBoxFont_SelectedIndexChanged);
            this.listBoxFont.DrawItem += new DrawItemEventHandler(this.ListBoxFont_DrawItem);
            this.listBoxFont.MouseUp += new MouseEventHandler(this.ListBoxFont_MouseUp);
            // 
            // listBoxFontStyle
            // 
            this.listBoxFontStyle.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.listBoxFontStyle.BackFill = StiFill.Window;
            this.listBoxFontStyle.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.listBoxFontStyle.FormattingEnabled = true;
            this.listBoxFontStyle.Location = new Point(285, 63);
            this.listBoxFontStyle.Name = "listBoxFontStyle";
            this.listBoxFontStyle.Size = new Size(120, 191);
            this.listBoxFontStyle.TabIndex = 4;
            this.listBoxFontStyle.SelectedIndexChanged += new EventHandler(this.ListBoxFontStyle_SelectedIndexChanged);
            this.listBoxFontStyle.MouseUp += new MouseEventHandler(this.ListBoxFontStyle_MouseUp);
            // 
            // listBoxSize
            // 
            this.listBoxSize.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left;
            this.listBoxSize.BackFill = StiFill.Window;
            this.listBoxSize.Font = new Font("Arial", 9f, FontStyle.Regular, GraphicsUnit.Point, 0);
            this.listBoxSize.FormattingEnabled = true;
            this.listBoxSize.Items.AddRange(new object[] {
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
                "72"});
            this.listBoxSize.Location = new Point(418, 63);
            this.listBoxSize.Name = "listBoxSize";
            this.listBoxSize.Size = new Size(96, 191);
            this.listBoxSize.TabIndex = 5;
            this.listBoxSize.SelectedIndexChanged += new EventHandler(this.ListBoxSize_SelectedIndexChanged);
            this.listBoxSize.MouseUp += new MouseEventHandler(this.ListBoxSize_MouseUp);
            // 
            // groupBoxSample
            // 
            this.groupBoxSample.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.groupBoxSample.Controls.Add(this.labelSample);
            this.groupBoxSample.Location = new Point(285, 262);
            this.groupBoxSample.Name = "groupBoxSample";
            this.groupBoxSample.Size = new Size(229, 90);
            this.groupBoxSample.TabIndex = 7;
            this.groupBoxSample.TabStop = false;
            this.groupBoxSample.Text = "Sample";
            // 
            // labelSample
            // 
            this.labelSample.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.labelSample.Location = new Point(11, 17);
            this.labelSample.MaximumSize = new Size(208, 77);
            this.labelSample.Name = "labelSample";
            this.labelSample.Size = new Size(208, 63);
            this.labelSample.TabIndex = 0;
            this.labelSample.TextAlign = ContentAlignment.MiddleCenter;
            this.labelSample.Paint += new PaintEventHandler(this.LabelSample_Paint);
            // 
            // groupBoxEffects
            // 
            this.groupBoxEffects.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            this.groupBoxEffects.Controls.Add(this.checkBoxUnderline);
            this.groupBoxEffects.Controls.Add(this.checkBoxStrikeout);
            this.groupBoxEffects.Location = new Point(12, 262);
            this.groupBoxEffects.Name = "groupBoxEffects";
            this.groupBoxEffects.Size = new Size(260, 90);
            this.groupBoxEffects.TabIndex = 6;
            this.groupBoxEffects.TabStop = false;
            this.groupBoxEffects.Text = "Effects";
            // 
            // checkBoxUnderline
            // 
            this.checkBoxUnderline.AutoWidth = true;
            this.checkBoxUnderline.BackFill = StiFill.Transparent;
            this.checkBoxUnderline.Location = new Point(12, 57);
            this.checkBoxUnderline.Name = "checkBoxUnderline";
            this.checkBoxUnderline.Size = new Size(71, 24);
            this.checkBoxUnderline.TabIndex = 1;
            this.checkBoxUnderline.Text = "Underline";
            this.checkBoxUnderline.CheckedChanged += new EventHandler(this.CheckBoxUnderline_CheckedChanged);
            // 
            // checkBoxStrikeout
            // 
            this.checkBoxStrikeout.AutoWidth = true;
            this.checkBoxStrikeout.BackFill = StiFill.Transparent;
            this.checkBoxStrikeout.Location = new Point(12, 24);
            this.checkBoxStrikeout.Name = "checkBoxStrikeout";
            this.checkBoxStrikeout.Size = new Size(68, 24);
            this.checkBoxStrikeout.TabIndex = 0;
            this.checkBoxStrikeout.Text = "Strikeout";
            this.checkBoxStrikeout.CheckedChanged += new EventHandler(this.CheckBoxStrikeout_CheckedChanged);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Dock = DockStyle.Right;
            this.buttonCancel.Location = new Point(439, 12);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 26);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new EventHandler(this.This_CancelClick);
            // 
            // stiGroupLine1
            // 
            this.stiGroupLine1.Controls.Add(this.buttonAdd);
            this.stiGroupLine1.Controls.Add(this.buttonOk);
            this.stiGroupLine1.Controls.Add(this.separatorButtons);
            this.stiGroupLine1.Controls.Add(this.buttonCancel);
            this.stiGroupLine1.Dock = DockStyle.Bottom;
            this.stiGroupLine1.Location = new Point(0, 367);
            this.stiGroupLine1.Name = "stiGroupLine1";
            this.stiGroupLine1.Size = new Size(526, 50);
            this.stiGroupLine1.TabIndex = 8;
            // 
            // buttonAdd
            // 
            this.buttonAdd.Dock = DockStyle.Left;
            this.buttonAdd.Location = new Point(12, 12);
            this.buttonAdd.Name = "buttonAdd";
            this.buttonAdd.Size = new Size(75, 26);
            this.buttonAdd.TabIndex = 0;
            this.buttonAdd.Text = "Add";
            this.buttonAdd.UseVisualStyleBackColor = true;
            this.buttonAdd.Click += new EventHandler(this.ButtonAdd_Click);
            // 
            // buttonOk
            // 
            this.buttonOk.Dock = DockStyle.Right;
            this.buttonOk.Location = new Point(356, 12);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 26);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new EventHandler(this.This_OkClick);
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = DockStyle.Right;
            this.separatorButtons.Location = new Point(431, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new Size(8, 26);
            this.separatorButtons.Style = StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // StiFontEditorForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new SizeF(6f, 13f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(526, 417);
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
            this.stiGroupLine1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
