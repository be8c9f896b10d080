/*
 * Implements a read-only font picker list. LoadFonts rebuilds the items: optional "Recent" and
 * "Custom" sections, each under a header, then a "Fonts" header if either section exists, then
 * every font family. It restores the previous selection by name. Header entries cannot stay
 * selected; choosing one reverts to the last real font. The static FontFamilies and FontCollection
 * are shared by every instance and are also read by StiFontItem when drawing.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Text;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Extensions;

namespace Stimulsoft.Controls
{
    [ToolboxItem(false)]
    public class StiFontBox : StiComboBox
    {
        #region Properties
        /// <summary>
        /// When non-null, replaces the installed system families as the main list in LoadFonts.
        /// </summary>
        public static List<FontFamily> FontFamilies { get; set; }

        public static PrivateFontCollection FontCollection { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override ComboBoxStyle DropDownStyle
        {
            get
            {
                return ComboBoxStyle.DropDownList;
            }
            set
            {
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        [Browsable(false)]
        public override ListBox.ObjectCollection Items => base.Items;

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnumerable<string> RecentFontNames { get; set; }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnumerable<string> CustomFontNames { get; set; }
        #endregion
        /// <summary>
        /// Must be called again after RecentFontNames, CustomFontNames or FontFamilies change,
        /// since the items are built only here and in the constructor.
        /// </summary>
        public void LoadFonts()
        {
            var selectedItem = this.SelectedItem as StiFontItem;

            // Keeps the font name of the current real selection, falling back to Text when nothing
            // or a header is selected, so it can be reselected after the rebuild.
            var selectedFontName = selectedItem != null && !selectedItem.IsHeaderItem && !string.IsNullOrWhiteSpace(selectedItem.FontName)
                ? selectedItem.FontName
                : this.Text;

            // BeginUpdate and EndUpdate (in finally) suppress repainting during the rebuild even
            // if adding items throws.
            this.BeginUpdate();

            try
            {
                this.Items.Clear();

                bool recentExist = this.AddFontItems(RecentFontNames, "Recent");
                bool customExist = this.AddFontItems(CustomFontNames, "Custom");

                if (recentExist || customExist)
                    this.AddHeaderItem("Fonts");

                using (var fonts = new System.Drawing.Text.InstalledFontCollection())
                {
                    // Families are enumerated inside the using block, before the installed
                    // collection is disposed.
                    var fontFamilies = (IEnumerable<FontFamily>)FontFamilies ?? fonts.Families;

                    foreach (var fontFamily in fontFamilies.Where(f => !string.IsNullOrWhiteSpace(f.Name)))
                        this.AddFontItem(fontFamily.Name, fontFamily.GetNameByCultureSetting());
                }
            }
            finally
            {
                this.EndUpdate();
            }

            this.SelectFont(selectedFontName);
        }

        private Font selectedFont;
        /// <summary>
        /// Gets or sets the font whose family the box shows.
        /// </summary>
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public Font SelectedFont
        {
            get
            {
                return selectedFont;
            }
            set
            {
                // A null value is stored, but the current list selection is left as it is.
                selectedFont = value;
                if (value != null)
                    SelectFont(value.Name);
            }
        }

        /// <summary>
        /// Matches the first non-header item whose FontName equals fontName exactly
        /// (case-sensitive). Blank input or no match leaves the selection unchanged.
        /// </summary>
        public void SelectFont(string fontName)
        {
            if (string.IsNullOrWhiteSpace(fontName)) return;

            foreach (var item in this.Items.Cast<StiFontItem>())
            {
                if (!item.IsHeaderItem && string.Equals(item.FontName, fontName))
                {
                    this.SelectedItem = item;
                    return;
                }
            }
        }

        protected override void ListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedItem = this.SelectedItem as StiFontItem;
            // A header was chosen: the last real font is selected again, and the method returns
            // before base so no selection change is passed on. If no real font was selected yet,
            // SelectFont returns early and the header stays selected.
            if (selectedItem != null && selectedItem.IsHeaderItem)
            {
                this.SelectFont(this.selectedFontName);
                return;
            }

            // Remembers the last real font so a later header click can restore it.
            this.selectedFontName = selectedItem?.FontName;

            base.ListBox_SelectedIndexChanged(sender, e);
        }

        #region Methods
        private void AddFontItem(string fontName, string fontCultureName)
        {
            this.Items.Add(new StiFontItem
            {
                FontName = fontName,
                FontCultureName = fontCultureName,
                FontSize = this.Font.Size
            });
        }

        private void AddHeaderItem(string header)
        {
            this.Items.Add(new StiFontItem
            {
                IsHeaderItem = true,
                FontCultureName = header
            });
        }

        private bool AddFontItems(IEnumerable<string> fontNames, string header)
        {
            // Drops blank and duplicate names. For {"Arial", "", "Arial"}, one header and a single
            // Arial item are added. A null or empty result adds nothing and returns false.
            var fonts = fontNames?.Where(f => !string.IsNullOrWhiteSpace(f))?.Distinct().ToList();

            if (fonts == null || fonts.Count == 0) return false;

            this.AddHeaderItem(header);

            foreach (var fontName in fonts)
            {
                this.AddFontItem(fontName, fontName);
            }

            return true;
        }
        #endregion
        /// <summary>
        /// Last non-header font name selected through the list; used to undo header selection.
        /// </summary>
        private string selectedFontName;

        public StiFontBox()
        {
            // Items are loaded as soon as the box is constructed, from whatever static and
            // recent/custom lists exist at that moment.
            this.LoadFonts();
            base.DropDownStyle = ComboBoxStyle.DropDownList;
        }
    }
}
