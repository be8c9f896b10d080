/*
 * Keeps the ribbon's layout, alignment and dock-style buttons in step with the designer's current
 * state, and fills in the ribbon's captions and tooltips from the localization tables. The refresh
 * methods ask the StiActions.Layout.States and StiActions.DockStyle.States helpers whether each
 * command applies, and write the answers into IsEnabled and IsChecked. RefreshRibbonLayout fetches
 * the component collections once and hands the selected one to AlignRefresh, so the alignment
 * buttons are judged against the same selection as the rest. Checked states are read only while
 * the designer has a report; enabled states are recomputed on every call. Localize runs each bar's
 * localizer, then sets the tab headers, and finishes with the tooltips.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using Stimulsoft.Report.SLDesign.Internal;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.SL.Helpers;
using Stimulsoft.Controls.SL;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.SLDesign;


namespace Stimulsoft.Report.SLDesign.Ribbon
{	
	public partial class StiRibbonMac2010MainMenu : UserControl, IStiSLDesignerMenu
    {		        		
		#region Refresh
		/// <summary>
		/// Recomputes every layout-tab control from the current selection. Call it again whenever
		/// the selection or the report changes, because nothing here updates on its own.
		/// </summary>
		private void RefreshRibbonLayout()
		{
			// Two collections are gathered. The size collection feeds only the "make same"
			// captions below. The selected collection drives every enabled flag, including the
			// ones set inside AlignRefresh.
			StiComponentsCollection sizeCollection = Stimulsoft.Report.SLDesign.StiActions.Layout.States.GetSizeComponentsCollection(designer);
			StiComponentsCollection selectedCollection = Stimulsoft.Report.SLDesign.StiActions.Layout.States.GetSelectedComponentsCollection(designer);	            

            // The captions come from the size collection, not from the selection, so their wording
            // can differ from what the enabled flags were judged on.
            string makeSameSizeText = StiActions.Layout.States.GetMakeSameSizeText(designer, sizeCollection);
            string makeSameWidthText = StiActions.Layout.States.GetMakeSameWidthText(designer, sizeCollection);
            string makeSameHeightText = StiActions.Layout.States.GetMakeSameHeightText(designer, sizeCollection);

            // The captions go into separate label elements, not into the buttons, so the buttons
            // themselves keep their templates.
            labelMakeSameSize.Text = makeSameSizeText;
            labelMakeSameWidth.Text = makeSameWidthText;
            labelMakeSameHeight.Text = makeSameHeightText;
		

			// Each button's enabled flag is a separate query against the same selected collection.
			// The order of these assignments does not affect the results.
			biSize.IsEnabled = Stimulsoft.Report.SLDesign.StiActions.Layout.States.GetSizeEnabled(designer, selectedCollection);
			biMakeSameSize.IsEnabled = Stimulsoft.Report.SLDesign.StiActions.Layout.States.GetMakeSameSizeEnabled(designer, selectedCollection);
			biMakeSameWidth.IsEnabled = Stimulsoft.Report.SLDesign.StiActions.Layout.States.GetMakeSameWidthEnabled(designer, selectedCollection);
			biMakeSameHeight.IsEnabled = Stimulsoft.Report.SLDesign.StiActions.Layout.States.GetMakeSameHeightEnabled(designer, selectedCollection);
			biBringToFront.IsEnabled = Stimulsoft.Report.SLDesign.StiActions.Layout.States.GetBringToFrontEnabled(designer, selectedCollection);
			// Send-to-back, move-forward and move-backward take their enabled state from the same
			// query as bring-to-front, so all four z-order buttons switch on and off together.
			biSendToBack.IsEnabled = Stimulsoft.Report.SLDesign.StiActions.Layout.States.GetBringToFrontEnabled(designer, selectedCollection);
			biMoveForward.IsEnabled = Stimulsoft.Report.SLDesign.StiActions.Layout.States.GetBringToFrontEnabled(designer, selectedCollection);
			biMoveBackward.IsEnabled = Stimulsoft.Report.SLDesign.StiActions.Layout.States.GetBringToFrontEnabled(designer, selectedCollection);
			biAlignToGrid.IsEnabled = Stimulsoft.Report.SLDesign.StiActions.Layout.States.GetAlignToGridEnabled(designer, selectedCollection);
            // The collection fetched above is passed in, so AlignRefresh does not query the
            // selection a second time and sees exactly the same set of components.
            AlignRefresh(selectedCollection);
			// Link and lock are enabled from the selection, but their checked state further down
			// is read from the designer alone.
			biLink.IsEnabled = Stimulsoft.Report.SLDesign.StiActions.Layout.States.GetLinkEnabled(designer, selectedCollection);
			biLock.IsEnabled = Stimulsoft.Report.SLDesign.StiActions.Layout.States.GetLockEnabled(designer, selectedCollection);			

			// Without a report, the checked-state queries are skipped. Lock and link then keep
			// whatever IsChecked values they had from the previous refresh.
			if (designer.Report != null)
			{
				biLock.IsChecked = Stimulsoft.Report.SLDesign.StiActions.Layout.States.GetLockChecked(designer);
				biLink.IsChecked = Stimulsoft.Report.SLDesign.StiActions.Layout.States.GetLinkChecked(designer);
			}			
		}

        /// <summary>
        /// Can be called on its own with null, in which case it fetches the selected collection
        /// itself. RefreshRibbonLayout passes a collection that is already filled.
        /// </summary>
        private void AlignRefresh(StiComponentsCollection selectedCollection)
        {
            if (selectedCollection == null) selectedCollection = StiActions.Layout.States.GetSelectedComponentsCollection(designer);

            // Only biCenterHorizontally is tested. The other alignment buttons are taken to exist
            // whenever it does, and when it is null no alignment flag is touched.
            if (biCenterHorizontally != null)
            {
                biCenterHorizontally.IsEnabled = StiActions.Layout.States.GetCenterHorizontallyEnabled(designer, selectedCollection);
                biCenterVertically.IsEnabled = StiActions.Layout.States.GetCenterVerticallyEnabled(designer, selectedCollection);
                // biAlign gets its own enabled query, apart from the individual left, center and
                // right or top, middle and bottom commands.
                biAlign.IsEnabled = StiActions.Layout.States.GetAlignEnabled(designer, selectedCollection);   
                biAlignLeft.IsEnabled = StiActions.Layout.States.GetAlignLeftEnabled(designer, selectedCollection);
                biAlignCenter.IsEnabled = StiActions.Layout.States.GetAlignCenterEnabled(designer, selectedCollection);
                biAlignRight.IsEnabled = StiActions.Layout.States.GetAlignRightEnabled(designer, selectedCollection);
                biAlignTop.IsEnabled = StiActions.Layout.States.GetAlignTopEnabled(designer, selectedCollection);
                biAlignMiddle.IsEnabled = StiActions.Layout.States.GetAlignMiddleEnabled(designer, selectedCollection);
                biAlignBottom.IsEnabled = StiActions.Layout.States.GetAlignBottomEnabled(designer, selectedCollection);
                // The equal-spacing commands are queried like the others. Whether they need more
                // than one selected component is decided inside the helper, not here.
                biMakeHorizontalSpacingEqual.IsEnabled = StiActions.Layout.States.GetMakeHorizontalSpacingEqualEnabled(designer, selectedCollection);
                biMakeVerticalSpacingEqual.IsEnabled = StiActions.Layout.States.GetMakeVerticalSpacingEqualEnabled(designer, selectedCollection);
            }
        }

		/// <summary>
		/// Dock-style states depend only on the designer, so no collection is fetched. Each of the
		/// six buttons is asked separately whether its style can be applied.
		/// </summary>
		private void RefreshRibbonDockStyle()
		{
            biDockStyleFill.IsEnabled = StiActions.DockStyle.States.GetDockStyleFillEnabled(designer);
            biDockStyleNone.IsEnabled = StiActions.DockStyle.States.GetDockStyleNoneEnabled(designer);
            biDockStyleLeft.IsEnabled = StiActions.DockStyle.States.GetDockStyleLeftEnabled(designer);
            biDockStyleRight.IsEnabled = StiActions.DockStyle.States.GetDockStyleRightEnabled(designer);
            biDockStyleTop.IsEnabled = StiActions.DockStyle.States.GetDockStyleTopEnabled(designer);
            biDockStyleBottom.IsEnabled = StiActions.DockStyle.States.GetDockStyleBottomEnabled(designer);

            // As with lock and link, checked marks are refreshed only when a report exists.
            // Otherwise they stay as last set, while the enabled flags above were still
            // recomputed.
            if (designer.Report != null)
            {
                // Each dock style is queried on its own. Whether only one of the six can be
                // checked at a time is decided by the helpers, not by this code.
                biDockStyleFill.IsChecked = StiActions.DockStyle.States.GetDockStyleFillChecked(designer);
                biDockStyleNone.IsChecked = StiActions.DockStyle.States.GetDockStyleNoneChecked(designer);
                biDockStyleLeft.IsChecked = StiActions.DockStyle.States.GetDockStyleLeftChecked(designer);
                biDockStyleRight.IsChecked = StiActions.DockStyle.States.GetDockStyleRightChecked(designer);
                biDockStyleTop.IsChecked = StiActions.DockStyle.States.GetDockStyleTopChecked(designer);
                biDockStyleBottom.IsChecked = StiActions.DockStyle.States.GetDockStyleBottomChecked(designer);
            }
        }
		#endregion		

		/// <summary>
		/// Re-reads every visible string from StiLocalization. It must run again after the
		/// localization language changes, since the texts are copied into the controls once and do
		/// not follow later changes.
		/// </summary>
		public void Localize()
		{
			//Menu
			LocalizeMainMenu();
            // Each bar has its own localizer, so adding a bar to the ribbon means adding its call
            // to this list.
            LocalizeBarClipboard();
            LocalizeBarFont();
            LocalizeBarAlignment();
            LocalizeBarBorders();
            LocalizeBarTextFormat();
            LocalizeBarStyles();
            LocalizeBarArrange();
            LocalizeBarDockStyle();
			LocalizeBarPageSetup();
			LocalizeBarWatermarkImage();


			// The Home tab's text is written into a label element, while the Page and Layout tabs
			// set Header directly. Renaming the Home tab therefore means changing the label, not
			// the header.
			labelRibbonTabHome.Text = StiLocalization.Get("Toolbars", "TabHome");
			ribbonTabPage.Header = StiLocalization.Get("Toolbars", "TabPage");
			ribbonTabLayout.Header = StiLocalization.Get("Toolbars", "TabLayout");

		    // Tooltips are set last, after every caption above has been localized.
		    LocalizeToolTip();            
		}

        /// <summary>
        /// Attaches a tooltip to each ribbon control through StiToolTipHelper. Each call passes a
        /// short title and a longer help text, and the help text always comes from the
        /// "HelpDesigner" section. A few calls also pass an image file name and a placement.
        /// </summary>
        private void LocalizeToolTip()
        {
            // Captions from the "MainMenu" section have every "&" removed, and a fixed shortcut
            // hint is appended. For example, a caption of "&Paste" becomes "Paste (Ctrl + V)". The
            // hint itself is not localized.
            StiToolTipHelper.SetToolTip(biPaste, StiLocalization.Get("MainMenu", "menuEditPaste").Replace("&", string.Empty) + " (Ctrl + V)", StiLocalization.Get("HelpDesigner", "menuEditPaste"));
            StiToolTipHelper.SetToolTip(biCut, StiLocalization.Get("MainMenu", "menuEditCut").Replace("&", string.Empty) + " (Ctrl + X)",StiLocalization.Get("HelpDesigner", "menuEditCut"));
            StiToolTipHelper.SetToolTip(biCopy, StiLocalization.Get("MainMenu", "menuEditCopy").Replace("&", string.Empty) + " (Ctrl + C)", StiLocalization.Get("HelpDesigner", "menuEditCopy"));
            StiToolTipHelper.SetToolTip(biDelete, StiLocalization.Get("MainMenu", "menuEditDelete").Replace("&", string.Empty) + " (Del)", StiLocalization.Get("HelpDesigner", "menuEditDelete"));
            // Undo and redo get no shortcut hint, and their help keys are "Undo" and "Redo" rather
            // than the menu key names.
            StiToolTipHelper.SetToolTip(biUndo, StiLocalization.Get("MainMenu", "menuEditUndo").Replace("&", string.Empty), StiLocalization.Get("HelpDesigner", "Undo"));
            StiToolTipHelper.SetToolTip(biRedo, StiLocalization.Get("MainMenu", "menuEditRedo").Replace("&", string.Empty), StiLocalization.Get("HelpDesigner", "Redo"));
            // Titles from the "Toolbars" and "PropertyMain" sections are used as returned, with no
            // "&" stripping.
            StiToolTipHelper.SetToolTip(cbFont, StiLocalization.Get("Toolbars", "FontName"), StiLocalization.Get("HelpDesigner", "FontName"));
            StiToolTipHelper.SetToolTip(cbFontSize, StiLocalization.Get("Toolbars", "FontSize"), StiLocalization.Get("HelpDesigner", "FontSize"));
            // The shortcut hints for bold, italic and underline are plain appended text. Changing
            // a key binding elsewhere does not update them.
            StiToolTipHelper.SetToolTip(biFontBold, StiLocalization.Get("Toolbars", "FontStyleBold") + " (Ctrl + B)", StiLocalization.Get("HelpDesigner", "FontStyleBold"));
            StiToolTipHelper.SetToolTip(biFontItalic, StiLocalization.Get("Toolbars", "FontStyleItalic") + " (Ctrl + I)", StiLocalization.Get("HelpDesigner", "FontStyleItalic"));
            StiToolTipHelper.SetToolTip(biFontUnderline, StiLocalization.Get("Toolbars", "FontStyleUnderline") + " (Ctrl + U)", StiLocalization.Get("HelpDesigner", "FontStyleUnderline"));
            StiToolTipHelper.SetToolTip(biTextBrush, StiLocalization.Get("PropertyMain", "TextColor"), StiLocalization.Get("HelpDesigner", "TextColor"));
            StiToolTipHelper.SetToolTip(biFontGrow, StiLocalization.Get("Toolbars", "FontGrow"), StiLocalization.Get("HelpDesigner", "FontGrow"));
            StiToolTipHelper.SetToolTip(biFontShrink, StiLocalization.Get("Toolbars", "FontShrink"), StiLocalization.Get("HelpDesigner", "FontShrink"));
            // Clear-contents reads its title from the "MainMenu" section like the edit commands,
            // but without the "&" replacement and without a shortcut hint.
            StiToolTipHelper.SetToolTip(biClearContents, StiLocalization.Get("MainMenu", "menuEditClearContents"), StiLocalization.Get("HelpDesigner", "menuEditClearContents"));
            StiToolTipHelper.SetToolTip(biContentAlignTop, StiLocalization.Get("Toolbars", "AlignTop"), StiLocalization.Get("HelpDesigner", "AlignTop"));
            StiToolTipHelper.SetToolTip(biContentAlignMiddle, StiLocalization.Get("Toolbars", "AlignMiddle"), StiLocalization.Get("HelpDesigner", "AlignMiddle"));
            StiToolTipHelper.SetToolTip(biContentAlignBottom, StiLocalization.Get("Toolbars", "AlignBottom"), StiLocalization.Get("HelpDesigner", "AlignBottom"));
            // Horizontal content alignment carries shortcut hints, while the vertical alignment
            // buttons above do not.
            StiToolTipHelper.SetToolTip(biContentAlignLeft, StiLocalization.Get("Toolbars", "AlignLeft") + " (Ctrl + L)", StiLocalization.Get("HelpDesigner", "AlignLeft"));
            StiToolTipHelper.SetToolTip(biContentAlignCenter, StiLocalization.Get("Toolbars", "AlignCenter") + " (Ctrl + E)", StiLocalization.Get("HelpDesigner", "AlignCenter"));
            StiToolTipHelper.SetToolTip(biContentAlignRight, StiLocalization.Get("Toolbars", "AlignRight") + " (Ctrl + R)", StiLocalization.Get("HelpDesigner", "AlignRight"));
            StiToolTipHelper.SetToolTip(biContentAlignWidth, StiLocalization.Get("Toolbars", "AlignWidth") + " (Ctrl + J)", StiLocalization.Get("HelpDesigner", "AlignWidth"));
            // This overload also takes an image file name and PlacementMode.Bottom, so the tooltip
            // shows a picture and opens below the control. The same form is used for word wrap and
            // columns.
            StiToolTipHelper.SetToolTip(biRotateText, StiLocalization.Get("PropertyMain", "Angle"), StiLocalization.Get("HelpDesigner", "Angle"), "Angle.png", PlacementMode.Bottom);
            StiToolTipHelper.SetToolTip(biWordWrap, StiLocalization.Get("PropertyMain", "WordWrap"), StiLocalization.Get("HelpDesigner", "WordWrap"), "WordWrap.png", PlacementMode.Bottom);
            // Border tooltips take their titles from the border-sides enum names in the
            // "PropertyEnum" section.
            StiToolTipHelper.SetToolTip(biBorderAll, StiLocalization.Get("PropertyEnum", "StiBorderSidesAll"), StiLocalization.Get("HelpDesigner", "BorderSidesAll"));
            StiToolTipHelper.SetToolTip(biBorderNone, StiLocalization.Get("PropertyEnum", "StiBorderSidesNone"), StiLocalization.Get("HelpDesigner", "BorderSidesNone"));
            StiToolTipHelper.SetToolTip(biBorderTop, StiLocalization.Get("PropertyEnum", "StiBorderSidesTop"), StiLocalization.Get("HelpDesigner", "BorderSidesTop"));
            StiToolTipHelper.SetToolTip(biBorderLeft, StiLocalization.Get("PropertyEnum", "StiBorderSidesLeft"), StiLocalization.Get("HelpDesigner", "BorderSidesLeft"));
            StiToolTipHelper.SetToolTip(biBorderBottom, StiLocalization.Get("PropertyEnum", "StiBorderSidesBottom"), StiLocalization.Get("HelpDesigner", "BorderSidesBottom"));
            StiToolTipHelper.SetToolTip(biBorderRight, StiLocalization.Get("PropertyEnum", "StiBorderSidesRight"), StiLocalization.Get("HelpDesigner", "BorderSidesRight"));
            StiToolTipHelper.SetToolTip(biBorderShadow, StiLocalization.Get("PropertyMain", "Shadow"), StiLocalization.Get("HelpDesigner", "Shadow"));
            StiToolTipHelper.SetToolTip(biFillBrush, StiLocalization.Get("PropertyMain", "Background"), StiLocalization.Get("HelpDesigner", "Background"));
            StiToolTipHelper.SetToolTip(biBorderColor, StiLocalization.Get("PropertyMain", "BorderColor"), StiLocalization.Get("HelpDesigner", "BorderColor"));
            StiToolTipHelper.SetToolTip(biBorderStyle, StiLocalization.Get("PropertyMain", "BorderStyle"), StiLocalization.Get("HelpDesigner", "BorderStyle"));
            // The text-format, currency-symbol and date-time buttons take their titles from the
            // "FormFormatEditor" section.
            StiToolTipHelper.SetToolTip(biTextFormat, StiLocalization.Get("FormFormatEditor", "Formats"), StiLocalization.Get("HelpDesigner", "TextFormat"));
            StiToolTipHelper.SetToolTip(biCurrencySymbol, StiLocalization.Get("FormFormatEditor", "CurrencySymbol"), StiLocalization.Get("HelpDesigner", "CurrencySymbol"));
            StiToolTipHelper.SetToolTip(biDateTimeFormat, StiLocalization.Get("FormFormatEditor", "DateTimeFormat"), StiLocalization.Get("HelpDesigner", "DateTimeFormat"));
            // Conditions uses the help key "biConditions", which matches the control name rather
            // than the title key.
            StiToolTipHelper.SetToolTip(biConditions, StiLocalization.Get("Toolbars", "Conditions"), StiLocalization.Get("HelpDesigner", "biConditions"));
            StiToolTipHelper.SetToolTip(biStyleDesigner, StiLocalization.Get("Toolbars", "StyleDesigner"), StiLocalization.Get("HelpDesigner", "StyleDesigner"));
			// Page-setup and watermark tooltips follow the same title-plus-help pattern. Only
			// columns adds an image.
			StiToolTipHelper.SetToolTip(biMargins, StiLocalization.Get("PropertyMain", "Margins"), StiLocalization.Get("HelpDesigner", "Margins"));
			StiToolTipHelper.SetToolTip(biOrientation, StiLocalization.Get("PropertyMain", "Orientation"), StiLocalization.Get("HelpDesigner", "Orientation"));
			StiToolTipHelper.SetToolTip(biColumns, StiLocalization.Get("PropertyMain", "Columns"), StiLocalization.Get("HelpDesigner", "Columns"), "Columns.png", PlacementMode.Bottom);
			StiToolTipHelper.SetToolTip(biWatermarkLoadImage, StiLocalization.Get("FormDesigner", "LoadImage"), StiLocalization.Get("HelpDesigner", "LoadImage"));
			StiToolTipHelper.SetToolTip(biWatermarkImageAlignment, StiLocalization.Get("PropertyMain", "ImageAlignment"), StiLocalization.Get("HelpDesigner", "ImageAlignment"));
			StiToolTipHelper.SetToolTip(biWatermarkShowImageBehind, StiLocalization.Get("PropertyMain", "ShowImageBehind"), StiLocalization.Get("HelpDesigner", "ShowImageBehind"));
            // Arrange-bar tooltips cover the buttons enabled in RefreshRibbonLayout. Their help
            // texts use "ComponentSize" for biSize instead of "Size".
            StiToolTipHelper.SetToolTip(biAlignToGrid, StiLocalization.Get("Toolbars", "AlignToGrid"), StiLocalization.Get("HelpDesigner", "AlignToGrid"));
            StiToolTipHelper.SetToolTip(biAlign, StiLocalization.Get("Toolbars", "Align"), StiLocalization.Get("HelpDesigner", "Align"));
            StiToolTipHelper.SetToolTip(biBringToFront, StiLocalization.Get("Toolbars", "BringToFront"), StiLocalization.Get("HelpDesigner", "BringToFront"));
            StiToolTipHelper.SetToolTip(biSendToBack, StiLocalization.Get("Toolbars", "SendToBack"), StiLocalization.Get("HelpDesigner", "SendToBack"));
            StiToolTipHelper.SetToolTip(biMoveForward, StiLocalization.Get("Toolbars", "MoveForward"), StiLocalization.Get("HelpDesigner", "MoveForward"));
            StiToolTipHelper.SetToolTip(biMoveBackward, StiLocalization.Get("Toolbars", "MoveBackward"), StiLocalization.Get("HelpDesigner", "MoveBackward"));
            StiToolTipHelper.SetToolTip(biSize, StiLocalization.Get("Toolbars", "Size"), StiLocalization.Get("HelpDesigner", "ComponentSize"));
            StiToolTipHelper.SetToolTip(biLock, StiLocalization.Get("Toolbars", "Lock"), StiLocalization.Get("HelpDesigner", "Lock"));
            StiToolTipHelper.SetToolTip(biLink, StiLocalization.Get("Toolbars", "Link"), StiLocalization.Get("HelpDesigner", "Link"));
            // Dock-style titles come from the dock-style enum names, while each help text is taken
            // from the border-sides key for the same side.
            StiToolTipHelper.SetToolTip(biDockStyleFill, StiLocalization.Get("PropertyEnum", "StiDockStyleFill"), StiLocalization.Get("HelpDesigner", "BorderSidesAll"));
            StiToolTipHelper.SetToolTip(biDockStyleLeft, StiLocalization.Get("PropertyEnum", "StiDockStyleLeft"), StiLocalization.Get("HelpDesigner", "BorderSidesLeft"));
            StiToolTipHelper.SetToolTip(biDockStyleRight, StiLocalization.Get("PropertyEnum", "StiDockStyleRight"), StiLocalization.Get("HelpDesigner", "BorderSidesRight"));
            StiToolTipHelper.SetToolTip(biDockStyleNone, StiLocalization.Get("PropertyEnum", "StiDockStyleNone"), StiLocalization.Get("HelpDesigner", "BorderSidesNone"));
            StiToolTipHelper.SetToolTip(biDockStyleTop, StiLocalization.Get("PropertyEnum", "StiDockStyleTop"), StiLocalization.Get("HelpDesigner", "BorderSidesTop"));
            StiToolTipHelper.SetToolTip(biDockStyleBottom, StiLocalization.Get("PropertyEnum", "StiDockStyleBottom"), StiLocalization.Get("HelpDesigner", "BorderSidesBottom"));

        }
	}
}
