/*
 * Puts display text into the ribbon control's tabs, groups, buttons, labels and menu items, then
 * registers designer tooltips for the toolbar controls. Localize reads every string at call time,
 * mostly through StiLocalization.Get, with GetCleaned and Loc.GetMain in one place each. It writes
 * the strings straight into headers, label texts and overflow texts. Partway through, it rebuilds
 * the style gallery through BuildStyles. It then uses designerControl.ToolTipService to attach
 * tooltips, one ribbon bar at a time. It ends with the Page tab, which it hands to
 * ribbonPageLayout.Localize when that field is set and to LocalizeBarPageSetup.
 */
#region Using directives

using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Themes;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Forms;
using Stimulsoft.Base.Localization;
using Newtonsoft.Json;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.Helpers;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Painters;
using System.Windows.Media.Effects;
using Stimulsoft.Editor.Wpf;
using Keys = System.Windows.Forms.Keys;
#endregion

namespace ObtaFen.Ribbon
{
	[System.ComponentModel.DesignTimeVisibleAttribute(false)]
	public sealed partial class StiRibbonMenuControl : System.Windows.Controls.UserControl
	{
        #region Methods
        /// <summary>
        /// Rewrites all ribbon text in one pass. It dereferences designerControl and nearly every
        /// named control without null checks, so it must run only after the control tree and
        /// designerControl exist. Only ribbonPageLayout may be null. A second call overwrites the
        /// texts with the strings of whichever language is then active.
        /// </summary>
        internal void Localize()
        {
            // The show-more button content and the Home tab header come first, before the group
            // strings.
            this.buttonStylesShowMore.Content = StiLocalization.Get("Buttons", "ShowMore");
            this.tabDesign.Header = StiLocalization.Get("Toolbars", "TabHome");

            // The line-spacing headers are numbers formatted with the current culture rather than
            // localized strings. For example, 1F with "0.0" gives "1.0", and 1.5F gives "1,5"
            // under cultures that use a comma separator.
            this.menuItemLineSpacing1.Header = string.Format("{0:0.0}", 1F);
            // This item uses two decimals because with one decimal the 1.15 value would lose its
            // last digit. The header should read "1.15".
            this.menuItemLineSpacing115.Header = string.Format("{0:0.00}", 1.15F);
            this.menuItemLineSpacing15.Header = string.Format("{0:0.0}", 1.5F);
            this.menuItemLineSpacing2.Header = string.Format("{0:0.0}", 2F);
            this.menuItemLineSpacing25.Header = string.Format("{0:0.0}", 2.5F);
            this.menuItemLineSpacing3.Header = string.Format("{0:0.0}", 3F);

            // Every '&' is stripped from the menu strings before use. The same stripping applies
            // to the four clipboard labels below. Undo and Redo get only a bottom-placed tooltip
            // from StiToolTipHelper and no label text.
            this.buttonUndo.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("MainMenu", "menuEditUndo").Replace("&", string.Empty), System.Windows.Controls.Primitives.PlacementMode.Bottom);
            this.buttonRedo.ToolTip = StiToolTipHelper.Get(StiLocalization.Get("MainMenu", "menuEditRedo").Replace("&", string.Empty), System.Windows.Controls.Primitives.PlacementMode.Bottom);
            this.buttonCutLabel.Text = StiLocalization.Get("MainMenu", "menuEditCut").Replace("&", string.Empty);
            this.buttonCopyLabel.Text = StiLocalization.Get("MainMenu", "menuEditCopy").Replace("&", string.Empty);
            this.buttonPasteLabel.Text = StiLocalization.Get("MainMenu", "menuEditPaste").Replace("&", string.Empty);
            this.buttonDeleteLabel.Text = StiLocalization.Get("MainMenu", "menuEditDelete").Replace("&", string.Empty);

            // The Actions bar gets only a header. Clipboard, Font, Alignment, Borders, Text Format
            // and Style each get a header and an OverflowButtonText built from the same key.
            this.ribbonBarActions.Header = StiLocalization.Get("FormDictionaryDesigner", "Actions");
            this.ribbonBarClipboard.Header = StiLocalization.Get("Toolbars", "ToolbarClipboard");
            this.ribbonBarClipboard.OverflowButtonText = StiLocalization.Get("Toolbars", "ToolbarClipboard");
            this.ribbonBarFont.Header = StiLocalization.Get("Toolbars", "ToolbarFont");
            this.ribbonBarFont.OverflowButtonText = StiLocalization.Get("Toolbars", "ToolbarFont");

            // The rotation menu has five fixed angles, 0, 45, 90, 180 and 270, each named by its
            // own PropertyEnum key.
            this.menuItemRotateAngle0.Header = StiLocalization.Get("PropertyEnum", "StiAngleAngle0");
            this.menuItemRotateAngle45.Header = StiLocalization.Get("PropertyEnum", "StiAngleAngle45");
            this.menuItemRotateAngle90.Header = StiLocalization.Get("PropertyEnum", "StiAngleAngle90");
            this.menuItemRotateAngle180.Header = StiLocalization.Get("PropertyEnum", "StiAngleAngle180");
            this.menuItemRotateAngle270.Header = StiLocalization.Get("PropertyEnum", "StiAngleAngle270");

            this.ribbonBarAlignment.Header = StiLocalization.Get("Toolbars", "ToolbarAlignment");
            this.ribbonBarAlignment.OverflowButtonText = StiLocalization.Get("Toolbars", "ToolbarAlignment");

            //menus
            this.menuItemBorderStyleDash.Header = StiLocalization.Get("PropertyEnum", "StiPenStyleDash");
            // The border line-style menu items take their names from the pen-style enum keys, with
            // one key per item.
            this.menuItemBorderStyleDashDot.Header = StiLocalization.Get("PropertyEnum", "StiPenStyleDashDot");
            this.menuItemBorderStyleDashDotDot.Header = StiLocalization.Get("PropertyEnum", "StiPenStyleDashDotDot");
            this.menuItemBorderStyleDot.Header = StiLocalization.Get("PropertyEnum", "StiPenStyleDot");
            this.menuItemBorderStyleDouble.Header = StiLocalization.Get("PropertyEnum", "StiPenStyleDouble");
            this.menuItemBorderStyleNone.Header = StiLocalization.Get("PropertyEnum", "StiPenStyleNone");
            this.menuItemBorderStyleSolid.Header = StiLocalization.Get("PropertyEnum", "StiPenStyleSolid");

            this.ribbonBarBorders.Header = StiLocalization.Get("Toolbars", "ToolbarBorders");
            this.ribbonBarBorders.OverflowButtonText = StiLocalization.Get("Toolbars", "ToolbarBorders");

            this.ribbonBarTextFormat.Header = StiLocalization.Get("Toolbars", "ToolbarTextFormat");
            this.ribbonBarTextFormat.OverflowButtonText = StiLocalization.Get("Toolbars", "ToolbarTextFormat");

            // The seven format-type menu items share the FormFormatEditor section, one key per
            // format kind.
            this.menuItemFormatGeneral.Header = StiLocalization.Get("FormFormatEditor", "General");
            this.menuItemFormatNumber.Header = StiLocalization.Get("FormFormatEditor", "Number");
            this.menuItemFormatCurrency.Header = StiLocalization.Get("FormFormatEditor", "Currency");
            this.menuItemFormatDate.Header = StiLocalization.Get("FormFormatEditor", "Date");
            this.menuItemFormatTime.Header = StiLocalization.Get("FormFormatEditor", "Time");
            this.menuItemFormatPercentage.Header = StiLocalization.Get("FormFormatEditor", "Percentage");
            this.menuItemFormatBoolean.Header = StiLocalization.Get("FormFormatEditor", "Boolean");


            // The Conditions label is set directly. The next two labels go through
            // designerControl.TextToTextBlock instead of a plain Text assignment. The Interaction
            // label uses Loc.GetMain rather than StiLocalization.
            this.biConditionsLabel.Text = StiLocalization.Get("Toolbars", "Conditions");
            this.designerControl.TextToTextBlock(this.biCopyStyleLabel, StiLocalization.Get("Toolbox", "Style"));
            this.designerControl.TextToTextBlock(this.biStyleDesignerLabel, StiLocalization.Get("Toolbars", "StyleDesigner"));
            this.biInteractionLabel.Text = Loc.GetMain("Interaction");

            this.ribbonBarStyle.Header = StiLocalization.Get("Toolbars", "ToolbarStyle");
            this.ribbonBarStyle.OverflowButtonText = StiLocalization.Get("Toolbars", "ToolbarStyle");

            // BuildStyles runs at this point, after the Style bar header and overflow text are set
            // and before the Insert tab strings are written.
            this.BuildStyles();

            // The Insert tab and its three groups follow, with each header taken from a different
            // localization section.
            this.tabDesignInsert.Header = StiLocalization.Get("PropertyMain", "Insert");
            this.ribbonBarNewItemGroups.Header = StiLocalization.Get("FormDictionaryDesigner", "NewItem");
            this.ribbonBarInsertGroups.Header = StiLocalization.Get("PropertyMain", "Categories");
            this.ribbonBarOtherGroups.Header = StiLocalization.Get("Report", "Components");

            this.tabDesignReport.Header = StiLocalization.Get("Components", "StiReport");
            // This is the one call that uses GetCleaned rather than Get.
            this.ribbonBarReportSetUpGroups.Header = StiLocalization.GetCleaned("MainMenu", "menuFileReportSetup");            
            // The page menu items get their headers next. Rename, Duplicate, Delete and the two
            // move items reuse generic Buttons keys.
            this.miPageNew.Header = StiLocalization.Get("MainMenu", "menuFilePageNew");
            this.miPageRename.Header = StiLocalization.Get("Buttons", "Rename");
            this.miPageDuplicate.Header = StiLocalization.Get("Buttons", "Duplicate");
            this.miPageDelete.Header = StiLocalization.Get("Buttons", "Delete");
            this.miPageMoveLeft.Header = StiLocalization.Get("Buttons", "MoveLeft");
            this.miPageMoveRight.Header = StiLocalization.Get("Buttons", "MoveRight");
            this.miPageSetup.Header = StiLocalization.Get("MainMenu", "menuFilePageSetup");

            // The Layout tab gets its header here, before the tooltip pass starts.
            this.tabDesignLayout.Header = StiLocalization.Get("Toolbars", "TabLayout");
                        
            //tooltips
            var tooltips = designerControl.ToolTipService;

            //Clipboard
            tooltips.SetDesignerToolTip(this.buttonCut, ribbonBarClipboard, StiLocalization.Get("MainMenu", "menuEditCut"), null, "menuEditCut", " (Ctrl + X)", StiHelpProvider.Designer.RibbonTabHomeClipboard);
            // Each SetDesignerToolTip call passes, in order, the target control, the ribbon bar it
            // belongs to, the localized title, null, a key string and an extra string. It ends
            // with a help topic. Here the extra string is a shortcut suffix with a leading space.
            // In other calls it is an image file name or null. Unlike the labels above, these
            // titles keep any '&'.
            tooltips.SetDesignerToolTip(this.buttonCopy, ribbonBarClipboard, StiLocalization.Get("MainMenu", "menuEditCopy"), null, "menuEditCopy", " (Ctrl + C)", StiHelpProvider.Designer.RibbonTabHomeClipboard);
            tooltips.SetDesignerToolTip(this.buttonPaste, ribbonBarClipboard, StiLocalization.Get("MainMenu", "menuEditPaste"), null, "menuEditPaste", " (Ctrl + V)", StiHelpProvider.Designer.RibbonTabHomeClipboard);
            tooltips.SetDesignerToolTip(this.buttonDelete, ribbonBarClipboard, StiLocalization.Get("MainMenu", "menuEditDelete"), null, "menuEditDelete", " (Del)", StiHelpProvider.Designer.RibbonTabHomeClipboard);

            //Font
            tooltips.SetDesignerToolTip(this.comboBoxFont, ribbonBarFont, StiLocalization.Get("Toolbars", "FontName"), null, "FontName", null, StiHelpProvider.Designer.RibbonTabHomeFont);
            // In the Font group, only Bold, Italic and Underline carry shortcut suffixes. Font
            // name and size, Strikeout, text colour, Grow, Shrink and Clear Contents pass null.
            tooltips.SetDesignerToolTip(this.comboBoxFontSize, ribbonBarFont, StiLocalization.Get("Toolbars", "FontSize"), null, "FontSize", null, StiHelpProvider.Designer.RibbonTabHomeFont);
            tooltips.SetDesignerToolTip(this.buttonFontBold, ribbonBarFont, StiLocalization.Get("Toolbars", "FontStyleBold"), null, "FontStyleBold", " (Ctrl + B)", StiHelpProvider.Designer.RibbonTabHomeFont);
            tooltips.SetDesignerToolTip(this.buttonFontItalic, ribbonBarFont, StiLocalization.Get("Toolbars", "FontStyleItalic"), null, "FontStyleItalic", " (Ctrl + I)", StiHelpProvider.Designer.RibbonTabHomeFont);
            tooltips.SetDesignerToolTip(this.buttonFontUnderline, ribbonBarFont, StiLocalization.Get("Toolbars", "FontStyleUnderline"), null, "FontStyleUnderline", " (Ctrl + U)", StiHelpProvider.Designer.RibbonTabHomeFont);
            // Strikeout takes its title from the PropertyMain section, but its key string
            // "FontStyleStrikeout" follows the Toolbars naming of its neighbours.
            tooltips.SetDesignerToolTip(this.buttonFontStrikeout, ribbonBarFont, StiLocalization.Get("PropertyMain", "FontStrikeout"), null, "FontStyleStrikeout", null, StiHelpProvider.Designer.RibbonTabHomeFont);
            tooltips.SetDesignerToolTip(this.colorButtonTextBrush, ribbonBarFont, StiLocalization.Get("PropertyMain", "TextColor"), null, "TextColor", null, StiHelpProvider.Designer.RibbonTabHomeFont);
            tooltips.SetDesignerToolTip(this.buttonFontGrow, ribbonBarFont, StiLocalization.Get("Toolbars", "FontGrow"), null, "FontGrow", null, StiHelpProvider.Designer.RibbonTabHomeFont);
            tooltips.SetDesignerToolTip(this.buttonFontShrink, ribbonBarFont, StiLocalization.Get("Toolbars", "FontShrink"), null, "FontShrink", null, StiHelpProvider.Designer.RibbonTabHomeFont);
            tooltips.SetDesignerToolTip(this.buttonClearContents, ribbonBarFont, StiLocalization.Get("MainMenu", "menuEditClearContents"), null, "menuEditClearContents", null, StiHelpProvider.Designer.RibbonTabHomeFont);
            // The text colour button localizes its own content after its tooltip is attached.
            this.colorButtonTextBrush.Localize();

            //Alignment
            tooltips.SetDesignerToolTip(this.buttonContentAlignLeft, ribbonBarAlignment, StiLocalization.Get("Toolbars", "AlignLeft"), null, "AlignLeft", " (Ctrl + L)", StiHelpProvider.Designer.RibbonTabHomeAlignment);
            // Of the alignment buttons, only the four horizontal ones have shortcuts: Ctrl+L,
            // Ctrl+E, Ctrl+R and Ctrl+J. Top, Middle and Bottom pass null.
            tooltips.SetDesignerToolTip(this.buttonContentAlignCenter, ribbonBarAlignment, StiLocalization.Get("Toolbars", "AlignCenter"), null, "AlignCenter", " (Ctrl + E)", StiHelpProvider.Designer.RibbonTabHomeAlignment);
            tooltips.SetDesignerToolTip(this.buttonContentAlignRight, ribbonBarAlignment, StiLocalization.Get("Toolbars", "AlignRight"), null, "AlignRight", " (Ctrl + R)", StiHelpProvider.Designer.RibbonTabHomeAlignment);
            tooltips.SetDesignerToolTip(this.buttonContentAlignWidth, ribbonBarAlignment, StiLocalization.Get("Toolbars", "AlignWidth"), null, "AlignWidth", " (Ctrl + J)", StiHelpProvider.Designer.RibbonTabHomeAlignment);
            tooltips.SetDesignerToolTip(this.buttonContentAlignTop, ribbonBarAlignment, StiLocalization.Get("Toolbars", "AlignTop"), null, "AlignTop", null, StiHelpProvider.Designer.RibbonTabHomeAlignment);
            tooltips.SetDesignerToolTip(this.buttonContentAlignMiddle, ribbonBarAlignment, StiLocalization.Get("Toolbars", "AlignMiddle"), null, "AlignMiddle", null, StiHelpProvider.Designer.RibbonTabHomeAlignment);
            tooltips.SetDesignerToolTip(this.buttonContentAlignBottom, ribbonBarAlignment, StiLocalization.Get("Toolbars", "AlignBottom"), null, "AlignBottom", null, StiHelpProvider.Designer.RibbonTabHomeAlignment);
            // For Angle and WordWrap, the extra argument is an image file name instead of a
            // shortcut suffix.
            tooltips.SetDesignerToolTip(this.buttonRotateText, ribbonBarAlignment, StiLocalization.Get("PropertyMain", "Angle"), null, "Angle", "Angle.png", StiHelpProvider.Designer.RibbonTabHomeAlignment);
            tooltips.SetDesignerToolTip(this.buttonWordWrap, ribbonBarAlignment, StiLocalization.Get("PropertyMain", "WordWrap"), null, "WordWrap", "WordWrap.png", StiHelpProvider.Designer.RibbonTabHomeAlignment);
            tooltips.SetDesignerToolTip(this.buttonLineSpacing, ribbonBarAlignment, StiLocalization.Get("PropertyMain", "LineSpacing"), null, "LineSpacing", null, StiHelpProvider.Designer.RibbonTabHomeAlignment);

            //Borders
            tooltips.SetDesignerToolTip(this.buttonBorderAll, ribbonBarBorders, StiLocalization.Get("PropertyEnum", "StiBorderSidesAll"), null, "BorderSidesAll", null, StiHelpProvider.Designer.RibbonTabHomeBorders);
            // Each border-side button uses the StiBorderSides enum key for its title and the same
            // name without the "Sti" prefix as its key string.
            tooltips.SetDesignerToolTip(this.buttonBorderNone, ribbonBarBorders, StiLocalization.Get("PropertyEnum", "StiBorderSidesNone"), null, "BorderSidesNone", null, StiHelpProvider.Designer.RibbonTabHomeBorders);
            tooltips.SetDesignerToolTip(this.buttonBorderTop, ribbonBarBorders, StiLocalization.Get("PropertyEnum", "StiBorderSidesTop"), null, "BorderSidesTop", null, StiHelpProvider.Designer.RibbonTabHomeBorders);
            tooltips.SetDesignerToolTip(this.buttonBorderLeft, ribbonBarBorders, StiLocalization.Get("PropertyEnum", "StiBorderSidesLeft"), null, "BorderSidesLeft", null, StiHelpProvider.Designer.RibbonTabHomeBorders);
            tooltips.SetDesignerToolTip(this.buttonBorderBottom, ribbonBarBorders, StiLocalization.Get("PropertyEnum", "StiBorderSidesBottom"), null, "BorderSidesBottom", null, StiHelpProvider.Designer.RibbonTabHomeBorders);
            tooltips.SetDesignerToolTip(this.buttonBorderRight, ribbonBarBorders, StiLocalization.Get("PropertyEnum", "StiBorderSidesRight"), null, "BorderSidesRight", null, StiHelpProvider.Designer.RibbonTabHomeBorders);
            tooltips.SetDesignerToolTip(this.buttonBorderShadow, ribbonBarBorders, StiLocalization.Get("PropertyMain", "Shadow"), null, "Shadow", null, StiHelpProvider.Designer.RibbonTabHomeBorders);
            // The fill and border colour buttons, like the text colour button, are localized
            // themselves right after the Borders tooltips are set.
            tooltips.SetDesignerToolTip(this.colorButtonFillBrush, ribbonBarBorders, StiLocalization.Get("PropertyMain", "Background"), null, "Background", null, StiHelpProvider.Designer.RibbonTabHomeBorders);
            tooltips.SetDesignerToolTip(this.colorButtonBorderColor, ribbonBarBorders, StiLocalization.Get("PropertyMain", "BorderColor"), null, "BorderColor", null, StiHelpProvider.Designer.RibbonTabHomeBorders);
            tooltips.SetDesignerToolTip(this.buttonBorderStyle, ribbonBarBorders, StiLocalization.Get("PropertyMain", "BorderStyle"), null, "BorderStyle", null, StiHelpProvider.Designer.RibbonTabHomeBorders);
            this.colorButtonFillBrush.Localize();
            this.colorButtonBorderColor.Localize();

            //TextFormat
            tooltips.SetDesignerToolTip(this.buttonCurrencySymbol, ribbonBarTextFormat, StiLocalization.Get("FormFormatEditor", "CurrencySymbol"), null, "CurrencySymbol", null, StiHelpProvider.Designer.RibbonTabHomeFormatText);
            // The currency-symbol and date-time buttons take their titles from FormFormatEditor.
            // The general text-format button reuses the Toolbars header string of its bar.
            tooltips.SetDesignerToolTip(this.buttonDateTimeFormat, ribbonBarTextFormat, StiLocalization.Get("FormFormatEditor", "DateTimeFormat"), null, "DateTimeFormat", null, StiHelpProvider.Designer.RibbonTabHomeFormatText);
            tooltips.SetDesignerToolTip(this.buttonTextFormat, ribbonBarTextFormat, StiLocalization.Get("Toolbars", "ToolbarTextFormat"), null, "TextFormat", null, StiHelpProvider.Designer.RibbonTabHomeFormatText);

            //Style
            tooltips.SetDesignerToolTip(this.buttonConditions, ribbonBarStyle, StiLocalization.Get("Toolbars", "Conditions"), null, "biConditions", null, StiHelpProvider.Report.ConditionalFormatting);
            // The help topics in the Style group differ. Conditions, Style Designer and
            // Interaction point to Report help topics, and Copy Style points to the designer
            // main-menu topic.
            tooltips.SetDesignerToolTip(this.buttonCopyStyle, ribbonBarStyle, StiLocalization.Get("HelpDesigner", "CopyStyle"), null, "CopyStyle", null, StiHelpProvider.Designer.RibbonMainMenu);
            tooltips.SetDesignerToolTip(this.buttonStyleDesigner, ribbonBarStyle, StiLocalization.Get("Toolbars", "StyleDesigner"), null, "StyleDesigner", null, StiHelpProvider.Report.StyleDesigner);
            tooltips.SetDesignerToolTip(this.buttonInteraction, ribbonBarStyle, StiLocalization.Get("PropertyMain", "Interaction"), null, "Interaction", null, StiHelpProvider.Report.Interaction);

            //Page Setup
            tooltips.SetDesignerToolTip(this.menuMargins, ribbonBarPageSetup, StiLocalization.Get("FormPageSetup", "Margins"), null, "Margins", null, StiHelpProvider.Designer.RibbonTabPageSetup);
            // The Page Setup tooltips attach to ribbonBarPageSetup here, before that bar's own
            // strings are set by LocalizeBarPageSetup at the end of this method. Columns again
            // passes an image name.
            tooltips.SetDesignerToolTip(this.menuOrientation, ribbonBarPageSetup, StiLocalization.Get("FormPageSetup", "Orientation"), null, "Orientation", null, StiHelpProvider.Designer.RibbonTabPageSetup);
            tooltips.SetDesignerToolTip(this.menuPageSize, ribbonBarPageSetup, StiLocalization.Get("PropertyMain", "Size"), null, "PageSize", null, StiHelpProvider.Designer.RibbonTabPageSetup);
            tooltips.SetDesignerToolTip(this.menuColumns, ribbonBarPageSetup, StiLocalization.Get("FormPageSetup", "Columns"), null, "Columns", "Columns.png", StiHelpProvider.Designer.RibbonTabPageSetup);

            //View
            tooltips.SetDesignerToolTip(this.biViewShowGrid, ribbonBarViewOptions, StiLocalization.Get("MainMenu", "menuViewShowGrid"), null, "menuViewShowGrid", null, StiHelpProvider.Designer.RibbonTabPageViewingOptions);
            // Each View option shares the RibbonTabPageViewingOptions help topic. All but Grid
            // Mode use a MainMenu title key that matches the key string passed.
            tooltips.SetDesignerToolTip(this.biViewAlignToGrid, ribbonBarViewOptions, StiLocalization.Get("MainMenu", "menuViewAlignToGrid"), null, "menuViewAlignToGrid", null, StiHelpProvider.Designer.RibbonTabPageViewingOptions);
            tooltips.SetDesignerToolTip(this.biGridMode, ribbonBarViewOptions, StiLocalization.Get("FormOptions", "GridMode"), null, "GridMode", null, StiHelpProvider.Designer.RibbonTabPageViewingOptions);
            tooltips.SetDesignerToolTip(this.biViewShowHeaders, ribbonBarViewOptions, StiLocalization.Get("MainMenu", "menuViewShowHeaders"), null, "menuViewShowHeaders", null, StiHelpProvider.Designer.RibbonTabPageViewingOptions);
            tooltips.SetDesignerToolTip(this.biViewShowOrder, ribbonBarViewOptions, StiLocalization.Get("MainMenu", "menuViewShowOrder"), null, "menuViewShowOrder", null, StiHelpProvider.Designer.RibbonTabPageViewingOptions);
            tooltips.SetDesignerToolTip(this.biViewShowRulers, ribbonBarViewOptions, StiLocalization.Get("MainMenu", "menuViewShowRulers"), null, "menuViewShowRulers", null, StiHelpProvider.Designer.RibbonTabPageViewingOptions);
            tooltips.SetDesignerToolTip(this.biQuickInfo, ribbonBarViewOptions, StiLocalization.Get("MainMenu", "menuViewQuickInfo"), null, "menuViewQuickInfo", null, StiHelpProvider.Designer.RibbonTabPageViewingOptions);

            #region Page
            // Of all the fields used here, only ribbonPageLayout is null-checked. When it is
            // absent, the pass continues and only that part's own strings stay unset.
            if (this.ribbonPageLayout != null)
            {
                this.ribbonPageLayout.Localize();
            }
            // The Page tab header is set whether or not ribbonPageLayout exists.
            this.tabDesignPage.Header = StiLocalization.Get("Toolbars", "TabPage");

            // The Page Setup bar is localized last through its own method, after its tooltips were
            // attached above.
            this.LocalizeBarPageSetup();
            #endregion
        }
        #endregion
    }
}
