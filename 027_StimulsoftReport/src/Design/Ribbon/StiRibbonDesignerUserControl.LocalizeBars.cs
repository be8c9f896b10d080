/*
 * Sets localized captions and tooltips on the ribbon designer's page setup, watermark, view
 * options and quick-access items, reading each string from StiLocalization by a category and a
 * key. Each localize method only assigns Text or Tooltip on items that already exist, so the
 * methods are independent, and calling one again reassigns the same properties from the current
 * localization. Alongside them sit a helper that wraps a caption of two to four words onto two
 * lines, and two converters from combined content or text alignment to separate horizontal and
 * vertical alignments. A private ShowMoreInfo class groups flags, styles and default values into
 * one object.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Helpers;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Ribbon
{
    public partial class StiRibbonDesignerUserControl : UserControl, IStiVisualThemeControl
    {
        #region Properties
        /// <summary>
        /// Static, so one value is shared by every designer instance in the process; it starts as
        /// true.
        /// </summary>
        public static bool ShowQuickToolbar { get; set; } = true;
        #endregion

        #region Methods
        /// <summary>
        /// Captions for the page setup group: margins, orientation, size and column count buttons,
        /// plus the group title itself.
        /// </summary>
        public void LocalizeBarPageSetup()
        {
            biPageSetup.Text = StiLocalization.Get("FormPageSetup", "title");
            biMargins.Text = StiLocalization.Get("FormPageSetup", "Margins");
            biOrientation.Text = StiLocalization.Get("FormPageSetup", "Orientation");
            biOrientationPortrait.Text = StiLocalization.Get("FormPageSetup", "PageOrientationPortrait");
            biOrientationLandscape.Text = StiLocalization.Get("FormPageSetup", "PageOrientationLandscape");
            biPageSize.Text = StiLocalization.Get("PropertyMain", "Size");
            biColumns.Text = StiLocalization.Get("FormPageSetup", "Columns");
            biColumnsOne.Text = StiLocalization.Get("FormDesigner", "ColumnsOne");
            biColumnsTwo.Text = StiLocalization.Get("FormDesigner", "ColumnsTwo");
            biColumnsThree.Text = StiLocalization.Get("FormDesigner", "ColumnsThree");

            // The tooltips reuse the same keys as the captions, so each orientation and column
            // button shows the same text on hover as on its face.
            biOrientationPortrait.Tooltip = StiLocalization.Get("FormPageSetup", "PageOrientationPortrait");
            biOrientationLandscape.Tooltip = StiLocalization.Get("FormPageSetup", "PageOrientationLandscape");
            biColumnsOne.Tooltip = StiLocalization.Get("FormDesigner", "ColumnsOne");
            biColumnsTwo.Tooltip = StiLocalization.Get("FormDesigner", "ColumnsTwo");
            biColumnsThree.Tooltip = StiLocalization.Get("FormDesigner", "ColumnsThree");

            // The ribbon bar's own title comes from the Toolbars category, not FormPageSetup like
            // most items above.
            ribbonBarPageSetup.Text = StiLocalization.Get("Toolbars", "ToolbarPageSetup");
        }

        /// <summary>
        /// Only the watermark settings button is localized here.
        /// </summary>
        public void LocalizeBarWatermarkText()
        {
            biWatermarkSettings.Text = StiLocalization.Get("PropertyMain", "Watermark");
        }

        /// <summary>
        /// Captions for the grid mode, view toggles, quick info choices and docking panels menu,
        /// then the ribbon bar title.
        /// </summary>
        public void LocalizeBarViewOptions()
        {
            biGridMode.Text = StiLocalization.Get("FormOptions", "GridMode");
            biGridModeDotes.Text = StiLocalization.Get("FormOptions", "GridDots");
            biGridModeLines.Text = StiLocalization.Get("FormOptions", "GridLines");

            biViewAlignToGrid.Text = StiLocalization.Get("MainMenu", "menuViewAlignToGrid");
            biViewShowGrid.Text = StiLocalization.Get("MainMenu", "menuViewShowGrid");
            biViewShowSmartGuides.Text = StiLocalization.Get("FormOptions", "ShowSmartGuides");
            biViewShowHeaders.Text = StiLocalization.Get("MainMenu", "menuViewShowHeaders");
            biViewShowOrder.Text = StiLocalization.Get("MainMenu", "menuViewShowOrder");
            biViewShowRulers.Text = StiLocalization.Get("MainMenu", "menuViewShowRulers");

            biQuickInfo.Text = StiLocalization.Get("MainMenu", "menuViewQuickInfo");
            biQuickInfoNone.Text = StiLocalization.Get("MainMenu", "menuViewQuickInfoNone");
            biQuickInfoShowComponentsNames.Text = StiLocalization.Get("MainMenu", "menuViewQuickInfoShowComponentsNames");
            biQuickInfoShowAliases.Text = StiLocalization.Get("MainMenu", "menuViewQuickInfoShowAliases");
            biQuickInfoShowContent.Text = StiLocalization.Get("MainMenu", "menuViewQuickInfoShowContent");
            biQuickInfoShowFields.Text = StiLocalization.Get("MainMenu", "menuViewQuickInfoShowFields");
            biQuickInfoShowFieldsOnly.Text = StiLocalization.Get("MainMenu", "menuViewQuickInfoShowFieldsOnly");
            biQuickInfoShowEvents.Text = StiLocalization.Get("MainMenu", "menuViewQuickInfoShowEvents");
            biQuickInfoOverlay.Text = StiLocalization.Get("MainMenu", "menuViewQuickInfoOverlay");
            biDockingPanels.Text = StiLocalization.Get("FormDesigner", "DockingPanels");
            ribbonBarViewOptions.Text = StiLocalization.Get("Toolbars", "ToolbarViewOptions");

            // Docking panel sub-items get no localization key; a button whose Tag is a
            // StiPanelService takes that service's ServiceName, and a button with any other Tag,
            // or none, keeps its current text.
            foreach (ButtonItem button in biDockingPanels.SubItems)
            {
                var service = button.Tag as StiPanelService;
                if (service != null)
                    button.Text = service.ServiceName;
            }
        }

        /// <summary>
        /// Only tooltips are set here, for the quick save and share buttons; their captions are
        /// left as they are.
        /// </summary>
        public void LocalizeQuickBar()
        {
            biQuickReportSave.Tooltip = StiLocalization.Get("MainMenu", "menuFileReportSave");
            biShare.Tooltip = StiLocalization.Get("Cloud", "ShareWindowTitleNew");
        }

        /// <summary>
        /// Splits on single spaces and inserts a line break: after the first word when there are
        /// two pieces, after the second when there are three or four. For example "Show Smart
        /// Guides" becomes "Show Smart \r\nGuides", keeping a space before the break. Text with no
        /// space or more than four pieces comes back unchanged. Double spaces yield empty pieces
        /// that still count, so "a  b" has three pieces and becomes "a  \r\nb". The text must not
        /// be null, since Contains is called on it.
        /// </summary>
        public string BreakTextToLines(string text)
        {
            if (text.Contains(" "))
            {
                var spaces = text.Split(' ');
                if (spaces.Length == 4)
                    return spaces[0] + ' ' + spaces[1] + " \r\n" + spaces[2] + ' ' + spaces[3];
                if (spaces.Length == 3)
                    return spaces[0] + ' ' + spaces[1] + " \r\n" + spaces[2];
                if (spaces.Length == 2)
                    return spaces[0] + " \r\n" + spaces[1];
            }
            return text;
        }

        /// <summary>
        /// Maps each of the nine content alignments to a horizontal value (Left, Center, Right) and
        /// a vertical value (Top, Center, Bottom), written through the ref parameters as boxed
        /// objects. A value outside these nine cases leaves both ref arguments as the caller passed
        /// them.
        /// </summary>
        private static void ConvertContentAlignmentToHorAndVertAlignment(StiContentAlignment contentAlignment, ref object horAlignObj, ref object vertAlignObj)
        {
            switch (contentAlignment)
            {
                case StiContentAlignment.TopLeft:
                    horAlignObj = StiHorAlignment.Left;
                    vertAlignObj = StiVertAlignment.Top;
                    break;

                case StiContentAlignment.TopCenter:
                    horAlignObj = StiHorAlignment.Center;
                    vertAlignObj = StiVertAlignment.Top;
                    break;

                case StiContentAlignment.TopRight:
                    horAlignObj = StiHorAlignment.Right;
                    vertAlignObj = StiVertAlignment.Top;
                    break;

                case StiContentAlignment.MiddleLeft:
                    horAlignObj = StiHorAlignment.Left;
                    vertAlignObj = StiVertAlignment.Center;
                    break;

                case StiContentAlignment.MiddleCenter:
                    horAlignObj = StiHorAlignment.Center;
                    vertAlignObj = StiVertAlignment.Center;
                    break;

                case StiContentAlignment.MiddleRight:
                    horAlignObj = StiHorAlignment.Right;
                    vertAlignObj = StiVertAlignment.Center;
                    break;

                case StiContentAlignment.BottomLeft:
                    horAlignObj = StiHorAlignment.Left;
                    vertAlignObj = StiVertAlignment.Bottom;
                    break;

                case StiContentAlignment.BottomCenter:
                    horAlignObj = StiHorAlignment.Center;
                    vertAlignObj = StiVertAlignment.Bottom;
                    break;

                case StiContentAlignment.BottomRight:
                    horAlignObj = StiHorAlignment.Right;
                    vertAlignObj = StiVertAlignment.Bottom;
                    break;
            }
        }

        /// <summary>
        /// Left and Center map to the same horizontal values; every other text alignment, Right
        /// included, falls through to Right.
        /// </summary>
        private static StiHorAlignment ConvertTextAlignmentToHorAlignment(StiTextAlignment textAlignment)
        {
            switch (textAlignment)
            {
                case StiTextAlignment.Left:
                    return StiHorAlignment.Left;

                case StiTextAlignment.Center:
                    return StiHorAlignment.Center;

            }
            return StiHorAlignment.Right;
        }   
        #endregion 
    
        #region ShowMoreInfo
        /// <summary>
        /// Private nested holder for one set of display options: flags that each mark a single kind
        /// of content, the chosen gauge type, a selected style and a style list.
        /// </summary>
        private class ShowMoreInfo
        {
            public bool IsCrossTabOnly { get; set; }
            public bool IsChartOnly { get; set; }
            public bool IsGaugeOnly { get; set; }
            public bool IsMapOnly { get; set; }
            public bool IsDialogOnly { get; set; }
            public bool IsTableOnly { get; set; }
            public bool IsCompsOnly { get; set; }
            /// <summary>
            /// Nullable, so it stays null until a gauge type is assigned.
            /// </summary>
            public StiGaugeType? GaugeType { get; set; }
            public StiBaseStyle SelectedStyle { get; set; }
            public List<StiBaseStyle> styles { get; set; }
            
            /// <summary>
            /// These three start with fixed defaults (map ident "USA", linear progress mode, circle
            /// indicator icon) that hold unless a caller sets them.
            /// </summary>
            public string MapIdent { get; set; } = "USA";
            public StiProgressElementMode ProgressMode { get; set; } = StiProgressElementMode.Linear;
            public StiFontIcons IndicatorFontIcons { get; set; } = StiFontIcons.Circle;
        }
        #endregion
    }
}
