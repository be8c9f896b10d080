/*
 * Switches the report designer's ribbon between a single-line layout and a classic layout by
 * moving the same button items into different containers and bar item lists.
 * CreateSingleLineRibbon creates the drop-down containers that only the single-line branches use,
 * plus a small switch button whose two menu items assign ribbonControl.RibbonLayoutType.
 * UpdateRibbonType reads that property, stores it in StiOptions and rebuilds each ribbon bar in
 * turn, then recalculates the ribbon height. Both methods suspend layout on the ribbon control and
 * its four panels while they work and resume it at the end. The single-line branches of
 * UpdateRibbonType add items to the container fields that CreateSingleLineRibbon assigns.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Images;
using System;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Controls.Win.DotNetBar;

namespace Stimulsoft.Report.Design.Ribbon
{
    public partial class StiRibbonDesignerUserControl : UserControl, IStiVisualThemeControl
    {
        #region StiDocking 
        /// <summary>
        /// Rebuilds every ribbon bar for the current ribbonControl.RibbonLayoutType. Each bar
        /// region follows the same steps: reset the cached content size, set title visibility, move
        /// items into the containers for the chosen layout, and set or reset fixed sizes.
        /// </summary>
        private void UpdateRibbonType()
        {
            // Layout is suspended on the ribbon, its four panels and this control, so the many
            // item moves below are laid out once; the ResumeLayout calls at the end must match
            // these.
            this.ribbonControl.SuspendLayout();
            this.ribbonPanelHome.SuspendLayout();
            this.ribbonPanelReport.SuspendLayout();
            this.ribbonPanelPage.SuspendLayout();
            this.ribbonPanelLayout.SuspendLayout();
            this.SuspendLayout();

            // Saves the active layout into the global designer options. The enum cast maps by
            // underlying numeric value, so the members of the two layout enums have to line up.
            StiOptions.Designer.Ribbon.RibbonLayoutType = (StiRibbonLayoutType)this.ribbonControl.RibbonLayoutType;

            // Called before any bar is rebuilt, so the FixedSize values assigned below are set
            // after these two calls.
            Localize();
            DoScaling();

            #region ribbonBarClipboard

            // Resets the bar's cached content size before its items change, so its size is taken
            // from the new item set.
            this.ribbonBarClipboard.ResetCachedContentSize();

            // Single-line: the title is hidden and all four clipboard commands become sub-items of
            // one drop-down paste button.
            if (this.ribbonControl.RibbonLayoutType == RibbonLayoutType.SingleLine)
            {
                this.ribbonBarClipboard.TitleVisible = false;

                // The same item objects serve both layouts; each branch adds them to the
                // containers for its own layout instead of creating new ones.
                this.buttonPasteContainer.SubItems.AddRange(
                    new BaseItem[] { this.biPaste, this.biCut, this.biCopy, this.biDelete });

                // Clearing Items first keeps the bar from holding the containers of both layouts
                // at once.
                this.ribbonBarClipboard.Items.Clear();
                this.ribbonBarClipboard.Items.AddRange(
                    new BaseItem[] { this.buttonPasteContainer });
            }
            else
            {
                this.ribbonBarClipboard.TitleVisible = true;

                // Classic: paste sits alone in one container and cut, copy and delete share a
                // second; both go side by side on the bar.
                this.itemContainer5.SubItems.AddRange(
                    new BaseItem[] { this.biPaste });

                this.itemContainer6.SubItems.AddRange(
                    new BaseItem[] { this.biCut, this.biCopy, this.biDelete });

                this.ribbonBarClipboard.Items.Clear();
                this.ribbonBarClipboard.Items.AddRange(new BaseItem[]
                    { this.itemContainer5, this.itemContainer6 });
            }

            #endregion

            #region ribbonBarFont

            this.ribbonBarFont.ResetCachedContentSize();

            if (this.ribbonControl.RibbonLayoutType == RibbonLayoutType.SingleLine)
            {
                this.ribbonBarFont.TitleVisible = false;

                // Single-line: the font and size combo boxes, the four style toggles and the text
                // brush are placed directly on the bar.
                this.ribbonBarFont.Items.Clear();
                this.ribbonBarFont.Items.AddRange(
                    new BaseItem[] {
                        this.cbFont, this.cbFontSize, this.biFontBold, this.biFontItalic, this.biFontUnderline, this.biFontStrikeout, this.biTextBrush });

                // The text brush is 34 by 28 here and 34 by 22 in the classic branch, each passed
                // through StiScaleUI.XXI and YYI.
                this.biTextBrush.FixedSize = new Size(StiScaleUI.XXI(34), StiScaleUI.YYI(28));
            }
            else
            {
                this.ribbonBarFont.TitleVisible = true;

                // Classic: the combo boxes, the style toggles and the brush go into three separate
                // containers.
                this.itemContainer7.SubItems.AddRange(new BaseItem[] { this.cbFont, this.cbFontSize });
                this.itemContainer12.SubItems.AddRange(new BaseItem[] { this.biFontBold, this.biFontItalic, this.biFontUnderline, this.biFontStrikeout });
                this.itemContainer13.SubItems.AddRange(new BaseItem[] { this.biTextBrush });

                // Only itemContainer10 is added to the bar; the three containers filled above are
                // not added to the bar by this method.
                this.ribbonBarFont.Items.Clear();
                this.ribbonBarFont.Items.AddRange(
                    new BaseItem[] {
                        this.itemContainer10         
                    });

                this.biTextBrush.FixedSize = new Size(StiScaleUI.XXI(34), StiScaleUI.YYI(22));
            }

            #endregion

            #region ribbonBarAlignment

            this.ribbonBarAlignment.ResetCachedContentSize();

            // Single-line: the horizontal and vertical alignment buttons go into two drop-down
            // containers, while rotate, word wrap and line spacing stay directly on the bar.
            if (this.ribbonControl.RibbonLayoutType == RibbonLayoutType.SingleLine)
            {
                this.ribbonBarAlignment.TitleVisible = false;

                this.buttonVerticalAlignmentContainer.SubItems.AddRange(
                    new BaseItem[] { this.biContentAlignTop, this.biContentAlignMiddle, this.biContentAlignBottom });

                this.buttonHorizontalAlignmentContainer.SubItems.AddRange(
                    new BaseItem[] { this.biContentAlignLeft, this.biContentAlignCenter, this.biContentAlignRight, this.biContentAlignWidth });

                this.ribbonBarAlignment.Items.Clear();
                this.ribbonBarAlignment.Items.AddRange(
                    new BaseItem[] {
                        this.buttonHorizontalAlignmentContainer, this.buttonVerticalAlignmentContainer,
                        this.biRotateText, this.biWordWrap, this.biLineSpacing });

                // All seven alignment buttons get a fixed 32 by 32 size in single-line; the
                // classic branch calls ResetFixedSize on the same seven, so switching back clears
                // it.
                this.biContentAlignTop.FixedSize = new Size(StiScaleUI.XXI(32), StiScaleUI.YYI(32));
                this.biContentAlignMiddle.FixedSize = new Size(StiScaleUI.XXI(32), StiScaleUI.YYI(32));
                this.biContentAlignBottom.FixedSize = new Size(StiScaleUI.XXI(32), StiScaleUI.YYI(32));
                this.biContentAlignLeft.FixedSize = new Size(StiScaleUI.XXI(32), StiScaleUI.YYI(32));
                this.biContentAlignCenter.FixedSize = new Size(StiScaleUI.XXI(32), StiScaleUI.YYI(32));
                this.biContentAlignRight.FixedSize = new Size(StiScaleUI.XXI(32), StiScaleUI.YYI(32));
                this.biContentAlignWidth.FixedSize = new Size(StiScaleUI.XXI(32), StiScaleUI.YYI(32));
            }
            else
            {
                this.ribbonBarAlignment.TitleVisible = true;

                // Classic: vertical, horizontal, rotate/wrap and line spacing each fill their own
                // container, and only itemContainer17 is put on the bar.
                this.itemContainer15.SubItems.AddRange(
                    new BaseItem[] { this.biContentAlignTop, this.biContentAlignMiddle, this.biContentAlignBottom });

                this.itemContainer9.SubItems.AddRange(
                    new BaseItem[] { this.biContentAlignLeft, this.biContentAlignCenter, this.biContentAlignRight, this.biContentAlignWidth });

                this.itemContainer16.SubItems.AddRange(
                    new BaseItem[] { this.biRotateText, this.biWordWrap });

                this.itemContainer40.SubItems.AddRange(
                    new BaseItem[] { this.biLineSpacing });

                this.ribbonBarAlignment.Items.Clear();
                this.ribbonBarAlignment.Items.AddRange(new BaseItem[]{this.itemContainer17});

                this.biContentAlignTop.ResetFixedSize();
                this.biContentAlignMiddle.ResetFixedSize();
                this.biContentAlignBottom.ResetFixedSize();
                this.biContentAlignLeft.ResetFixedSize();
                this.biContentAlignCenter.ResetFixedSize();
                this.biContentAlignRight.ResetFixedSize();
                this.biContentAlignWidth.ResetFixedSize();
            }

            #endregion

            #region ribbonBarBorders

            this.ribbonBarBorders.ResetCachedContentSize();

            if (this.ribbonControl.RibbonLayoutType == RibbonLayoutType.SingleLine)
            {
                this.ribbonBarBorders.TitleVisible = false;

                // Unlike the clipboard, font and alignment branches, the border branches clear
                // each target container before AddRange, so repeated calls do not stack copies of
                // items in them.
                this.buttonBordersContainer.SubItems.Clear();
                this.buttonBordersContainer.SubItems.AddRange(
                    new BaseItem[]
                    {
                        this.biBorderAll, this.biBorderNone, this.biBorderTop, this.biBorderLeft, this.biBorderBottom, 
                        this.biBorderRight, this.buttonAdvancedBorder
                    });

                this.ribbonBarBorders.Items.Clear();
                // biBorderShadow, the fill brush and the border colour stay directly on the bar
                // next to the drop-down; biBorderStyle is placed only by the classic branch.
                this.ribbonBarBorders.Items.AddRange(
                    new BaseItem[] { this.buttonBordersContainer, this.biBorderShadow, this.biFillBrush, this.biBorderColor });

                this.biFillBrush.FixedSize = new Size(StiScaleUI.XXI(34), StiScaleUI.YYI(28));
                this.biBorderColor.FixedSize = new Size(StiScaleUI.XXI(34), StiScaleUI.YYI(28));

                // BeginGroup puts a separator before the top-border item, splitting All and None
                // from the per-side buttons in the drop-down; the classic branch sets it back to
                // false.
                this.biBorderTop.BeginGroup = true;

                // With AutoCollapseOnClick off, the borders drop-down stays open after each click,
                // so several sides can be toggled in one visit. The classic branch does not set
                // these flags back.
                this.biBorderAll.AutoCollapseOnClick = false;
                this.biBorderNone.AutoCollapseOnClick = false;
                this.biBorderTop.AutoCollapseOnClick = false;
                this.biBorderLeft.AutoCollapseOnClick = false;
                this.biBorderBottom.AutoCollapseOnClick = false;
                this.biBorderRight.AutoCollapseOnClick = false;
            }
            else
            {
                this.ribbonBarBorders.TitleVisible = true;

                // Classic: four containers hold All/None, the four sides, shadow, and fill, colour
                // and style; only itemContainer19 goes on the bar.
                this.itemContainer22.SubItems.Clear();
                this.itemContainer22.SubItems.AddRange(
                    new BaseItem[] { this.biBorderAll, this.biBorderNone });

                this.itemContainer23.SubItems.Clear();
                this.itemContainer23.SubItems.AddRange(
                    new BaseItem[] { this.biBorderTop, this.biBorderLeft, this.biBorderBottom, this.biBorderRight,  });

                this.itemContainer24.SubItems.Clear();
                this.itemContainer24.SubItems.AddRange(
                    new BaseItem[] { this.biBorderShadow });

                this.itemContainer25.SubItems.Clear();
                this.itemContainer25.SubItems.AddRange(
                    new BaseItem[] { this.biFillBrush, this.biBorderColor, this.biBorderStyle });

                this.ribbonBarBorders.Items.Clear();
                this.ribbonBarBorders.Items.AddRange(
                    new BaseItem[] { this.itemContainer19 });

                // Fill and border colour buttons shrink from 28 to 22 scaled pixels of height in
                // classic, matching the text brush.
                this.biFillBrush.FixedSize = new Size(StiScaleUI.XXI(34), StiScaleUI.YYI(22));
                this.biBorderColor.FixedSize = new Size(StiScaleUI.XXI(34), StiScaleUI.YYI(22));

                this.biBorderTop.BeginGroup = false;
            }

            #endregion

            #region ribbonBarTextFormat

            this.ribbonBarTextFormat.ResetCachedContentSize();

            if (this.ribbonControl.RibbonLayoutType == RibbonLayoutType.SingleLine)
            {
                this.ribbonBarTextFormat.TitleVisible = false;

                // The format list is rebuilt in both branches. Only the single-line list ends with
                // buttonAdvancedTextFormat, which opens the text format dialog from inside the
                // drop-down.
                this.biTextFormat.SubItems.Clear();
                this.biTextFormat.SubItems.AddRange(
                    new BaseItem[]
                    {
                        this.biFormatGeneral, this.biFormatNumber, this.biFormatCurrency, this.biFormatDate, this.biFormatTime,
                        this.biFormatPercentage, this.biFormatBoolean, this.buttonAdvancedTextFormat
                    });

                this.ribbonBarTextFormat.Items.Clear();
                this.ribbonBarTextFormat.Items.AddRange(
                    new BaseItem[] { this.biTextFormat });

                // Format button is 100 by 28 in single-line and 100 by 24 in classic.
                this.biTextFormat.FixedSize = new Size(StiScaleUI.XXI(100), StiScaleUI.YYI(28));
            }
            else
            {
                this.ribbonBarTextFormat.TitleVisible = true;

                this.biTextFormat.SubItems.Clear();
                this.biTextFormat.SubItems.AddRange(
                    new BaseItem[]
                    {
                        this.biFormatGeneral, this.biFormatNumber, this.biFormatCurrency, this.biFormatDate, this.biFormatTime,
                        this.biFormatPercentage, this.biFormatBoolean
                    });
                this.itemContainer50.SubItems.Clear();
                // Classic: the format button is wrapped in itemContainer50, and only
                // itemContainer34 is put on the bar.
                this.itemContainer50.SubItems.AddRange(new BaseItem[] { this.biTextFormat });

                this.ribbonBarTextFormat.Items.Clear();
                this.ribbonBarTextFormat.Items.AddRange(
                    new BaseItem[] { this.itemContainer34 });

                this.biTextFormat.FixedSize = new Size(StiScaleUI.XXI(100), StiScaleUI.YYI(24));
            }

            #endregion

            #region ribbonBarReport

            this.ribbonBarReport.ResetCachedContentSize();

            // The report bar and the page setup bar keep the same items in both layouts; only the
            // title visibility changes.
            if (this.ribbonControl.RibbonLayoutType == RibbonLayoutType.SingleLine)
            {
                this.ribbonBarReport.TitleVisible = false;
            }
            else
            {
                this.ribbonBarReport.TitleVisible = true;
            }

            #endregion

            #region ribbonBarAssistant

            this.ribbonBarAssistant.ResetCachedContentSize();

            if (this.ribbonControl.RibbonLayoutType == RibbonLayoutType.SingleLine)
            {
                this.ribbonBarAssistant.TitleVisible = false;
                // biDraleBex is fixed at 28 by 28 in single-line; classic removes the fixed size.
                this.biDraleBex.FixedSize = new Size(StiScaleUI.XXI(28), StiScaleUI.YYI(28));
            }
            else
            {
                this.ribbonBarAssistant.TitleVisible = true;

                this.biDraleBex.ResetFixedSize();
            }

            #endregion

            #region  ribbonBarStyle
           
            this.ribbonBarStyle.ResetCachedContentSize();
            if (this.ribbonControl.RibbonLayoutType == RibbonLayoutType.SingleLine)
            {
                this.ribbonBarStyle.TitleVisible = false;
                // Single-line: the style gallery shows no arrow and is only 28 scaled pixels high,
                // against 73 in classic, so it takes one row.
                this.galleryStyles.ShowArrowIfNoSubItems = false;
                this.galleryStyles.IsSingleLineRibbon = true;

                this.galleryStyles.FixedSize = new Size(StiScaleUI.XXI(160), StiScaleUI.YYI(28));
                this.ribbonBarStyle.Items.Clear();
                // The four style buttons sit directly on the bar ahead of the gallery; classic
                // stacks them in itemContainer26 instead.
                this.ribbonBarStyle.Items.AddRange(new BaseItem[]{ this.biConditions, this.biInteraction, this.biCopyStyle, this.biStyleDesigner, this.galleryStyles});
            }
            else
            {
                this.ribbonBarStyle.TitleVisible = true;
                this.galleryStyles.ShowArrowIfNoSubItems = true;
                this.galleryStyles.IsSingleLineRibbon = false;

                this.galleryStyles.FixedSize = new Size(StiScaleUI.XXI(160), StiScaleUI.YYI(73));
                this.itemContainer26.SubItems.AddRange(new BaseItem[] { this.biConditions, this.biInteraction, this.biCopyStyle, this.biStyleDesigner });

                this.ribbonBarStyle.Items.Clear();
                this.ribbonBarStyle.Items.AddRange(new BaseItem[] { this.itemContainer26, this.galleryStyles });
            }
            #endregion

            #region ribbonBarPageSetup

            this.ribbonBarPageSetup.ResetCachedContentSize();

            if (this.ribbonControl.RibbonLayoutType == RibbonLayoutType.SingleLine)
            {
                this.ribbonBarPageSetup.TitleVisible = false;
            }
            else
            {
                this.ribbonBarPageSetup.TitleVisible = true;
            }

            #endregion

            #region ribbonBarView

            this.ribbonBarView.ResetCachedContentSize();

            if (this.ribbonControl.RibbonLayoutType == RibbonLayoutType.SingleLine)
            {
                this.ribbonBarView.TitleVisible = false;
                // The separator before the remove-mobile-surface item is shown only in the classic
                // layout.
                this.biSurfaceViewRemoveMobileSurface.BeginGroup = false;
            }
            else
            {
                this.ribbonBarView.TitleVisible = true;
                this.biSurfaceViewRemoveMobileSurface.BeginGroup = true;
            }

            #endregion

            #region ribbonBarViewOptions

            this.ribbonBarViewOptions.ResetCachedContentSize();

            if (this.ribbonControl.RibbonLayoutType == RibbonLayoutType.SingleLine)
            {
                this.ribbonBarViewOptions.TitleVisible = false;

                this.ribbonBarViewOptions.Items.Clear();
                // Single-line: all nine view options go directly on the bar. Classic keeps grid,
                // quick info and docking panels standalone and splits the other six into two
                // containers of three.
                this.ribbonBarViewOptions.Items.AddRange(
                    new BaseItem[] 
                    {
                        this.biViewShowGrid, this.biViewAlignToGrid, this.biGridMode, this.biViewShowHeaders, this.biViewShowOrder, 
                        this.biViewShowRulers, this.biViewShowSmartGuides, this.biQuickInfo, this.biDockingPanels
                    });
            }
            else
            {
                this.ribbonBarViewOptions.TitleVisible = true;

                this.itemContainer38.SubItems.AddRange(new BaseItem[] { this.biViewAlignToGrid, this.biGridMode, this.biViewShowHeaders });
                this.itemContainer39.SubItems.AddRange(new BaseItem[] { this.biViewShowOrder, this.biViewShowRulers, this.biViewShowSmartGuides });

                this.ribbonBarViewOptions.Items.Clear();
                this.ribbonBarViewOptions.Items.AddRange(
                    new BaseItem[] {
                        this.biViewShowGrid, itemContainer38, itemContainer39, this.biQuickInfo, this.biDockingPanels
                    });
            }

            #endregion

            #region ribbonBarArrange

            this.ribbonBarArrange.ResetCachedContentSize();

            if (this.ribbonControl.RibbonLayoutType == RibbonLayoutType.SingleLine)
            {
                this.ribbonBarArrange.TitleVisible = false;

                // The arrange commands sit directly on the bar in both layouts; only lock and link
                // move, into itemContainer29 for classic.
                this.ribbonBarArrange.Items.Clear();
                this.ribbonBarArrange.Items.AddRange(
                    new BaseItem[] 
                    { 
                        this.biAlignToGrid, this.biAlign, this.biBringToFront, this.biSendToBack, this.biMoveForward,
                        this.biMoveBackward, this.biSize, this.biLock, this.biLink
                    });
            }
            else
            {
                this.ribbonBarArrange.TitleVisible = true;

                this.itemContainer29.SubItems.AddRange(new BaseItem[] { this.biLock, this.biLink });

                this.ribbonBarArrange.Items.Clear();
                this.ribbonBarArrange.Items.AddRange(
                    new BaseItem[] 
                    { 
                        this.biAlignToGrid, this.biAlign, this.biBringToFront, this.biSendToBack, 
                        this.biMoveForward, this.biMoveBackward, this.biSize, this.itemContainer29
                    });
            }

            #endregion

            // Height is recalculated once, after every bar has its final items and title
            // visibility.
            this.ribbonControl.RecalcHeight();

            // Syncs the check marks on the two layout menu items with the active layout; any value
            // other than Classic or SingleLine leaves both unchecked.
            this.ribbonTypeClassic.Checked = this.ribbonControl.RibbonLayoutType == RibbonLayoutType.Classic;
            this.ribbonTypeSingleLine.Checked = this.ribbonControl.RibbonLayoutType == RibbonLayoutType.SingleLine;


            // ResumeLayout(false) skips an immediate layout; only the ribbon control gets an
            // explicit PerformLayout, so one pass covers the whole rebuild.
            this.ribbonControl.ResumeLayout(false);
            this.ribbonControl.PerformLayout();
            this.ribbonPanelHome.ResumeLayout(false);
            this.ribbonPanelReport.ResumeLayout(false);
            this.ribbonPanelPage.ResumeLayout(false);
            this.ribbonPanelLayout.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Creates the drop-down containers and advanced-dialog buttons used by the single-line
        /// branches of UpdateRibbonType, plus the layout switch button. The new containers start
        /// empty; UpdateRibbonType fills their SubItems. Only the ribbon and its panels are
        /// suspended here, not this control.
        /// </summary>
        private void CreateSingleLineRibbon()
        {
            this.ribbonControl.SuspendLayout();
            this.ribbonPanelHome.SuspendLayout();
            this.ribbonPanelReport.SuspendLayout();
            this.ribbonPanelPage.SuspendLayout();
            this.ribbonPanelLayout.SuspendLayout();

            #region biPasteCont

            // Each item is built in a local and assigned to its field at once, so UpdateRibbonType
            // can reach it later. AutoExpandOnClick opens the sub-item list on a click on the
            // button.
            var buttonPasteContainer = new StiRibbonItemX();
            this.buttonPasteContainer = buttonPasteContainer;
            buttonPasteContainer.AutoExpandOnClick = true;

            buttonPasteContainer.Image = StiReportDesignImages.Editor.ClipboardPaste(StiImageSize.Small, true);
            buttonPasteContainer.ImagePosition = eImagePosition.Left;
            buttonPasteContainer.Name = "biPasteCont";
            buttonPasteContainer.DropArrowShift = StiScaleUI.I2;
            #endregion

            #region biHorAlignCont
            var buttonHorizontalAlignmentContainer = new StiRibbonItemX();
            this.buttonHorizontalAlignmentContainer = buttonHorizontalAlignmentContainer;
            buttonHorizontalAlignmentContainer.AutoExpandOnClick = true;

            buttonHorizontalAlignmentContainer.Image = StiReportDesignImages.Editor.AlignLeft(StiImageSize.Small, true);
            buttonHorizontalAlignmentContainer.ImagePosition = eImagePosition.Left;
            buttonHorizontalAlignmentContainer.Name = "biHorAlignCont";
            buttonHorizontalAlignmentContainer.DropArrowShift = StiScaleUI.I2;
            // The two alignment containers show their sub-items as a list; the paste and border
            // containers keep the default popup type.
            buttonHorizontalAlignmentContainer.PopupType = ePopupType.List;
            #endregion

            #region biVertAlignCont
            var buttonVerticalAlignmentContainer = new StiRibbonItemX();
            this.buttonVerticalAlignmentContainer = buttonVerticalAlignmentContainer;
            buttonVerticalAlignmentContainer.AutoExpandOnClick = true;

            buttonVerticalAlignmentContainer.Image = StiReportDesignImages.Editor.AlignCenter(StiImageSize.Small, true);
            buttonVerticalAlignmentContainer.ImagePosition = eImagePosition.Left;
            buttonVerticalAlignmentContainer.Name = "biVertAlignCont";
            buttonVerticalAlignmentContainer.DropArrowShift = StiScaleUI.I2;
            buttonVerticalAlignmentContainer.PopupType = ePopupType.List;
            #endregion

            #region biAdvancedBorder

            // The advanced border button reuses the ribbonBarBorders_LaunchDialog handler.
            // BeginGroup puts a separator before it, since UpdateRibbonType adds it last to the
            // borders drop-down.
            var buttonAdvancedBorder = new StiRibbonItemX();
            this.buttonAdvancedBorder = buttonAdvancedBorder;
            buttonAdvancedBorder.Image = StiReportDesignImages.Actions.Edit(StiImageSize.Small, true);
            buttonAdvancedBorder.Name = "biAdvancedBorder";
            buttonAdvancedBorder.BeginGroup = true;
            buttonAdvancedBorder.Click += this.ribbonBarBorders_LaunchDialog;

            #endregion

            #region biBorderCont
            var buttonBordersContainer = new StiRibbonItemX();
            this.buttonBordersContainer = buttonBordersContainer;
            buttonBordersContainer.AutoExpandOnClick = true;
            buttonBordersContainer.Image = StiReportDesignImages.Editor.BorderAll(StiImageSize.Small, true);
            buttonBordersContainer.ImagePosition = eImagePosition.Left;
            buttonBordersContainer.Name = "biBorderCont";
            buttonBordersContainer.DropArrowShift = StiScaleUI.I2;
            // Together with the same flag set on each side button in UpdateRibbonType, this keeps
            // the borders drop-down open while sides are toggled.
            buttonBordersContainer.AutoCollapseOnClick = false;
            #endregion

            #region biAdvancedTextFormat

            // Built the same way as the advanced border button, but wired to the text format
            // dialog handler and placed last in the single-line format list.
            var buttonAdvancedTextFormat = new StiRibbonItemX();
            this.buttonAdvancedTextFormat = buttonAdvancedTextFormat;
            buttonAdvancedTextFormat.Image = StiReportDesignImages.Actions.Edit(StiImageSize.Small, true);
            buttonAdvancedTextFormat.Name = "biAdvancedTextFormat";
            buttonAdvancedTextFormat.BeginGroup = true;
            buttonAdvancedTextFormat.Click += this.ribbonBarTextFormat_LaunchDialog;

            #endregion

            #region Ribbon Type

            // Both menu items only assign RibbonLayoutType; they do not call UpdateRibbonType
            // themselves.
            this.ribbonTypeClassic = new StiButtonItemX();
            ribbonTypeClassic.Click += (sender, e) => { this.ribbonControl.RibbonLayoutType = RibbonLayoutType.Classic; };

            this.ribbonTypeSingleLine = new StiButtonItemX();
            ribbonTypeSingleLine.Click += (sender, e) => { this.ribbonControl.RibbonLayoutType = RibbonLayoutType.SingleLine; };

            // The switch button is 29 by 18 scaled pixels, with its sub-item popup width set to
            // that width, no border or fill, and no focus.
            var ribbonTypeChangeButton = new StiButtonX();
            ribbonTypeChangeButton.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            ribbonTypeChangeButton.Size = new Size(StiScaleUI.XXI(29), StiScaleUI.YYI(18));
            ribbonTypeChangeButton.SubItemsExpandWidth = ribbonTypeChangeButton.Width;
            ribbonTypeChangeButton.Name = "ribbonTypeChangeButton";

            ribbonTypeChangeButton.ShowArrow = true;
            ribbonTypeChangeButton.DrawBorder = false;
            ribbonTypeChangeButton.InputBorder = false;
            ribbonTypeChangeButton.FillButton = Stimulsoft.Controls.StiFill.None;

            ribbonTypeChangeButton.Focusable = false;

            ribbonTypeChangeButton.SubItems.AddRange(
                new BaseItem[] { this.ribbonTypeClassic, this.ribbonTypeSingleLine });

            // The button joins the ribbon only when ShowRibbonLayoutSetting is set; the two menu
            // items are still assigned to fields, so UpdateRibbonType can set their Checked state
            // either way.
            if (StiOptions.Designer.Ribbon.ShowRibbonLayoutSetting)
            {
                this.ribbonControl.Controls.Add(ribbonTypeChangeButton);
                // BringToFront raises the button above the ribbon's other child controls.
                ribbonTypeChangeButton.BringToFront();
            }
            #endregion

            // Resumes the ribbon and panel layouts suspended at the start, with a single
            // PerformLayout on the ribbon control.
            this.ribbonControl.ResumeLayout(false);
            this.ribbonControl.PerformLayout();
            this.ribbonPanelHome.ResumeLayout(false);
            this.ribbonPanelReport.ResumeLayout(false);
            this.ribbonPanelPage.ResumeLayout(false);
            this.ribbonPanelLayout.ResumeLayout(false);
        }
        #endregion
    }
}
