/*
 * Puts localized text onto the designer's ribbon: tooltips for the ribbon buttons, labels for the
 * main-menu items, captions and overflow texts for the ribbon groups, and headers for the
 * rotate-angle and line-spacing menu items. Each method reads strings from StiLocalization by a
 * category and a key and writes them straight onto named controls. No method keeps state or
 * depends on another, so they can run in any order and can be rerun to overwrite earlier text.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Threading;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Wpf.Designer;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Drawing;
using Newtonsoft.Json;
using Stimulsoft.Editor;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf;
using Newtonsoft.Json.Converters;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiWpfDesignerControl : UserControl, Stimulsoft.Report.Wpf.Designer.IStiWpfDesignerControl
    {
        #region Localization
        /// <summary>
        /// Gives each ribbon button a designer tooltip through ToolTipService.SetDesignerToolTip.
        /// Most calls pass the button, the ribbon bar it belongs to, a localized caption, null, a
        /// key string, an optional shortcut suffix and a help link. The buttons are handled group
        /// by group, and each group points at one shared help topic.
        /// </summary>
        public void LocalizeToolTip()
        {
            // helpLink is reassigned before each group, so every button in a group shares that
            // group's help topic. A button added to a group must be placed after that group's
            // reassignment or it picks up the previous group's link.
            var helpLink = StiHelpProvider.Designer.RibbonTabHomeClipboard;

            //Ribbon Clipboard Bar
            ToolTipService.SetDesignerToolTip(biCut, ribbonBarClipboard, StiLocalization.Get("MainMenu", "menuEditCut"), null, "menuEditCut", " (Ctrl + X)", helpLink);
            // The shortcut text is passed as its own argument rather than being part of the
            // localized caption. Translations therefore never need to carry the key combination.
            ToolTipService.SetDesignerToolTip(biCopy, ribbonBarClipboard, StiLocalization.Get("MainMenu", "menuEditCopy"), null, "menuEditCopy", " (Ctrl + C)", helpLink);
            ToolTipService.SetDesignerToolTip(biPaste, ribbonBarClipboard, StiLocalization.Get("MainMenu", "menuEditPaste"), null, "menuEditPaste", " (Ctrl + V)", helpLink);
            ToolTipService.SetDesignerToolTip(biDelete, ribbonBarClipboard, StiLocalization.Get("MainMenu", "menuEditDelete"), null, "menuEditDelete", " (Del)", helpLink);

            //Ribbon Font Bar
            helpLink = StiHelpProvider.Designer.RibbonTabHomeFont;

            // The font name and font size combo boxes have no shortcut, so null is passed where
            // the buttons below pass a suffix such as " (Ctrl + B)".
            ToolTipService.SetDesignerToolTip(cbFont, ribbonBarFont, StiLocalization.Get("Toolbars", "FontName"), null, "FontName", null, helpLink);
            ToolTipService.SetDesignerToolTip(cbFontSize, ribbonBarFont, StiLocalization.Get("Toolbars", "FontSize"), null, "FontSize", null, helpLink);
            ToolTipService.SetDesignerToolTip(biFontBold, ribbonBarFont, StiLocalization.Get("Toolbars", "FontStyleBold"), null, "FontStyleBold", " (Ctrl + B)", helpLink);
            ToolTipService.SetDesignerToolTip(biFontItalic, ribbonBarFont, StiLocalization.Get("Toolbars", "FontStyleItalic"), null, "FontStyleItalic", " (Ctrl + I)", helpLink);
            ToolTipService.SetDesignerToolTip(biFontUnderline, ribbonBarFont, StiLocalization.Get("Toolbars", "FontStyleUnderline"), null, "FontStyleUnderline", " (Ctrl + U)", helpLink);
            // Captions come from whichever localization category already holds the wording. Here
            // that is PropertyMain rather than Toolbars, while the key argument stays "TextColor".
            ToolTipService.SetDesignerToolTip(biTextBrush, ribbonBarFont, StiLocalization.Get("PropertyMain", "TextColor"), null, "TextColor", null, helpLink);
            ToolTipService.SetDesignerToolTip(biFontGrow, ribbonBarFont, StiLocalization.Get("Toolbars", "FontGrow"), null, "FontGrow", null, helpLink);
            ToolTipService.SetDesignerToolTip(biFontShrink, ribbonBarFont, StiLocalization.Get("Toolbars", "FontShrink"), null, "FontShrink", null, helpLink);
            ToolTipService.SetDesignerToolTip(biClearContents, ribbonBarFont, StiLocalization.Get("MainMenu", "menuEditClearContents"), null, "menuEditClearContents", null, helpLink);

            //Ribbon Alignment Bar
            helpLink = StiHelpProvider.Designer.RibbonTabHomeAlignment;

            // These text-alignment buttons use the plain keys "AlignLeft", "AlignCenter" and so
            // on. The component-alignment buttons further down reuse the same captions but need
            // different keys.
            ToolTipService.SetDesignerToolTip(biContentAlignLeft, ribbonBarAlignment, StiLocalization.Get("Toolbars", "AlignLeft"), null, "AlignLeft", " (Ctrl + L)", helpLink);
            ToolTipService.SetDesignerToolTip(biContentAlignCenter, ribbonBarAlignment, StiLocalization.Get("Toolbars", "AlignCenter"), null, "AlignCenter", " (Ctrl + E)", helpLink);
            ToolTipService.SetDesignerToolTip(biContentAlignRight, ribbonBarAlignment, StiLocalization.Get("Toolbars", "AlignRight"), null, "AlignRight", " (Ctrl + R)", helpLink);
            ToolTipService.SetDesignerToolTip(biContentAlignWidth, ribbonBarAlignment, StiLocalization.Get("Toolbars", "AlignWidth"), null, "AlignWidth", " (Ctrl + J)", helpLink);
            ToolTipService.SetDesignerToolTip(biContentAlignTop, ribbonBarAlignment, StiLocalization.Get("Toolbars", "AlignTop"), null, "AlignTop", null, helpLink);
            ToolTipService.SetDesignerToolTip(biContentAlignMiddle, ribbonBarAlignment, StiLocalization.Get("Toolbars", "AlignMiddle"), null, "AlignMiddle", null, helpLink);
            ToolTipService.SetDesignerToolTip(biContentAlignBottom, ribbonBarAlignment, StiLocalization.Get("Toolbars", "AlignBottom"), null, "AlignBottom", null, helpLink);
            // This overload takes one more string, "Angle.png", ahead of the help link. The same
            // form is used for the word-wrap and page-columns buttons.
            ToolTipService.SetDesignerToolTip(biRotateText, ribbonBarAlignment, StiLocalization.Get("PropertyMain", "Angle"), null, "Angle", null, "Angle.png", helpLink);
            ToolTipService.SetDesignerToolTip(biWordWrap, ribbonBarAlignment, StiLocalization.Get("PropertyMain", "WordWrap"), null, "WordWrap", null, "WordWrap.png", helpLink);
            ToolTipService.SetDesignerToolTip(biLineSpacing, ribbonBarAlignment, StiLocalization.Get("PropertyMain", "LineSpacing"), null, "LineSpacing", null, helpLink);

            //Ribbon Borders Bar
            helpLink = StiHelpProvider.Designer.RibbonTabHomeBorders;

            // Border captions come from the enum display names ("StiBorderSidesAll" and so on),
            // while the key argument drops the "Sti" prefix.
            ToolTipService.SetDesignerToolTip(biBorderAll, ribbonBarBorders, StiLocalization.Get("PropertyEnum", "StiBorderSidesAll"), null, "BorderSidesAll", null, helpLink);
            ToolTipService.SetDesignerToolTip(biBorderNone, ribbonBarBorders, StiLocalization.Get("PropertyEnum", "StiBorderSidesNone"), null, "BorderSidesNone", null, helpLink);
            ToolTipService.SetDesignerToolTip(biBorderTop, ribbonBarBorders, StiLocalization.Get("PropertyEnum", "StiBorderSidesTop"), null, "BorderSidesTop", null, helpLink);
            ToolTipService.SetDesignerToolTip(biBorderLeft, ribbonBarBorders, StiLocalization.Get("PropertyEnum", "StiBorderSidesLeft"), null, "BorderSidesLeft", null, helpLink);
            ToolTipService.SetDesignerToolTip(biBorderBottom, ribbonBarBorders, StiLocalization.Get("PropertyEnum", "StiBorderSidesBottom"), null, "BorderSidesBottom", null, helpLink);
            ToolTipService.SetDesignerToolTip(biBorderRight, ribbonBarBorders, StiLocalization.Get("PropertyEnum", "StiBorderSidesRight"), null, "BorderSidesRight", null, helpLink);
            ToolTipService.SetDesignerToolTip(biBorderShadow, ribbonBarBorders, StiLocalization.Get("PropertyMain", "Shadow"), null, "Shadow", null, helpLink);
            ToolTipService.SetDesignerToolTip(biFillBrush, ribbonBarBorders, StiLocalization.Get("PropertyMain", "Background"), null, "Background", null, helpLink);
            ToolTipService.SetDesignerToolTip(biBorderColor, ribbonBarBorders, StiLocalization.Get("PropertyMain", "BorderColor"), null, "BorderColor", null, helpLink);
            ToolTipService.SetDesignerToolTip(biBorderStyle, ribbonBarBorders, StiLocalization.Get("PropertyMain", "BorderStyle"), null, "BorderStyle", null, helpLink);

            //Ribbon TextFormat Bar
            helpLink = StiHelpProvider.Designer.RibbonTabHomeFormatText;
            // The text-format group sets helpLink, and the Style group below leaves it unchanged.
            ToolTipService.SetDesignerToolTip(biCurrencySymbol, ribbonBarTextFormat, StiLocalization.Get("FormFormatEditor", "CurrencySymbol"), null, "CurrencySymbol", null, helpLink);
            ToolTipService.SetDesignerToolTip(biDateTimeFormat, ribbonBarTextFormat, StiLocalization.Get("FormFormatEditor", "DateTimeFormat"), null, "DateTimeFormat", null, helpLink);
            ToolTipService.SetDesignerToolTip(biTextFormat, ribbonBarTextFormat, StiLocalization.Get("Toolbars", "ToolbarTextFormat"), null, "TextFormat", null, helpLink);

            //Ribbon Style Bar
            ToolTipService.SetDesignerToolTip(biConditions, ribbonBarStyle, StiLocalization.Get("Toolbars", "Conditions"), null, "biConditions", null, StiHelpProvider.Report.ConditionalFormatting);
            // The Style group passes its help links inline instead of through helpLink, so each of
            // its three buttons can point to a different topic. The conditions call above also
            // passes "biConditions" as its key, unlike the plain keys used elsewhere.
            ToolTipService.SetDesignerToolTip(biCopyStyle, ribbonBarStyle, StiLocalization.Get("HelpDesigner", "CopyStyle"), null, "CopyStyle", null, StiHelpProvider.Designer.RibbonMainMenu);
            ToolTipService.SetDesignerToolTip(biStyleDesigner, ribbonBarStyle, StiLocalization.Get("Toolbars", "StyleDesigner"), null, "StyleDesigner", null, StiHelpProvider.Report.StyleDesigner);

            //Ribbon Arrange Bar
            helpLink = StiHelpProvider.Designer.RibbonTabLayoutArrange;

            ToolTipService.SetDesignerToolTip(biAlign, ribbonBarArrange, StiLocalization.Get("Toolbars", "Align"), null, "Align", null, helpLink);
            ToolTipService.SetDesignerToolTip(biAlignToGrid, ribbonBarArrange, StiLocalization.Get("Toolbars", "AlignToGrid"), null, "AlignToGrid", null, helpLink);
            // The key is "ComponentSize" so that it differs from the page-size button's "PageSize"
            // key, even though both buttons show a size.
            ToolTipService.SetDesignerToolTip(biSize, ribbonBarArrange, StiLocalization.Get("Toolbars", "Size"), null, "ComponentSize", null, helpLink);
            ToolTipService.SetDesignerToolTip(biBringToFront, ribbonBarArrange, StiLocalization.Get("Toolbars", "BringToFront"), null, "BringToFront", null, helpLink);
            ToolTipService.SetDesignerToolTip(biSendToBack, ribbonBarArrange, StiLocalization.Get("Toolbars", "SendToBack"), null, "SendToBack", null, helpLink);
            ToolTipService.SetDesignerToolTip(biMoveForward, ribbonBarArrange, StiLocalization.Get("Toolbars", "MoveForward"), null, "MoveForward", null, helpLink);
            ToolTipService.SetDesignerToolTip(biMoveBackward, ribbonBarArrange, StiLocalization.Get("Toolbars", "MoveBackward"), null, "MoveBackward", null, helpLink);
            ToolTipService.SetDesignerToolTip(biLock, ribbonBarArrange, StiLocalization.Get("Toolbars", "Lock"), null, "Lock", null, helpLink);
            ToolTipService.SetDesignerToolTip(biLink, ribbonBarArrange, StiLocalization.Get("Toolbars", "Link"), null, "Link", null, helpLink);
            // From here the align sub-buttons pass PlacementMode.Right where the other calls pass
            // a ribbon bar. Their keys carry an "AlignComponent" prefix so they stay distinct from
            // the text-alignment keys above, while the captions are the same localized strings.
            ToolTipService.SetDesignerToolTip(biAlignLeft, PlacementMode.Right, StiLocalization.Get("Toolbars", "AlignLeft"), null, "AlignComponentLeft", null, helpLink);
            ToolTipService.SetDesignerToolTip(biAlignCenter, PlacementMode.Right, StiLocalization.Get("Toolbars", "AlignCenter"), null, "AlignComponentCenter", null, helpLink);
            ToolTipService.SetDesignerToolTip(biAlignRight, PlacementMode.Right, StiLocalization.Get("Toolbars", "AlignRight"), null, "AlignComponentRight", null, helpLink);
            ToolTipService.SetDesignerToolTip(biAlignTop, PlacementMode.Right, StiLocalization.Get("Toolbars", "AlignTop"), null, "AlignComponentTop", null, helpLink);
            ToolTipService.SetDesignerToolTip(biAlignMiddle, PlacementMode.Right, StiLocalization.Get("Toolbars", "AlignMiddle"), null, "AlignComponentMiddle", null, helpLink);
            ToolTipService.SetDesignerToolTip(biAlignBottom, PlacementMode.Right, StiLocalization.Get("Toolbars", "AlignBottom"), null, "AlignComponentBottom", null, helpLink);
            ToolTipService.SetDesignerToolTip(biMakeHorizontalSpacingEqual, PlacementMode.Right, StiLocalization.Get("Toolbars", "MakeHorizontalSpacingEqual"), null, "MakeHorizontalSpacingEqual", null, helpLink);
            ToolTipService.SetDesignerToolTip(biMakeVerticalSpacingEqual, PlacementMode.Right, StiLocalization.Get("Toolbars", "MakeVerticalSpacingEqual"), null, "MakeVerticalSpacingEqual", null, helpLink);
            ToolTipService.SetDesignerToolTip(biCenterVertically, PlacementMode.Right, StiLocalization.Get("Toolbars", "CenterVertically"), null, "CenterVertically", null, helpLink);
            ToolTipService.SetDesignerToolTip(biCenterHorizontally, PlacementMode.Right, StiLocalization.Get("Toolbars", "CenterHorizontally"), null, "CenterHorizontally", null, helpLink);

            //Ribbon PageSetup Bar
            helpLink = StiHelpProvider.Designer.RibbonTabPageSetup;

            // Margins, orientation and columns read from the FormPageSetup category, whereas the
            // page-size caption is the generic "Size" from PropertyMain.
            ToolTipService.SetDesignerToolTip(biMargins, ribbonBarPageSetup, StiLocalization.Get("FormPageSetup", "Margins"), null, "Margins", null, helpLink);
            ToolTipService.SetDesignerToolTip(biOrientation, ribbonBarPageSetup, StiLocalization.Get("FormPageSetup", "Orientation"), null, "Orientation", null, helpLink);
            ToolTipService.SetDesignerToolTip(biPageSize, ribbonBarPageSetup, StiLocalization.Get("PropertyMain", "Size"), null, "PageSize", null, helpLink);
            ToolTipService.SetDesignerToolTip(biColumns, ribbonBarPageSetup, StiLocalization.Get("FormPageSetup", "Columns"), null, "Columns", null, "Columns.png", helpLink);

            //Ribbon ViewOptions Bar
            helpLink = StiHelpProvider.Designer.RibbonTabPageViewingOptions;
            // Most view-option tooltips reuse the View menu strings under their own menu keys.
            // Grid mode instead comes from the FormOptions category.
            ToolTipService.SetDesignerToolTip(biViewShowGrid, ribbonBarViewOptions, StiLocalization.Get("MainMenu", "menuViewShowGrid"), null, "menuViewShowGrid", null, helpLink);
            ToolTipService.SetDesignerToolTip(biViewAlignToGrid, ribbonBarViewOptions, StiLocalization.Get("MainMenu", "menuViewAlignToGrid"), null, "menuViewAlignToGrid", null, helpLink);
            ToolTipService.SetDesignerToolTip(biGridMode, ribbonBarViewOptions, StiLocalization.Get("FormOptions", "GridMode"), null, "GridMode", null, helpLink);
            ToolTipService.SetDesignerToolTip(biViewShowHeaders, ribbonBarViewOptions, StiLocalization.Get("MainMenu", "menuViewShowHeaders"), null, "menuViewShowHeaders", null, helpLink);
            ToolTipService.SetDesignerToolTip(biViewShowOrder, ribbonBarViewOptions, StiLocalization.Get("MainMenu", "menuViewShowOrder"), null, "menuViewShowOrder", null, helpLink);
            ToolTipService.SetDesignerToolTip(biViewShowRulers, ribbonBarViewOptions, StiLocalization.Get("MainMenu", "menuViewShowRulers"), null, "menuViewShowRulers", null, helpLink);
            ToolTipService.SetDesignerToolTip(biQuickInfo, ribbonBarViewOptions, StiLocalization.Get("MainMenu", "menuViewQuickInfo"), null, "menuViewQuickInfo", null, helpLink);
        }

        /// <summary>
        /// Sets the main-menu item labels from the menu strings. Most labels strip every "&amp;"
        /// and every "..." first, so a value like "&amp;Open..." becomes "Open". Replace removes
        /// all occurrences, not just the first or last.
        /// </summary>
        public void LocalizeMainMenu()
        {
            biReportSave2010Label.Text = StiLocalization.Get("MainMenu", "menuFileSave").Replace("&", string.Empty).Replace("...", string.Empty);
            biGroupReportSaveAs2010Label.Text = StiLocalization.Get("MainMenu", "menuFileSaveAs").Replace("&", string.Empty).Replace("...", string.Empty);
            // Passing "" here has the same effect as string.Empty on the neighbouring lines.
            biReportPreview2010Label.Text = StiLocalization.Get("MainMenu", "menuFileReportPreview").Replace("&", "").Replace("...", "");
            // Share, Publish, Info and Help come from categories other than MainMenu and are
            // assigned without stripping.
            biShare2010Label.Text = StiLocalization.Get("Cloud", "ButtonShare");
            biPublish2010Label.Text = StiLocalization.Get("Buttons", "Publish");
            biClose2010Label.Text = StiLocalization.Get("MainMenu", "menuFileClose").Replace("&", string.Empty).Replace("...", string.Empty);
            biGroupInfo2010Label.Text = StiLocalization.Get("ReportInfo", "Info");
            biGroupOpen2010Label.Text = StiLocalization.Get("MainMenu", "menuFileOpen").Replace("&", string.Empty).Replace("...", string.Empty);
            biGroupNew2010Label.Text = StiLocalization.Get("MainMenu", "menuFileNew").Replace("&", string.Empty).Replace("...", string.Empty);
            biOptions2010Label.Text = StiLocalization.Get("MainMenu", "menuToolsOptions").Replace("&", string.Empty).Replace("...", string.Empty);
            biAbout2010Label.Text = StiLocalization.Get("MainMenu", "menuHelpAboutProgramm").Replace("&", string.Empty).Replace("...", string.Empty);
            biHelp2010Label.Text = StiLocalization.Get("Buttons", "Help");
        }

        /// <summary>
        /// Sets the clipboard button labels and the clipboard group's captions. Only "&amp;" is
        /// removed here; any "..." in these strings would stay visible on the labels.
        /// </summary>
        public void LocalizeBarClipboard()
        {
            biCutLabel.Text = StiLocalization.Get("MainMenu", "menuEditCut").Replace("&", string.Empty);
            biCopyLabel.Text = StiLocalization.Get("MainMenu", "menuEditCopy").Replace("&", string.Empty);
            biPasteLabel.Text = StiLocalization.Get("MainMenu", "menuEditPaste").Replace("&", string.Empty);
            biDeleteLabel.Text = StiLocalization.Get("MainMenu", "menuEditDelete").Replace("&", string.Empty);

            // The group header and its overflow button text are given the same localized string,
            // so the group shows the same name in both places.
            ribbonBarClipboard.Header = StiLocalization.Get("Toolbars", "ToolbarClipboard");
            ribbonBarClipboard.OverflowButtonText = StiLocalization.Get("Toolbars", "ToolbarClipboard");
        }

        /// <summary>
        /// Only the font group's captions are set here; the font controls carry no label text in
        /// this method.
        /// </summary>
        public void LocalizeBarFont()
        {
            ribbonBarFont.Header = StiLocalization.Get("Toolbars", "ToolbarFont");
            ribbonBarFont.OverflowButtonText = StiLocalization.Get("Toolbars", "ToolbarFont");
        }

        /// <summary>
        /// Sets the rotate-angle and line-spacing menu headers and the alignment group's captions.
        /// The angle names come from the StiAngle enum display strings with "&amp;" removed.
        /// </summary>
        public void LocalizeBarAlignment()
        {
            cmRotateAngle0.Header = StiLocalization.Get("PropertyEnum", "StiAngleAngle0").Replace("&", string.Empty);
            cmRotateAngle45.Header = StiLocalization.Get("PropertyEnum", "StiAngleAngle45").Replace("&", string.Empty);
            cmRotateAngle90.Header = StiLocalization.Get("PropertyEnum", "StiAngleAngle90").Replace("&", string.Empty);
            cmRotateAngle180.Header = StiLocalization.Get("PropertyEnum", "StiAngleAngle180").Replace("&", string.Empty);
            cmRotateAngle270.Header = StiLocalization.Get("PropertyEnum", "StiAngleAngle270").Replace("&", string.Empty);

            // Line-spacing headers are plain numbers, not localized strings. String interpolation
            // formats with the current culture, so the decimal separator follows it: 1 with "0.0"
            // gives "1.0" in one culture and "1,0" in another.
            cmLineSpacing1.Header = $"{1:0.0}";
            // Only 1.15 uses a two-digit format, because "0.0" would drop its second decimal.
            cmLineSpacing115.Header = $"{1.15:0.00}";
            cmLineSpacing15.Header = $"{1.5:0.0}";
            cmLineSpacing2.Header = $"{2:0.0}";
            cmLineSpacing25.Header = $"{2.5:0.0}";
            cmLineSpacing3.Header = $"{3:0.0}";

            ribbonBarAlignment.Header = StiLocalization.Get("Toolbars", "ToolbarAlignment");
            ribbonBarAlignment.OverflowButtonText = StiLocalization.Get("Toolbars", "ToolbarAlignment");
        }

        /// <summary>
        /// Only the borders group captions are set; the border buttons get text through their
        /// tooltips alone.
        /// </summary>
        public void LocalizeBarBorders()
        {
            ribbonBarBorders.Header = StiLocalization.Get("Toolbars", "ToolbarBorders");
            ribbonBarBorders.OverflowButtonText = StiLocalization.Get("Toolbars", "ToolbarBorders");
        }
        /// <summary>
        /// The same "ToolbarTextFormat" string also serves as the tooltip caption of the
        /// text-format button.
        /// </summary>
        public void LocalizeBarTextFormat()
        {
            ribbonBarTextFormat.Header = StiLocalization.Get("Toolbars", "ToolbarTextFormat");
            ribbonBarTextFormat.OverflowButtonText = StiLocalization.Get("Toolbars", "ToolbarTextFormat");
        }


        /// <summary>
        /// Sets the style group's labels and captions. The conditions label is assigned directly
        /// with "&amp;" removed, while the other two labels are set through TextToTextBlock.
        /// </summary>
        public void LocalizeBarStyles()
        {
            biConditionsLabel.Text = StiLocalization.Get("Toolbars", "Conditions").Replace("&", string.Empty);

            // The copy-style label uses the Toolbox "Style" string unchanged, while its tooltip
            // uses the HelpDesigner "CopyStyle" text.
            TextToTextBlock(biCopyStyleLabel, StiLocalization.Get("Toolbox", "Style"));
            TextToTextBlock(biStyleDesignerLabel, StiLocalization.Get("Toolbars", "StyleDesigner").Replace("&", string.Empty));

            // The header and overflow text share "ToolbarStyle", matching how every other group in
            // this file sets both properties.
            ribbonBarStyle.Header = StiLocalization.Get("Toolbars", "ToolbarStyle");
            ribbonBarStyle.OverflowButtonText = StiLocalization.Get("Toolbars", "ToolbarStyle");
        }
        #endregion
    }
}
