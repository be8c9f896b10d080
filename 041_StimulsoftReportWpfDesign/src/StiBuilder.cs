/*
 * Keeps the designer's tab control in step with the report's pages: one tab per page, followed by
 * a Code tab and a Preview tab at the end. BuildReport is the central rebuild. It adds or removes
 * page tabs until the count matches, creates the two trailing tabs when the control is empty, and
 * rebinds each page tab's header, context menu, index tag and page view. The lock flags are shared
 * state. BuildReport sets them for the whole rebuild, so RefreshDesigner, RefreshPageNames and
 * nested BuildReport calls do nothing until it has finished. Each page tab carries a context menu
 * whose handlers change Report.Pages and then call BuildReport again to resync the tabs.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Viewer;
using Stimulsoft.Report.WpfDesign.Design;
using Stimulsoft.Report.WpfDesign.Images;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Holds no tab state of its own beyond the lock flags. Tab order and contents live in
    /// Designer.tabControlDesigner, and the report is always read through the Designer property.
    /// </summary>
    public sealed class StiBuilder
    {
        #region Enums

        /// <summary>
        /// Tag values for tabs. The Code and Preview tabs keep a Tabs tag permanently. Page tabs
        /// start with Tabs.Page but are retagged with their int page index during BuildReport.
        /// </summary>
        public enum Tabs
        {
            Page,
            Code,
            Preview
        }

        #endregion Enums

        #region Fields

        /// <summary>
        /// Set to null by Dispose, after which BuildReport and DisposePageViewControls return
        /// immediately.
        /// </summary>
        StiWpfDesignerControl designer;

        /// <summary>
        /// While true, RefreshDesigner returns without updating. RefreshDesigner sets it itself
        /// around StiWpfUpdater.Update so that a refresh triggered from inside the update is
        /// skipped.
        /// </summary>
        internal bool LockReportRefresh = false;

        /// <summary>
        /// Raised by BuildReport for the whole rebuild so that RefreshDesigner does nothing while
        /// tabs are being added, removed or rebound.
        /// </summary>
        internal bool LockDesignerRefresh = false;

        /// <summary>
        /// Raised by BuildReport so that RefreshPageNames does not read tab tags or headers while
        /// they are half rebuilt.
        /// </summary>
        bool LockPageNamesRefresh = false;

        /// <summary>
        /// Guards BuildReport against re-entry. Menu handlers and tab selection changes that happen
        /// during a rebuild would otherwise start a second rebuild.
        /// </summary>
        bool lockBuildReport = false;

        /// <summary>
        /// Number of non-page tabs (Code and Preview) that always sit after the page tabs.
        /// Items.Count - PagesCount is therefore both the number of page tabs and the index of the
        /// Code tab. For example, with 3 pages the tabs are 0..2 for pages, 3 for Code and 4 for
        /// Preview.
        /// </summary>
        internal const int PagesCount = 2;

        /// <summary>
        /// Assumes the first Report.Pages.Count tabs are page tabs holding a StiWpfPageViewControl.
        /// The tag is reset to the int index on the way, matching what BuildReport assigns.
        /// </summary>
        public void ApplyCurrentTheme()
        {
            for (var index = 0; index < this.Report.Pages.Count; index++)
            {
                var tabPage = Designer.tabControlDesigner.Items[index];
                tabPage.Tag = index;
                var visual = tabPage.Body as StiWpfPageViewControl;
                visual.ApplyCurrentTheme();
            }
        }

        #endregion Fields

        #region Properties

        public StiWpfDesignerControl Designer
        {
            get
            {
                return designer;
            }
            set
            {
                designer = value;
            }
        }


        /// <summary>
        /// Not cached, so it always reflects the designer's current report and can be null when no
        /// report is loaded.
        /// </summary>
        public Stimulsoft.Report.StiReport Report
        {
            get
            {
                return Designer.Report;
            }
        }

        #endregion Properties

        #region Methods

        /// <summary>
        /// Shows or collapses the existing Code tab in place without rebuilding. Nothing happens
        /// when the Code tab is disabled globally in StiOptions, so its visibility is then left as
        /// AddCodeTab set it.
        /// </summary>
        internal void CheckCodeTab(bool showCodeTab)
        {
            if (!StiOptions.Designer.CodeTabVisible) return;

            foreach (MainTabItem item in Designer.tabControlDesigner.Items)
            {
                // Page tabs carry an int tag after BuildReport, so the type test is needed before
                // the enum cast. Only the first tab tagged Tabs.Code is touched.
                if (item.Tag is StiBuilder.Tabs && (Tabs)item.Tag == StiBuilder.Tabs.Code)
                {
                    var visibility = showCodeTab ? Visibility.Visible : Visibility.Collapsed;
                    // Skips the assignment when nothing changes, avoiding a needless layout
                    // update.
                    if (item.Visibility == visibility) break;

                    item.Visibility = visibility;
                    break;
                }
            }
        }

        /// <summary>
        /// Same pattern as CheckCodeTab for the Preview tab. It also does nothing when no viewer is
        /// present, because AddPreviewTab then never gives the tab a body.
        /// </summary>
        internal void CheckPreviewTab(bool showPreviewTab)
        {            
            if (!StiOptions.Designer.PreviewReportVisible || !Designer.IsViewerPresent) return;

            foreach (MainTabItem item in Designer.tabControlDesigner.Items)
            {
                if (item.Tag is StiBuilder.Tabs && (Tabs)item.Tag == StiBuilder.Tabs.Preview)
                {
                    var visibility = showPreviewTab ? Visibility.Visible : Visibility.Collapsed;
                    if (item.Visibility == visibility) break;

                    item.Visibility = visibility;
                    break;
                }
            }
        }

        /// <summary>
        /// Updates only the text of each page tab's header, leaving the header controls in place.
        /// Tabs whose tag is not an int (Code, Preview, or page tabs not yet indexed) are skipped.
        /// The tag doubles as the index into Report.Pages.
        /// </summary>
        public void RefreshPageNames()
        {
            if (!LockPageNamesRefresh)
            {                
                for (var index = 0; index < Designer.tabControlDesigner.Items.Count; index++)
                {
                    var tabPage = designer.tabControlDesigner.Items[index];
                    if (tabPage.Tag is int)
                    {
                        int pageIndex = (int)tabPage.Tag;
                        var page = Designer.Report.Pages[pageIndex];
                        CheckPageName(tabPage, page);
                    }                    
                }
            }
        }

        /// <summary>
        /// Both locks must be clear. During BuildReport LockDesignerRefresh is set, and during an
        /// update in progress LockReportRefresh is set. In either case the call is dropped rather
        /// than queued.
        /// </summary>
        public void RefreshDesigner(bool allowAnimation = false)
        {
            if (!LockReportRefresh && !LockDesignerRefresh)
            {
                // Set before the update so that any RefreshDesigner reached from inside
                // StiWpfUpdater.Update returns at once instead of recursing.
                LockReportRefresh = true;
                
                StiWpfUpdater.Update(Designer, allowAnimation);
                InvalidateRollerLines();
                
                LockReportRefresh = false;

                // Runs after the lock is released, because RefreshPageNames checks only
                // LockPageNamesRefresh and may reflect name changes made during the update.
                RefreshPageNames();
            }
        }

        /// <summary>
        /// Builds the right-click menu for one page tab. Every item stores pageIndex in its Tag,
        /// and each handler reads the index back from the sender rather than trusting the captured
        /// parameter. Headers, visibility and enabled state are recomputed each time the menu
        /// opens, so they follow the current language, options and page count.
        /// </summary>
        private StiContextMenu GetPageContextMenu(StiPage page, int pageIndex)
        {
            var contextMenu = new StiContextMenu { Tag = pageIndex };

            #region New
            
            var itemPageNew = new StiMenuItem
            {
                Tag = pageIndex,
                Icon = StiDesignerWpfImages.Actions.NewPage().ToImage()
            };
            itemPageNew.Click += (sender, e) =>
            {
                var pageIndex = (int)((StiMenuItem)sender).Tag;

                // Inserts the new page directly after the clicked one. Clicking page 2 passes
                // position 3.
                StiActions.MainMenu.InvokePageNew(Designer, pageIndex + 1);
            };
            contextMenu.Items.Add(itemPageNew);

            var itemFormNew = new StiMenuItem
            {
                Tag = pageIndex,
                Icon = StiDesignerWpfImages.Actions.NewForm().ToImage()
            };
            itemFormNew.Click += (sender, e) =>
            {
                var pageIndex = (int)((StiMenuItem)sender).Tag;

                StiActions.MainMenu.InvokeFormNew(Designer, pageIndex + 1);
            };
            contextMenu.Items.Add(itemFormNew);

            var separator1 = new StiMenuItemSeparator();
            contextMenu.Items.Add(separator1);
            #endregion

            #region Duplicate
            
            var itemPageDuplicate = new StiMenuItem
            {
                Tag = pageIndex,
                Icon = StiDesignerWpfImages.Actions.Duplicate().ToImage()
            };
            // Clones a page by saving it to a memory stream and loading that stream into a fresh
            // page object. Both the page and every component it contains then get newly generated
            // names, so no name collides with the original in the same report.
            itemPageDuplicate.Click += (sender, e) =>
            {
                var pageIndex = (int)((StiMenuItem)sender).Tag;
                var oldPage = Report.Pages[pageIndex];

                var stream = new MemoryStream();
                oldPage.Save(stream);
                // Rewinds the stream so that Load reads from the start of what Save just wrote.
                stream.Seek(0, System.IO.SeekOrigin.Begin);

                StiPage newPage;
                if (page is StiForm)
                    newPage = new StiForm();

                else
                    newPage = new StiPage();

                // The report and a unique name are set before Load, and NewGuid runs after it, so
                // the copy does not keep the identifier it loaded from the source page.
                newPage.Report = Report;
                newPage.Name = StiNameCreation.CreateName(Report,
                    StiNameCreation.GenerateName(Report, oldPage.LocalizedName, oldPage.GetType()));
                newPage.Load(stream);
                newPage.NewGuid();
                // Places the copy immediately to the right of the source. BuildReport then creates
                // its tab, and selecting pageIndex + 1 switches to it.
                Report.Pages.Insert(pageIndex + 1, newPage);

                //Generate new names for components
                var components = newPage.GetComponents();
                foreach (StiComponent component in components)
                {
                    component.Name = StiNameCreation.CreateName(Report,
                        StiNameCreation.GenerateName(Report, component.LocalizedName, component.GetType()));
                }

                // Needed because Report.Pages changed and the tab collection still reflects the
                // old page list.
                BuildReport();
                Designer.tabControlDesigner.SelectedIndex = pageIndex + 1;
            };
            contextMenu.Items.Add(itemPageDuplicate);
            #endregion

            #region Delete
            
            var itemPageDelete = new StiMenuItem
            {
                Tag = pageIndex,
                Icon = StiDesignerWpfImages.Actions.Remove().ToImage()
            };
            itemPageDelete.Click += (sender, e) =>
            {
                var pageIndex = (int)((StiMenuItem)sender).Tag;

                // Selects the clicked tab first because InvokePageDelete is called without a page
                // index.
                Designer.tabControlDesigner.SelectedIndex = pageIndex;
                StiActions.MainMenu.InvokePageDelete(Designer);
            };
            contextMenu.Items.Add(itemPageDelete);

            var separator2 = new StiMenuItemSeparator();
            contextMenu.Items.Add(separator2);
            #endregion

            #region MoveLeft
            
            var itemPageMoveLeft = new StiMenuItem
            {
                Tag = pageIndex,
                Icon = StiDesignerWpfImages.Actions.MoveLeft(StiImageSize.Default).ToImage()
            };
            // Swaps the page with its left neighbour in Report.Pages. For pageIndex 0 the handler
            // would read index -1, so the Opened handler disables this item there. After the
            // rebuild, the selection follows the moved page to pageIndex - 1.
            itemPageMoveLeft.Click += (sender, e) =>
            {
                var pageIndex = (int)((StiMenuItem)sender).Tag;

                var temp = Report.Pages[pageIndex - 1];
                Report.Pages[pageIndex - 1] = Report.Pages[pageIndex];
                Report.Pages[pageIndex] = temp;

                BuildReport();
                Designer.tabControlDesigner.SelectedIndex = pageIndex - 1;
                StiWpfUpdater.Update(Designer, allowAnimation: false);
                
            };
            contextMenu.Items.Add(itemPageMoveLeft);
            #endregion

            #region MoveRight
            
            var itemPageMoveRight = new StiMenuItem
            {
                Tag = pageIndex,
                Icon = StiDesignerWpfImages.Actions.MoveRight().ToImage()
            };
            // Mirror of Move Left. It swaps with pageIndex + 1, which is why the item is enabled
            // only when pageIndex < Pages.Count - 1.
            itemPageMoveRight.Click += (sender, e) =>
            {
                var pageIndex = (int)((StiMenuItem)sender).Tag;

                var temp = Report.Pages[pageIndex + 1];
                Report.Pages[pageIndex + 1] = Report.Pages[pageIndex];
                Report.Pages[pageIndex] = temp;

                BuildReport();
                Designer.tabControlDesigner.SelectedIndex = pageIndex + 1;
                StiWpfUpdater.Update(Designer, allowAnimation: false);
            };
            contextMenu.Items.Add(itemPageMoveRight);

            var separator3 = new StiMenuItemSeparator();
            contextMenu.Items.Add(separator3);
            #endregion

            #region Setup
            
            var itemPageSetup = new StiMenuItem
            {
                Tag = pageIndex,
                Icon = StiDesignerWpfImages.Actions.Properties().ToImage()
            };
            itemPageSetup.Click += (sender, e) =>
            {
                var pageIndex = (int)((StiMenuItem)sender).Tag;

                // Like Delete, this selects the tab first because InvokePageSetup works without an
                // explicit page index.
                Designer.tabControlDesigner.SelectedIndex = pageIndex;
                StiActions.MainMenu.InvokePageSetup(Designer);
            };
            contextMenu.Items.Add(itemPageSetup);

            var separator4 = new StiMenuItemSeparator();
            contextMenu.Items.Add(separator4);
            #endregion

            #region Open
            
            var itemPageOpen = new StiMenuItem
            {
                Tag = pageIndex,
                Icon = StiControlsWpfImages.Actions.OpenFile().ToImage()
            };
            // After the page-open action runs, selects the tab of the last page in the report.
            itemPageOpen.Click += (sender, e) =>
            {
                StiActions.MainMenu.InvokePageOpen(Designer);
                Designer.SelectTabPage(Report.Pages[Report.Pages.Count - 1]);
            };
            contextMenu.Items.Add(itemPageOpen);

            #endregion

            #region Save As
            
            var itemPageSaveAs = new StiMenuItem
            {
                IsEnabled = StiOptions.Designer.AllowPageSaveAs,
                Tag = pageIndex,
                Icon = StiControlsWpfImages.Actions.SaveFile().ToImage()
            };
            itemPageSaveAs.Click += (sender, e) =>
            {
                StiActions.MainMenu.InvokePageSaveAs(Designer);
            };
            contextMenu.Items.Add(itemPageSaveAs);

            var separator5 = new StiMenuItemSeparator();
            contextMenu.Items.Add(separator5);
            #endregion

            #region Show Code Tab
            
            // StaysOpenOnClick lets the user toggle both tab switches without the menu closing.
            var itemShowCodeTab = new StiMenuItem
            {
                StaysOpenOnClick = true,
                Tag = pageIndex,
            };
            // Flips the check mark itself, stores the new state under the same settings key that
            // BuildReport reads, then rebuilds so that CheckCodeTab applies the new visibility.
            itemShowCodeTab.Click += (sender, e) =>
            {
                var item = sender as StiMenuItem;
                item.IsChecked = !item.IsChecked;

                // Settings are loaded before Set and saved after it, so other stored values are
                // written back along with this one.
                StiSettings.Load();
                StiSettings.Set("StiDesignerOptions", "ShowCodeTab", itemShowCodeTab.IsChecked);
                StiSettings.Save();

                Designer.Builder.BuildReport();
            };
            contextMenu.Items.Add(itemShowCodeTab);
            #endregion

            #region Show Preview Tab
            
            var itemShowPreviewTab = new StiMenuItem
            {
                StaysOpenOnClick = true,
                Tag = pageIndex,
            };
            // Same as the Code toggle but for the ShowWpfPreview key, which defaults to true
            // everywhere it is read.
            itemShowPreviewTab.Click += (sender, e) =>
            {
                var item = sender as StiMenuItem;
                item.IsChecked = !item.IsChecked;

                StiSettings.Load();
                StiSettings.Set("StiDesignerOptions", "ShowWpfPreview", itemShowPreviewTab.IsChecked);
                StiSettings.Save();

                Designer.Builder.BuildReport();
            };
            contextMenu.Items.Add(itemShowPreviewTab);
            #endregion

            contextMenu.Opened += (sender, e) =>
            {
                // The menu's own Tag holds the page index used for the enable rules below.
                var pageIndex = (int)((StiContextMenu)sender).Tag;

                // Headers are assigned on every open rather than at construction, so a change of
                // localization takes effect the next time the menu is shown.
                itemPageNew.Header = StiLocalization.Get("MainMenu", "menuFilePageNew");
                itemFormNew.Header = StiLocalization.Get("MainMenu", "menuFileFormNew");
                itemPageDelete.Header = StiLocalization.Get("Buttons", "Delete");
                itemPageSetup.Header = StiLocalization.Get("MainMenu", "menuFilePageSetup");
                itemPageMoveLeft.Header = StiLocalization.Get("Buttons", "MoveLeft");
                itemPageMoveRight.Header = StiLocalization.Get("Buttons", "MoveRight");
                itemPageDuplicate.Header = StiLocalization.Get("Buttons", "Duplicate");
                itemPageOpen.Header = StiLocalization.Get("MainMenu", "menuFilePageOpen");
                itemPageSaveAs.Header = StiLocalization.Get("MainMenu", "menuFilePageSaveAs");
                itemShowCodeTab.Header = StiLocalization.Get("FormDesigner", "Code");
                itemShowPreviewTab.Header = StiLocalization.Get("FormDesigner", "Preview");

                var mainMenuService = StiWpfMainMenuService.GetService(Designer);
                // Without a main menu service none of the visibility, enabled state or check marks
                // below are applied, and the items keep whatever state they last had.
                if (mainMenuService != null)
                {
                    itemPageNew.Visibility = mainMenuService.ShowFilePageNew && StiOptions.Designer.TabsContextMenu.ShowPageNew
                        ? Visibility.Visible : Visibility.Collapsed;

                    // Creating a new form also needs this designer setting, which defaults to
                    // false, so by default the item stays hidden.
                    var showDialogForms = StiSettings.GetBool("Designer", "ShowDialogFormsV1", false);
                    itemFormNew.Visibility = mainMenuService.ShowFileFormNew && StiOptions.Designer.TabsContextMenu.ShowFormNew && showDialogForms
                        ? Visibility.Visible : Visibility.Collapsed;

                    itemPageSetup.Visibility = mainMenuService.ShowFilePageSetup && StiOptions.Designer.TabsContextMenu.ShowPageSetup
                        ? Visibility.Visible : Visibility.Collapsed;

                    itemPageDelete.Visibility = mainMenuService.ShowFilePageDelete && StiOptions.Designer.TabsContextMenu.ShowPageDelete
                        ? Visibility.Visible : Visibility.Collapsed;

                    itemPageMoveLeft.Visibility = StiOptions.Designer.TabsContextMenu.ShowPageMoveLeft
                        ? Visibility.Visible : Visibility.Collapsed;

                    itemPageMoveRight.Visibility = StiOptions.Designer.TabsContextMenu.ShowPageMoveRight
                        ? Visibility.Visible : Visibility.Collapsed;

                    itemPageDuplicate.Visibility = StiOptions.Designer.TabsContextMenu.ShowPageClone
                        ? Visibility.Visible : Visibility.Collapsed;
                    
                    itemShowCodeTab.Visibility = StiOptions.Designer.CodeTabVisible
                        ? Visibility.Visible : Visibility.Collapsed;

                    itemShowPreviewTab.Visibility = StiOptions.Designer.WpfPreviewReportVisible
                        ? Visibility.Visible : Visibility.Collapsed;

                    // The separators are chained. Separator2 shows when separator1 does or its own
                    // group has a visible item, and separator3 in turn depends on separator2. As a
                    // result, once New is visible, separators 1 to 3 all show, even if the items
                    // between them are hidden.
                    separator1.Visibility = ((itemPageNew.Visibility == Visibility.Visible) || (itemFormNew.Visibility == Visibility.Visible))
                        ? Visibility.Visible : Visibility.Collapsed;

                    separator2.Visibility = ((separator1.Visibility == Visibility.Visible) || (itemPageDuplicate.Visibility == Visibility.Visible) ||
                        (itemPageDelete.Visibility == Visibility.Visible))
                        ? Visibility.Visible : Visibility.Collapsed;

                    separator3.Visibility = ((separator2.Visibility == Visibility.Visible) || (itemPageMoveLeft.Visibility == Visibility.Visible) ||
                        (itemPageMoveRight.Visibility == Visibility.Visible) || (itemPageSetup.Visibility == Visibility.Visible))
                        ? Visibility.Visible : Visibility.Collapsed;

                    // Open and Save As never have their visibility changed here, so this separator
                    // normally stays visible.
                    separator4.Visibility = ((itemPageOpen.Visibility == Visibility.Visible) || (itemPageSaveAs.Visibility == Visibility.Visible))
                        ? Visibility.Visible : Visibility.Collapsed;

                    separator5.Visibility = ((itemShowCodeTab.Visibility == Visibility.Visible) || (itemShowPreviewTab.Visibility == Visibility.Visible))
                        ? Visibility.Visible : Visibility.Collapsed;

                    if (Report == null)
                    {
                        itemPageNew.IsEnabled = false;
                        itemFormNew.IsEnabled = false;
                        itemPageDelete.IsEnabled = false;
                        itemPageSetup.IsEnabled = false;
                        itemPageMoveLeft.IsEnabled = false;
                        itemPageMoveRight.IsEnabled = false;
                        itemPageDuplicate.IsEnabled = false;
                    }
                    else
                    {
                        itemPageNew.IsEnabled = true;
                        itemFormNew.IsEnabled = true;
                        // Delete needs at least two pages, so the report never loses its last
                        // page. The pageIndex < Count checks cover a menu built for an index that
                        // no longer exists.
                        itemPageDelete.IsEnabled = Report.Pages.Count > 1 && pageIndex < Report.Pages.Count;
                        // The rule checks the report's current page, not the clicked one, so Page
                        // Setup is disabled whenever the current page is a form.
                        itemPageSetup.IsEnabled = !(Report.GetCurrentPage() is IStiForm) && pageIndex < Report.Pages.Count;
                        itemPageMoveLeft.IsEnabled = pageIndex > 0 && pageIndex < Report.Pages.Count;
                        // With 3 pages, pageIndex 2 gives 2 < 2, which is false, so Move Right is
                        // disabled for the last tab.
                        itemPageMoveRight.IsEnabled = pageIndex < Report.Pages.Count - 1;
                        itemPageDuplicate.IsEnabled = pageIndex < Report.Pages.Count;
                    }

                    StiSettings.Load();
                    // Uses the same keys and defaults as BuildReport, so the check marks match the
                    // tabs actually shown.
                    var showCodeTab = StiSettings.GetBool("StiDesignerOptions", "ShowCodeTab", false);
                    var showPreviewTab = StiSettings.GetBool("StiDesignerOptions", "ShowWpfPreview", true);
                    itemShowCodeTab.IsChecked = showCodeTab;
                    itemShowPreviewTab.IsChecked = showPreviewTab;
                }
            };

            return contextMenu;
        }

        internal object GetCodeTabHeader()
        {
            return GetTabTitle(StiDesignerWpfImages.Actions.Code(), StiLocalization.Get("FormDesigner", "Code"));
        }

        internal object GetPreviewTabHeader()
        {
            return GetTabTitle(StiDesignerWpfImages.Actions.Preview(), StiLocalization.Get("FormDesigner", "Preview"));
        }

        /// <summary>
        /// Creates the Code tab with a new code editor, which is also stored on
        /// Designer.CodeEditor. The tab is only hidden, never omitted, so the trailing-tab layout
        /// that PagesCount assumes always holds.
        /// </summary>
        private void AddCodeTab(bool showCodeTab)
        {
            var tabPageCode = new MainTabItem
            {
                Header = GetCodeTabHeader(),
                Tag = StiBuilder.Tabs.Code
            };

            var visual = new StiWpfCodeEditor();
            Designer.CodeEditor = visual;
            Designer.CodeEditor.Init(Report, StiCodeEditorMode.EditorReportCode);

            tabPageCode.Body = visual;
            // Visible only when the global option and the stored user setting both allow it. A
            // page-designer report forces it off.
            var visible = StiOptions.Designer.CodeTabVisible & showCodeTab;

            if (Report != null && Report.IsPageDesigner) visible = false;

            tabPageCode.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
            Designer.tabControlDesigner.Items.Add(tabPageCode);
        }

        /// <summary>
        /// The Preview tab is always added, even without a viewer, so that exactly PagesCount
        /// trailing tabs exist. In that case it just has no body and stays hidden.
        /// </summary>
        private void AddPreviewTab(bool showPreviewTab)
        {
            var tabPagePreview = new MainTabItem
            {
                Header = GetPreviewTabHeader(),
                Tag = StiBuilder.Tabs.Preview
            };

            if (designer.IsViewerPresent)
            {
                var visual = new StiWpfDesignerPreviewControl(Designer);
                tabPagePreview.Body = visual;
                var visible = StiOptions.Designer.PreviewReportVisible & showPreviewTab;

                if (Report != null && Report.IsPageDesigner) visible = false;

                // The hidden state here is Visibility.Hidden, while CheckPreviewTab later uses
                // Visibility.Collapsed for the same tab.
                tabPagePreview.Visibility = visible ? Visibility.Visible : Visibility.Hidden;
            }
            else
            {
                tabPagePreview.Visibility = Visibility.Hidden;
            }

            Designer.tabControlDesigner.Items.Add(tabPagePreview);
        }

        /// <summary>
        /// Only the page view currently shown has its rulers repositioned. When there is no current
        /// view, nothing happens.
        /// </summary>
        internal void InvalidateRollerLines()
        {
            var pageView = Designer.PageView.GetCurrentPageView();
            if (pageView == null) return;

            pageView.horRollerLine.UpdateRollerPosition();
            pageView.verRollerLine.UpdateRollerPosition();
        }

        /// <summary>
        /// Disposes the page views of the page tabs, meaning every tab except the last PagesCount.
        /// The Code and Preview bodies are not disposed here.
        /// </summary>
        private void DisposePageViewControls()
        {
            if (designer == null) return;

            for (var index = 0; index < designer.tabControlDesigner.Items.Count - PagesCount; index++)
            {
                var tabPage = designer.tabControlDesigner.Items[index];
                var visual = tabPage.Body as StiWpfPageViewControl;
                if (visual != null)
                {
                    visual.Dispose();
                }
            }
        }
        
        /// <summary>
        /// Brings the tab control into line with Report.Pages. It reads the Code and Preview
        /// preferences, locks refreshes, trims or extends the page tabs, and rebinds every page tab
        /// to its page. It then restores the selection and fires the designer's rebuild, dictionary
        /// and selection notifications. Calls made while a build is running, or after Dispose,
        /// return immediately.
        /// </summary>
        public void BuildReport()
        {            
            if (lockBuildReport || designer == null) return;

            StiSettings.Load();
            var showCodeTab = StiSettings.GetBool("StiDesignerOptions", "ShowCodeTab", false);
            var showPreviewTab = StiSettings.GetBool("StiDesignerOptions", "ShowWpfPreview", true);

            designer.PreviousSelectedIndex = -1;
            // Sorting and localizing happen before the locks are taken.
            Designer.SortItems();

            this.Designer.Localize();
            this.Designer.LocalizePanels();

            // All four locks are raised together and released together near the end, so no partial
            // refresh sees a tab list that does not match Report.Pages.
            LockDesignerRefresh = true;
            LockPageNamesRefresh = true;
            lockBuildReport = true;
            Designer.LockTabControlRefresh = true;

            var index = 0;
            // Falls back to the first tab when the selected object belongs to no page.
            var selectedIndex = 0;

            if (Report != null)
            {
                var pagesChanged = false;

                //Remove Pages
                while (designer.tabControlDesigner.Items.Count > Report.Pages.Count + PagesCount)
                {
                    var tabPage = designer.tabControlDesigner.Items[0];
                    var pageView = tabPage.Body as StiWpfPageViewControl;
                    pageView.Dispose();
                    // Assumes the tab at index 0 is a page tab with a page view body. That holds
                    // as long as Pages.Count + PagesCount is at least PagesCount, since the
                    // trailing tabs are never reached.
                    designer.tabControlDesigner.Items.RemoveAt(0);
                    pagesChanged = true;                  
                }

                while (designer.tabControlDesigner.Items.Count < Report.Pages.Count + PagesCount)
                {
                    // On an empty control the Code and Preview tabs are created first, and every
                    // page tab is inserted in front of them. For 2 pages the first pass gives Code
                    // and Preview, then a page at index 0. The second pass inserts a page at index
                    // 1, leaving four tabs with Code at 2.
                    if (designer.tabControlDesigner.Items.Count == 0)
                    {
                        AddCodeTab(showCodeTab);
                        AddPreviewTab(showPreviewTab);
                    }

                    var tabPage = new MainTabItem { Tag = Tabs.Page };
                    var visual = new StiWpfPageViewControl(Designer);

                    tabPage.Body = visual;
                    // Inserting at Count - PagesCount keeps Code and Preview as the last two tabs.
                    designer.tabControlDesigner.Items.Insert(designer.tabControlDesigner.Items.Count - PagesCount, tabPage);
                    visual.view.SetZoom();
                    pagesChanged = true;
                }

                CheckCodeTab(showCodeTab);
                CheckPreviewTab(showPreviewTab);

                foreach (StiPage page in Report.Pages)
                {
                    var tabPage = Designer.tabControlDesigner.Items[index];

                    // A fresh context menu is built on every rebuild so that its stored index
                    // matches the page's current position.
                    tabPage.ContextMenu = GetPageContextMenu(page, index);
                    tabPage.Tag = index;
                    // UpdatePageName replaces the whole header with icon, spacer and text.
                    // CheckPageName later relies on that exact child order.
                    UpdatePageName(tabPage, page);
                    tabPage.Tag = index;

                    // When a page is selected, its own tab is chosen. When a component is
                    // selected, the tab of the page that contains it is chosen. If several pages
                    // match, the last match wins.
                    if (Designer.SelectedObject is StiPage)
                    {
                        if (Designer.SelectedObject == page) selectedIndex = index;
                    }
                    else if (Designer.SelectedObject is StiComponent && ((StiComponent)Designer.SelectedObject).Page == page)
                    {
                        selectedIndex = index;
                    }

                    StiWpfPageViewControl pageView;
                    // Every page tab created above already has a body, so the else branch covers
                    // tabs whose body is missing.
                    if (tabPage.Body != null)
                    {
                        pageView = tabPage.Body as StiWpfPageViewControl;
                        // Keeps a copy of the page border on the page visual rather than a shared
                        // reference.
                        pageView.pageContentVisual.StoredBorder = page.Border.Clone() as StiBorder;
                        pageView.SetPageViewLocationAtFirst();
                    }
                    else
                    {
                        pageView = new StiWpfPageViewControl(Designer);
                        pageView.pageContentVisual.StoredBorder = page.Border.Clone() as StiBorder;
                        pageView.SetPageViewLocationAtFirst();
                        tabPage.Body = pageView;
                    }

                    page.CheckLargeHeight(true);

                    CheckRulers(pageView);

                    // Post-increment, so the page view gets this tab's index and the counter then
                    // moves on to the next page and tab.
                    pageView.PageVisual.PageIndex = index++;
                }

                // Header text for Code and Preview is refreshed only when tabs were added or
                // removed. Items.Count - PagesCount and the index after it are the two trailing
                // tabs.
                if (pagesChanged)
                {                    
                    this.designer.tabControlDesigner.Items[this.designer.tabControlDesigner.Items.Count - PagesCount].Header = GetCodeTabHeader();
                    this.designer.tabControlDesigner.Items[this.designer.tabControlDesigner.Items.Count - PagesCount + 1].Header = GetPreviewTabHeader();
                }
            }

            // Reached even when Report is null. In that case index 0 is selected.
            Designer.tabControlDesigner.SelectedIndex = selectedIndex;
            Designer.InvokeRebuildDesigner();
            Designer.InvokeRefreshDictionary();
            Designer.InvokeSelectedObjectsChanged();
            Designer.LockTabControlRefresh = false;

            // Locks are cleared before Designer.Refresh so that refreshes triggered from it run
            // normally.
            lockBuildReport = false;
            LockDesignerRefresh = false;
            LockPageNamesRefresh = false;

            this.Designer.Refresh();

            Designer.tabControlDesigner.SelectedItem?.Focus();
        }
        
        /// <summary>
        /// Header layout shared with page tabs: image, then a 4-wide spacer, then the text. The
        /// text block is therefore always child 2.
        /// </summary>
        private object GetTabTitle(StiScaleImage scaleImage, string text)
        {
            var sideSpaceBlock = new StackPanel { Width = 4 };

            var textBlock = new TextBlock
            {
                VerticalAlignment = VerticalAlignment.Center,
                Text = text
            };

            var stackPanel = new StackPanel { Orientation = Orientation.Horizontal };            
            stackPanel.Children.Add(scaleImage.ToImage());
            stackPanel.Children.Add(sideSpaceBlock);
            stackPanel.Children.Add(textBlock);

            return stackPanel;
        }

        /// <summary>
        /// Assigns the text only when it differs, which avoids layout churn on frequent refreshes.
        /// The header must already hold a StackPanel whose child 2 is a TextBlock, as
        /// UpdatePageName builds it.
        /// </summary>
        private static void CheckPageName(MainTabItem tabPage, StiPage page)
        {
            // Aliases are used only when the page is attached to a report whose designer has
            // aliases on, and the dictionary option asks for alias-only page names.
            bool usedAliases = page.Report?.Designer?.UseAliases ?? false;
            string fullName = page.ToString(StiOptions.Dictionary.ShowOnlyAliasForPages && usedAliases);
            
            var stackPanel = tabPage.Header as StackPanel;
            var textBlock = stackPanel.Children[2] as TextBlock;
            if (textBlock.Text != fullName)
            {
                textBlock.Text = fullName;
            }
        }

        /// <summary>
        /// Builds a new header rather than editing the old one. This form of the alias check reads
        /// Designer.UseAliases directly instead of going through the page's report.
        /// </summary>
        private void UpdatePageName(MainTabItem tabPage, StiPage page)
        {
            var sideSpaceBlock = new StackPanel { Width = 4 };

            var textBlock = new TextBlock
            {
                VerticalAlignment = VerticalAlignment.Center,
                Text = page.ToString(StiOptions.Dictionary.ShowOnlyAliasForPages && Designer.UseAliases)
            };

            var stackPanel = new StackPanel { Orientation = Orientation.Horizontal };
            stackPanel.Children.Add(GetPageImage(page));
            stackPanel.Children.Add(sideSpaceBlock);
            stackPanel.Children.Add(textBlock);

            tabPage.Header = stackPanel;
        }

        /// <summary>
        /// Forms get the form icon, and every other page gets the page icon.
        /// </summary>
        private static Image GetPageImage(StiPage page)
        {
            return page is StiForm
                ? StiControlsWpfImages.Toolbox.Form().ToImage()
                : StiControlsWpfImages.Toolbox.Page().ToImage();
        }

        /// <summary>
        /// Applies the report-wide ShowRulers flag to both rulers of one page view. BuildReport
        /// calls it for every page on each rebuild.
        /// </summary>
        private void CheckRulers(StiWpfPageViewControl pageView)
        {
            pageView.horRollerLine.Visibility = Report.Info.ShowRulers ? Visibility.Visible : Visibility.Collapsed;
            pageView.verRollerLine.Visibility = Report.Info.ShowRulers ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Repaints the rulers of the current page view only, and only when rulers are shown for
        /// the report.
        /// </summary>
        public void InvalidateRulers()
        {
            if (this.Report != null && Report.Info.ShowRulers)
            {
                var pageView = designer.PageView.GetCurrentPageView();
                if (pageView != null)
                {
                    pageView.horRollerLine.InvalidateVisual();
                    pageView.verRollerLine.InvalidateVisual();
                }
            }            
        }

        /// <summary>
        /// Cheap path when the page count is unchanged. It just re-stamps each tab's tag and its
        /// view's PageIndex with the position, such as after pages were reordered. Any difference
        /// in count falls back to a full BuildReport.
        /// </summary>
        public void RefreshPages()
        {
            if (this.Report.Pages.Count == (Designer.tabControlDesigner.Items.Count - PagesCount))
            {
                for (var index = 0; index < this.Report.Pages.Count; index++)
                {
                    var tabPage = Designer.tabControlDesigner.Items[index];
                    tabPage.Tag = index;
                    var visual = tabPage.Body as StiWpfPageViewControl;
                    if (visual != null)
                    {
                        visual.PageVisual.PageIndex = index;
                    }
                }
            }
            else
            {
                BuildReport();
            }
        }

        /// <summary>
        /// Disposes the page views before clearing the designer reference, because
        /// DisposePageViewControls needs the reference to reach the tabs.
        /// </summary>
        public void Dispose()
        {
            DisposePageViewControls();
            designer = null;
        }

        #endregion Methods

        #region Constructor

        public StiBuilder(StiWpfDesignerControl designer)
        {
            this.designer = designer;
        }

        #endregion
    }
}
