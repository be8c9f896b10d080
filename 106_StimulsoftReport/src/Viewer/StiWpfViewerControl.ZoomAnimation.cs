/*
 * Lays out and draws the rendered pages of a WPF report viewer, and also covers the page-number
 * label, component lookup by tag or bookmark, switching between the find and editor tools,
 * fit-to-window zoom, and which export formats are offered. PlacePages supplies a target rectangle
 * for each page. UpdatePagesPlacement reuses the existing StiPageVisual for each page index,
 * creates any that are missing, animates each one to its target and removes the rest.
 * CheckPagesContent then paints only the pages that can be seen. The
 * destLeft/destTop/destWidth/destHeight fields hold each visual's final target, so component
 * rectangles stay right while an animation is still running. The zoom-mode flags are cleared
 * before a new zoom is applied, and the find and editor tools each close the other before opening.
 */
using System;
using System.Timers;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Shapes;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.CrossTab;

namespace Stimulsoft.Report.Viewer
{
    /// <summary>
    /// Interaction logic for ViewerControl.xaml
    /// </summary>
    public partial class StiWpfViewerControl : UserControl, IStiViewerControl, IStiThemeCustom, Stimulsoft.Report.Xbap.IStiParentPopup
    {
        #region Methods
        /// <summary>
        /// With CurrentPrintPage at -1 the label is blanked. Otherwise the localized "PageNofM"
        /// pattern is filled with CurrentPage and TotalPageCount.
        /// </summary>
        internal void RefreshPageNofM()
        {
            if (CurrentPrintPage == -1)
                LabelPageNofM = "";

            else
                LabelPageNofM = string.Format(StiLocalization.Get("FormViewer", "PageNofM"), CurrentPage.ToString(), TotalPageCount.ToString());
        }

        /// <summary>
        /// Flattens every rendered page, followed by that page's components, into one collection,
        /// so a page itself can match. Returns the first item whose TagValue, as a string, equals
        /// value with case-sensitive ordinal ==. Items with a null TagValue are skipped, and the
        /// method returns null when nothing matches.
        /// </summary>
        public StiComponent FindComponentByTag(string value)
        {
            StiComponentsCollection comps = new StiComponentsCollection();
            foreach (StiPage page in this.CurrentReport.RenderedPages)
            {
                comps.Add(page);
                comps.AddRange(page.GetComponents());
            }
            foreach (StiComponent comp in comps)
            {
                if (comp.TagValue != null && comp.TagValue.ToString() == value)
                {                    
                    return comp;
                }
            }
            return null;
        }

        /// <summary>
        /// Same search order as FindComponentByTag, but it compares BookmarkValue. The first page
        /// or component whose bookmark string equals value exactly wins, and null means no match.
        /// </summary>
        public StiComponent FindComponentByBookmark(string value)
        {
            StiComponentsCollection comps = new StiComponentsCollection();
            foreach (StiPage page in this.CurrentReport.RenderedPages)
            {
                comps.Add(page);
                comps.AddRange(page.GetComponents());
            }
            foreach (StiComponent comp in comps)
            {
                if (comp.BookmarkValue != null && comp.BookmarkValue.ToString() == value)
                {
                    return comp;
                }
            }
            return null;
        }

        #region IStiSearch
        public void OpenFind()
        {
            // The editor is closed and highlights are cleared before the report check, so both
            // happen even when no report is loaded.
            CloseEditor();
            RemoveHighlights();

            if (this.CurrentReport == null) return;

            isToolFindActivated = true;
            textBoxFind.Text = "";

            // A text box that is not yet loaded cannot take focus, so focusing is deferred to its
            // Loaded event.
            if (textBoxFind.IsLoaded) textBoxFind.Focus();
            else textBoxFind.Loaded += new RoutedEventHandler(
                (object sender, RoutedEventArgs args) => { textBoxFind.Focus(); });

            UpdateControlsState();
        }

        public void CloseFind()
        {
            // With no report this returns before touching the flag, the text or the find helper.
            if (this.CurrentReport == null) return;

            isToolFindActivated = false;
            textBoxFind.Text = "";
            // Lets the find helper release its search state for the report before the highlight
            // visuals and the list are dropped.
            if (CurrentReport != null) this.findHelper.CloseFind(CurrentReport);
            RemoveHighlights();
            highlights.Clear();

            UpdateControlsState();
        }
        #endregion

        #region IStiEditor
        public void OpenEditor()
        {
            // Closing find first keeps the find and editor tools from being active together.
            CloseFind();
            RemoveHighlights();

            if (this.CurrentReport == null) return;

            isToolEditorActivated = true;
            textEditor.Open();
            UpdateControlsState();
        }

        public void CloseEditor()
        {
            // The flag and the editor are reset even without a report. The highlights and control
            // state are only touched when a report exists.
            isToolEditorActivated = false;
            textEditor.Close();
            if (this.CurrentReport == null) return;

            RemoveHighlights();
            highlights.Clear();

            UpdateControlsState();
        }
        #endregion

        /// <summary>
        /// Looks for any component marked editable and stops at the first one found, so count ends
        /// as 0 or 1. With none found, an active editor is closed. With one found, an active editor
        /// is closed and reopened, which runs OpenEditor again against the current report. An
        /// inactive editor is left alone in both cases.
        /// </summary>
        public void CheckEditableComponents()
        {
            if (this.CurrentReport == null) return;

            this.isEditableComponentsPresent = false;
            int count = 0;
            foreach (StiPage page in this.CurrentReport.RenderedPages)
            {
                StiComponentsCollection comps = page.GetComponents();
                foreach (StiComponent comp in comps)
                {
                    if (comp is IStiEditable && ((IStiEditable)comp).Editable)
                    {
                        this.isEditableComponentsPresent = true;
                        count++;
                        break;
                    }
                }
                if (this.isEditableComponentsPresent) break;
            }
            if (count <= 0)
            {
                if (IsToolEditorActivated)
                    CloseEditor();
            }
            else
            {
                if (IsToolEditorActivated)
                {
                    CloseEditor();
                    OpenEditor();
                }
            }
        }

        #region Zoom
        /// <summary>
        /// Re-applies the stored fit mode in a fixed priority: page width, one page, two pages,
        /// then multiple pages with the remembered grid. Returns false when no fit flag is set,
        /// meaning the current fixed zoom stays as it is.
        /// </summary>
        private bool SetZoomByDefault()
        {
            if (isZoomPageWidth)
            {
                InvokeZoomPageWidth();
                return true;
            }
            if (isZoomOnePage)
            {
                InvokeZoomOnePage();
                return true;
            }
            if (isZoomTwoPages)
            {
                InvokeZoomTwoPages();
                return true;
            }
            if (isZoomMultiplePages)
            {
                SetZoomMultiplePages(zoomMultiplePagesByWidth, zoomMultiplePagesByHeight);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Returns the widest rendered page in hundredths of an inch, including extra allowances.
        /// The active page is scaled by ScaleActivePage and gets 8 added, and every other page gets
        /// 4. For example, with ScaleActivePage 1 and 850-wide pages, the active page gives 858 and
        /// the others 854, so the result is 858. It returns 0 with no report or no pages.
        /// </summary>
        private double GetMaxPageWidth()
        {
            if (this.CurrentReport == null) return 0;

            double maxWidth = 0;
            int pageIndex = 0;
            double curr;
            foreach (StiPage page in this.CurrentReport.RenderedPages)
            {
                curr = page.Unit.ConvertToHInches(page.DisplayRectangle.Width);
                if (pageIndex == this.CurrentPrintPage)
                    curr = curr * StiOptions.Viewer.Windows.WPFViewer.ScaleActivePage + 8;
                else
                    curr += 4;
                maxWidth = Math.Max(maxWidth, curr);
                pageIndex++;
            }
            return maxWidth;
        }

        private double GetMaxPageHeight()
        {
            if (this.CurrentReport == null) return 0;

            double maxHeight = 0;
            int pageIndex = 0;
            double curr;
            foreach (StiPage page in this.CurrentReport.RenderedPages)
            {
                // Height is taken from PageHeight converted to hundredths of an inch, with the
                // same active-page scaling and the same 8 or 4 allowance used for widths.
                curr = page.Unit.ConvertToHInches(page.PageHeight);
                if (pageIndex == this.CurrentPrintPage)
                    curr = curr * StiOptions.Viewer.Windows.WPFViewer.ScaleActivePage + 8;
                else
                    curr += 4;
                maxHeight = Math.Max(maxHeight, curr);
                pageIndex++;
            }
            return maxHeight;
        }

        /// <summary>
        /// Resets all four fit-mode flags, so SetZoomByDefault no longer overrides a zoom chosen
        /// afterwards.
        /// </summary>
        private void ClearZoomFields()
        {
            this.isZoomMultiplePages =
                this.isZoomPageWidth =
                this.isZoomOnePage =
                this.isZoomTwoPages = false;
        }

        /// <summary>
        /// value is a percentage. Its string form is parsed with the current culture and divided by
        /// 100, so "150" becomes a Zoom of 1.5. If parsing fails, nothing changes: the fit modes
        /// stay set and no config is saved.
        /// </summary>
        public void InvokeSetZoom(object value)
        {
            double zoom = 100;
            if (!double.TryParse(value.ToString(), out zoom)) return;

            // Fit modes are cleared so that the explicit zoom is not recomputed later by
            // SetZoomByDefault.
            ClearZoomFields();

            zoom = zoom / 100;
            this.Zoom = zoom;

            SaveConfig();
            ScrollToCurPage();
        }

        /// <summary>
        /// Fits a grid of pages into the viewport. Each count is clamped to at least 1, and zooms
        /// are computed separately for width and height. Each is the viewport size minus the outer
        /// margins and the gaps between pages, divided by the largest page size times the count.
        /// The smaller zoom wins and is rounded to 2 decimals. With no report, nothing happens.
        /// </summary>
        public void SetZoomMultiplePages(int pagesByWidth, int pagesByHeight)
        {
            if (this.CurrentReport != null)
            {
                ClearZoomFields();

                pagesByWidth = Math.Max(pagesByWidth, 1);
                pagesByHeight = Math.Max(pagesByHeight, 1);

                if (this.PageViewMode != StiPageViewMode.MultiplePages)
                    this.PageViewMode = StiPageViewMode.MultiplePages;

                double viewPageWidth = GetMaxPageWidth() * pagesByWidth;
                // Example with made-up margins: WidthOfView 1000, left plus right distance 20, a
                // horizontal gap of 10, 2 pages and a max width of 850 give (1000 - 30) / 1700 ≈
                // 0.57.
                double zoomByWidth = (this.WidthOfView -
                    (StiOptions.Viewer.Windows.WPFViewer.DistanceFromLeft +
                    StiOptions.Viewer.Windows.WPFViewer.DistanceFromRight +
                    (pagesByWidth - 1) * StiOptions.Viewer.Windows.WPFViewer.DistanceBetweenPagesHorz)) / viewPageWidth;

                double viewPageHeight = GetMaxPageHeight() * pagesByHeight;
                double zoomByHeight = (this.HeightOfView -
                    (StiOptions.Viewer.Windows.WPFViewer.DistanceFromTop +
                    StiOptions.Viewer.Windows.WPFViewer.DistanceFromBottom +
                    (pagesByHeight - 1) * StiOptions.Viewer.Windows.WPFViewer.DistanceBetweenPagesVert)) / viewPageHeight;

                double zoom = Math.Min(zoomByWidth, zoomByHeight);
                this.Zoom = Math.Round(zoom, 2);

                // The grid size is remembered so SetZoomByDefault can recompute the same layout
                // later.
                this.isZoomMultiplePages = true;
                this.zoomMultiplePagesByWidth = pagesByWidth;
                this.zoomMultiplePagesByHeight = pagesByHeight;

                ScrollToCurPage();
                UpdateControlsState();
                SaveConfig();
            }
        }
        #endregion

        #region Exports
        /// <summary>
        /// Each export service type is gated by its own StiOptions Show flag. Because "is" also
        /// matches derived types, a service passes when it is an instance of any listed type whose
        /// flag is on. Unlisted types are rejected.
        /// </summary>
        internal static bool AllowExportService(StiExportService service)
        {
            if ((service is StiPdfExportService) && (StiOptions.Viewer.Windows.Exports.ShowPdf)) return true;
            if ((service is StiXpsExportService) && (StiOptions.Viewer.Windows.Exports.ShowXps)) return true;
            if ((service is StiPpt2007ExportService) && (StiOptions.Viewer.Windows.Exports.ShowPpt2007)) return true;
            if ((service is StiHtmlExportService) && (StiOptions.Viewer.Windows.Exports.ShowHtml)) return true;
            if ((service is StiMhtExportService) && (StiOptions.Viewer.Windows.Exports.ShowMht)) return true;
            if ((service is StiTxtExportService) && (StiOptions.Viewer.Windows.Exports.ShowText)) return true;
            if ((service is StiRtfExportService) && (StiOptions.Viewer.Windows.Exports.ShowRtf)) return true;
            if ((service is StiWord2007ExportService) && (StiOptions.Viewer.Windows.Exports.ShowWord2007)) return true;
            if ((service is StiOdtExportService) && (StiOptions.Viewer.Windows.Exports.ShowOdt)) return true;
            if ((service is StiExcelExportService) && (StiOptions.Viewer.Windows.Exports.ShowExcel)) return true;
            if ((service is StiExcelXmlExportService) && (StiOptions.Viewer.Windows.Exports.ShowExcelXml)) return true;
            if ((service is StiExcel2007ExportService) && (StiOptions.Viewer.Windows.Exports.ShowExcel2007)) return true;
            if ((service is StiOdsExportService) && (StiOptions.Viewer.Windows.Exports.ShowOds)) return true;
            if ((service is StiCsvExportService) && (StiOptions.Viewer.Windows.Exports.ShowCsv)) return true;
            if ((service is StiXmlExportService) && (StiOptions.Viewer.Windows.Exports.ShowXml)) return true;
            if ((service is StiDbfExportService) && (StiOptions.Viewer.Windows.Exports.ShowDbf)) return true;
            if ((service is StiDifExportService) && (StiOptions.Viewer.Windows.Exports.ShowDif)) return true;
            if ((service is StiSylkExportService) && (StiOptions.Viewer.Windows.Exports.ShowSylk)) return true;
            if ((service is StiBmpExportService) && (StiOptions.Viewer.Windows.Exports.ShowBmp)) return true;
            if ((service is StiGifExportService) && (StiOptions.Viewer.Windows.Exports.ShowGif)) return true;
            if ((service is StiJpegExportService) && (StiOptions.Viewer.Windows.Exports.ShowJpeg)) return true;
            if ((service is StiPcxExportService) && (StiOptions.Viewer.Windows.Exports.ShowPcx)) return true;
            if ((service is StiPngExportService) && (StiOptions.Viewer.Windows.Exports.ShowPng)) return true;
            if ((service is StiTiffExportService) && (StiOptions.Viewer.Windows.Exports.ShowTiff)) return true;
            if ((service is StiEmfExportService) && (StiOptions.Viewer.Windows.Exports.ShowMetafile)) return true;
            if ((service is StiSvgExportService) && (StiOptions.Viewer.Windows.Exports.ShowSvg)) return true;
            if ((service is StiSvgzExportService) && (StiOptions.Viewer.Windows.Exports.ShowSvgz)) return true;
            return false;
        }
        #endregion

        #region Animation
        /// <summary>
        /// The per-page stagger for animations starts at 0.1 s and halves once for each halving of
        /// the visual count while the count is still at least 8. For example, 5 visuals give 0.1 s,
        /// 8 give 0.05 s, and 20 give 0.025 s (20, then 10, then stop at 5). This keeps the total
        /// stagger from growing linearly with page count.
        /// </summary>
        private double GetTimeDelay()
        {
            double currDelay = 0.1;
            for (int count = this.view.Visuals.Count; count >= 8; count /= 2) currDelay /= 2;

            return currDelay;
        }

        /// <summary>
        /// For a page, this returns its visual's target rectangle. For any other component, it maps
        /// through that component's page visual. If the page has no visual, the result is
        /// Rect.Empty.
        /// </summary>
        internal Rect GetComponentRect(StiComponent comp)
        {
            StiPageVisual pageVisual = GetPageVisualFromPage(comp is StiPage ? (StiPage)comp : comp.Page);
            if (pageVisual == null) return Rect.Empty;

            if (comp is StiPage)
            {
                return new Rect(pageVisual.destLeft, pageVisual.destTop, pageVisual.destWidth, pageVisual.destHeight);
            }
            else return GetComponentRect(comp, pageVisual);
        }

        /// <summary>
        /// Converts the component's paint rectangle into view coordinates. The page margins,
        /// converted to hundredths of an inch, are added, and the result is scaled by the visual's
        /// target size over the page's display size. For example, destWidth 425 on an 850 page
        /// gives scaleX 0.5, so margin 40 plus X 100 lands at destLeft + 70.
        /// </summary>
        internal Rect GetComponentRect(StiComponent comp, StiPageVisual pageVisual)
        {
            RectangleD compRect = comp.GetPaintRectangle(true, false);
            Rect windowrect = new Rect(compRect.X, compRect.Y, compRect.Width, compRect.Height);

            double offsetX = comp.Page.Unit.ConvertToHInches(comp.Page.Margins.Left);
            double offsetY = comp.Page.Unit.ConvertToHInches(comp.Page.Margins.Top);

            double pageWidth = comp.Page.Unit.ConvertToHInches(comp.Page.DisplayRectangle.Width);
            double pageHeight = comp.Page.Unit.ConvertToHInches(comp.Page.DisplayRectangle.Height);

            double scaleX = pageVisual.destWidth / pageWidth;
            double scaleY = pageVisual.destHeight / pageHeight;

            double left = pageVisual.destLeft + (offsetX + windowrect.X) * scaleX;
            double top = pageVisual.destTop + (offsetY + windowrect.Y) * scaleY;

            return new Rect(left, top, windowrect.Width * scaleX, windowrect.Height * scaleY);
        }

        /// <summary>
        /// Repaints only the page visuals that already hold content. Pages never painted are left
        /// for CheckPagesContent to fill when they scroll into view.
        /// </summary>
        internal void RerenderVisiblePages()
        {
            int count = 0;
            StiPageVisual canvas2;
            foreach (UIElement element in view.Visuals)
            {
                canvas2 = element as StiPageVisual;
                if (canvas2 != null && canvas2.ContentPresent)
                {
                    canvas2.ClearVisuals();
                    if (canvas2.ContentPresent)
                    {
                        RenderPageContent(canvas2);
                    }
                    count++;
                }
            }
        }

        /// <summary>
        /// Uses the visual's current, possibly mid-animation, position instead of its dest target.
        /// </summary>
        private Rect GetVisualRectOnScreen(StiPageVisual pageVisual)
        {
            return new Rect(pageVisual.Left, pageVisual.Top, pageVisual.Width, pageVisual.Height);
        }

        /// <summary>
        /// rect is in view coordinates. Subtracting the scroll offsets moves it into viewport
        /// coordinates before testing against the visible area. Rect is a struct, so the caller's
        /// copy is unchanged. For example, a page at Y 2000 with VerticalOffset 1800 tests at Y
        /// 200.
        /// </summary>
        private bool IsRectVisible(Rect rect)
        {
            rect.X -= scrollViewer.HorizontalOffset;
            rect.Y -= scrollViewer.VerticalOffset;

            Rect viewRect = new Rect(0, 0, this.WidthOfView, this.HeightOfView);
            return viewRect.IntersectsWith(rect);
        }

        private bool IsCanvasVisible(StiPageVisual pageVisual)
        {
            return IsRectVisible(new Rect(pageVisual.Left, pageVisual.Top, pageVisual.Width, pageVisual.Height));
        }

        /// <summary>
        /// index counts position among StiPageVisual children only, skipping other elements, and is
        /// not matched against the PageIndex property. Any index that is out of range, including
        /// -1, returns null.
        /// </summary>
        internal StiPageVisual GetPageVisualFromIndex(int index)
        {
            int count = 0;
            StiPageVisual pageVisual;
            foreach (UIElement element in view.Visuals)
            {
                pageVisual = element as StiPageVisual;
                if (pageVisual != null)
                {
                    if (count == index) return pageVisual;
                    count++;
                }
            }
            return null;
        }

        internal StiPageVisual GetPageVisualFromPage(StiPage page)
        {
            // IndexOf gives -1 for a page not in RenderedPages, which makes the lookup return
            // null.
            int count = this.CurrentReport.RenderedPages.IndexOf(page);

            return GetPageVisualFromIndex(count);
        }

        public void InvalidatePage(StiPage page)
        {
            int index = this.CurrentReport.RenderedPages.IndexOf(page);

            StiPageVisual pageVisual = GetPageVisualFromIndex(index);

            // The content is rebuilt first and then the visual is invalidated, so the next WPF
            // render pass draws the new drawing.
            RerenderPageContent(index);
            
            pageVisual.InvalidateVisual();
        }

        internal void RerenderPageContent(int pageIndex)
        {
            StiPageVisual pageVisual = GetPageVisualFromIndex(pageIndex);
            if (pageVisual != null)
            {
                // Old drawings are cleared first so the new one does not stack on top of them.
                pageVisual.ClearVisuals();
                RenderPageContent(GetPageVisualFromIndex(pageIndex));
            }
        }

        /// <summary>
        /// Paints a rendered page into a fresh DrawingVisual and attaches it to the page visual.
        /// Indexes beyond the rendered page count are ignored. Drawing happens in hundredths of an
        /// inch and is then scaled to the visual's actual size, so an 850-wide page on a 425-wide
        /// visual gets a scale of 0.5. Setting ContentPresent stops CheckPagesContent from painting
        /// the page again.
        /// </summary>
        internal void RenderPageContent(StiPageVisual pageVisual)
        {
            if (pageVisual.PageIndex > CurrentReport.RenderedPages.Count - 1)
                return; 

            StiPage page = CurrentReport.RenderedPages[pageVisual.PageIndex];
            
            InvokePageRender(page);

            DrawingVisual visual2 = new DrawingVisual();
            
            DrawingContext dc = visual2.RenderOpen();
            
            StiPaintEventArgs e = new StiPaintEventArgs(dc, RectangleD.Empty);
            // In cache mode the page is fetched through GetPage before painting.
            if (page.Report != null && page.Report.RenderedPages.CacheMode) page.Report.RenderedPages.GetPage(page);
            page.Paint(e);
            
            // A DrawingVisual's content is only committed when its DrawingContext is closed, so
            // this must come before the transform and AddVisual.
            dc.Close();

            double pageWidth = page.Unit.ConvertToHInches(page.DisplayRectangle.Width);
            double pageHeight = page.Unit.ConvertToHInches(page.DisplayRectangle.Height);

            visual2.Transform = new ScaleTransform(pageVisual.ActualWidth / pageWidth,
                pageVisual.ActualHeight / pageHeight);

            pageVisual.ContentPresent = true;

            pageVisual.AddVisual(visual2);
        }

        private void CheckPagesContent()
        {
            CheckPagesContent(false);
        }

        /// <summary>
        /// Lazily paints every visible page visual that has no content yet. When
        /// isCheckSelectedPage is true and the mode is not Continuous, the first visible page
        /// visual becomes the current print page if it differs from the current one.
        /// isSimpleSelectedPage is raised just before that assignment.
        /// </summary>
        private void CheckPagesContent(bool isCheckSelectedPage)
        {
            bool isSelected = false;
            int selectedPageIndex = -1;

            StiPageVisual pageVisual;
            foreach (UIElement element in this.view.Visuals)
            {
                pageVisual = element as StiPageVisual;
                if (pageVisual != null)
                {
                    if (isCheckSelectedPage && !isSelected && PageViewMode != StiPageViewMode.Continuous && IsCanvasVisible(pageVisual))
                    {
                        isSelected = true;
                        if (CurrentPrintPage != pageVisual.PageIndex)
                        {
                            selectedPageIndex = pageVisual.PageIndex;
                        }
                    }

                    if (!pageVisual.ContentPresent && IsCanvasVisible(pageVisual))
                    {
                        RenderPageContent(pageVisual);
                    }
                }
            }
            if (selectedPageIndex != -1)
            {
                isSimpleSelectedPage = true;
                CurrentPrintPage = selectedPageIndex;
            }
        }

        /// <summary>
        /// Removes the visual at pageIndexToExclude and moves the remaining page visuals onto the
        /// placements from PlacePages. Each visual uses the 0.3 s animation, and a delay stagger is
        /// added when enabled. Returns at once while refresh is locked.
        /// </summary>
        private void UpdatePagesPlacementWithExcludedPages(int pageIndexToExclude)
        {
            if (lockRefreshViewer) return;

            double width = 0;
            double height = 0;

            bool skipPage = false;
            double currDelay = 0;

            double delay = GetTimeDelay();

            List<StiPageDrawing> pagePlacementList = PlacePages(ref width, ref height);

            int visualPageIndex = 0;
            int pageIndex = 0;
            
            while (visualPageIndex < view.Visuals.Count)
            {
                InvokeItemProcessing();

                StiPageVisual visual = view.Visuals[visualPageIndex] as StiPageVisual;
                if (visual != null)
                {
                    // After the removal, visualPageIndex and pageIndex are not advanced because
                    // the list shrank. The next visual therefore takes the excluded slot, and
                    // skipPage stops that visual from being removed too.
                    if ((pageIndex == pageIndexToExclude) && !skipPage)
                    {
                        skipPage = true;
                        view.RemoveVisual(visual);
                    }
                    else
                    {
                        StiPageDrawing pagePlacement = pagePlacementList[pageIndex];

                        visual.AnimateTo(
                            pagePlacement.left, 
                            pagePlacement.top, 
                            pagePlacement.width, 
                            pagePlacement.height,
                            TimeSpan.FromSeconds(0.3),
                            TimeSpan.FromSeconds(currDelay));

                        visual.PageIndex = pageIndex;

                        visual.destLeft = pagePlacement.left;
                        visual.destTop = pagePlacement.top;
                        visual.destWidth = pagePlacement.width;
                        visual.destHeight = pagePlacement.height;

                        // Only the active page gets the animated border, which takes the theme's
                        // active color (gold by default) and size 3.
                        if (pageIndex == this.CurrentPrintPage)
                        {
                            visual.AnimateBorderColorAndSizeTo(StiThemesHelper.GetColor("PageBorderActiveColor", this, Colors.Gold), 3, TimeSpan.FromSeconds(0.3), TimeSpan.FromSeconds(currDelay));
                        }
                        
                        visualPageIndex++;
                        pageIndex++;

                        if (allowDelayInAnnimation)
                            currDelay += delay;
                    }
                }
                else
                {
                    visualPageIndex++;
                }
            }

            // The view is never smaller than the viewport.
            view.Width = width < WidthOfView ? WidthOfView : width;
            view.Height = height < HeightOfView ? HeightOfView : height;

            CheckPagesContent();

            this.UpdateHighlightsPlacement(true);
        }

        public void UpdatePagesPlacement()
        {
            UpdatePagesPlacement(1);
        }
        
        private void UpdatePagesPlacement(double baseOpacity)
        {
            UpdatePagesPlacement(true, baseOpacity);
        }

        /// <summary>
        /// Syncs the page visuals with the placements from PlacePages. Existing visuals are indexed
        /// by PageIndex in a hashtable. Each placement reuses its visual and takes it out of the
        /// table, or creates a new one when none exists or the existing one IsOld. Whatever remains
        /// in the table is removed at the end. The method does nothing without a report, while
        /// refresh is locked, or when the viewport is under 5 units in either dimension.
        /// </summary>
        private void UpdatePagesPlacement(bool allowAnimation, double baseOpacity)
        {
            if (this.report == null) return;
            
            if (lockRefreshViewer) return;
            if (WidthOfView < 5) return;
            if (HeightOfView < 5) return;

            double width = 0;
            double height = 0;

            double currDelay = 0;

            List<StiPageDrawing> pagePlacementList = PlacePages(ref width, ref height);
            Hashtable table = new System.Collections.Hashtable();
            StiPageVisual renderPage;
            foreach (UIElement element in view.Children)
            {
                InvokeItemProcessing();
                if (element is StiPageVisual)
                {
                    renderPage = (StiPageVisual)element;
                    table[renderPage.PageIndex] = renderPage;
                }
            }

            int pageIndex = 0;
            double delay = this.GetTimeDelay();
            currDelay = 0;
            StiPageVisual page;
            foreach (StiPageDrawing pagePlacement in pagePlacementList)
            {
                page = table[pageIndex] as StiPageVisual;
                // A new visual is placed directly at its target without animation. Its border
                // reflects whether it is the active page, and it is painted at once only if its
                // area is non-empty and visible. An IsOld visual stays in the table and is removed
                // after the loop.
                if (page == null || page.IsOld)
                {
                    page = new StiPageVisual();
                    page.BorderColor = this.CurrentPrintPage == pageIndex ?
                        StiThemesHelper.GetColor("PageBorderActiveColor", this, Colors.Gold) :
                        StiThemesHelper.GetColor("PageBorderInactiveColor", this, Colors.Gray);
                    
                    page.BorderSize = this.CurrentPrintPage == pageIndex ? 3 : 1;

                    page.Title = pagePlacement.name;
                    page.PageIndex = pageIndex;
                    page.ViewerControl = this;
                    page.Line = pagePlacement.line;

                    page.Opacity = baseOpacity;

                    page.Left = pagePlacement.left;
                    page.Top = pagePlacement.top;
                    page.Width = pagePlacement.width;
                    page.Height = pagePlacement.height;

                    page.destLeft = pagePlacement.left;
                    page.destTop = pagePlacement.top;
                    page.destWidth = pagePlacement.width;
                    page.destHeight = pagePlacement.height;

                    Rect pageArea = new Rect(pagePlacement.left, pagePlacement.top, pagePlacement.width, pagePlacement.height);
                    if (pageArea.Width > 0 && pageArea.Height > 0 && IsRectVisible(pageArea)) RenderPageContent(page);

                    this.view.AddVisual(page);
                }
                else
                {
                    // Clearing the entry marks this visual as kept, so the removal pass at the end
                    // skips it.
                    table[pageIndex] = null;
                    page.Title = pagePlacement.name;
                    page.PageIndex = pageIndex;
                    page.Line = pagePlacement.line;

                    Rect pageArea = new Rect(pagePlacement.left, pagePlacement.top, pagePlacement.width, pagePlacement.height);
                    if (IsRectVisible(pageArea) && page.ContentPresent == false)
                    {
                        RenderPageContent(page);
                    }

                    // In Continuous mode the stagger resets before every reused page, so they all
                    // move together. When allowAnimation is false, duration and delay are both
                    // zero and the move is instant.
                    if (PageViewMode == StiPageViewMode.Continuous)
                        currDelay = 0;

                    page.AnimateTo(pagePlacement.left, pagePlacement.top, pagePlacement.width, pagePlacement.height,
                        (allowAnimation ? TimeSpan.FromSeconds(0.3) : TimeSpan.FromSeconds(0)),
                        (allowAnimation ? TimeSpan.FromSeconds(currDelay) : TimeSpan.FromSeconds(0)));


                    page.destLeft = pagePlacement.left;
                    page.destTop = pagePlacement.top;
                    page.destWidth = pagePlacement.width;
                    page.destHeight = pagePlacement.height;
                }

                if (allowDelayInAnnimation)
                    currDelay += delay;

                pageIndex++;
            }

            foreach (StiPageVisual removedPage in table.Values)
            {
                if (removedPage != null) view.RemoveVisual(removedPage);                
            }

            // When the content is smaller than the viewport, the view is sized 5 units under the
            // viewport instead of matching it.
            view.Width = width < WidthOfView ? WidthOfView - 5 : width;
            view.Height = height < HeightOfView ? HeightOfView - 5 : height;

            // Placement runs first, then painting of newly visible pages, then highlight and
            // editable-control positions, because those depend on the new dest rectangles. The
            // bookmark is removed unless blockBookmarksRemove is set.
            CheckPagesContent();

            this.UpdateHighlightsPlacement(allowAnimation);

            this.UpdateEditableControls();
            if (!this.blockBookmarksRemove) this.RemoveBookmark();
        }
        #endregion
        #endregion
    }
}
