/*
 * Exposes a palette of static SolidColorBrush properties, one per visual element and state, and
 * fills it when the class is first used. The static constructor runs Init, which picks a brush
 * source from StiUXTheme. With an Auto accent it uses the Windows accent color, with Orange it
 * uses the current UX color, and otherwise it takes a custom style's resource dictionary. For the
 * first two, the actual app theme decides between a light and a dark style. Each source is a map
 * from names to brushes, and one of the two ApplyBrushes overloads writes every entry into the
 * property of the same name by reflection, so map keys and property names must stay in step.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Theme;
using Stimulsoft.Controls.Wpf.Themes.ThemeStyles;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    /// <summary>
    /// Static, so the palette is process-wide: every control that reads these properties sees the
    /// same brushes, and a rerun of Init changes them for all readers at once.
    /// </summary>
    public static class StiThemeSkinV3
    {
        #region Methods
        /// <summary>
        /// Runs once, before the first access to any member, so readers see the properties only
        /// after Init has run; an exception thrown from Init surfaces as a
        /// TypeInitializationException on that first access.
        /// </summary>
        static StiThemeSkinV3()
        {
            // Later changes to the theme settings are not picked up here; they need another
            // explicit call to Init.
            Init();
        }

        #region Customize Colors
        /// <summary>
        /// In this class every property below is written only through reflection in ApplyBrushes,
        /// which finds it by its exact name; renaming a property breaks the match with the theme
        /// style's key, so the property goes unassigned or the lookup fails.
        /// </summary>
        public static SolidColorBrush Office23WindowBackground { get; private set; }
        public static SolidColorBrush Office23PopupBackground { get; private set; }
        public static SolidColorBrush Office23RibbonTabControlBackground { get; private set; }
        public static SolidColorBrush Office23RibbonTabControlStroke { get; private set; }
        public static SolidColorBrush Office23AccentColor { get; private set; }
        public static SolidColorBrush Office23RibbonWindowStroke { get; private set; }
        public static SolidColorBrush Office23RibbonWindowFill { get; private set; }
        public static SolidColorBrush Office23ViewerPanelFill { get; private set; }
        public static SolidColorBrush Office23DrawAreaFill { get; private set; }
        public static SolidColorBrush Office23DrawAreaStroke { get; private set; }
        public static SolidColorBrush Office23ViewerToolBarFill { get; private set; }
        public static SolidColorBrush Office23ViewerToolBarStroke { get; private set; }
        public static SolidColorBrush Office23ExpanderFillNO { get; private set; }
        public static SolidColorBrush Office23ExpanderFillMO { get; private set; }
        public static SolidColorBrush Office23ExpanderFillPR { get; private set; }
        public static SolidColorBrush Office23AppButtonBackground_NO { get; private set; }
        public static SolidColorBrush Office23AppButtonBackground_MO { get; private set; }
        public static SolidColorBrush Office23RibbonItemBackgroundMO { get; private set; }
        public static SolidColorBrush Office23RibbonItemBackgroundCH { get; private set; }
        public static SolidColorBrush Office23WindowButtonBackgroundMO { get; private set; }
        public static SolidColorBrush Office23WindowButtonBackgroundCH { get; private set; }
        public static SolidColorBrush Office23GlobalStroke { get; private set; }
        public static SolidColorBrush Office23RibbonShadowBrush { get; private set; }
        #endregion

        #region Labels
        public static SolidColorBrush Office23LabelForeground { get; private set; }

        public static SolidColorBrush Office23LabelDefaultForeground { get; private set; }

        public static SolidColorBrush Office23LabelDescriptionForeground { get; private set; }

        public static SolidColorBrush Office23LabelWatermarkForeground { get; private set; }

        public static SolidColorBrush Office23LabelWizardForeground { get; private set; }
        #endregion

        #region Editors
        public static SolidColorBrush Office23EditorFillNO { get; private set; }
        public static SolidColorBrush Office23EditorFillMO { get; private set; }
        public static SolidColorBrush Office23EditorFillRO { get; private set; }
        public static SolidColorBrush Office23EditorFillDIS { get; private set; }
        public static SolidColorBrush Office23EditorStrokeNO { get; private set; }
        public static SolidColorBrush Office23EditorStrokeMO { get; private set; }
        public static SolidColorBrush Office23EditorStrokeFOC { get; private set; }
        public static SolidColorBrush Office23EditorStrokeDIS { get; private set; }
        public static SolidColorBrush Office23EditorForegroundNO { get; private set; }
        public static SolidColorBrush Office23EditorForegroundRO { get; private set; }
        public static SolidColorBrush Office23EditorForegroundDIS { get; private set; }
        #endregion

        #region Buttons
        public static SolidColorBrush Office23ButtonFillNO { get; private set; }
        public static SolidColorBrush Office23ButtonFillMO { get; private set; }
        public static SolidColorBrush Office23ButtonFillPR { get; private set; }
        public static SolidColorBrush Office23ButtonFillDIS { get; private set; }
        public static SolidColorBrush Office23ButtonFillDefaultNO { get; private set; }
        public static SolidColorBrush Office23ButtonFillDefaultMO { get; private set; }
        public static SolidColorBrush Office23ButtonFillDefaultPR { get; private set; }
        public static SolidColorBrush Office23ButtonFillDefaultDIS { get; private set; }
        public static SolidColorBrush Office23ButtonForegroundNO { get; private set; }
        public static SolidColorBrush Office23ButtonForegroundDIS { get; private set; }
        public static SolidColorBrush Office23ButtonForegroundDefault { get; private set; }
        public static SolidColorBrush Office23ButtonForegroundDefaultDIS { get; private set; }
        public static SolidColorBrush Office23ButtonFocusStroke { get; private set; }
        public static SolidColorBrush Office23ButtonFocusDefaultStroke { get; private set; }
        #endregion

        #region Ribbon Buttons
        public static SolidColorBrush Office23RibbonButtonFillNO { get; private set; }
        public static SolidColorBrush Office23RibbonButtonFillMO { get; private set; }
        public static SolidColorBrush Office23RibbonButtonFillPR { get; private set; }
        public static SolidColorBrush Office23RibbonButtonFillCH { get; private set; }
        public static SolidColorBrush Office23RibbonButtonFillDIS { get; private set; }
        #endregion

        #region StiLinkButton
        public static SolidColorBrush Office23LinkButtonForegroundNO { get; private set; }
        public static SolidColorBrush Office23LinkButtonForegroundMO { get; private set; }
        #endregion

        #region CheckBox
        public static SolidColorBrush Office23CheckBoxFillNO { get; private set; }
        public static SolidColorBrush Office23CheckBoxFillMO { get; private set; }
        public static SolidColorBrush Office23CheckBoxFillDIS { get; private set; }
        public static SolidColorBrush Office23CheckBoxStrokeNO { get; private set; }
        public static SolidColorBrush Office23CheckBoxStrokeMO { get; private set; }
        public static SolidColorBrush Office23CheckBoxStrokeFOC { get; private set; }
        public static SolidColorBrush Office23CheckBoxStrokeDIS { get; private set; }
        public static SolidColorBrush Office23CheckBoxForegroundNO { get; private set; }
        public static SolidColorBrush Office23CheckBoxForegroundDIS { get; private set; }
        #endregion

        #region Tab Control
        public static SolidColorBrush Office23TabControlFillNO { get; private set; }
        public static SolidColorBrush Office23TabControlFillMO { get; private set; }
        public static SolidColorBrush Office23TabControlFillPR { get; private set; }
        public static SolidColorBrush Office23TabControlFillCH { get; private set; }
        public static SolidColorBrush Office23TabControlRectChecked { get; private set; }
        #endregion

        #region Separator
        public static SolidColorBrush Office23SeparatorFill { get; private set; }
        #endregion

        #region Social Button
        public static SolidColorBrush Office23SocialButtonFillNO { get; private set; }
        public static SolidColorBrush Office23SocialButtonFillMO { get; private set; }
        public static SolidColorBrush Office23SocialButtonFillPR { get; private set; }
        #endregion

        #region List Box
        public static SolidColorBrush Office23ListBoxFillNO { get; private set; }
        public static SolidColorBrush Office23ListBoxFillMO { get; private set; }
        public static SolidColorBrush Office23ListBoxFillDIS { get; private set; }
        public static SolidColorBrush Office23ListBoxStrokeNO { get; private set; }
        public static SolidColorBrush Office23ListBoxStrokeMO { get; private set; }
        public static SolidColorBrush Office23ListBoxStrokeFOC { get; private set; }
        public static SolidColorBrush Office23ListBoxStrokeDIS { get; private set; }
        public static SolidColorBrush Office23ListBoxItemFillNO { get; private set; }
        public static SolidColorBrush Office23ListBoxItemFillMO { get; private set; }
        public static SolidColorBrush Office23ListBoxItemFillPR { get; private set; }
        public static SolidColorBrush Office23ListBoxItemFillSEL { get; private set; }
        public static SolidColorBrush Office23ListBoxItemFillDIS { get; private set; }
        #endregion

        #region Group Box
        public static SolidColorBrush Office23GroupBoxHeaderFill { get; private set; }
        public static SolidColorBrush Office23GroupBoxHeaderForeground { get; private set; }
        #endregion

        #region Scroll Bar
        public static SolidColorBrush Office23ScrollBarFill { get; private set; }
        public static SolidColorBrush Office23ScrollBarFillPressed { get; private set; }
        #endregion

        #region Context Menu
        public static SolidColorBrush Office23ContextMenuStroke { get; private set; }
        public static SolidColorBrush Office23MenuItemFillMO { get; private set; }
        public static SolidColorBrush Office23MenuItemGlyphFill { get; private set; }
        public static SolidColorBrush Office23MenuItemForegroundNO { get; private set; }
        public static SolidColorBrush Office23MenuItemForegroundDIS { get; private set; }
        #endregion

        #region Tree View
        public static SolidColorBrush Office23TreeViewFillNO { get; private set; }
        public static SolidColorBrush Office23TreeViewStrokeNO { get; private set; }
        public static SolidColorBrush Office23TreeViewForegroundSELAct { get; private set; }
        #endregion

        #region Color Picker
        public static SolidColorBrush Office23ColorButtonSelectedStroke1 { get; private set; }
        public static SolidColorBrush Office23ColorButtonSelectedStroke2 { get; private set; }
        #endregion

        #region Slider
        public static SolidColorBrush Office23SliderTrackFillNO { get; private set; }
        public static SolidColorBrush Office23SliderTrackStrokeNO { get; private set; }
        public static SolidColorBrush Office23SliderThumbFillNO { get; private set; }
        public static SolidColorBrush Office23SliderThumbFillMO { get; private set; }
        #endregion

        #region Header Button
        public static SolidColorBrush Office23HeaderButton_Normal { get; private set; }
        public static SolidColorBrush Office23HeaderButton_MouseOver { get; private set; }
        #endregion

        #region Rows
        public static SolidColorBrush Office23ViewRowFillNO { get; private set; }
        public static SolidColorBrush Office23ViewRowFillNOAlt { get; private set; }
        #endregion

        #region Ribbon
        public static SolidColorBrush Office23RibbonAppBackground { get; private set; }
        public static SolidColorBrush Office23RibbonAppSeparatorFill { get; private set; }
        public static SolidColorBrush Office23RibbonAppItemStrokeFocus { get; private set; }

        public static SolidColorBrush Office23RibbonAppItemFillMO { get; private set; }
        public static SolidColorBrush Office23RibbonAppItemFillCH { get; private set; }
        public static SolidColorBrush Office23RibbonAppGroupItemForeground { get; private set; }

        public static SolidColorBrush Office23RibbonAppTextBoxFillNO { get; private set; }
        public static SolidColorBrush Office23RibbonAppTextBoxFillPR { get; private set; }
        public static SolidColorBrush Office23RibbonAppTextBoxStrokeNO { get; private set; }
        public static SolidColorBrush Office23RibbonAppTextBoxStrokeMO { get; private set; }
        public static SolidColorBrush Office23RibbonAppTextBoxWatermarkForeground { get; private set; }

        /// <summary>
        /// Backgroud of app button menu
        /// </summary>
        public static SolidColorBrush Office23RibbonAppMMBackground { get; private set; }
        #endregion

        #region Ribbon LinkButton
        public static SolidColorBrush Office23RibbonLinkButtonForegroundNO { get; private set; }
        public static SolidColorBrush Office23RibbonLinkButtonForegroundMO { get; private set; }
        public static SolidColorBrush Office23RibbonLinkButtonForegroundPR { get; private set; }
        #endregion

        public static SolidColorBrush Office23RibbonAppButtonColorFillNO { get; private set; }
        public static SolidColorBrush Office23RibbonAppButtonColorFillMO { get; private set; }
        public static SolidColorBrush Office23RibbonAppButtonColorFillPR { get; private set; }
        public static SolidColorBrush Office23RibbonAppButtonColorStrokeNO { get; private set; }
        public static SolidColorBrush Office23RibbonAppButtonColorStrokeMO { get; private set; }
        public static SolidColorBrush Office23RibbonAppButtonColorStrokePR { get; private set; }

        public static SolidColorBrush Office23RibbonSliderFill { get; private set; }

        #region StatusBar
        public static SolidColorBrush Office23RibbonStatusBarBackground { get; private set; }
        public static SolidColorBrush Office23RibbonStatusBarStroke { get; private set; }
        #endregion

        #region ToolTip
        public static SolidColorBrush Office23ToolTipBackground { get; private set; }
        public static SolidColorBrush Office23ToolTipStroke { get; private set; }
        public static SolidColorBrush Office23ToolTipForeground { get; private set; }
        /// <summary>
        /// Computed on each read and without a setter, so ApplyBrushes cannot target it; it follows
        /// whatever brush Init last stored in Office23ToolTipStroke and needs that property to be
        /// assigned first.
        /// </summary>
        public static Color Office23ToolTipStrokeColor => Office23ToolTipStroke.Color;
        #endregion

        /// <summary>
        /// Overload for styles that return typed dictionaries. Keys must match property names
        /// exactly, case included, because GetProperty here is case-sensitive and finds only public
        /// properties. A key with no match makes GetProperty return null and SetValue then throws,
        /// ending the loop with the earlier entries already applied.
        /// </summary>
        private static void ApplyBrushes(Dictionary<string, SolidColorBrush> brushes)
        {
            var type = typeof(StiThemeSkinV3);

            foreach (var entry in brushes)
            {
                // The lookup is repeated for each entry; nothing is cached, so each call to Init
                // pays one reflection lookup per brush.
                var property = type.GetProperty(entry.Key);
                // The null target is used because the properties are static; the setters are
                // private, but PropertyInfo.SetValue still reaches them from inside the class.
                property.SetValue(null, entry.Value);
            }
        }

        /// <summary>
        /// Overload for resource keys written with a lowercase first letter. Each value arrives as
        /// object and must be a SolidColorBrush, the property type, or SetValue rejects it; as in
        /// the other overload, a key that names no property stops the loop partway.
        /// </summary>
        private static void ApplyBrushes(ResourceDictionary dict)
        {
            var type = typeof(StiThemeSkinV3);

            foreach (DictionaryEntry entry in dict)
            {
                // The cast assumes every key in the dictionary is a string; any other key type
                // throws an InvalidCastException here.
                string brushName = (string)entry.Key;
                // Only the first character changes, e.g. office23ButtonFillNO becomes
                // Office23ButtonFillNO; the invariant culture keeps the result the same on every
                // machine, whatever the user's locale.
                brushName = brushName.Substring(0, 1).ToUpperInvariant() + brushName.Substring(1);
                var property = type.GetProperty(brushName);
                property.SetValue(null, entry.Value);
            }
        }

        /// <summary>
        /// Rebuilds the palette from the current StiUXTheme settings. Exactly one branch runs, and
        /// each returns after applying its brushes. A run only overwrites the properties its source
        /// names, so a property the source leaves out keeps its earlier value, or stays null on the
        /// first run.
        /// </summary>
        internal static void Init()
        {
            // Auto follows the operating system: the accent color read from StiWinTheme seeds a
            // light or dark system style.
            if (StiUXTheme.AccentColor == StiThemeAccentColor.Auto)
            {
                StiSystemThemeStyle style = null;

                var c = StiWinTheme.GetAccentColor();
                // Light and Colorful both get the light style; every other appearance falls to the
                // dark style.
                if (StiUXTheme.ActualAppTheme == StiAppThemeAppearance.Light || StiUXTheme.ActualAppTheme == StiAppThemeAppearance.Colorful)
                {
                    style = new StiLightSystemThemeStyle(c);
                }
                else
                {
                    style = new StiDarkSystemThemeStyle(c);
                }
                // GetBrushes returns a typed map, so the exact-name overload applies it; the early
                // return keeps the later branches from overwriting these brushes.
                ApplyBrushes(style.GetBrushes());
                return;
            }

            // Orange makes the same light or dark choice as Auto but seeds it with
            // StiUXTheme.ActualColor instead of the Windows accent.
            if (StiUXTheme.AccentColor == StiThemeAccentColor.Orange)
            {
                StiSystemThemeStyle style = null;
                // The color comes from StiUXTheme, so its value at the moment of this call decides
                // the whole palette until Init runs again.
                var c = StiUXTheme.ActualColor;
                if (StiUXTheme.ActualAppTheme == StiAppThemeAppearance.Light || StiUXTheme.ActualAppTheme == StiAppThemeAppearance.Colorful)
                {
                    style = new StiLightSystemThemeStyle(c);
                }
                else
                {
                    style = new StiDarkSystemThemeStyle(c);
                }
                ApplyBrushes(style.GetBrushes());
                return;
            }

            // custom theme style
            var customStyle = new StiCustomThemeStyle();
            // Every remaining accent value ends up here; the custom style supplies a
            // ResourceDictionary, so the key-capitalizing overload handles it.
            ApplyBrushes(customStyle.GetResources());
            return;
        }

        #endregion
    }
}
