/*
 * Sets the captions and tooltips of the ribbon's page-setup, watermark, view-options and
 * quick-access items from StiLocalization, using a group name and a key for each string. It also
 * holds small helpers: one wraps a short caption onto two lines, and two turn a combined content
 * or text alignment into separate horizontal and vertical alignment values. The Localize methods
 * only assign strings and do not depend on each other, so they can run in any order. A private
 * settings holder and a static toolbar flag with fixed defaults are declared here as well.
 */
#region Using

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Server;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report;
using Stimulsoft.Report.Controls;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Panels;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Styles;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design.Dictionary;
using Stimulsoft.Base.Drawing.Design;

#endregion

namespace Stimulsoft.Report.Design.Ribbon
{
    public partial class StiRibbonDesignerUserControl
    {
        #region class ShowMoreInfo
        /// <summary>
        /// Bundle of display options with fixed starting values: every Is*Only flag is false, no
        /// style or style list is set, the map ident is "USA", the progress mode is Circle and the
        /// indicator icon is Checkmark.
        /// </summary>
        private class ShowMoreInfo
        {
            public bool IsCrossTabOnly { get; set; } = false;
            public bool IsChartOnly { get; set; } = false;
            public bool IsGaugeOnly { get; set; } = false;
            public bool IsMapOnly { get; set; } = false;
            public bool IsDialogOnly { get; set; } = false;
            public bool IsTableOnly { get; set; } = false;
            public bool IsCompsOnly { get; set; } = false;
            /// <summary>
            /// Nullable, so it stays null until a gauge type is assigned, and an unset value can be
            /// told apart from any real gauge type.
            /// </summary>
            public StiGaugeType? GaugeType { get; set; } = null;
            public StiBaseStyle SelectedStyle { get; set; } = null;
            public List<StiBaseStyle> styles { get; set; } = null;
            public string MapIdent { get; set; } = "USA";
            public StiProgressElementMode ProgressMode { get; set; } = StiProgressElementMode.Circle;
            public StiFontIcons IndicatorFontIcons { get; set; } = StiFontIcons.Checkmark;
        }
        #endregion

        /// <summary>
        /// Static, so one value is shared by every instance of the control; it starts as true.
        /// </summary>
        public static bool ShowQuickToolbar { get; set; } = true;

        /// <summary>
        /// The portrait, landscape and column buttons reuse their caption string as their tooltip,
        /// so both read the same localized text.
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

            biOrientationPortrait.Tooltip = StiLocalization.Get("FormPageSetup", "PageOrientationPortrait");
            biOrientationLandscape.Tooltip = StiLocalization.Get("FormPageSetup", "PageOrientationLandscape");
            biColumnsOne.Tooltip = StiLocalization.Get("FormDesigner", "ColumnsOne");
            biColumnsTwo.Tooltip = StiLocalization.Get("FormDesigner", "ColumnsTwo");
            biColumnsThree.Tooltip = StiLocalization.Get("FormDesigner", "ColumnsThree");

            ribbonBarPageSetup.Text = StiLocalization.Get("Toolbars", "ToolbarPageSetup");
        }

        /// <summary>
        /// Only the watermark settings button is localized here; its caption is taken from the
        /// PropertyMain group.
        /// </summary>
        public void LocalizeBarWatermarkText()
        {
            biWatermarkSettings.Text = StiLocalization.Get("PropertyMain", "Watermark");
        }

        public void LocalizeBarViewOptions()
        {
            this.biGridMode.Text = StiLocalization.Get("FormOptions", "GridMode");
            this.biGridModeDotes.Text = StiLocalization.Get("FormOptions", "GridDots");
            this.biGridModeLines.Text = StiLocalization.Get("FormOptions", "GridLines");
            this.biViewAlignToGrid.Text = StiLocalization.Get("MainMenu", "menuViewAlignToGrid");
            this.biViewShowGrid.Text = StiLocalization.Get("MainMenu", "menuViewShowGrid");
            this.biViewShowSmartGuides.Text = StiLocalization.Get("FormOptions", "ShowSmartGuides");
            this.biViewShowHeaders.Text = StiLocalization.Get("MainMenu", "menuViewShowHeaders");
            this.biViewShowOrder.Text = StiLocalization.Get("MainMenu", "menuViewShowOrder");
            this.biViewShowRulers.Text = StiLocalization.Get("MainMenu", "menuViewShowRulers");
            this.biQuickInfo.Text = StiLocalization.Get("MainMenu", "menuViewQuickInfo");
            this.biQuickInfoNone.Text = StiLocalization.Get("MainMenu", "menuViewQuickInfoNone");
            this.biQuickInfoShowComponentsNames.Text = StiLocalization.Get("MainMenu", "menuViewQuickInfoShowComponentsNames");
            this.biQuickInfoShowAliases.Text = StiLocalization.Get("MainMenu", "menuViewQuickInfoShowAliases");
            this.biQuickInfoShowContent.Text = StiLocalization.Get("MainMenu", "menuViewQuickInfoShowContent");
            this.biQuickInfoShowFields.Text = StiLocalization.Get("MainMenu", "menuViewQuickInfoShowFields");
            this.biQuickInfoShowFieldsOnly.Text = StiLocalization.Get("MainMenu", "menuViewQuickInfoShowFieldsOnly");
            this.biQuickInfoShowEvents.Text = StiLocalization.Get("MainMenu", "menuViewQuickInfoShowEvents");
            this.biQuickInfoOverlay.Text = StiLocalization.Get("MainMenu", "menuViewQuickInfoOverlay");
            this.biDockingPanels.Text = StiLocalization.Get("FormDesigner", "DockingPanels");
            this.ribbonBarViewOptions.Text = StiLocalization.Get("Toolbars", "ToolbarViewOptions");

            // The foreach casts each sub-item to ButtonItem, so every entry under the
            // docking-panels button must be a ButtonItem or the cast throws.
            foreach (ButtonItem item in this.biDockingPanels.SubItems)
            {
                // Panel captions come from the panel service's own ServiceName, not from the
                // localization table; a sub-item whose Tag is not a StiPanelService keeps its
                // current text.
                var service = item.Tag as StiPanelService;
                if (service != null)
                    item.Text = service.ServiceName;
            }
        }

        /// <summary>
        /// Only tooltips are set here, because the quick-access buttons are identified by tooltip
        /// rather than by a caption.
        /// </summary>
        public void LocalizeQuickBar()
        {
            biQuickReportSave.Tooltip = StiLocalization.Get("MainMenu", "menuFileReportSave");
            this.biShare.Tooltip = StiLocalization.Get("Cloud", "ShareWindowTitleNew");
        }

        /// <summary>
        /// Wraps a caption of two to four space-separated parts onto two lines, keeping a space
        /// before the inserted CR LF; any other part count comes back unchanged, and null text
        /// throws when Contains is called.
        /// </summary>
        public string BreakTextToLines(string text)
        {
            if (text.Contains(' '))
            {
                // Each single space is a separator, so doubled spaces produce empty parts that
                // still count: "A  B" splits into three parts and becomes "A  \r\nB".
                var textSplit = text.Split(' ');
                if (textSplit.Length == 4)
                {
                    // Four parts break after the second: "Show Grid Lines Now" becomes "Show Grid
                    // \r\nLines Now".
                    return textSplit[0] + " " + textSplit[1] + " \r\n" + textSplit[2] + " " + textSplit[3];
                }
                else if (textSplit.Length == 3)
                {
                    // Three parts also break after the second: "Show Grid Lines" becomes "Show
                    // Grid \r\nLines".
                    return textSplit[0] + " " + textSplit[1] + " \r\n" + textSplit[2];
                }
                else if (textSplit.Length == 2)
                {
                    // Two parts break after the first: "Page Setup" becomes "Page \r\nSetup".
                    return textSplit[0] + " \r\n" + textSplit[1];
                }
            }
            return text;
        }

        /// <summary>
        /// Splits a nine-position content alignment into its horizontal and vertical parts and
        /// writes them as boxed values into the two ref parameters. For any value not handled
        /// below, both refs keep whatever the caller passed in.
        /// </summary>
        private static void ConvertContentAlignmentToHorAndVertAlignment(StiContentAlignment contentAlignment, ref object horAlignObj, ref object vertAlignObj)
        {
            switch (contentAlignment)
            {
                case StiContentAlignment.BottomCenter:
                    horAlignObj = StiHorAlignment.Center;
                    vertAlignObj = StiVertAlignment.Bottom;
                    break;

                case StiContentAlignment.BottomLeft:
                    horAlignObj = StiHorAlignment.Left;
                    vertAlignObj = StiVertAlignment.Bottom;
                    break;

                case StiContentAlignment.BottomRight:
                    horAlignObj = StiHorAlignment.Right;
                    vertAlignObj = StiVertAlignment.Bottom;
                    break;

                // Middle maps to StiVertAlignment.Center, not to a separate middle value; for
                // example, MiddleLeft gives Left and Center.
                case StiContentAlignment.MiddleCenter:
                    horAlignObj = StiHorAlignment.Center;
                    vertAlignObj = StiVertAlignment.Center;
                    break;

                case StiContentAlignment.MiddleLeft:
                    horAlignObj = StiHorAlignment.Left;
                    vertAlignObj = StiVertAlignment.Center;
                    break;

                case StiContentAlignment.MiddleRight:
                    horAlignObj = StiHorAlignment.Right;
                    vertAlignObj = StiVertAlignment.Center;
                    break;

                case StiContentAlignment.TopCenter:
                    horAlignObj = StiHorAlignment.Center;
                    vertAlignObj = StiVertAlignment.Top;
                    break;

                case StiContentAlignment.TopLeft:
                    horAlignObj = StiHorAlignment.Left;
                    vertAlignObj = StiVertAlignment.Top;
                    break;

                case StiContentAlignment.TopRight:
                    horAlignObj = StiHorAlignment.Right;
                    vertAlignObj = StiVertAlignment.Top;
                    break;
            }
        }

        /// <summary>
        /// Maps Left to Left and Center to Center. Every other value, including Right and any other
        /// member of the enum, falls through to Right.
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
    }
}
