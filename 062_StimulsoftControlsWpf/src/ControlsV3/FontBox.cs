/*
 * Builds a combo box of font names grouped under disabled bold headers: recent fonts first, then
 * fonts from resources, then installed families that have a regular style. The constructor fills
 * it from two empty lists. Callers pass new lists to RefreshFonts, which remembers the selected
 * name, rebuilds all items inside BeginInit and EndInit, and reselects that name if it is still
 * listed. The isInitializing flag makes a refresh call that arrives during a rebuild return at
 * once.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [DesignTimeVisible(false)]
    public sealed class FontBox : ComboBox, IStiWpfV3Control
    {
        #region Fields
        /// <summary>
        /// Set while RefreshFonts rebuilds the items, so a nested call returns without doing
        /// anything.
        /// </summary>
        private bool isInitializing;
        /// <summary>
        /// Rebuilt on each fill with every font name added, in item order, without the header
        /// texts.
        /// </summary>
        private List<string> fontFamiliesNames = new List<string>();
        private List<string> recentFontNames = new List<string>();
        private List<string> resourceFontNames = new List<string>();
        #endregion

        #region Methods
        public FontBox()
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);

            this.RefreshFonts(this.recentFontNames, this.resourceFontNames);
        }

        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.FontBox;
        }

        public string SelectedFont
        {
            get
            {
                // When nothing is selected, an empty string is returned rather than null.
                if (SelectedIndex == -1)
                {
                    return string.Empty;
                }

                return ((FontBoxItem)Items[SelectedIndex]).Content as string;
            }

            set
            {
                // Selects the first item whose text matches exactly; if no item matches, the
                // current selection is left as it is.
                int cBoxindex = 0;
                foreach (FontBoxItem item in Items)
                {
                    if ((string)item.Content == value)
                    {
                        SelectedIndex = cBoxindex;
                        return;
                    }
                    cBoxindex++;
                }
            }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new StiComboBoxItem();
        }

        public void RefreshFonts(List<string> recentFontNames, List<string> resourceFontNames)
        {
            if (this.isInitializing)
                return;

            // The name is captured before the items are cleared, so it can be selected again
            // afterwards; if it is no longer listed, nothing stays selected.
            var selectFont = this.SelectedFont;
            
            // Both lists are kept by reference and are read by the fill step below.
            this.recentFontNames = recentFontNames;
            this.resourceFontNames = resourceFontNames;

            this.isInitializing = true;
            try
            {
                this.BeginInit();

                FillFontListBoxWithAvailableFontNames();

                this.SelectedFont = selectFont;

                this.EndInit();
            }
            finally
            {
                // The flag is cleared in finally, so an exception during the rebuild does not
                // block later refreshes.
                this.isInitializing = false;
            }
        }

        private void FillFontListBoxWithAvailableFontNames()
        {
            // Each fill starts from empty, so calling it again does not duplicate entries.
            Items.Clear();
            this.fontFamiliesNames.Clear();

            // A group and its header appear only when its list is non-empty; blank or whitespace
            // names inside a group are skipped.
            if (recentFontNames.Count > 0)
            {
                this.Items.Add(new FontBoxItem()
                {
                    Content = Loc.GetMain("RecentFonts"),
                    IsEnabled = false,
                    Padding = new Thickness(0),
                    FontWeight = FontWeights.Bold,
                    Foreground = new StiSolidBrush(StiUX.InputForeground).ToWpfBrush(false),
                });
                foreach (var fontFamily in this.recentFontNames)
                {
                    if (string.IsNullOrWhiteSpace(fontFamily))
                        continue;

                    this.Items.Add(new FontBoxItem() { Content = fontFamily });
                    this.fontFamiliesNames.Add(fontFamily);
                }
            }

            if (resourceFontNames.Count > 0)
            {
                this.Items.Add(new FontBoxItem()
                {
                    Content = Loc.GetMain("CustomFonts"),
                    IsEnabled = false,
                    Padding = new Thickness(0),
                    FontWeight = FontWeights.Bold,
                    Foreground = new StiSolidBrush(StiUX.InputForeground).ToWpfBrush(false),
                });
                foreach (var fontFamily in this.resourceFontNames)
                {
                    if (string.IsNullOrWhiteSpace(fontFamily))
                        continue;

                    this.Items.Add(new FontBoxItem() { Content = fontFamily });
                    this.fontFamiliesNames.Add(fontFamily);
                }
            }

            // The system fonts header is added on every fill, whether or not any families follow
            // it.
            this.Items.Add(new FontBoxItem()
            {
                Content = Loc.Get("PropertyMain", "SystemFonts"),
                IsEnabled = false,
                Padding = new Thickness(0),
                FontWeight = FontWeights.Bold,
                Foreground = new StiSolidBrush(StiUX.InputForeground).ToWpfBrush(false),
            });
            foreach (System.Drawing.FontFamily fontFamily in StiFontCollection.GetFontFamiliesFirstCustom())
            {
                // Families with no regular style are left out of the list.
                if (!fontFamily.IsStyleAvailable(System.Drawing.FontStyle.Regular))
                    continue;

                var item = new FontBoxItem
                {
                    Content = fontFamily.Name
                };

                this.Items.Add(item);
                this.fontFamiliesNames.Add(fontFamily.Name);
            }
        }
        #endregion
    }
}
