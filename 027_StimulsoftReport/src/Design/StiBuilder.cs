/*
 * Keeps the designer's tab strip in step with the report: one tab per report page, each holding a
 * page view control and, when rulers are on, a pair of ruler lines, plus an optional code tab and
 * preview tab placed after the page tabs. BuildReport is the main path: it reads stored options,
 * removes or adds tabs until the counts match, then stamps each page tab with a TabDesc carrying
 * its page index and creates any missing page views. Private lock flags shared by BuildReport,
 * RefreshDesigner and RefreshPageNames keep refreshes off a half-built strip. Dragging a tab
 * reorders the report's pages and rebuilds, and Dispose releases page views and ruler lines before
 * dropping the designer.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Dashboard.Actions;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Helpers;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Report.Win;

namespace Stimulsoft.Report.Design
{
    /// <summary>
    /// Reads all tabs and controls through Designer, so Designer must be set before any member is
    /// used; after Dispose sets it to null, BuildReport returns early.
    /// </summary>
    public sealed class StiBuilder
    {
        #region TabDesc
        /// <summary>
        /// Distinguishes the three kinds of tab the strip can hold; the kind is stored in each
        /// tab's Tag through TabDesc.
        /// </summary>
        public enum TabKind
        {
            Page,
            Code,
            Preview
        }

        /// <summary>
        /// Tag object that identifies a tab. Page tabs also carry the zero-based index of their
        /// report page, which BuildReport and RefreshPages rewrite after each change so it matches
        /// the tab's position.
        /// </summary>
        internal class TabDesc
        {
            public TabKind Kind { get; set; }
            /// <summary>
            /// -1 means no page is assigned yet. New page tabs from BuildReport start this way
            /// until its page loop stamps them, and RefreshPageNames skips them.
            /// </summary>
            public int Index { get; set; } = -1;

            public static TabDesc NewPage(int index = -1) => new TabDesc { Kind = TabKind.Page, Index = index };
            public static TabDesc NewCode() => new TabDesc { Kind = TabKind.Code };
            public static TabDesc NewPreview() => new TabDesc { Kind = TabKind.Preview };

            public static bool IsCode(object tag) => tag is TabDesc d && d.Kind == TabKind.Code;
            public static bool IsPreview(object tag) => tag is TabDesc d && d.Kind == TabKind.Preview;
            /// <summary>
            /// An index of -1 matches any page tab; otherwise the stored index must be equal. A Tag
            /// that is not a TabDesc, including null, is never a page.
            /// </summary>
            public static bool IsPage(object tag, int index = -1) => tag is TabDesc d && d.Kind == TabKind.Page && (index == -1 || index == d.Index);
        }
        #endregion

        #region Fields
        /// <summary>
        /// Either sits inside the preview tab or, in ribbon preview mode, is hosted hidden on the
        /// designer's parent; GetPreviewControl returns this field directly in the ribbon case.
        /// </summary>
        private StiDesignerPreviewControl previewControl = null;

        /// <summary>
        /// Set only while RefreshDesigner redraws, so a nested RefreshDesigner call returns at
        /// once.
        /// </summary>
        private bool lockReportRefresh = false;
        /// <summary>
        /// Set by BuildReport for the whole build so RefreshDesigner does nothing meanwhile.
        /// </summary>
        private bool lockDesignerRefresh = false;
        /// <summary>
        /// Set by BuildReport so RefreshPageNames leaves tab titles alone while tabs are added,
        /// removed or retagged.
        /// </summary>
        private bool lockPageNamesRefresh = false;
        /// <summary>
        /// Makes a BuildReport call that arrives while another is running return at once.
        /// </summary>
        private bool lockBuildReport = false;

        /// <summary>
        /// A list of lines of rollers.
        /// </summary>
        private List<StiRollerLine> rollerLines = new List<StiRollerLine>();
        #endregion

        #region Properties
        public StiDesignerControl Designer { get; set; }

        public StiReport Report => Designer.Report;

        private StiTabControl TabControl => Designer.TabControl;
        internal List<StiTabPage> Tabs => TabControl.Tabs;

        /// <summary>
        /// Filters by tag rather than by position and builds a new list on each access, so a loop
        /// condition that uses it recounts on every pass.
        /// </summary>
        internal List<StiTabPage> PageTabs => Tabs
            .Where(t => TabDesc.IsPage(t.Tag))
            .ToList();
        /// <summary>
        /// Raw control collection of the strip; several methods use positions in it as page
        /// indexes, which relies on page tabs coming first.
        /// </summary>
        private Control.ControlCollection TabControls => TabControl.Controls;
        #endregion

        #region Methods
        /// <summary>
        /// The ribbon preview tab is relocalized only when the ribbon user control exists.
        /// </summary>
        public void Localize()
        {
            this.previewControl?.Localize();

            if (this.Designer.RibbonDesignerUserControl != null)
            {
                this.LocalizePreview();
            }
        }

        /// <summary>
        /// The ribbon preview tab keeps its panel in Tag; that panel's public Localize method is
        /// looked up by reflection and invoked with an empty argument array.
        /// </summary>
        private void LocalizePreview()
        {
            if (this.Designer.RibbonDesignerUserControl.RibbonTabPreview == null) 
                return;

            this.Designer.RibbonDesignerUserControl.RibbonTabPreview.Text = StiLocalization.Get("FormDesigner", "Preview");

            var panelPreview = this.Designer.RibbonDesignerUserControl.RibbonTabPreview.Tag;
            var methodPanelPreviewLocalizeInfo = panelPreview.GetType().GetMethod("Localize");
            methodPanelPreviewLocalizeInfo.Invoke(panelPreview, new object[] { });
        }

        /// <summary>
        /// Looks the page up by name, turns it into its position in Pages and selects the page tab
        /// whose stored index equals that position; an empty name or unknown page leaves the
        /// selection unchanged.
        /// </summary>
        internal void SelectPage(string pageName)
        {
            if (string.IsNullOrEmpty(pageName)) 
                return;

            var page = this.Report.Pages[pageName];
            if (page == null)
                return;

            var pageIndex = this.Report.Pages.IndexOf(page);

            // Relies on the tab indexes being current, as BuildReport and RefreshPages leave them.
            foreach (var tab in PageTabs)
            {
                var desc = tab.Tag as TabDesc;
                if (desc != null && desc.Kind == TabKind.Page && desc.Index == pageIndex)
                    TabControl.SelectedTab = tab;
            }
        }

        #region CodeTabManager
        /// <summary>
        /// Fills a code tab with its editor once: a page that already has controls is left as it
        /// is, so repeated calls add no second editor. With no page given it uses the existing code
        /// tab.
        /// </summary>
        public void CreateCodeTabContent(StiTabPage page = null)
        {
            if (page == null) 
                page = this.GetCodeTabPage();
            
            if (page.Controls.Count == 0)
            {
                var panelCode = new StiDesignerCodeControl(this.Designer) { Dock = DockStyle.Fill };
                page.Controls.Add(panelCode);
                // Index 0 puts the editor first in the z-order, so with DockStyle.Fill it is
                // docked last and takes the space other docked controls leave.
                page.Controls.SetChildIndex(panelCode, 0);
            }
            page.LockDrop = true;
        }

        #region PreviewTabManager

        /// <summary>
        /// Unlike the code tab, this always creates a new preview control and overwrites the field.
        /// It finds the tab by its tag, so it must run after the tab has been added.
        /// </summary>
        private void CreatePreviewTabContent()
        {
            StiTabPage page = this.GetPreviewTabPage();
            previewControl = new StiDesignerPreviewControl(this.Designer) { Dock = DockStyle.Fill };
            page.Controls.Add(this.previewControl);
            page.Controls.SetChildIndex(this.previewControl, 0);
            page.LockDrop = true;
        }
        #endregion PreviewTabManager

        /// <summary>
        /// Does nothing when the code tab option is off, when no code tab exists, or when the tab
        /// already has content.
        /// </summary>
        internal void InitializeCodeTab()
        {
            if (!StiOptions.Designer.IsCodeTabVisible)
                return;

            var page = this.GetCodeTabPage();
            if (page != null && page.Controls.Count == 0)
                CreateCodeTabContent();
        }
        
        /// <summary>
        /// Builds a code tab with its editor already inside. With a preview tab present it is
        /// inserted at Count - 1, before the last tab where AddPreviewTab appends the preview tab,
        /// keeping the order pages, code, preview; otherwise it is appended.
        /// </summary>
        internal void AddCodeTab()
        {
            var page = new StiTabPage
            {
                Tag = TabDesc.NewCode(),
                Text = StiLocalization.Get("FormDesigner", "Code"),
                Image = StiReportDesignImages.Actions.Code()
            };

            this.CreateCodeTabContent(page);

            var previewPage = GetPreviewTabPage();
            if (previewPage == null)
                this.TabControls.Add(page);
            else
                TabControl.InsertTab(page, this.TabControls.Count - 1);
        }
        #endregion CodeTabManager

        #region PreviewTabManager
        /// <summary>
        /// Appends the preview tab at the end of the strip and fills it only afterwards, since
        /// CreatePreviewTabContent looks the tab up by tag.
        /// </summary>
        internal void AddPreviewTab()
        {
            var page = new StiTabPage
            {
                Tag = TabDesc.NewPreview(),
                Text = StiLocalization.Get("FormDesigner", "Preview"),
                Image = StiReportDesignImages.Actions.Preview()
            };

            this.TabControls.Add(page);
            this.CreatePreviewTabContent();
        }

        /// <summary>
        /// Used in ribbon mode: the preview control lives hidden on the designer's parent instead
        /// of in a tab, and index 0 brings it to the front of the parent's z-order.
        /// </summary>
        private void CreateDesignerPreviewControl()
        {
            this.previewControl = new StiDesignerPreviewControl(this.Designer)
            {
                Dock = DockStyle.Fill,
                Location = new Point(this.Designer.Width / 2, this.Designer.Height / 2),
                Name = "previewControl",
                Size = new Size(10, 10),
                TabIndex = 0,
                Visible = false
            };
            this.Designer.Parent.Controls.Add(this.previewControl);
            this.Designer.Parent.Controls.SetChildIndex(this.previewControl, 0);
        }

        /// <summary>
        /// The parent-hosted preview control is created only when a viewer is present, but the
        /// ribbon viewer tab is still looked for either way; without one the method stops there.
        /// </summary>
        private void AddDesignerPreviewControl()
        {
            if (Designer.IsViewerPresent)
                CreateDesignerPreviewControl();

            var viewTab = Designer.GetRibbonViewerTab();
            if (viewTab == null)
                return;

            Designer.RibbonDesignerUserControl.RibbonTabPreview = viewTab;

            // Finds the position just after the last RibbonTabItem, so the preview tab follows
            // every existing ribbon tab; for items [tab, tab, other] the index becomes 2 and it
            // lands before the other item.
            var index = 0;
            for (int i = 0; i < Designer.RibbonControl.Items.Count; i++)
            {
                if (Designer.RibbonControl.Items[i] is RibbonTabItem)
                    index = i + 1;
            }
            
            // The panel joins the ribbon's controls before its item is inserted, and the style is
            // applied again so the new tab matches the rest.
            Designer.RibbonControl.Controls.Add(viewTab.Panel);
            Designer.RibbonControl.Items.Insert(index, viewTab);
            StiGuiHelper.ApplyStyle(Designer.RibbonControl);
        }
        #endregion PreviewTabManager

        /// <summary>
        /// Invalidates only the current page view's canvas; nothing happens when there is no
        /// current view or it has no View. The parameterless overload passes Rectangle.Empty as the
        /// area.
        /// </summary>
        public void Redraw(Rectangle clipRect) => this.Designer.PageView.GetCurrentPageView()?.View?.Invalidate(clipRect);
        public void Redraw() => this.Redraw(Rectangle.Empty);

        /// <summary>
        /// Rewrites the titles and enabled colours of page tabs from their pages. Tabs whose index
        /// is unset or past the end of Pages are skipped and keep their old text until the next
        /// build.
        /// </summary>
        public void RefreshPageNames()
        {
            if (this.lockPageNamesRefresh) return;

            foreach (var tab in PageTabs)
            {
                var desc = tab.Tag as TabDesc;
                // desc is never null here because PageTabs keeps only tabs whose Tag is a page
                // TabDesc.
                if (desc.Index == -1 || desc.Index >= this.Designer.Report.Pages.Count)
                    continue;

                StiPage page = this.Designer.Report.Pages[desc.Index];
                // Shows only the alias when the dictionary option and the designer's UseAliases
                // are both on, the same rule BuildReport uses.
                string pageName = page.ToString(StiOptions.Dictionary.ShowOnlyAliasForPages && this.Designer.UseAliases);
                if (tab.Text != pageName)
                    tab.Text = pageName;

                SetPageEnabledColor(tab, page);
            }
        }

        /// <summary>
        /// Refreshing only Canvas ignoring other elements, use carefully!
        /// </summary>
        public void RefreshDesigner()
        {
            // Skips while a build or another RefreshDesigner is running.
            if (this.lockReportRefresh || this.lockDesignerRefresh)
                return;

            // Held around the redraw and ruler repaint only; page names are refreshed after it is
            // released, under their own lock.
            this.lockReportRefresh = true;
            this.Redraw();
            this.InvalidateRollerLines();
            this.lockReportRefresh = false;

            this.RefreshPageNames();
        }

        private static void SetPageEnabledColor(StiTabPage tabPage, StiPage page)
        {
            // A page switched off but driven by an expression still counts as enabled for the
            // title colour, while the image state follows Enabled alone.
            bool enabled = page.Enabled || StiAppExpressionHelper.IsExpressionSpecified(page, nameof(page.Enabled));

            // Only disabled titles get the disabled foreground; enabled ones are set to null.
            tabPage.TitleColor = !enabled ? StiUX.ItemForegroundDisabled : null;
            tabPage.ImageEnabled = page.Enabled;
        }

        /// <summary>
        /// Dispose of resources before recreating (refreshing).
        /// </summary>
        private void DisposeRollerLines()
        {
            // Each line releases its resources before the list is emptied; a null list is replaced
            // by an empty one so CheckRulers can add to it later.
            if (this.rollerLines != null)
            {
                foreach (StiRollerLine rollerLine in this.rollerLines)
                {
                    rollerLine.DisposeRes();
                }
                this.rollerLines.Clear();
            }
            else
                this.rollerLines = new List<StiRollerLine>();
        }

        /// <summary>
        /// Repaints each tracked ruler line; RefreshDesigner calls this with its report refresh
        /// lock held.
        /// </summary>
        private void InvalidateRollerLines()
        {
            if (this.rollerLines == null)
                return;

            foreach (StiRollerLine item in this.rollerLines)
            {
                item.Invalidate();
            }
        }

        // Dispose of resources before recreating (refreshing).
        private void DisposePageViewControls()
        {
            // Goes over every tab, not only page tabs; code and preview tabs hold no page view, so
            // they yield null and are filtered out. Each page view also has its context menu
            // detached.
            if (this.Designer == null) return;

            this.Tabs
                .Select(t => this.GetPageViewControl(t))
                .Where(p => p != null)
                .ToList()
                .ForEach(p =>
                {
                    p.DisposeRes();
                    this.Designer.ContextMenuBar.SetContextMenuEx(p, null);
                });
        }

        /// <summary>
        /// Brings the tab strip in line with Report.Pages and refreshes the designer. With
        /// selectedObject false the current tab stays selected instead of following the designer's
        /// selected object.
        /// </summary>
        public void BuildReport(bool selectedObject = true)
        {
            // We block in the case when several BuildReport calls occur simultaneously (waiting for the loading of a large number of pages)
            if (this.lockBuildReport || this.Designer == null) 
                return;
            
            // Settings are reloaded on each build so the tab choices reflect what is stored now;
            // the code tab defaults to hidden and the preview tab to shown.
            StiSettings.Load();
            bool storeCodeTab = StiSettings.GetBool("StiDesignerOptions", "ShowCodeTab");
            bool storePreview = StiSettings.GetBool("StiDesignerOptions", "ShowPreview", true);

            // In ribbon mode with a preview ribbon tab, preview happens through the ribbon, so the
            // preview tab in the strip is suppressed.
            var showTabsPreview = StiOptions.Designer.Ribbon.ShowTabPreview && this.Designer.IsRibbonGuiMode;
            if (showTabsPreview) 
                storePreview = false;

            if (this.Report != null)
            {
                // Page designer reports and interpreted reports get no code tab.
                if (this.Report.IsPageDesigner || this.Report.CalculationMode == StiCalculationMode.Interpretation)
                {
                    storeCodeTab = false;
                }
            }

            this.Designer.PreviousSelectedIndex = -1;
            this.Designer.SortDictionaryItems();

            // These flags stop RefreshDesigner, RefreshPageNames and nested BuildReport calls from
            // acting on a half-built tab strip. All of them are cleared again at the end of this
            // method, also when an error breaks the build off (the caller shows it).
            this.lockDesignerRefresh = true;
            this.lockPageNamesRefresh = true;
            this.lockBuildReport = true;
            this.Designer.LockTabControlRefresh = true;
            this.TabControl.SuspendLayout();
            try
            {
                // Walks the page tabs in order and becomes both the stored TabDesc index and the
                // page view's PageIndex.
                int tabIndex = 0;
                // Stays null when no tab matches the selected object, and the selection is then
                // left as it is.
                int? selectedTabIndex = null;

                #region Refresh
                if (this.Report != null)
                {
                    // deleting extra tabs
                    if (!storeCodeTab)
                    {
                        var codePage = this.GetCodeTabPage();
                        if (codePage != null)
                            this.TabControls.Remove(codePage);
                    }

                    if (!storePreview)
                    {
                        var previewPage = this.GetPreviewTabPage();
                        if (previewPage != null)
                            this.TabControls.Remove(previewPage);
                    }
                
                    // Trims surplus page tabs from the front of the strip, where page tabs sit;
                    // the removed tab's page view is disposed and its menu and double-click
                    // handler detached first. With 5 page tabs for 3 pages, two tabs go and the
                    // rest are retagged below.
                    while (this.PageTabs.Count() > this.Report.Pages.Count)
                    {
                        var page = this.GetPageViewControl(0);
                        if (page != null)
                        {
                            this.Designer.ContextMenuBar.SetContextMenuEx(page, null);
                            page.DisposeRes();
                        }

                        var pageTab = this.TabControls[0];
                        pageTab.DoubleClick -= this.Page_DoubleClick;
                        this.TabControls.RemoveAt(0);
                    }

                    // Missing code and preview tabs are added before page tabs are grown, so new
                    // page tabs are inserted in front of them.
                    if (storeCodeTab)
                    {
                        var storeSchemeTab = this.GetCodeTabPage();
                        if (storeSchemeTab == null)
                            this.AddCodeTab();
                    }

                    if (storePreview)
                    {
                        var storePreviewTab = this.GetPreviewTabPage();
                        if (storePreviewTab == null)
                            this.AddPreviewTab();
                    }

                    // New page tabs go in at PageTabs.Count, right after the existing page tabs
                    // and before any code or preview tab, and hold index -1 until the loop below
                    // tags them; with 2 page tabs for 4 pages, inserts happen at 2 and then 3.
                    while (this.PageTabs.Count() < this.Report.Pages.Count)
                    {
                        var tabItem = new StiTabPage();
                        tabItem.Tag = TabDesc.NewPage();
                        tabItem.DoubleClick += Page_DoubleClick;

                        this.TabControl.InsertTab(tabItem, this.PageTabs.Count());
                    }

                    // The ribbon preview tab is set up once; after that RibbonTabPreview is
                    // non-null and this is skipped.
                    if (this.Designer.IsRibbonGuiMode && StiOptions.Designer.Ribbon.ShowTabPreview && this.Designer.RibbonDesignerUserControl.RibbonTabPreview == null)
                        this.AddDesignerPreviewControl();

                    // Pages and page tabs are matched by position, which holds because page tabs
                    // come first in the strip.
                    foreach (StiPage page in this.Report.Pages)
                    {
                        var tabPage = this.TabControls[tabIndex] as StiTabPage;
                        tabPage.Image = StiPageImageHelper.GetPageImage(page, true);
                        tabPage.Text = page.ToString(StiOptions.Dictionary.ShowOnlyAliasForPages && this.Designer.UseAliases);
                        tabPage.Tag = TabDesc.NewPage(tabIndex);
                        SetPageEnabledColor(tabPage, page);

                        // The selected tab follows the selected object: the page itself, the page
                        // owning a selected component, or the first tab when nothing is selected;
                        // any other object type sets no index.
                        if (this.Designer.SelectedObject is StiPage)
                        {
                            if ((StiPage)Designer.SelectedObject == page)
                                selectedTabIndex = tabIndex;
                        }
                        else if (this.Designer.SelectedObject is StiComponent)
                        {
                            if (((StiComponent)Designer.SelectedObject).Page == page)
                                selectedTabIndex = tabIndex;
                        }
                        else
                        {
                            // Each pass sets 0 here, so with no selected object the first page is
                            // chosen.
                            if (this.Designer.SelectedObject == null)
                                selectedTabIndex = 0;
                        }

                        StiPageViewControl pageViewControl = this.GetPageViewControl(tabIndex);
                        // Page views are created only for tabs that lack one, so existing views
                        // survive a rebuild and just get a new PageIndex; the working-area size is
                        // the starting size before fill docking lays it out.
                        if (pageViewControl == null)
                        {
                            pageViewControl = new StiPageViewControl(this.Designer)
                            {
                                Dock = DockStyle.Fill,
                                Width = SystemInformation.WorkingArea.Width,
                                Height = SystemInformation.WorkingArea.Height
                            };

                            if (StiOptions.Designer.AllowUseDragDrop)
                                pageViewControl.AllowDrop = true;

                            tabPage.Controls.Add(pageViewControl);
                            this.Designer.ContextMenuBar.SetContextMenuEx(pageViewControl, this.Designer.cmDesigner);
                        }

                        page.CheckLargeHeight(true);
                        // Adds or removes this tab's rulers to match the report's ShowRulers
                        // setting.
                        this.CheckRulers(tabPage, pageViewControl, page);

                        // The post-increment moves tabIndex on to the next tab after storing it.
                        pageViewControl.PageIndex = tabIndex++;
                    }
                }
                #endregion

                this.Designer.ApplyStyleTabControl();

                // Skipped when the caller keeps the current tab, as the tab drag handler does
                // after moving a page.
                if (selectedObject && selectedTabIndex != null)
                    this.TabControl.SelectedTabIndex = (int)selectedTabIndex;
            
                this.TabControl.ResumeLayout();

                // These designer refreshes run while the locks are still held, so a
                // RefreshDesigner or BuildReport they trigger returns at once; the canvas is
                // redrawn explicitly afterwards.
                this.Designer.InvokeRebuildDesigner();
                this.Designer.InvokeRefreshDictionary();
                this.Designer.Refresh();
                this.Designer.InvokeSelectedObjectsChanged();

                this.Redraw();
                this.Designer.PageView.GetCurrentPageView()?.View?.Focus();
            }
            finally
            {
                // The locks are released even when an exception breaks the build off, so later
                // builds and refreshes are not blocked.
                this.Designer.LockTabControlRefresh = false;

                this.lockBuildReport = false;
                this.lockDesignerRefresh = false;
                this.lockPageNamesRefresh = false;
            }

            // Runs after the locks are released.
            StiElementActionHelper.CheckStatus(null, Designer);
        }

        /// <summary>
        /// Ruler lines are made only for non-dashboard pages when the report shows rulers, and only
        /// if the tab has none yet, so repeated builds do not stack them. Otherwise existing lines
        /// leave both the tab and rollerLines.
        /// </summary>
        private void CheckRulers(StiTabPage tabPage, StiPageViewControl pageView, StiPage page)
        {
            if (this.Report.Info.ShowRulers && !(page is IStiDashboard))
            {
                foreach (Control c in tabPage.Controls)
                {
                    if (c is StiHorRollerLine || c is StiVerRollerLine)
                        return;
                }

                // The horizontal line docks at the top and the vertical one at the left; both are
                // tracked in rollerLines for later repaints.
                var horLine = new StiHorRollerLine(this.Designer, page, pageView)
                {
                    BackColor = Color.FromArgb(255, 155, 187, 227),
                    Dock = DockStyle.Top
                };
                tabPage.Controls.Add(horLine);
                this.rollerLines.Add(horLine);

                var verLine = new StiVerRollerLine(this.Designer, page, pageView)
                {
                    BackColor = Color.FromArgb(255, 155, 187, 227),
                    Dock = DockStyle.Left
                };
                tabPage.Controls.Add(verLine);
                this.rollerLines.Add(verLine);
            }
            else
            {
                // Clear.
                List<StiRollerLine> lines = new List<StiRollerLine>();
                // Matches are gathered first so the tab's control collection is not changed while
                // it is being enumerated.
                foreach (Control c in tabPage.Controls)
                {
                    if (c is StiHorRollerLine || c is StiVerRollerLine)
                        lines.Add((StiRollerLine)c);
                }
                foreach (StiRollerLine line in lines)
                {
                    tabPage.Controls.Remove(line);
                    this.rollerLines.Remove(line);
                }
            }
        }

        /// <summary>
        /// Repaints the ruler lines that share a parent with the current page view; nothing happens
        /// when rulers are off or there is no current view.
        /// </summary>
        public void InvalidateRulers()
        {
            if (!this.Report.Info.ShowRulers) return;

            var page = this.Designer.PageView.GetCurrentPageView();
            if (page == null) return;

            foreach (Control c in page.Parent.Controls)
            {
                if (c is StiHorRollerLine || c is StiVerRollerLine)
                    c.Invalidate();
            }
        }

        /// <summary>
        /// When the counts match, only the tags and page view indexes are rewritten from position,
        /// a light path after pages are reordered in place; a count change falls back to a full
        /// BuildReport.
        /// </summary>
        public void RefreshPages(bool selectedObject = true)
        {
            if (this.Report.Pages.Count == this.PageTabs.Count)
            {
                for (int indexPage = 0; indexPage < this.Report.Pages.Count; indexPage++)
                {
                    // The position in the raw collection serves as the page index, relying on page
                    // tabs coming first.
                    var tabPage = this.TabControls[indexPage] as StiTabPage;
                    tabPage.Tag = TabDesc.NewPage(indexPage);

                    var pageView = this.GetPageViewControl(tabPage);
                    if (pageView != null)
                        pageView.PageIndex = indexPage;
                }
            }
            else this.BuildReport(selectedObject);
        }

        #region CodeEditorManager
        /// <summary>
        /// Returns null when the code tab option is off or no code tab exists; otherwise the tab's
        /// first control, which is the editor that CreateCodeTabContent put into the empty tab.
        /// </summary>
        internal StiDesignerCodeControl GetCodeEditor()
        {
            if (!StiOptions.Designer.IsCodeTabVisible)
                return null;

            var tabPage = this.GetCodeTabPage();
            if (tabPage == null) 
                return null;

            return tabPage.Controls
                .Cast<Control>()
                .FirstOrDefault() as StiDesignerCodeControl;
        }
        #endregion CodeEditorManager

        #region PreviewManager
        internal StiDesignerPreviewControl GetPreviewControl()
        {
            // In ribbon preview mode the field is returned as is, and it stays null if no viewer
            // was present when the ribbon was set up.
            if (this.Designer.IsRibbonGuiMode && StiOptions.Designer.Ribbon.ShowTabPreview)
                return this.previewControl;

            // Outside ribbon mode a preview tab must exist, with the preview option on and a
            // viewer present.
            if (!StiOptions.Designer.PreviewReportVisible || !this.Designer.IsViewerPresent)
                return null;

            var tabPage = this.GetPreviewTabPage();
            if (tabPage == null)
                return null;

            return tabPage.Controls.Cast<Control>().FirstOrDefault() as StiDesignerPreviewControl;
        }
        #endregion PreviewManager

        /// <summary>
        /// Leaves the selection unchanged when there is no code tab.
        /// </summary>
        internal void SwitchToCodeTab()
        {
            var codeTemplateControl = this.GetCodeTabPage();
            if (codeTemplateControl != null)
                TabControl.SelectedTab = codeTemplateControl;
        }

        /// <summary>
        /// Each returns the first tab of its kind, or null.
        /// </summary>
        internal StiTabPage GetCodeTabPage() => Tabs.FirstOrDefault(t => TabDesc.IsCode(t.Tag));
        internal StiTabPage GetPreviewTabPage() => Tabs.FirstOrDefault(t => TabDesc.IsPreview(t.Tag));

        /// <summary>
        /// pageIndex is a position in the whole strip, so code and preview tabs count too; a tab
        /// with no page view gives null.
        /// </summary>
        public StiPageViewControl GetPageViewControl(int pageIndex)
        {
            return this.GetPageViewControl(this.TabControls[pageIndex] as StiTabPage);
        }

        public StiPageViewControl GetPageViewControl(StiTabPage tabPage)
        {
            if (tabPage == null) 
                return null;

            return tabPage.Controls
                .Cast<Control>()
                .FirstOrDefault(c => c is StiPageViewControl) as StiPageViewControl;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Opens the rename dialog for the report's current page and refreshes tab titles only when
        /// it returns OK; the dialog is owned by the designer and disposed afterwards.
        /// </summary>
        private void Page_DoubleClick(object sender, EventArgs e)
        {
            using (var dlg = new StiPageRenameForm(this.Designer.Report.GetCurrentPage()))
            {
                this.Designer?.AddOwnedForm(dlg);
                if (dlg.ShowDialog() == DialogResult.OK)
                    this.RefreshPageNames();
            }
        }

        private void TabControl_TabDragDroped(object sender, StiTabPageDragDropedEventArgs e)
        {
            #region Refresh
            // An undo point is saved before the move. The page then goes from OldIndex to
            // NewIndex: with pages A, B, C, old 0 and new 2 give B, C, A.
            this.Designer.UndoRedoSave("Page Move");
            this.Report.IsModified = true;

            var page = this.Report.Pages[e.OldIndex];
            this.Report.Pages.Remove(page);
            this.Report.Pages.Insert(e.NewIndex, page);

            this.Report.CurrentPage = e.NewIndex;
            this.TabControl.SelectedTabIndex = e.NewIndex;

            // Rebuilt with selectedObject false so the tab just selected at NewIndex stays
            // selected.
            this.BuildReport(false);
            #endregion
        }
        #endregion

        #region Methods.override
        /// <summary>
        /// Page views are released while Designer is still set, since that step reads its tabs and
        /// menus; clearing Designer afterwards makes later BuildReport calls return early.
        /// </summary>
        public void Dispose()
        {
            this.DisposePageViewControls();
            this.DisposeRollerLines();

            this.Designer = null;
        }
        #endregion

        /// <summary>
        /// Subscribes to tab drags at once, so the designer and its tab control must already exist.
        /// </summary>
        public StiBuilder(StiDesignerControl designer)
        {
            this.Designer = designer;
            this.TabControl.TabDragDroped += TabControl_TabDragDroped;
        }
    }

    /// <summary>
    /// Helps to calculate the button size based on the length of the inscription.
    /// </summary>
    internal static class StiButtonSizeHelper
    {
        /// <summary>
        /// Adds the scaled padding I20 to the measured text width and only ever grows the button:
        /// if I20 is 20 and the text measures 60, a 70-wide button becomes 80 while a 100-wide one
        /// is left alone.
        /// </summary>
        public static void CheckSizeOfButton(Button button)
        {
            Size textSize = TextRenderer.MeasureText(button.Text, button.Font);
            textSize.Width = textSize.Width + StiScaleUI.I20;
            if (button.Width < textSize.Width)
                button.Width = textSize.Width;
        }

        /// <summary>
        /// Same growth rule, but the left edge moves back by the extra width so the right edge
        /// stays put: Left 100 and Width 70 growing to 80 gives Left 90, with Right still 170.
        /// </summary>
        public static void CheckSizeOfRightAlignedButton(Button button)
        {
            Size textSize = TextRenderer.MeasureText(button.Text, button.Font);
            textSize.Width = textSize.Width + StiScaleUI.I20;
            if (button.Width < textSize.Width)
            {
                // Right is read before Width changes, so it is the old right edge.
                button.Left = button.Right - textSize.Width;
                button.Width = textSize.Width;
            }
        }
    }
}
