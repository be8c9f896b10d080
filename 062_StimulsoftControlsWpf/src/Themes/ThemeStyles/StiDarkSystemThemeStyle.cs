/*
 * Supplies the dark variant of a system theme. It reports a Dark appearance and fills the
 * inherited brushes map with named WPF brushes. The constructor hands an accent color to the base
 * class, and InitColors later reads it back through ThemeColor. That color and ten shifted
 * variants of it become the brushes for accented states such as focus, hover, press, checked and
 * default buttons. Every other key gets a fixed dark-palette color parsed from a string, so the
 * key strings must match whatever looks them up.
 */
using System.Collections.Generic;
using System.Xaml;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Theme;
using Stimulsoft.Controls.Wpf.Helpers;
using Colors = System.Drawing.Color;

namespace Stimulsoft.Controls.Wpf.Themes.ThemeStyles
{
    /// <summary>
    /// Sealed. It inherits the brushes field, ThemeColor and the InitColors hook from
    /// StiSystemThemeStyle, and overrides only the appearance flag and the palette contents.
    /// </summary>
    public sealed class StiDarkSystemThemeStyle : StiSystemThemeStyle
    {
        #region Properties
        /// <summary>
        /// Always Dark, whatever accent color was supplied to the constructor. Code that branches
        /// on ThemeAppearance treats this style as dark even when the accent itself is light.
        /// </summary>
        public override StiAppThemeAppearance ThemeAppearance => StiAppThemeAppearance.Dark;
        #endregion

        #region Methods
        /// <summary>
        /// Rebuilds the palette from scratch. It derives the accent variants first, then assigns a
        /// brand-new dictionary to brushes, so entries that a previous call or the base class put
        /// in that field are discarded rather than merged.
        /// </summary>
        protected override void InitColors()
        {
            // ThemeColor is read once into a local so every variant below starts from the same
            // System.Drawing.Color value. If ThemeColor is unset when this runs, all
            // accent-derived brushes follow whatever value it holds.
            var baseColor = ThemeColor;

            // Ten variants come from StiColorUtils: five through ChangeDarkness (01, 02, 06, 07,
            // 08) and five through ChangeLightness (03, 04, 05, 09, 10), each with its own factor,
            // taken as given. Several variants feed more than one key; themeColor03 alone backs
            // five keys, including the focus strokes of editors, check boxes and list boxes, the
            // normal slider thumb and the app button mouse-over. Adjusting one factor therefore
            // recolors every state that shares it.
            var themeColor01 = StiColorUtils.ChangeDarkness(baseColor, 0.5819961f);
            // themeColor02 backs three keys: the checked ribbon item, the pressed default button
            // and the pressed ribbon app color button. Those pressed or checked states therefore
            // stay in step with each other.
            var themeColor02 = StiColorUtils.ChangeDarkness(baseColor, 0.3109995f);
            var themeColor03 = StiColorUtils.ChangeLightness(baseColor, 0.09f);
            // themeColor04 is the normal foreground of both link-button keys and also the
            // mouse-over stroke of the ribbon app color button. themeColor05, on the next line, is
            // the matching mouse-over foreground for both link-button keys.
            var themeColor04 = StiColorUtils.ChangeLightness(baseColor, 0.07999998f);
            var themeColor05 = StiColorUtils.ChangeLightness(baseColor, 0.3769987f);
            // themeColor06 is the mouse-over fill of the default button. It sits between
            // baseColor, used for that button's normal fill, and themeColor02, used for its
            // pressed fill.
            var themeColor06 = StiColorUtils.ChangeDarkness(baseColor, 0.09f);
            // themeColor07 is used only for the disabled default-button fill, and themeColor08
            // only for the default-button focus stroke.
            var themeColor07 = StiColorUtils.ChangeDarkness(baseColor, 0.012f);
            var themeColor08 = StiColorUtils.ChangeDarkness(baseColor, 0.1170001f);
            var themeColor09 = StiColorUtils.ChangeLightness(baseColor, 0.08399999f);
            // themeColor09 and themeColor10 each back exactly one key: the checked tab rectangle
            // and the normal stroke of the ribbon app color button.
            var themeColor10 = StiColorUtils.ChangeLightness(baseColor, 0.104f);

            // The collection initializer calls Add for each pair, so a repeated key throws
            // ArgumentException at runtime and leaves brushes with its previous value; keys must
            // stay unique whenever entries are added. Accent entries convert from
            // System.Drawing.Color with the ToWpfBrush extension. Fixed entries pass a string to
            // StiColorHelper.ParseHexColor, which returns a SolidColorBrush directly and receives
            // the name Transparent as well as hex strings. The unshifted baseColor backs the
            // accent color and the normal state of the default button, the ribbon app color button
            // and the app button.
            brushes = new Dictionary<string, System.Windows.Media.SolidColorBrush>
            {
                { "Office23AccentColor", baseColor.ToWpfBrush() },
                { "Office23RibbonItemBackgroundMO", themeColor01.ToWpfBrush() },
                { "Office23RibbonItemBackgroundCH", themeColor02.ToWpfBrush() },
                { "Office23EditorStrokeFOC", themeColor03.ToWpfBrush() },
                { "Office23ButtonFillDefaultNO", baseColor.ToWpfBrush() },
                { "Office23ButtonFillDefaultMO", themeColor06.ToWpfBrush() },
                { "Office23ButtonFillDefaultPR", themeColor02.ToWpfBrush() },
                { "Office23ButtonFillDefaultDIS", themeColor07.ToWpfBrush() },
                { "Office23ButtonFocusDefaultStroke", themeColor08.ToWpfBrush() },
                { "Office23LinkButtonForegroundNO", themeColor04.ToWpfBrush() },
                { "Office23LinkButtonForegroundMO", themeColor05.ToWpfBrush() },
                { "Office23CheckBoxStrokeFOC", themeColor03.ToWpfBrush() },
                { "Office23TabControlRectChecked", themeColor09.ToWpfBrush() },
                { "Office23ListBoxStrokeFOC", themeColor03.ToWpfBrush() },
                { "Office23SliderThumbFillNO", themeColor03.ToWpfBrush() },

                { "Office23RibbonLinkButtonForegroundNO", themeColor04.ToWpfBrush() },
                { "Office23RibbonLinkButtonForegroundMO", themeColor05.ToWpfBrush() },
                { "Office23RibbonAppButtonColorFillNO", baseColor.ToWpfBrush() },
                { "Office23RibbonAppButtonColorFillMO", themeColor01.ToWpfBrush() },
                { "Office23RibbonAppButtonColorFillPR", themeColor02.ToWpfBrush() },
                { "Office23RibbonAppButtonColorStrokeNO", themeColor10.ToWpfBrush() },
                { "Office23RibbonAppButtonColorStrokeMO", themeColor04.ToWpfBrush() },

                { "Office23AppButtonBackground_NO", baseColor.ToWpfBrush() },
                { "Office23AppButtonBackground_MO", themeColor03.ToWpfBrush() },

                { "Office23DrawAreaFill", StiColorHelper.ParseHexColor("#808080") },
                { "Office23DrawAreaStroke", StiColorHelper.ParseHexColor("#808080") },
                { "Office23ViewerToolBarFill", StiColorHelper.ParseHexColor("#333333") },
                { "Office23ViewerToolBarStroke", StiColorHelper.ParseHexColor("#4b4b4b") },
                { "Office23RibbonWindowStroke", StiColorHelper.ParseHexColor("#797775") },
                { "Office23RibbonWindowFill", StiColorHelper.ParseHexColor("#0a0a0a") },
                { "Office23ViewerPanelFill", StiColorHelper.ParseHexColor("#262626") },
                { "Office23WindowBackground", StiColorHelper.ParseHexColor("#333333") },
                { "Office23PopupBackground", StiColorHelper.ParseHexColor("#333333") },
                { "Office23RibbonTabControlBackground", StiColorHelper.ParseHexColor("#333333") },
                { "Office23RibbonTabControlStroke", StiColorHelper.ParseHexColor("#181818") },
                { "Office23ExpanderFillNO", StiColorHelper.ParseHexColor("#363636") },
                { "Office23ExpanderFillMO", StiColorHelper.ParseHexColor("#666666") },
                { "Office23ExpanderFillPR", StiColorHelper.ParseHexColor("#666666") },
                { "Office23GlobalStroke", StiColorHelper.ParseHexColor("#4b4b4b") },
                { "Office23RibbonShadowBrush", StiColorHelper.ParseHexColor("#000000") },

                { "Office23LabelForeground", StiColorHelper.ParseHexColor("#a7a7a7") },
                { "Office23LabelDefaultForeground", StiColorHelper.ParseHexColor("#ffffff") },
                { "Office23LabelDescriptionForeground", StiColorHelper.ParseHexColor("#a7a7a7") },
                { "Office23LabelWatermarkForeground", StiColorHelper.ParseHexColor("#a7a7a7") },
                { "Office23LabelWizardForeground", StiColorHelper.ParseHexColor("#ffffff") },

                { "Office23EditorFillNO", StiColorHelper.ParseHexColor("#2b2b2b") },
                { "Office23EditorFillMO", StiColorHelper.ParseHexColor("#2b2b2b") },
                { "Office23EditorFillRO", StiColorHelper.ParseHexColor("#3b3b3b") },
                { "Office23EditorFillDIS", StiColorHelper.ParseHexColor("#333333") },
                { "Office23EditorStrokeNO", StiColorHelper.ParseHexColor("#bebebe") },
                { "Office23EditorStrokeMO", StiColorHelper.ParseHexColor("#a2a2a2") },
                { "Office23EditorStrokeDIS", StiColorHelper.ParseHexColor("#4e4e4e") },
                { "Office23EditorForegroundNO", StiColorHelper.ParseHexColor("#ffffff") },
                { "Office23EditorForegroundRO", StiColorHelper.ParseHexColor("#727272") },
                { "Office23EditorForegroundDIS", StiColorHelper.ParseHexColor("#727272") },

                { "Office23ButtonFillNO", StiColorHelper.ParseHexColor("#4e4e4e") },
                { "Office23ButtonFillMO", StiColorHelper.ParseHexColor("#555555") },
                { "Office23ButtonFillPR", StiColorHelper.ParseHexColor("#484848") },
                { "Office23ButtonFillDIS", StiColorHelper.ParseHexColor("#333333") },
                { "Office23ButtonForegroundNO", StiColorHelper.ParseHexColor("#ffffff") },
                { "Office23ButtonForegroundDIS", StiColorHelper.ParseHexColor("#646464") },
                { "Office23ButtonForegroundDefault", StiColorHelper.ParseHexColor("#ffffff") },
                { "Office23ButtonForegroundDefaultDIS", StiColorHelper.ParseHexColor("#757575") },
                { "Office23ButtonFocusStroke", StiColorHelper.ParseHexColor("#909090") },

                { "Office23RibbonButtonFillNO", StiColorHelper.ParseHexColor("Transparent") },
                { "Office23RibbonButtonFillMO", StiColorHelper.ParseHexColor("#505050") },
                { "Office23RibbonButtonFillPR", StiColorHelper.ParseHexColor("#3b3b3b") },
                { "Office23RibbonButtonFillCH", StiColorHelper.ParseHexColor("#454545") },
                { "Office23RibbonButtonFillDIS", StiColorHelper.ParseHexColor("Transparent") },

                { "Office23CheckBoxFillNO", StiColorHelper.ParseHexColor("#3a3a3a") },
                { "Office23CheckBoxFillMO", StiColorHelper.ParseHexColor("#4a4a4a") },
                { "Office23CheckBoxFillDIS", StiColorHelper.ParseHexColor("#ffffff") },
                { "Office23CheckBoxStrokeNO", StiColorHelper.ParseHexColor("#858585") },
                { "Office23CheckBoxStrokeMO", StiColorHelper.ParseHexColor("#acacac") },
                { "Office23CheckBoxStrokeDIS", StiColorHelper.ParseHexColor("#727272") },
                { "Office23CheckBoxForegroundNO", StiColorHelper.ParseHexColor("#ffffff") },
                { "Office23CheckBoxForegroundDIS", StiColorHelper.ParseHexColor("#727272") },

                { "Office23TabControlFillNO", StiColorHelper.ParseHexColor("Transparent") },
                { "Office23TabControlFillMO", StiColorHelper.ParseHexColor("#404040") },
                { "Office23TabControlFillPR", StiColorHelper.ParseHexColor("#3b3b3b") },
                { "Office23TabControlFillCH", StiColorHelper.ParseHexColor("#454545") },
                { "Office23SeparatorFill", StiColorHelper.ParseHexColor("#4f4f4f") },
                { "Office23SocialButtonFillNO", StiColorHelper.ParseHexColor("#444444") },

                { "Office23ListBoxFillNO", StiColorHelper.ParseHexColor("#2b2b2b") },
                { "Office23ListBoxFillMO", StiColorHelper.ParseHexColor("#5e5e5e") },
                { "Office23ListBoxFillDIS", StiColorHelper.ParseHexColor("#333333") },
                { "Office23ListBoxStrokeNO", StiColorHelper.ParseHexColor("#bebebe") },
                { "Office23ListBoxStrokeMO", StiColorHelper.ParseHexColor("#a2a2a2") },
                { "Office23ListBoxStrokeDIS", StiColorHelper.ParseHexColor("#4e4e4e") },
                { "Office23ListBoxItemFillNO", StiColorHelper.ParseHexColor("Transparent") },
                { "Office23ListBoxItemFillMO", StiColorHelper.ParseHexColor("#505050") },
                { "Office23ListBoxItemFillPR", StiColorHelper.ParseHexColor("#3b3b3b") },
                { "Office23ListBoxItemFillSEL", StiColorHelper.ParseHexColor("#454545") },
                { "Office23ListBoxItemFillDIS", StiColorHelper.ParseHexColor("#333333") },

                { "Office23GroupBoxHeaderFill", StiColorHelper.ParseHexColor("#484848") },
                { "Office23GroupBoxHeaderForeground", StiColorHelper.ParseHexColor("#a7a7a7") },
                { "Office23ScrollBarFill", StiColorHelper.ParseHexColor("#a8abac") },
                { "Office23ScrollBarFillPressed", StiColorHelper.ParseHexColor("#5e5f5d") },

                { "Office23ContextMenuStroke", StiColorHelper.ParseHexColor("#ffffff") },
                { "Office23MenuItemFillMO", StiColorHelper.ParseHexColor("#505050") },
                { "Office23MenuItemGlyphFill", StiColorHelper.ParseHexColor("#858585") },
                { "Office23MenuItemForegroundNO", StiColorHelper.ParseHexColor("#ffffff") },
                { "Office23MenuItemForegroundDIS", StiColorHelper.ParseHexColor("#727272") },

                { "Office23TreeViewFillNO", StiColorHelper.ParseHexColor("#2b2b2b") },
                { "Office23TreeViewStrokeNO", StiColorHelper.ParseHexColor("#bebebe") },
                { "Office23TreeViewForegroundSELAct", StiColorHelper.ParseHexColor("#ffffff") },
                { "Office23ColorButtonSelectedStroke1", StiColorHelper.ParseHexColor("#f29436") },
                { "Office23ColorButtonSelectedStroke2", StiColorHelper.ParseHexColor("#ffe294") },

                { "Office23SliderTrackFillNO", StiColorHelper.ParseHexColor("#2b2b2b") },
                { "Office23SliderTrackStrokeNO", StiColorHelper.ParseHexColor("#4b4b4b") },
                { "Office23SliderThumbFillMO", StiColorHelper.ParseHexColor("#171717") },

                { "Office23HeaderButton_Normal", StiColorHelper.ParseHexColor("#333333") },

                { "Office23ViewRowFillNO", StiColorHelper.ParseHexColor("#333333") },
                { "Office23ViewRowFillNOAlt", StiColorHelper.ParseHexColor("#505050") },

                { "Office23RibbonAppBackground", StiColorHelper.ParseHexColor("#2b2b2b") },
                { "Office23RibbonAppSeparatorFill", StiColorHelper.ParseHexColor("#444444") },
                { "Office23RibbonAppItemStrokeFocus", StiColorHelper.ParseHexColor("#ffffff") },
                { "Office23RibbonAppItemFillMO", StiColorHelper.ParseHexColor("#363636") },
                { "Office23RibbonAppItemFillCH", StiColorHelper.ParseHexColor("#505050") },
                { "Office23RibbonAppTextBoxFillNO", StiColorHelper.ParseHexColor("#444444") },
                { "Office23RibbonAppTextBoxStrokeNO", StiColorHelper.ParseHexColor("#c6c6c6") },
                { "Office23RibbonAppTextBoxWatermarkForeground", StiColorHelper.ParseHexColor("#d2d2d2") },
                { "Office23RibbonSliderFill", StiColorHelper.ParseHexColor("#ffffff") },
                { "Office23RibbonStatusBarBackground", StiColorHelper.ParseHexColor("#323130") },
                { "Office23RibbonStatusBarStroke", StiColorHelper.ParseHexColor("#3b3a39") },

                { "Office23ToolTipBackground", StiColorHelper.ParseHexColor("#333333") },
                { "Office23ToolTipStroke", StiColorHelper.ParseHexColor("#5a5a5a") },
                { "Office23ToolTipForeground", StiColorHelper.ParseHexColor("#a7a7a7") },

                { "Office23WindowButtonBackgroundMO", StiColorHelper.ParseHexColor("#444444") },
                { "Office23WindowButtonBackgroundCH", StiColorHelper.ParseHexColor("#666666") },

                { "Office23SocialButtonFillMO", StiColorHelper.ParseHexColor("#666666") },
                { "Office23SocialButtonFillPR", StiColorHelper.ParseHexColor("#808080") },

                { "Office23HeaderButton_MouseOver", StiColorHelper.ParseHexColor("#505050") },

                { "Office23RibbonAppGroupItemForeground", StiColorHelper.ParseHexColor("#ffffff") },
                { "Office23RibbonAppTextBoxFillPR", StiColorHelper.ParseHexColor("#808080") },
                { "Office23RibbonAppTextBoxStrokeMO", StiColorHelper.ParseHexColor("#808080") },

                { "Office23RibbonAppMMBackground", StiColorHelper.ParseHexColor("#363636") },
                { "Office23RibbonLinkButtonForegroundPR", StiColorHelper.ParseHexColor("#ffffff") },
                { "Office23RibbonAppButtonColorStrokePR", StiColorHelper.ParseHexColor("#ffffff") }
            };
        }
        #endregion

        #region Ctor
        /// <summary>
        /// Accepts a System.Drawing.Color through the Colors alias and passes it unchanged to the
        /// base constructor. This class stores nothing itself, so InitColors can reach the color
        /// only through the inherited ThemeColor.
        /// </summary>
        public StiDarkSystemThemeStyle(Colors themeColor) : base(themeColor)
        {
        }
        #endregion
    }
}
