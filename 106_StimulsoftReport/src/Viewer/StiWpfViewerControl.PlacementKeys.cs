/*
 * Lays out rendered report pages for the WPF viewer and keeps everything drawn on top of them in
 * step with that layout. PlacePages computes each page's size and position for the current view
 * mode and zoom, and returns the scrollable extent through its ref arguments. The highlight
 * methods share the highlights table and view.Visuals: they create, move, fade or slide selection
 * rectangles for components whose HighlightState is not Hide, and a one-shot timer later removes
 * the ones marked for removal. RefreshInteractions matches clickable sort headers to each data
 * band's Sort tokens. The input handlers cover shortcuts, zoom menu items and mouse clicks;
 * MouseDown records a page index and MouseUp then makes it current.
 */
using System;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using System.Globalization;
using System.Collections;
using System.ComponentModel;
using System.Windows.Markup;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Print;
using System.Collections.Generic;
using Stimulsoft.Report.Events;
using System.Windows.Threading;
using System.Windows.Media.Animation;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Xbap;
using WPFViewer = Stimulsoft.Report.StiOptions.Viewer.Windows.WPFViewer;

namespace Stimulsoft.Report.Viewer
{
	#region Class StiWpfViewerControl
	public partial class StiWpfViewerControl : 
		System.Windows.Controls.UserControl,
        Wpf.IStiThemeCustom,
        IStiParentPopup,

		IStiViewerControl,
		IComponentConnector	
	{
	    #region Methods
		/// <summary>
		/// Builds one StiPageDrawing per rendered page, in RenderedPages order, with width, height,
		/// left and top in view units. totalWidth and totalHeight receive the scrollable extent. If
		/// there is no report or the view has zero width or height, the list comes back empty and
		/// both totals keep the values the caller passed in.
		/// </summary>
		private List<StiPageDrawing> PlacePages(ref double totalWidth, ref double totalHeight)
		{
            List<StiPageDrawing> pages = new List<StiPageDrawing>();

            if ((this.CurrentReport != null) && (this.WidthOfView > 0) && (this.HeightOfView > 0))
            {
			    #region Single Page
			    // In single page mode only CurrentPrintPage is sized at the current zoom and
			    // placed inside the view. Every other page is shrunk and parked outside the
			    // visible area, to the left or to the right of the current page.
			    if (this.PageViewMode == StiPageViewMode.SinglePage)
                {
                    int pageNumber = 0;

                    foreach (StiPage page in this.CurrentReport.RenderedPages)
                    {
                        this.InvokeItemProcessing();

                        #region New page
                        StiPageDrawing pageDrawing = new StiPageDrawing();
                        pageDrawing.name = "Page " + (pageNumber + 1);

                        #region Size and placement page
                        // The current page is centred horizontally, but its left edge is never
                        // less than DistanceFromLeft. It is centred vertically only when it fits.
                        // For example, a view 1000 wide and a page 800 wide give left = 100. A
                        // page 1200 wide gives -100, which is raised to DistanceFromLeft.
                        if (pageNumber == this.CurrentPrintPage)
                        {
                            pageDrawing.width = page.Unit.ConvertToHInches(page.DisplayRectangle.Width * this.Zoom);
                            pageDrawing.height = page.Unit.ConvertToHInches(page.DisplayRectangle.Height * this.Zoom);

                            double left = (this.WidthOfView - pageDrawing.width) / 2;
                            if (left < WPFViewer.DistanceFromLeft) left = WPFViewer.DistanceFromLeft;
                            pageDrawing.left = left;

                            if (this.HeightOfView > pageDrawing.height)
                                pageDrawing.top = (this.HeightOfView - pageDrawing.height) / 2;
                            else pageDrawing.top = WPFViewer.DistanceFromTop;

                            // totalWidth is overwritten so only the current page sets it, while
                            // totalHeight keeps the larger of the incoming value and this page's
                            // height plus the top and bottom margins.
                            totalWidth = pageDrawing.width + WPFViewer.DistanceFromLeft + WPFViewer.DistanceFromRight;
                            totalHeight = Math.Max(totalHeight, pageDrawing.height + WPFViewer.DistanceFromTop + WPFViewer.DistanceFromBottom);
                        }
                        #region Placement off screen
                        else
                        {
                            // Off-screen pages use a tenth of the display size and ignore Zoom, so
                            // their size does not change as the zoom changes.
                            pageDrawing.width = page.Unit.ConvertToHInches(page.DisplayRectangle.Width / 10);
                            pageDrawing.height = page.Unit.ConvertToHInches(page.DisplayRectangle.Height / 10);

                            if (pageNumber < this.CurrentPrintPage)
                            {
                                // Earlier pages go left of x = 0, one slot (width plus horizontal
                                // gap) per page of distance, with a further 10 units of offset.
                                // For example, current page 3, page 1, width 50 and gap 10 give
                                // -(60 * 2) - 10 = -130.
                                pageDrawing.left = (-(pageDrawing.width + WPFViewer.DistanceBetweenPagesHorz) * (this.CurrentPrintPage - pageNumber)) - 10;
                                pageDrawing.top = (this.HeightOfView - pageDrawing.height) / 2;
                            }
                            else
                            {
                                // Later pages start 10 units past the primary screen's
                                // working-area width, so they stay off the right edge even when
                                // the view is as wide as the screen. Each further page index moves
                                // one more slot to the right.
                                pageDrawing.left = System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width + 10 + (
                                    (pageDrawing.width + WPFViewer.DistanceBetweenPagesHorz) * (pageNumber - this.CurrentPrintPage));
                                pageDrawing.top = (this.HeightOfView - pageDrawing.height) / 2;
                            }
                        }
                        #endregion
                        #endregion
                        #endregion

                        // Add page to list
                        pages.Add(pageDrawing);

                        // pageNumber counts from 0 in RenderedPages order, the same indexing that
                        // CurrentPrintPage uses.
                        pageNumber++;
                    }
                }
			    #endregion
			    
			    #region Continuous/MultiplePages
                else
                {
                    //creating all pages
                    int pageIndex = 0;
                    // First pass: size every page at the current zoom, with left and top left at 0
                    // until the placing passes below.
                    foreach (StiPage page in this.CurrentReport.RenderedPages)
                    {
                        InvokeItemProcessing();
                        StiPageDrawing pageDrawing = new StiPageDrawing();
                        pageDrawing.name = "Page " + (pageIndex + 1);
                        pageDrawing.left = 0;
                        pageDrawing.top = 0;
                        pageDrawing.width = page.Unit.ConvertToHInches(page.DisplayRectangle.Width * this.Zoom);
                        pageDrawing.height = page.Unit.ConvertToHInches(page.DisplayRectangle.Height * this.Zoom);
                        if (pageIndex == this.CurrentPrintPage)
                        {
                            // ScaleActivePage is applied after the zoom, so the active page can be
                            // larger than its neighbours. Line heights and vertical centring below
                            // account for this.
                            pageDrawing.width *= StiOptions.Viewer.Windows.WPFViewer.ScaleActivePage;
                            pageDrawing.height *= StiOptions.Viewer.Windows.WPFViewer.ScaleActivePage;
                        }
                        pages.Add(pageDrawing);
                        pageIndex++;
                    }

                    //placing
                    int i = 0;
                    // Second pass: gives every page a line number. In Continuous mode each page
                    // gets its own line. In MultiplePages mode pages are added to a line while the
                    // running width (both side margins plus page widths plus gaps) stays below
                    // WidthOfView.
                    int line = 0;
                    while (i < pages.Count)
                    {  //define line
                        InvokeItemProcessing();
                        double width = WPFViewer.DistanceFromLeft + WPFViewer.DistanceFromRight;
                        int viewPages = 0;
                        while (i < pages.Count)
                        {
                            StiPageDrawing page = pages[i];
                            width += page.width;
                            // The gap is skipped only for page 0 of the report. The first page of
                            // each later line still counts one gap in this fit test.
                            if (i != 0) width += WPFViewer.DistanceBetweenPagesHorz;
                            if (this.PageViewMode == StiPageViewMode.SinglePage)
                            {
                                page.line = 0;
                                i++;
                                viewPages++;
                                break;
                            }
                            else if (this.PageViewMode == StiPageViewMode.Continuous)
                            {
                                page.line = line;
                                i++;
                                viewPages++;
                                break;
                            }
                            else if (this.PageViewMode == StiPageViewMode.MultiplePages)
                            {
                                // The page that pushes the width to WidthOfView or beyond is not
                                // consumed and starts the next line. The exception is an empty
                                // line, where the page is taken anyway so the loop always
                                // advances. Example: view 1000, margins 40, pages 300 wide, gap 10
                                // give 340, 650, 960, then 1270, so each line holds three pages.
                                if (width >= this.WidthOfView)
                                {//no more pages can be placed
                                    if (viewPages == 0)
                                    {//at least 1 page must be placed
                                        page.line = line;
                                        i++;
                                    }
                                    break;
                                }
                                else
                                {//continue placing pages
                                    viewPages++;
                                    page.line = line;
                                    i++;
                                }
                            }
                        }
                        // Lines are numbered consecutively from 0, which the third pass relies on
                        // to group runs of equal line values.
                        line++;
                    }

                    // Third pass: walks each run of pages that share a line, measures the run,
                    // then positions its pages. The total height starts from the top and bottom
                    // margins and grows by one line height (plus a vertical gap after the first
                    // line) per line.
                    totalHeight = WPFViewer.DistanceFromTop + WPFViewer.DistanceFromBottom;
                    totalWidth = 0;
                    double top = WPFViewer.DistanceFromTop;
                    i = 0;
                    while (i < pages.Count)
                    {
                        InvokeItemProcessing();
                        //define size of one line:
                        line = pages[i].line;
                        double width = 0;
                        double height = 0;
                        int count = 0;
                        // A line's width is its page widths plus the gaps between them, and its
                        // height is the tallest page in it.
                        for (int ii = i; (ii < pages.Count) && (line == pages[ii].line); ii++)
                        {
                            StiPageDrawing page = pages[ii];
                            width += page.width;
                            if (ii != i)
                                width += WPFViewer.DistanceBetweenPagesHorz;
                            height = Math.Max(page.height, height);
                            count++;
                        }
                        totalHeight += height;
                        if (i != 0)
                            totalHeight += WPFViewer.DistanceBetweenPagesVert;
                        totalWidth = Math.Max(width, totalWidth);

                        // Each line is centred in the view, with the same left-margin clamp used
                        // in single page mode.
                        double left = (this.WidthOfView - width) / 2;
                        if (left < WPFViewer.DistanceFromLeft)
                            left = WPFViewer.DistanceFromLeft;
                        //placing pages                 
                        double curLeft = left;
                        while ((i < pages.Count) && (line == pages[i].line))
                        {
                            var page = pages[i];
                            // In right-to-left mode x is mirrored and truncated to an integer. For
                            // example, WidthOfView 1000, curLeft 100 and width 300 give 600.
                            if (Stimulsoft.Report.StiOptions.Viewer.IsRightToLeft) page.left = (int)(this.WidthOfView - curLeft - page.width);
                            else page.left = curLeft;
                            // Pages shorter than the tallest page in their line, such as
                            // neighbours of a scaled active page, are centred vertically within
                            // the line.
                            page.top = top + (height - page.height) / 2;
                            curLeft += page.width + WPFViewer.DistanceBetweenPagesHorz;
                            i++;
                        }
                        top += height + WPFViewer.DistanceBetweenPagesVert;
                    }
                    // totalWidth is the widest line plus both side margins.
                    totalWidth += (WPFViewer.DistanceFromLeft + WPFViewer.DistanceFromRight);
                }
			    #endregion
            }
            return pages;
		}

        /// <summary>
        /// Removes every selection visual at once, without animation, and empties the highlights
        /// table. The index advances only when the visual is kept, because a removal shifts the
        /// later items down into the current slot.
        /// </summary>
        public void RemoveHighlights()
        {
            int i = 0;

            while (i < this.view.Visuals.Count)
            {
                this.InvokeItemProcessing();
                StiSelectionVisual visual = this.view.Visuals[i] as StiSelectionVisual;

                if (visual != null)
                {
                    this.view.RemoveVisual(visual);
                }
                else
                {
                    i++;
                }
            }
            this.highlights.Clear();
        }

        public void UpdateHighlightsPlacement()
        {
            // The parameterless form always asks for animation.
            this.UpdateHighlightsPlacement(true);
        }

        /// <summary>
        /// Brings the selection visuals in line with each component's HighlightState on the pages
        /// currently shown as StiPageVisual. It creates, moves and recolours visuals for
        /// highlighted components, and animates away the ones no longer needed. With more than 150
        /// rendered pages, all movement is immediate.
        /// </summary>
        public void UpdateHighlightsPlacement(bool allowAnimation)
        {
            if (this.CurrentReport == null) return;
            if (this.CurrentReport.RenderedPages.Count > 150) allowAnimation = false;

            double delay = GetTimeDelay();
            double timeDelay = 0;

            // cachedHighlights is a shallow copy of highlights. Each component that is still
            // highlighted has its entry set to null below. After the loop, the non-null entries
            // are exactly the visuals whose components are no longer highlighted.
            Hashtable cachedHighlights = (Hashtable)this.highlights.Clone();

            for (int index = 0, len = this.view.Visuals.Count; index < len; index ++)
            {
                InvokeItemProcessing();
                StiPageVisual pageVisual = this.view.Visuals[index] as StiPageVisual;

                if (pageVisual != null)
                {
                    // A page visual whose PageIndex is past the rendered page count ends the scan
                    // of all remaining visuals.
                    if (pageVisual.PageIndex >= this.CurrentReport.RenderedPages.Count)
                        break;
                    StiPage page = this.CurrentReport.RenderedPages[pageVisual.PageIndex];                
                    var components = page.GetComponents();

                    #region Each highlighted component
                    foreach (StiComponent component in components)
                    {
                        if (component.HighlightState != StiHighlightState.Hide)
                        {
                            cachedHighlights[component] = null;

                            Rect rect = GetComponentRect(component, pageVisual);
                            // Focused components get a rectangle 2 units larger on every side. For
                            // example, 100x20 at (10,10) becomes 104x24 at (8,8).
                            if (component.HighlightState == StiHighlightState.Focused)
                                rect.Inflate(2, 2);

                            StiSelectionVisual visual = highlights[component] as StiSelectionVisual;
                            #region Create
                            // A new visual with animation and Find active starts one view-width to
                            // the left at 10x10, then slides and grows into place. With animation
                            // otherwise, it sits at its final rectangle and fades in from opacity
                            // 0 over 0.5 s. Without animation it is placed directly.
                            if (visual == null)
                            {
                                visual = new StiSelectionVisual();
                                visual.Left = rect.Left;
                                visual.Top = rect.Top;

                                if (allowAnimation)
                                {
                                    if (this.IsToolFindActivated)
                                    {
                                        visual.Left -= this.WidthOfView;
                                    }
                                    else
                                    {
                                        visual.Opacity = 0;
                                    }
                                }

                                if (allowAnimation && this.IsToolFindActivated)
                                {
                                    visual.Width = 10;
                                    visual.Height = 10;
                                }
                                else
                                {
                                    visual.Width = rect.Width;
                                    visual.Height = rect.Height;
                                }
                                visual.FillColor = StiSelectionVisual.GetFillColor();

                                highlights[component] = visual;
                                this.view.AddVisual(visual);

                                if (allowAnimation)
                                {
                                    if (this.IsToolFindActivated)
                                    {
                                        // New visuals in Find mode wait half the accumulated
                                        // stagger delay, so they begin sooner than existing
                                        // visuals in the same pass.
                                        visual.AnimateTo(rect.Left, rect.Top, rect.Width, rect.Height,
                                            allowAnimation ? TimeSpan.FromSeconds(0.2) : TimeSpan.FromSeconds(0),
                                            allowAnimation ? TimeSpan.FromSeconds(timeDelay / 2) : TimeSpan.FromSeconds(0));
                                    }
                                    else
                                    {
                                        visual.AnimateOpacityTo(1,
                                            allowAnimation ? TimeSpan.FromSeconds(0.5) : TimeSpan.FromSeconds(0),
                                            TimeSpan.FromSeconds(0));
                                    }
                                }                            
                            }
                            #endregion
                            #region Update
                            else
                            {
                                // An existing visual moves to the component's new rectangle in 0.2
                                // s after the accumulated delay, or instantly when animation is
                                // off.
                                visual.AnimateTo(rect.Left, rect.Top, rect.Width, rect.Height,
                                    allowAnimation ? TimeSpan.FromSeconds(0.2) : TimeSpan.FromSeconds(0),
                                    allowAnimation ? TimeSpan.FromSeconds(timeDelay) : TimeSpan.FromSeconds(0));
                            }
                            #endregion

                            // New and existing visuals alike get a red border when focused and
                            // gray otherwise.
                            visual.AnimateBorderColorTo(
                                component.HighlightState == StiHighlightState.Focused ? Colors.Red : Colors.Gray,
                                TimeSpan.FromSeconds(0.5), TimeSpan.FromSeconds(0));

                            // With allowDelayInAnnimation set, each highlight starts delay seconds
                            // after the previous one. For example, with a delay of 0.05 the third
                            // updated visual waits 0.1 s.
                            if (this.allowDelayInAnnimation)
                                timeDelay += delay;
                        }
                    }
                    #endregion
                }
            }

            // The stagger starts again from zero for the removal animations.
            timeDelay = 0;
            {
                bool isRemoved = false;

                #region Removing not actual visuals
                // Each non-null entry left in the copy is dropped from highlights right away and
                // flagged needRemove. It then slides one view-width to the right in Find mode, or
                // one view-height down otherwise, while staying in view.Visuals until the timer
                // below runs.
                foreach (StiComponent component in cachedHighlights.Keys)
                {
                    this.InvokeItemProcessing();
                    var visual = cachedHighlights[component] as StiSelectionVisual;
                    if (visual != null)
                    {
                        isRemoved = true;
                        visual.needRemove = true;
                        this.highlights.Remove(component);
                        if (this.IsToolFindActivated)
                        {
                            visual.AnimateTo(visual.Left + this.WidthOfView, visual.Top, visual.Width, visual.Height,
                                allowAnimation ? TimeSpan.FromSeconds(0.2) : TimeSpan.FromSeconds(0),
                                allowAnimation ? TimeSpan.FromSeconds(timeDelay) : TimeSpan.FromSeconds(0));
                        }
                        else
                        {
                            visual.AnimateTo(visual.Left, visual.Top + this.HeightOfView, visual.Width, visual.Height,
                                allowAnimation ? TimeSpan.FromSeconds(0.2) : TimeSpan.FromSeconds(0),
                                allowAnimation ? TimeSpan.FromSeconds(timeDelay) : TimeSpan.FromSeconds(0));
                        }

                        if (this.allowDelayInAnnimation)
                            timeDelay += delay;
                    }
                }
                #endregion

                #region Removing
                if (isRemoved)
                {
                    // A one-shot timer, 1 s after this call, removes every selection visual
                    // flagged needRemove, including those flagged by earlier calls. After each
                    // removal the index steps back so that the item shifted into the slot is also
                    // checked.
                    var timer = new DispatcherTimer();
                    timer.Interval = TimeSpan.FromSeconds(1.0);
                    timer.Tick += (s, ev) =>
                    {
                        timer.Stop();
                        for (int index = 0; index < this.view.Visuals.Count; index++)
                        {
                            StiVisual visual = this.view.Visuals[index];
                            if (visual is StiSelectionVisual)
                            {
                                var visual2 = (StiSelectionVisual)visual;
                                if (visual2.needRemove)
                                {
                                    this.view.RemoveVisual(visual);
                                    index--;
                                }
                            }
                        }
                    };
                    timer.Start();
                }
                #endregion
            }
        }

	    /// <summary>
	    /// When the editor tool is active, moves the editor over its component's current rectangle.
	    /// The scale is the ratio of that rectangle to the editor's current size; for example, a
	    /// rectangle 200 wide over an editor 100 wide gives scaleX 2. Both animations last 0.2 s.
	    /// </summary>
	    private void UpdateEditableControls()
	    {
            #region Editor
	        if (this.IsToolEditorActivated)
	        {
                Rect rect = this.GetComponentRect(this.textEditor.Component);
	            double scaleX = rect.Width / this.textEditor.Editor.Width;
                double scaleY = rect.Height / this.textEditor.Editor.Height;

                this.textEditor.Editor.AnimateTo(rect.X, rect.Y, rect.Width, rect.Height, TimeSpan.FromSeconds(0.2), TimeSpan.FromSeconds(0));
                this.textEditor.Editor.AnimateScaleTo(scaleX, scaleY, TimeSpan.FromSeconds(0.2), TimeSpan.FromSeconds(0));
            }
            #endregion
        }

        /// <summary>
        /// Copies each drill-down parameter into the report variable of the same name, overwriting
        /// any value already there. A null or empty collection leaves the report unchanged.
        /// </summary>
        private void FillDrillDownParameters(StiComponent comp, StiReport report)
        {
            if (comp.DrillDownParameters != null && comp.DrillDownParameters.Count > 0)
            {
                foreach (KeyValuePair<string, object> pair in comp.DrillDownParameters)
                {
                    report[pair.Key] = pair.Value;
                }
            }
        }

        /// <summary>
        /// Recomputes SortingDirection and SortingIndex of every sortable interaction from its data
        /// band's Sort tokens. Nothing happens when there is no report or when the rendered pages
        /// are in cache mode. Bands come from CompiledReport when it exists, and interactions come
        /// from CurrentReport's rendered pages.
        /// </summary>
        private void RefreshInteractions()
        {            
            if (this.Report == null || this.Report.RenderedPages.CacheMode) return;
            StiReport report = this.Report.CompiledReport == null ? this.Report : this.Report.CompiledReport;
            #region Fill list of data bands
            List<StiDataBand> dataBands = new List<StiDataBand>();
            var components = report.GetComponents();
            foreach (StiComponent comp in components)
            {
                InvokeItemProcessing();
                StiDataBand band = comp as StiDataBand;
                // Only bands with a non-empty Sort array take part.
                if (band != null && band.Sort != null && band.Sort.Length > 0)
                {
                    dataBands.Add(band);
                }
            }
            #endregion
            #region List Of Interactions
            // Interactions are grouped by GetSortDataBandName and looked up by the band's Name.
            Hashtable allInteractions = GetListOfInteractions();
            foreach (var dataBand in dataBands)
            {//data for each databand
                InvokeItemProcessing();
                List<StiInteraction> sortedInteractions = new List<StiInteraction>();
                var interactions = allInteractions[dataBand.Name] as List<StiInteraction>;
                if (interactions != null)
                {//there are some data for band             
                    // Every interaction of the band is reset to no direction and index 0 first, so
                    // ones that match no Sort column end up unsorted.
                    foreach (StiInteraction interaction in interactions)
                    {
                        interaction.SortingIndex = 0;
                        interaction.SortingDirection = StiInteractionSortDirection.None;
                    }
                    #region Define sort direction of interactions
                    int index = 1;
                    string columnName = "";
                    bool isASC = true;
                    int count = 0;
                    // Sort is a flat token list: ASC or DESC sets the direction, and other tokens
                    // are dotted parts of a column name. A name is matched when a direction token
                    // or the last token arrives, using the direction seen before it. Example:
                    // [ASC, Name, DESC, Age] gives Name Ascending with index 1, and Age Descending
                    // with index 2.
                    foreach (string columnPart in dataBand.Sort)
                    {
                        //check for direction
                        if (!(columnPart == "ASC") && !(columnPart == "DESC"))
                        {//not a direction, just a part of name
                            if (columnName.Length == 0)
                                columnName = columnPart;
                            else
                                columnName += "." + columnPart;
                        }
                        //filling data or save direction
                        if (columnPart == "ASC" || columnPart == "DESC" || (count == (dataBand.Sort.Length - 1)))
                        {//next column name, we need to fill data
                            //or a last column was compared
                            if (columnName.Length > 0)
                            {
                                foreach (StiInteraction interaction in interactions)
                                {
                                    string interactionColumnString = interaction.GetSortColumnsString();
                                    if (interactionColumnString == columnName)
                                    {
                                        if (isASC)
                                            interaction.SortingDirection = StiInteractionSortDirection.Ascending;
                                        else
                                            interaction.SortingDirection = StiInteractionSortDirection.Descending;
                                        interaction.SortingIndex = index;
                                        // A matched interaction is removed from the candidate
                                        // list, so it cannot match again. The break right after
                                        // the removal stops the enumeration of that list.
                                        interactions.Remove(interaction);
                                        sortedInteractions.Add(interaction);
                                        break;
                                    }
                                }
                                columnName = "";
                                // index advances for each completed column name even when no
                                // interaction matched it.
                                index++;
                                // Stops early once every interaction of the band has been matched.
                                if (interactions.Count == 0)
                                    break;//no more items
                            }
                            //then save direction
                            if (columnPart == "ASC")
                                isASC = true;
                            else
                                isASC = false;
                        }
                        count++;
                    }
                    // When only one column is matched, its direction is kept but its order number
                    // is cleared to 0.
                    if (sortedInteractions.Count == 1)
                    {//calc was wrong, sort not needed
                        sortedInteractions[0].SortingIndex = 0;
                    }
                    #endregion
                }
            }
            #endregion
        }

        /// <summary>
        /// Groups the sort-enabled interactions of every component on every rendered page by the
        /// data band name they sort. A new table is built on each call, so the caller may remove
        /// items from the lists.
        /// </summary>
        private Hashtable GetListOfInteractions()
        {
            Hashtable allInteractions = new Hashtable();

            foreach (StiPage page in this.CurrentReport.RenderedPages)
            {
                InvokeItemProcessing();

                var components = page.GetComponents();
                foreach (StiComponent comp in components)
                {
                    if (comp != null)
                    {
                        StiInteraction interaction = comp.Interaction;
                        if (interaction != null && interaction.SortingEnabled)
                        {
                            string dataBandName = interaction.GetSortDataBandName();
                            var arrayList = allInteractions[dataBandName] as List<StiInteraction>;
                            if (arrayList == null)
                            {
                                arrayList = new List<StiInteraction>();
                                allInteractions[dataBandName] = arrayList;
                            }
                            arrayList.Add(interaction);
                        }
                    }
                }
            }
            return allInteractions;
        }

	    private void report_Paint(object sender, EventArgs e)
		{
			// Invalidating the view makes WPF render it again on its next layout pass.
			this.view.InvalidateVisual();
		}

		/// <summary>
		/// Flattens every rendered page and its components into one list, and scrolls to the first
		/// entry that equals e.Component under ==. Pages are included so a page itself can be a
		/// target. If nothing matches, the view stays where it is.
		/// </summary>
		private void report_GotoComponent(object sender, StiGotoCompEventArgs e)
		{
            var list = new StiComponentsCollection();
		    foreach (StiPage page in this.CurrentReport.RenderedPages)
		    {
                list.Add(page);
                list.AddRange(page.GetComponents());
		    }

		    foreach (StiComponent component in list)
		    {
                if (component == e.Component)
                {
                    this.ScrollToComponent(component);
                    break;
                }
		    }
		}

		private void OnRefreshViewer(object sender, System.EventArgs e)
		{
            this.Refresh();
		}

        private void UserControl_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // The default zoom is reset before placement because page sizes in PlacePages depend
            // on Zoom.
            this.SetZoomByDefault();
            this.UpdatePagesPlacement();
        }

        private void scrollViewer_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Passes false to CheckPagesContent on every scroll change.
            this.CheckPagesContent(false);
        }

        private void GridSplitter_DragCompleted(object sender, System.Windows.Controls.Primitives.DragCompletedEventArgs e)
        {
            // A one-shot 0.1 s timer delays the zoom, placement and config save until after the
            // splitter drag has been applied. Stopping the timer on its first tick keeps the work
            // from repeating.
            var timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromSeconds(0.1);
            timer.Tick += (s, ev) =>
            {
                timer.Stop();
                this.SetZoomByDefault();
                this.UpdatePagesPlacement();
                this.SaveConfig();                
            };
            timer.Start();
        }

        private void scrollViewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Same deferred one-shot work as the splitter handler. Each size change starts its own
            // timer, so a burst of changes runs the work once per change.
            var timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromSeconds(0.1);
            timer.Tick += (s, ev) =>
            {
                timer.Stop();
                this.SetZoomByDefault();
                this.UpdatePagesPlacement();
                this.SaveConfig(); 
            };
            timer.Start();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);

            // Modifiers are read from Keyboard.Modifiers rather than from the event. Ctrl and Alt
            // held together clear both flags, so such combinations trigger none of the Ctrl
            // shortcuts below.
            bool isShift = (Keyboard.Modifiers & ModifierKeys.Shift) > 0;
            bool isControl = (Keyboard.Modifiers & ModifierKeys.Control) > 0;
            bool isAlt = (Keyboard.Modifiers & ModifierKeys.Alt) > 0;
            if (isControl)
            {
                if (isAlt)
                {
                    isControl = false;
                    isAlt = false;
                }
            }


            #region Close (Escape)
            // Each matched shortcut marks the event handled and returns, so at most one action
            // runs per key press. Escape closes regardless of modifiers.
            if (e.Key == Key.Escape)
            {//close
                this.InvokeClose();
                e.Handled = true;
                return;
            }
            #endregion

            #region Print (Ctrl + P)
            if (e.Key == Key.P)
            {
                if (isControl)
                {//print
                    this.InvokeReportPrint();
                    e.Handled = true;
                    return;                     
                }
            }
            #endregion

            #region Open (Ctrl + O)
            if (e.Key == Key.O)
            {
                if (isControl)
                {//open
                    this.InvokeReportOpen();
                    e.Handled = true;
                    return;
                }
            }
            #endregion

            #region PageNew (Ctrl + Shift + N)
            if (e.Key == Key.N)
            {
                if (isControl)
                {
                    if (isShift)
                    {//page new
                        this.InvokePageNew();
                        e.Handled = true;
                        return;
                    }
                }
            }
            #endregion

            #region PageDelete (Ctrl + Shift + D)
            if (e.Key == Key.D)
            {
                if (isControl)
                {
                    if (isShift)
                    {//delete page
                        this.InvokePageDelete();
                        e.Handled = true;
                        return;
                    }
                }
            }
            #endregion

            #region Page Size (Ctrl + Shift + S)
            if (e.Key == Key.S)
            {
                if (isControl)
                {
                    if (isShift)
                    {//page size
                        this.InvokePageSize();
                        e.Handled = true;
                        return;
                    }
                }
            }
            #endregion

            #region Bookmarks (Ctrl + B)
            if (e.Key == Key.B)
            {
                if (isControl)
                {//Bookmarks
                    this.InvokeBookmarksSwitch();
                    e.Handled = true;
                    return;
                }
            }
            #endregion

            #region Thumbnails (Ctrl + T)
            if (e.Key == Key.T)
            {
                if (isControl)
                {//thumbnails 
                    this.InvokeThumbnailsSwitch();
                    e.Handled = true;
                    return;
                }
            }
            #endregion

            #region Find (Ctrl + F)
            if (e.Key == Key.F)
            {
                if (isControl)
                {//find
                    this.InvokeFind();
                    e.Handled = true;
                    return;
                }
            }
            #endregion

            #region Editor (Ctrl + E)
            if (e.Key == Key.E)
            {
                if (isControl)
                {//editor
                    this.InvokeToolEditorSwitch();
                    e.Handled = true;
                    return;
                }
            }
            #endregion

            #region View modes
            // Shift+F2, Shift+F3 and Shift+F4 are tested before the plain F2 to F4 zoom keys
            // below, so Shift selects a view mode and any other modifier state falls through to
            // the zoom actions.
            if (e.Key == Key.F2)
            {
                if (isShift)
                {//single page
                    this.InvokeViewModeSinglePage();
                    e.Handled = true;
                    return;
                }
            }
            if (e.Key == Key.F3)
            {
                if (isShift)
                {//continuous
                    this.InvokeViewModeContinuous();
                    e.Handled = true;
                    return;
                }
            }
            if (e.Key == Key.F4)
            {
                if (isShift)
                {//multiple pages
                    this.InvokeViewModeMultiplePages();
                    e.Handled = true;
                    return;
                }
            }
            #endregion

            #region Zoom modes
            if (e.Key == Key.F2)
            {//full screen
                this.InvokeFullScreen();
                e.Handled = true;
                return;
            }
            if (e.Key == Key.F3)
            {//zoom one page
                this.InvokeZoomOnePage();
                e.Handled = true;
                return;
            }
            if (e.Key == Key.F4)
            {//zoom two pages
                this.InvokeZoomTwoPages();
                e.Handled = true;
                return;
            }
            // F5 sets page-width zoom with any modifiers held.
            if (e.Key == Key.F5)
            {//zoom page width
                this.InvokeZoomPageWidth();
                e.Handled = true;
                return;
            }
            #endregion
        }
        private void menuItemZoom200_Click(object sender, RoutedEventArgs e)
        {
            // Zoom levels are passed to InvokeSetZoom as percentage strings.
            this.InvokeSetZoom("200");
        }

        private void menuItemZoom150_Click(object sender, RoutedEventArgs e)
        {
            this.InvokeSetZoom("150");
        }

        private void menuItemZoom100_Click(object sender, RoutedEventArgs e)
        {
            this.InvokeSetZoom("100");
        }

        private void menuItemZoom75_Click(object sender, RoutedEventArgs e)
        {
            this.InvokeSetZoom("75");
        }

        private void menuItemZoom50_Click(object sender, RoutedEventArgs e)
        {
            this.InvokeSetZoom("50");
        }

        private void menuItemZoom25_Click(object sender, RoutedEventArgs e)
        {
            this.InvokeSetZoom("25");
        }

        private void menuItemZoomOnePage_Click(object sender, RoutedEventArgs e)
        {
            this.InvokeZoomOnePage();
        }

        private void menuItemZoomTwoPages_Click(object sender, RoutedEventArgs e)
        {
            this.InvokeZoomTwoPages();
        }

        private void menuItemZoomPageWidth_Click(object sender, RoutedEventArgs e)
        {
            this.InvokeZoomPageWidth();
        }       

        private void view_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Ending hand mode sends one final move with the release position before the flag is
            // cleared.
            if (this.IsHandModeActivated == true)
            {
                this.OnMouseMove(e);
                this.IsHandModeActivated = false;
            }
            this.view.Cursor = Cursors.Arrow;
            this.isLeftMouseButtonPressed = false;
            this.View_Click(sender, e);
            // Applies the page chosen by view_MouseDown after the click has been handled; -1 means
            // no page was chosen.
            if (this.selectedCurrentPrintPage != -1)
                this.CurrentPrintPage = this.selectedCurrentPrintPage;
        }

        private void view_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Outside single page mode, hit-tests the page visuals at the press position. The
            // index counts only StiPageVisual entries, so it is the page's order among them in
            // Visuals.
            if (this.PageViewMode != StiPageViewMode.SinglePage)
            {
                int index = 0;
                foreach (var v in this.view.Visuals)
                {
                    var pageVisual = v as StiPageVisual;
                    if (pageVisual == null) continue;

                    Rect rect = GetVisualRectOnScreen(pageVisual);
                    if (rect.Contains(e.GetPosition(view)))
                    {
                        this.selectedCurrentPrintPage = index;
                        break;
                    }
                    index++;
                }
            }

            // The press position is taken from the WinForms cursor, in screen coordinates rather
            // than view coordinates.
            this.lastPosition = new System.Windows.Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);

            if (e.LeftButton == MouseButtonState.Pressed)
            {
                this.isLeftMouseButtonPressed = true;
                // In editor mode a left press on an editable component either toggles a checkbox
                // or moves the editor to that component. The method then returns, so a double
                // click is not handled there.
                if (this.IsToolEditorActivated)
                {
                    var components = this.textEditor.AllComponents;
                    foreach (StiComponent component in components)
                    {
                        Rect rect = GetComponentRect(component);
                        if (rect.Contains(e.GetPosition(view)))
                        {
                            var checkBox = component as StiCheckBox;
                            if (checkBox != null)
                            {
                                string[] values = null;
                                // The checkbox Values string is split on the first separator
                                // found, checked in the order slash, semicolon, comma. A null
                                // CheckedValue, or one equal to the second value (trimmed,
                                // case-insensitive), becomes the first value; any other becomes
                                // the second. For example, Yes/No turns No into Yes and Yes into
                                // No. With no separator, nothing changes.
                                if (checkBox.Values.IndexOf('/') != -1) values = checkBox.Values.Split('/');
                                else if (checkBox.Values.IndexOf(';') != -1) values = checkBox.Values.Split(';');
                                else if (checkBox.Values.IndexOf(',') != -1) values = checkBox.Values.Split(',');
                                if (values == null) break;
                                if (checkBox.CheckedValue == null ||
                                    checkBox.CheckedValue.ToString().ToLower(CultureInfo.InvariantCulture).Trim() == values[1].ToLower(CultureInfo.InvariantCulture).Trim()) checkBox.CheckedValue = values[0];
                                else checkBox.CheckedValue = values[1];

                                #region Rerender page
                                // The page and its thumbnail are rendered again so the new check
                                // state appears.
                                int pageIndex = this.CurrentReport.RenderedPages.IndexOf(component.Page);
                                this.RerenderPageContent(pageIndex);
                                this.RerenderThumbnailPageContent(pageIndex); 
                                #endregion
                            }
                            else
                            {
                                // Switching components: destroy the current editor, return the old
                                // component to a plain highlight, focus the clicked one, create a
                                // new editor, then update the highlights so the border colours
                                // change.
                                this.textEditor.DestroyEditor();
                                this.textEditor.Component.HighlightState = StiHighlightState.Show;
                                this.textEditor.Index = this.textEditor.Components.IndexOf(component);
                                component.HighlightState = StiHighlightState.Focused;
                                this.textEditor.CreateEditor();
                                this.UpdateHighlightsPlacement();
                            }
                            break;
                        }
                    }
                    return;
                }
            }

            // A double click is passed to view_DoubleClick only when the editor-mode branch above
            // did not return.
            if (e.ClickCount == 2)
                this.view_DoubleClick(sender, new RoutedEventArgs());
        }
	    #endregion
	}
	#endregion
}
