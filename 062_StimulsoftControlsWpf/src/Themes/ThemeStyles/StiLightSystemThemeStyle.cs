/*
 * Builds the brush table for the light variant of the system theme: one accent color, passed to
 * the constructor, becomes a dictionary of named WPF brushes that the base class looks up for
 * controls. The base constructor stores the color and then calls InitColors, so the table is
 * complete as soon as the object exists. Some entries use the accent directly or shift it with
 * StiColorUtils.ChangeDarkness or ChangeLightness. The rest are fixed colors parsed from hex
 * strings or the name "Transparent", and they stay the same whatever accent is given.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf.Helpers;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Media;
using Extensions = Stimulsoft.Controls.Wpf.Extensions;
using Stimulsoft.Base.Theme;

#region StiLightSystemThemeStyle
namespace Stimulsoft.Controls.Wpf.Themes.ThemeStyles
{
    /// <summary>
    /// Sealed light appearance of StiSystemThemeStyle; it adds no fields or state of its own, only
    /// the appearance tag and the table contents. Everything it exposes at run time goes through
    /// the base class: GetBrush returns the stored brush or null for an unknown key, GetColor
    /// returns that brush's color or black, and GetBrushes hands out the dictionary itself. For
    /// example, GetBrush("Office23AccentColor") yields a brush of the exact constructor color,
    /// while GetColor("NoSuchKey") yields black. Keys use the dictionary's default string comparer,
    /// so lookups are case-sensitive.
    /// </summary>
    public sealed class StiLightSystemThemeStyle : StiSystemThemeStyle
    {
        #region Properties
        /// <summary>
        /// Reports LightSystem as the appearance. It is a constant that does not depend on the
        /// accent color, so two instances built from different colors report the same value. Code
        /// that picks a style by appearance has to look at ThemeColor or the brushes to tell such
        /// instances apart.
        /// </summary>
        public override StiAppThemeAppearance ThemeAppearance => StiAppThemeAppearance.LightSystem;
        #endregion

        #region Methods.Override
        /// <summary>
        /// Runs from the base constructor, before this class's constructor body, so it may rely
        /// only on ThemeColor and on nothing set later. It builds the whole table in one collection
        /// initializer, which calls Add for each pair. A key written twice therefore throws an
        /// ArgumentException during construction, and no instance is produced. The method replaces
        /// the field rather than merging into it, so every key the controls need must be listed
        /// here; for a key left out, GetBrush returns null and GetColor returns black.
        /// </summary>
        protected override void InitColors()
        {
            // Reads the accent once into a local. ThemeColor is get-only and set by the base
            // constructor before this method runs, so every derived entry below sees the same
            // value. Entries built with mainColor.ToWpfBrush() carry the accent unchanged, for
            // example the accent itself, the ribbon window fill and stroke, and the normal app
            // button background. Each ChangeDarkness or ChangeLightness call makes a new color
            // from it. Reused factors keep states aligned: 0.6399997 darkness serves both the
            // checked ribbon item and the pressed default button, and 0.4999998 serves the ribbon
            // item mouse-over and several app button colors.
            var mainColor = this.ThemeColor;

            // The new dictionary replaces whatever the field held, and it is the same object
            // GetBrushes returns, so a caller that edits it changes what later lookups see. The
            // region markers only group the source text. The "Ribbon" region appears twice, once
            // for accent-derived entries and once for fixed ones, and both land in this one
            // dictionary. Fixed entries, such as "#ffffff" for the window background or "#929292"
            // for editor strokes, are parsed again on each construction and ignore the accent, so
            // only the entries built from mainColor differ between two instances.
            this.brushes = new Dictionary<string, SolidColorBrush>()
            {
                #region Common
                {"Office23AccentColor", mainColor.ToWpfBrush() },
                {"Office23RibbonItemBackgroundMO", StiColorUtils.ChangeDarkness(mainColor, 0.4999998f).ToWpfBrush() },
                {"Office23RibbonItemBackgroundCH", StiColorUtils.ChangeDarkness(mainColor, 0.6399997f).ToWpfBrush() },
                {"Office23WindowButtonBackgroundMO", StiColorUtils.ChangeLightness(mainColor, 0.8799995f).ToWpfBrush() },
                {"Office23WindowButtonBackgroundCH", StiColorUtils.ChangeLightness(mainColor, 0.11f).ToWpfBrush() },
                {"Office23EditorStrokeFOC", StiColorUtils.ChangeLightness(mainColor, 0.08999999f).ToWpfBrush() },
                {"Office23ButtonFillDefaultNO", mainColor.ToWpfBrush() },
                {"Office23ButtonFillDefaultMO", StiColorUtils.ChangeDarkness(mainColor, 0.09f).ToWpfBrush() },
                {"Office23ButtonFillDefaultPR", StiColorUtils.ChangeDarkness(mainColor, 0.6399997f).ToWpfBrush() },
                {"Office23ButtonFillDefaultDIS", StiColorUtils.ChangeLightness(mainColor, 0.6899996f).ToWpfBrush() },
                {"Office23ButtonFocusDefaultStroke", StiColorUtils.ChangeDarkness(mainColor, 0.12f).ToWpfBrush() },

                {"Office23LinkButtonForegroundNO", StiColorUtils.ChangeDarkness(mainColor, 0.08999999f).ToWpfBrush() },
                {"Office23LinkButtonForegroundMO", StiColorUtils.ChangeLightness(mainColor, 0.05f).ToWpfBrush() },

                {"Office23CheckBoxStrokeFOC", StiColorUtils.ChangeLightness(mainColor, 0.08999999f).ToWpfBrush() },

                {"Office23TabControlRectChecked", StiColorUtils.ChangeLightness(mainColor, 0.05f).ToWpfBrush() },

                {"Office23SocialButtonFillMO", StiColorUtils.ChangeLightness(mainColor, 0.8799995f).ToWpfBrush() },
                {"Office23SocialButtonFillPR", StiColorUtils.ChangeLightness(mainColor, 0.5799997f).ToWpfBrush() },

                {"Office23ListBoxStrokeFOC", StiColorUtils.ChangeLightness(mainColor, 0.08999999f).ToWpfBrush() },

                {"Office23SliderThumbFillNO", StiColorUtils.ChangeLightness(mainColor, 0.05f).ToWpfBrush() },

                {"Office23HeaderButton_MouseOver", StiColorUtils.ChangeLightness(mainColor, 0.6299997f).ToWpfBrush() },
                #endregion

                #region Ribbon
                {"Office23RibbonAppGroupItemForeground", mainColor.ToWpfBrush() },

                {"Office23RibbonAppTextBoxFillPR", StiColorUtils.ChangeLightness(mainColor, 0.5799997f).ToWpfBrush() },
                {"Office23RibbonAppTextBoxStrokeMO", StiColorUtils.ChangeLightness(mainColor, 0.11f).ToWpfBrush() },

                {"Office23RibbonAppMMBackground", mainColor.ToWpfBrush() },

                {"Office23RibbonLinkButtonForegroundNO", StiColorUtils.ChangeDarkness(mainColor, 0.4999998f).ToWpfBrush() },
                {"Office23RibbonLinkButtonForegroundMO", mainColor.ToWpfBrush() },
                {"Office23RibbonLinkButtonForegroundPR", StiColorUtils.ChangeDarkness(mainColor, 0.6399997f).ToWpfBrush() },

                {"Office23RibbonAppButtonColorFillNO", mainColor.ToWpfBrush() },
                {"Office23RibbonAppButtonColorFillMO", StiColorUtils.ChangeDarkness(mainColor, 0.4999998f).ToWpfBrush() },
                {"Office23RibbonAppButtonColorFillPR", StiColorUtils.ChangeDarkness(mainColor, 0.6399997f).ToWpfBrush() },

                {"Office23RibbonAppButtonColorStrokeNO", StiColorUtils.ChangeDarkness(mainColor, 0.4999998f).ToWpfBrush() },
                {"Office23RibbonAppButtonColorStrokeMO", mainColor.ToWpfBrush() },
                {"Office23RibbonAppButtonColorStrokePR", StiColorUtils.ChangeDarkness(mainColor, 0.4999998f).ToWpfBrush() },

                {"Office23AppButtonBackground_NO", mainColor.ToWpfBrush() },
                {"Office23AppButtonBackground_MO", StiColorUtils.ChangeLightness(mainColor, 0.09f).ToWpfBrush() },
                #endregion

                #region Colors
                {"Office23RibbonWindowStroke", mainColor.ToWpfBrush() },
                {"Office23RibbonWindowFill", mainColor.ToWpfBrush() },

                {"Office23DrawAreaFill", StiColorHelper.ParseHexColor("#ffffff")},
                {"Office23DrawAreaStroke", StiColorHelper.ParseHexColor("#929292")},

                {"Office23ViewerToolBarFill", StiColorHelper.ParseHexColor("#ffffff")},
                {"Office23ViewerToolBarStroke", StiColorHelper.ParseHexColor("#aaaaaa")},

                {"Office23WindowBackground", StiColorHelper.ParseHexColor("#ffffff")},
                {"Office23PopupBackground", StiColorHelper.ParseHexColor("#ffffff")},
                {"Office23ViewerPanelFill", StiColorHelper.ParseHexColor("#f5f5f5")},

                {"Office23RibbonTabControlBackground", StiColorHelper.ParseHexColor("#ffffff")},
                {"Office23RibbonTabControlStroke", StiColorHelper.ParseHexColor("#d2d0ce")},

                {"Office23ExpanderFillNO", StiColorHelper.ParseHexColor("#dddddd")},
                {"Office23ExpanderFillMO", StiColorHelper.ParseHexColor("#d5d5d5")},
                {"Office23ExpanderFillPR", StiColorHelper.ParseHexColor("#e2e2e2")},

                {"Office23GlobalStroke", StiColorHelper.ParseHexColor("#aaaaaa")},

                {"Office23RibbonShadowBrush", StiColorHelper.ParseHexColor("#d7d7d7")},

                {"Office23LabelForeground", StiColorHelper.ParseHexColor("#767676") },
                {"Office23LabelDefaultForeground", StiColorHelper.ParseHexColor("#2b2b2b")},
                {"Office23LabelDescriptionForeground", StiColorHelper.ParseHexColor("#767676")},
                {"Office23LabelWatermarkForeground", StiColorHelper.ParseHexColor("#767676")},
                {"Office23LabelWizardForeground", StiColorHelper.ParseHexColor("#262626")},

                {"Office23EditorFillNO", StiColorHelper.ParseHexColor("#ffffff")},
                {"Office23EditorFillMO", StiColorHelper.ParseHexColor("#ffffff")},
                {"Office23EditorFillRO", StiColorHelper.ParseHexColor("#ffffff")},
                {"Office23EditorFillDIS", StiColorHelper.ParseHexColor("#ffffff")},

                {"Office23EditorStrokeNO", StiColorHelper.ParseHexColor("#929292")},
                {"Office23EditorStrokeMO", StiColorHelper.ParseHexColor("#6b6b6b")},
                {"Office23EditorStrokeDIS", StiColorHelper.ParseHexColor("#dcdcdc")},

                {"Office23EditorForegroundNO", StiColorHelper.ParseHexColor("#2b2b2b")},
                {"Office23EditorForegroundRO", StiColorHelper.ParseHexColor("#c0c0c0")},
                {"Office23EditorForegroundDIS", StiColorHelper.ParseHexColor("#acacac")},

                {"Office23ButtonFillNO", StiColorHelper.ParseHexColor("#dddddd")},
                {"Office23ButtonFillMO", StiColorHelper.ParseHexColor("#d5d5d5")},
                {"Office23ButtonFillPR", StiColorHelper.ParseHexColor("#e2e2e2")},
                {"Office23ButtonFillDIS", StiColorHelper.ParseHexColor("Transparent")},

                {"Office23ButtonForegroundNO", StiColorHelper.ParseHexColor("#2b2b2b")},
                {"Office23ButtonForegroundDIS", StiColorHelper.ParseHexColor("#dcdcdc")},

                {"Office23ButtonForegroundDefault", StiColorHelper.ParseHexColor("#ffffff")},
                {"Office23ButtonForegroundDefaultDIS", StiColorHelper.ParseHexColor("#ffffff")},

                {"Office23ButtonFocusStroke", StiColorHelper.ParseHexColor("#838383")},

                {"Office23RibbonButtonFillNO", StiColorHelper.ParseHexColor("Transparent")},
                {"Office23RibbonButtonFillMO", StiColorHelper.ParseHexColor("#dadada")},
                {"Office23RibbonButtonFillPR", StiColorHelper.ParseHexColor("#efefef")},
                {"Office23RibbonButtonFillCH", StiColorHelper.ParseHexColor("#e5e5e5")},
                {"Office23RibbonButtonFillDIS", StiColorHelper.ParseHexColor("Transparent")},

                {"Office23CheckBoxFillNO", StiColorHelper.ParseHexColor("#ffffff")},
                {"Office23CheckBoxFillMO", StiColorHelper.ParseHexColor("#ffffff")},
                {"Office23CheckBoxFillDIS", StiColorHelper.ParseHexColor("#ffffff")},

                {"Office23CheckBoxStrokeNO", StiColorHelper.ParseHexColor("#929292")},
                {"Office23CheckBoxStrokeMO", StiColorHelper.ParseHexColor("#6b6b6b")},
                {"Office23CheckBoxStrokeDIS", StiColorHelper.ParseHexColor("#dcdcdc")},

                {"Office23CheckBoxForegroundNO", StiColorHelper.ParseHexColor("#2b2b2b")},
                {"Office23CheckBoxForegroundDIS", StiColorHelper.ParseHexColor("#acacac")},

                {"Office23TabControlFillNO", StiColorHelper.ParseHexColor("Transparent")},
                {"Office23TabControlFillMO", StiColorHelper.ParseHexColor("#eaeaea")},
                {"Office23TabControlFillPR", StiColorHelper.ParseHexColor("#efefef")},
                {"Office23TabControlFillCH", StiColorHelper.ParseHexColor("#e5e5e5")},

                {"Office23SeparatorFill", StiColorHelper.ParseHexColor("#e0e0e0")},

                {"Office23SocialButtonFillNO", StiColorHelper.ParseHexColor("Transparent")},

                {"Office23ListBoxFillNO", StiColorHelper.ParseHexColor("#ffffff")},
                {"Office23ListBoxFillMO", StiColorHelper.ParseHexColor("#e3e3e3")},
                {"Office23ListBoxFillDIS", StiColorHelper.ParseHexColor("#ffffff")},

                {"Office23ListBoxStrokeNO", StiColorHelper.ParseHexColor("#929292")},
                {"Office23ListBoxStrokeMO", StiColorHelper.ParseHexColor("#6b6b6b")},
                {"Office23ListBoxStrokeDIS", StiColorHelper.ParseHexColor("#dcdcdc")},

                {"Office23ListBoxItemFillNO", StiColorHelper.ParseHexColor("Transparent")},
                {"Office23ListBoxItemFillMO", StiColorHelper.ParseHexColor("#dadada")},
                {"Office23ListBoxItemFillPR", StiColorHelper.ParseHexColor("#efefef")},
                {"Office23ListBoxItemFillSEL", StiColorHelper.ParseHexColor("#e5e5e5")},
                {"Office23ListBoxItemFillDIS", StiColorHelper.ParseHexColor("Transparent")},

                {"Office23GroupBoxHeaderFill", StiColorHelper.ParseHexColor("#f3f3f3")},
                {"Office23GroupBoxHeaderForeground", StiColorHelper.ParseHexColor("#767676")},

                {"Office23ScrollBarFill", StiColorHelper.ParseHexColor("#a8abac") },
                {"Office23ScrollBarFillPressed", StiColorHelper.ParseHexColor("#5e5f5d")},

                {"Office23ContextMenuStroke", StiColorHelper.ParseHexColor("#aaaaaa") },

                {"Office23MenuItemFillMO", StiColorHelper.ParseHexColor("#dadada")},
                {"Office23MenuItemGlyphFill", StiColorHelper.ParseHexColor("#737373")},
                {"Office23MenuItemForegroundNO", StiColorHelper.ParseHexColor("#26262d")},
                {"Office23MenuItemForegroundDIS", StiColorHelper.ParseHexColor("#bcbcbc")},

                {"Office23TreeViewFillNO", StiColorHelper.ParseHexColor("#fafafa")},
                {"Office23TreeViewStrokeNO", StiColorHelper.ParseHexColor("#929292")},
                {"Office23TreeViewForegroundSELAct", StiColorHelper.ParseHexColor("#ffffff")},

                {"Office23ColorButtonSelectedStroke1", StiColorHelper.ParseHexColor("#f29436")},
                {"Office23ColorButtonSelectedStroke2", StiColorHelper.ParseHexColor("#ffe294")},

                {"Office23SliderTrackFillNO", StiColorHelper.ParseHexColor("#e7eaea")},
                {"Office23SliderTrackStrokeNO", StiColorHelper.ParseHexColor("#d6d6d6")},
                {"Office23SliderThumbFillMO", StiColorHelper.ParseHexColor("#171717")},

                {"Office23HeaderButton_Normal", StiColorHelper.ParseHexColor("#ffffff") },

                {"Office23ViewRowFillNO", StiColorHelper.ParseHexColor("#ffffff")},
                {"Office23ViewRowFillNOAlt", StiColorHelper.ParseHexColor("#fafafa")},
                #endregion

                #region Ribbon
                {"Office23RibbonAppBackground", StiColorHelper.ParseHexColor("#ffffff")},
                {"Office23RibbonAppSeparatorFill", StiColorHelper.ParseHexColor("#e1e1e1")},

                {"Office23RibbonAppItemStrokeFocus", StiColorHelper.ParseHexColor("#000000")},
                {"Office23RibbonAppItemFillMO", StiColorHelper.ParseHexColor("#d2d2d2")},
                {"Office23RibbonAppItemFillCH", StiColorHelper.ParseHexColor("#c6c6c6")},

                {"Office23RibbonAppTextBoxFillNO", StiColorHelper.ParseHexColor("#ffffff")},
                {"Office23RibbonAppTextBoxStrokeNO", StiColorHelper.ParseHexColor("#969696")},
                {"Office23RibbonAppTextBoxWatermarkForeground", StiColorHelper.ParseHexColor("#666666") },

                {"Office23RibbonSliderFill", StiColorHelper.ParseHexColor("#797775")},

                {"Office23RibbonStatusBarBackground", StiColorHelper.ParseHexColor("#f3f2f1")},
                {"Office23RibbonStatusBarStroke", StiColorHelper.ParseHexColor("#c8c6c4")},
                #endregion

                #region ToolTip
                {"Office23ToolTipBackground", StiColorHelper.ParseHexColor("#ffffff")},
                {"Office23ToolTipStroke", StiColorHelper.ParseHexColor("#c8c6c4")},
                {"Office23ToolTipForeground", StiColorHelper.ParseHexColor("#262626")},
                #endregion
            };
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Passes the accent straight to the base constructor, which stores it in ThemeColor and
        /// calls InitColors; the empty body adds nothing after that. The color cannot change later,
        /// because ThemeColor has no setter and InitColors is protected on a sealed class. Using a
        /// different accent therefore means constructing a new style, which rebuilds every brush in
        /// the table from scratch.
        /// </summary>
        public StiLightSystemThemeStyle(System.Drawing.Color themeColor) : base(themeColor)
        {
        }
        #endregion
    }
}
#endregion
