/*
 * Combo box that lists font family names, with one FontBoxItem for each family that has a regular
 * style. The constructor applies the V2 theme and calls RefreshFonts. RefreshFonts asks IsUpdate
 * whether the font collection holds a name not yet cached in fontFamiliesNames, and only then
 * clears and refills both the items and that cache. SelectedFont reads and writes the selection by
 * family name rather than by index.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class FontBox : ComboBox, IStiWpfV2Control
    {
        #region IStiWpfV2Control
        public StiWpfV2ControlID GetV2ID() => StiWpfV2ControlID.FontBox;
        #endregion

        #region Properties

        #region SelectedFont
        /// <summary>
        /// The getter returns an empty string when nothing is selected. The setter searches the
        /// items in order and leaves the current selection as it is when no item's text matches.
        /// </summary>
        public string SelectedFont
        {
            get
            {
                if (SelectedIndex == -1)
                    return string.Empty;

                return (Items[SelectedIndex] as FontBoxItem).Content as string;
            }
            set
            {
                int index = 0;
                foreach (FontBoxItem item in Items)
                {
                    if ((string)item.Content == value)
                    {
                        SelectedIndex = index;
                        break;
                    }
                    index++;
                }
            }
        }
        #endregion

        #endregion

        #region Fields
        /// <summary>
        /// Names of the families now listed. The field stays null until the first IsUpdate call
        /// creates it, and that is what forces the first refresh.
        /// </summary>
        private List<string> fontFamiliesNames;
        #endregion

        #region Methods

        /// <summary>
        /// ComboBox treats ComboBoxItem instances as their own containers, so the FontBoxItem
        /// objects added by RefreshFonts are not wrapped; this container is used only for items of
        /// other types.
        /// </summary>
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new StiComboBoxItem();
        }

        public void RefreshFonts()
        {
            if (!IsUpdate())
                return;

            Items.Clear();
            fontFamiliesNames.Clear();

            // Groups the additions into one initialization block, which EndInit below closes.
            BeginInit();

            List<FontFamily> fontFamilies = StiFontCollection.GetFontFamiliesFirstCustom();

            foreach (FontFamily fontFamily in fontFamilies)
            {
                if (fontFamily.IsStyleAvailable(System.Drawing.FontStyle.Regular))
                {
                    FontBoxItem fontBoxItem = new FontBoxItem
                    {
                        Content = fontFamily.Name
                    };

                    Items.Add(fontBoxItem);
                    fontFamiliesNames.Add(fontFamily.Name);
                }
            }

            EndInit();
        }

        private bool IsUpdate()
        {
            bool update = false;

            if (fontFamiliesNames != null)
            {
                List<FontFamily> fontFamilies = StiFontCollection.GetFontFamiliesFirstCustom();
                foreach (FontFamily fontFamily in fontFamilies)
                {
                    if (!fontFamiliesNames.Contains(fontFamily.Name))
                    {
                        update = true;
                    }
                }
            }
            else
            {
                fontFamiliesNames = new List<string>();
                update = true;
            }
            return update;
        }

        #endregion

        #region Constructors
        public FontBox()
        {
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            StiWpfV2ThemeHelper.LoadControlTheme(this);

            if (StiOSVersion.IsWindows11())
                BorderThickness = new Thickness(StiScale.ScaleThickness);

            RefreshFonts();
        }
        #endregion
    }
}
