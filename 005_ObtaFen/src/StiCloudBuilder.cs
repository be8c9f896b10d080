/*
 * Keeps a row of tab buttons in the designer's page navigator in step with the report's pages,
 * with one extra tab at the end that opens the report script in a code editor. Each page button
 * stores its page index in Tag, and the handlers use that Tag to find the page, so any insertion,
 * removal or move must renumber the tags afterwards. BuildReport and RefreshPages fill the row
 * while lockPagesChecked is set, then check one button after the lock is cleared, which makes
 * ButtonPage_Checked show that page. Checking the code tab swaps the page view for an editor, and
 * unchecking it writes the edited text back into the report script.
 */
namespace ObtaFen
{
    using Stimulsoft.Base.Localization;
    using Stimulsoft.Base.Helpers;
    using Stimulsoft.Report;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report.Wpf;
    using Stimulsoft.Report.Wpf.ControlsV2;
    using ObtaFen.Controls;
    using Stimulsoft.Controls.Wpf.ControlsV3;
    using System;
    using System.Drawing;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using System.Windows.Media.Imaging;
    using Visuals;

    public sealed class StiCloudBuilder
    {
        #region Fields
        /// <summary>
        /// Holds one button per report page in page order, with the code tab, once built, as the
        /// last child; methods that skip the last child rely on this order.
        /// </summary>
        private StackPanel panelReportPages;
        /// <summary>
        /// True while the row is being rebuilt, so Checked events raised by new or re-checked
        /// buttons neither switch pages nor open the code editor.
        /// </summary>
        private Boolean lockPagesChecked;
        /// <summary>
        /// Recreated on every BuildReport with a report and null before that, which is why Localize
        /// checks it.
        /// </summary>
        internal RibbonPageButtonV2 codePage;
        #endregion

        #region Properies
        public StiDesignerControl Designer { get; }
        #endregion

        public StiCloudBuilder(StiDesignerControl designer)
        {
            this.Designer = designer;
            // The panel belongs to the designer; this class only adds, removes, reorders and
            // retags its children.
            this.panelReportPages = designer.panelPagesNavigator;
        }

        #region Methods
        public void Localize()
        {
            // Only the code tab has fixed text; page tabs take their text from the page names.
            if (this.codePage != null)
            {
                this.codePage.Text = StiLocalization.Get("FormDesigner", "Code");
            }
        }

        /// <summary>
        /// Setting IsChecked raises Checked, so ButtonPage_Checked, or CodePage_Checked for the
        /// last child, does the actual switch.
        /// </summary>
        internal void SelectPage(int value)
        {
            ((RibbonPageButtonV2)this.panelReportPages.Children[value]).IsChecked = true;
        }

        public void AddNewPage(StiPage page, Boolean isChecked = true)
        {
            // Tag is the page's position in the report, which matches the button's position
            // because the button goes just before the code tab.
            var pageButton = new RibbonPageButtonV2
            {
                Tag = page.Report.Pages.IndexOf(page),
                Opacity = 0
            };
            pageButton.Checked += this.ButtonPage_Checked;
            pageButton.PageRename += this.ButtonPageRename_Click;

            this.UpdatePageName(pageButton, page);

            // Inserting at Count - 1 keeps the code tab last; with 3 page buttons plus the code
            // tab, the new button lands at position 3.
            this.panelReportPages.Children.Insert(this.panelReportPages.Children.Count - 1, pageButton);

            // The button starts fully transparent and fades in over 300 milliseconds on an ease-in
            // curve.
            var animation1 = new DoubleAnimation(0, 1, TimeSpan.FromMilliseconds(300)) { BeginTime = TimeSpan.Zero };
            animation1.EasingFunction = new CircleEase { EasingMode = EasingMode.EaseIn };
            pageButton.BeginAnimation(UIElement.OpacityProperty, animation1);

            this.Designer.ribbonPagesNavigator.ScrollToRightEnd();

            // With isChecked false the tab is added without changing the current page.
            if (isChecked)
            {
                pageButton.IsChecked = true;
            }
        }

        internal void UpdatePagesName()
        {
            foreach (RibbonPageButtonV2 button in this.panelReportPages.Children)
            {
                // The code tab has no page behind it, so its Tag is not used to look up a page.
                if (button == this.codePage) continue;

                var page = this.Designer.Report.Pages[(int) button.Tag];
                this.UpdatePageName(button, page);
            }
        }

        internal void SelectTabPage(StiPage page)
        {
            // The page's report index is used as the child position, which holds because buttons
            // are kept in page order.
            var index = page.Report.Pages.IndexOf(page);
            var pageButton = (RibbonPageButtonV2) this.panelReportPages.Children[index];
            pageButton.IsChecked = true;
        }

        public void InsertPage(StiPage page, Int32 index)
        {
            // CurrentPage is set here and set again through ButtonPage_Checked when the new button
            // is checked below.
            page.Report.CurrentPage = index;

            var pageButton = new RibbonPageButtonV2();
            pageButton.Checked += this.ButtonPage_Checked;
            pageButton.PageRename += this.ButtonPageRename_Click;

            this.UpdatePageName(pageButton, page);

            this.panelReportPages.Children.Insert(index, pageButton);

            // Every button after the insertion point has shifted by one, so all tags, the code
            // tab's included, are rewritten to match positions.
            this.UpdatePageNumbers();

            var animation1 = new DoubleAnimation(0, 1, TimeSpan.FromMilliseconds(300)) { BeginTime = TimeSpan.Zero };
            animation1.EasingFunction = new CircleEase { EasingMode = EasingMode.EaseIn };
            pageButton.BeginAnimation(UIElement.OpacityProperty, animation1);

            pageButton.IsChecked = true;
        }

        public void RemovePage(Int32 index)
        {
            var pageButton = (RibbonPageButtonV2) this.panelReportPages.Children[index];
            this.panelReportPages.Children.RemoveAt(index);

            this.UpdatePageNumbers();

            // If the removed tab was active, the tab to its left is checked, or the new first tab
            // when index 0 was removed; removing active tab 2 checks tab 1.
            if (pageButton.IsChecked == true)
            {
                if (index > 0) index--;
                pageButton = (RibbonPageButtonV2) this.panelReportPages.Children[index];
                pageButton.IsChecked = true;
            }
        }

        public void PageMoveLeft(Int32 index)
        {
            // Moving the button left of index one place right swaps it with the button at index;
            // for index 3, the buttons at 2 and 3 trade places and page 2 becomes current.
            var pageButton = (RibbonPageButtonV2) this.panelReportPages.Children[index - 1];
            this.panelReportPages.Children.RemoveAt(index - 1);
            this.panelReportPages.Children.Insert(index, pageButton);

            this.Designer.Report.CurrentPage = index - 1;

            this.UpdatePageNumbers();
        }

        public void PageMoveRight(Int32 index)
        {
            // The button at index trades places with its right neighbour, and index + 1 becomes
            // the current page.
            var pageButton = (RibbonPageButtonV2) this.panelReportPages.Children[index];
            this.panelReportPages.Children.RemoveAt(index);
            this.panelReportPages.Children.Insert(index + 1, pageButton);

            this.Designer.Report.CurrentPage = index + 1;

            this.UpdatePageNumbers();
        }

        public void BuildReport()
        {
            if (this.Designer == null) return;

            var report = this.Designer.Report;

            // Checked handlers stay silent while the row is cleared and refilled.
            this.lockPagesChecked = true;
            this.panelReportPages.Children.Clear();

            Int32 index = 0;
            if (report != null)
            {
                // The page view control is created once and reused on later builds.
                if (this.Designer.PageViewControl == null)
                {
                    this.Designer.PageViewControl = new StiCloudPageViewControl(this.Designer);
                    this.Designer.presenterPageView.Content = this.Designer.PageViewControl;
                }

                this.Designer.PageViewControl.CheckRulers();

                // Pages
                foreach (StiPage page in report.Pages)
                {
                    var pageButton = new RibbonPageButtonV2
                    {
                        Tag = index
                    };
                    pageButton.Checked += this.ButtonPage_Checked;
                    pageButton.PageRename += this.ButtonPageRename_Click;

                    this.UpdatePageName(pageButton, page);

                    page.CheckLargeHeight(true);

                    this.panelReportPages.Children.Add(pageButton);

                    index++;
                }

                // Settings are reloaded so the code tab follows the current ShowCodeTab option,
                // which defaults to hidden.
                StiSettings.Load();

                this.codePage = new RibbonPageButtonV2
                {
                    Visibility = StiSettings.GetBool("StiDesignerOptions", "ShowCodeTab", false) ? Visibility.Visible : Visibility.Collapsed,
                    Text = StiLocalization.Get("FormDesigner","Code")
                };
                this.codePage.Checked += this.CodePage_Checked;
                this.codePage.Unchecked += this.CodePage_Unchecked;
                this.panelReportPages.Children.Add(this.codePage);
            }

            this.Designer.InvokeRefreshDictionary();

            this.lockPagesChecked = false;

            // The lock is already cleared, so checking the first child runs its handler; for a
            // report with no pages that child is the code tab, which opens the editor.
            if (report != null)
            {
                ((RibbonPageButtonV2)this.panelReportPages.Children[0]).IsChecked = true;
            }
        }

        internal void UpdateCodePageState(Boolean visible)
        {
            // Collapsing keeps the code tab in the row, so positions and tags of the page buttons
            // do not change.
            this.codePage.Visibility = visible ? Visibility.Visible : Visibility.Collapsed;
        }

        public void UpdatePage(StiPage page)
        {
            if (this.Designer == null) return;

            var report = this.Designer.Report;
            if (report == null) return;

            var index = report.Pages.IndexOf(page);
            // A page not found in the report gives -1 and leaves the row untouched.
            if (index != -1)
            {
                var pageButton = (RibbonPageButtonV2)this.panelReportPages.Children[index];
                this.UpdatePageName(pageButton, page);
            }
        }

        public void RefreshPages()
        {
            if (this.Designer == null) return;

            var report = this.Designer.Report;
            if (report == null) return;

            this.lockPagesChecked = true;

            // The row should hold one button per page plus the code tab.
            if (report.Pages.Count + 1 != this.panelReportPages.Children.Count)
            {
                // count is the number of missing buttons: 4 pages and 3 children give 2 new
                // buttons, while 2 pages and 4 children give -1, so one button is removed from the
                // front.
                var count = report.Pages.Count - this.panelReportPages.Children.Count + 1;
                if (count > 0)
                {
                    for (Int32 index = 0; index < count; index++)
                    {
                        // New buttons get their tag and text in the renaming loop below.
                        var pageButton = new RibbonPageButtonV2();
                        pageButton.Checked += this.ButtonPage_Checked;
                        pageButton.PageRename += this.ButtonPageRename_Click;
                        this.panelReportPages.Children.Add(pageButton);
                    }
                }
                else
                {
                    count *= -1;
                    for (Int32 index = 0; index < count; index++)
                    {
                        this.panelReportPages.Children.RemoveAt(0);
                    }
                }
            }

            // Keep code tab last
            if (this.codePage != null)
            {
                // Removing and re-adding moves the code tab behind any buttons just appended.
                this.panelReportPages.Children.Remove(this.codePage);
                this.panelReportPages.Children.Add(this.codePage);
            }

            Int32 pageIndex;
            // Every child except the last is retagged by position and renamed from the page at
            // that index.
            for (Int32 index = 0; index < this.panelReportPages.Children.Count - 1; index++)
            {
                var pageButton = (RibbonPageButtonV2)this.panelReportPages.Children[index];
                pageButton.Tag = index;

                var page = report.Pages[index];
                this.UpdatePageName(pageButton, page);
            }

            this.lockPagesChecked = false;

            pageIndex = report.CurrentPage;
            var selectedTabPage = (RibbonPageButtonV2)this.panelReportPages.Children[pageIndex];
            // Unchecking first makes the next check raise Checked even if this tab was already
            // active, so the current page is applied again.
            selectedTabPage.IsChecked = false;
            selectedTabPage.IsChecked = true;
        }

        private void UpdatePageName(RibbonPageButtonV2 button, StiPage page)
        {
            // Only the alias is shown when the global alias-only option and the designer's
            // UseAliases are both on.
            button.Text = page.ToString(StiOptions.Dictionary.ShowOnlyAliasForPages && this.Designer.UseAliases);

            if (page.Icon == null)
            {
                button.Icon = null;
            }
            else
            {
                // Any exception while converting or decoding is swallowed, leaving the button's
                // icon as it was.
                try
                {
                    // SVG data is rendered to a 16 by 16 image; other bytes are decoded as a
                    // bitmap from a memory stream.
                    if (StiSvgHelper.IsSvg(page.Icon))
                    {
                        var img = StiSvgHelper.ConvertSvgToImage(page.Icon, 16, 16, true, false, false);
                        button.Icon = StiWpfImageHelper.GetImageSource(img);
                    }
                    else
                    {
                        var bi3 = new BitmapImage();
                        bi3.BeginInit();
                        bi3.StreamSource = new MemoryStream(page.Icon);
                        bi3.EndInit();
                        button.Icon = bi3;
                    }
                }
                catch
                {
                }
            }
        }

        public void InvalidateRulers()
        {
            // Nothing is redrawn when there is no report or the rulers are hidden.
            if (this.Designer.Report == null || !this.Designer.PageViewControl.ShowRules) return;

            this.Designer.PageViewControl.CheckRulers();
            this.Designer.PageViewControl.horRollerLine.InvalidateVisual();
            this.Designer.PageViewControl.verRollerLine.InvalidateVisual();
        }

        private void UpdatePageNumbers()
        {
            // The code tab is included, so after this every tag equals its child position.
            for (Int32 index = 0, count = this.panelReportPages.Children.Count; index < count; index++)
            {
                var pageButton = (RibbonPageButtonV2) this.panelReportPages.Children[index];
                pageButton.Tag = index;
            }
        }

        public void RefreshPageNames()
        {
            // Count - 1 leaves out the code tab, and each page is found through the button's tag.
            for (Int32 index = 0, count = this.panelReportPages.Children.Count - 1; index < count; index++)
            {
                var pageButton = (RibbonPageButtonV2)this.panelReportPages.Children[index];
                var page = this.Designer.Report.Pages[(Int32)pageButton.Tag];
                this.UpdatePageName(pageButton, page);
            }
        }

        public void RefreshDesigner(Boolean allowAnimation)
        {
            StiVisualUpdater.Update(this.Designer, allowAnimation);
            this.InvalidateRulers();
            this.RefreshPageNames();
        }

        internal void SelectPageByIndex(Int32 pageIndex)
        {
            ((RibbonPageButtonV2) this.panelReportPages.Children[pageIndex]).IsChecked = true;
        }
        #endregion

        #region Handlers
        private void ButtonPageRename_Click(Object sender, EventArgs e)
        {
            var pageButton = (RibbonPageButtonV2)sender;
            var report = this.Designer.Report;
            if (report == null)
                return;

            // The edited tab text becomes the page name; the page is found by tag, so tags must be
            // current.
            var page = report.Pages[(int) pageButton.Tag];
            page.Name = pageButton.Text;
        }

        private void CodePage_Checked(Object sender, RoutedEventArgs e)
        {
            if (this.lockPagesChecked || this.Designer.Report == null) return;

            // A new editor is built on each check and loaded with the report's code.
            var codeEditor = new StiCloudCodeEditor();
            codeEditor.Init(this.Designer.Report, StiCodeEditorMode.EditorReportCode);
            this.Designer.presenterPageCode.Content = codeEditor;

            // The page view is hidden while the editor is shown in its own presenter.
            this.Designer.presenterPageView.Visibility = Visibility.Collapsed;
            this.Designer.presenterPageCode.Visibility = Visibility.Visible;
            codeEditor.OpenEditor();
        }

        private void CodePage_Unchecked(Object sender, RoutedEventArgs e)
        {
            // The editor text replaces the report script before the editor is dropped; this
            // handler does not consult lockPagesChecked.
            var codeEditor = this.Designer.presenterPageCode.Content as StiCloudCodeEditor;
            if (codeEditor != null && this.Designer.Report != null)
            {
                this.Designer.Report.Script = codeEditor.Text;
            }

            this.Designer.presenterPageView.Visibility = Visibility.Visible;
            this.Designer.presenterPageCode.Visibility = Visibility.Collapsed;
            this.Designer.presenterPageCode.Content = null;
        }

        private async void ButtonPage_Checked(Object sender, RoutedEventArgs e)
        {
            if (this.lockPagesChecked || this.Designer.Report == null) return;

            var pageButton = (RibbonPageButtonV2) sender;
            var index = (Int32) pageButton.Tag;
            var page = this.Designer.Report.Pages[index];

            // Selection and CurrentPage are updated even when the page is already on view.
            page.Select();
            this.Designer.Report.CurrentPage = index;

            // Stops here when the view already shows this page, so checking the same tab again
            // does not rebuild it.
            if (this.Designer.PageViewControl.Page == page) return;

            this.Designer.PageViewControl.SetNewPage(page);

            this.Designer.RebuildPage();

            // Wait other rebuild pages
            await StiCloudAsyncUpdater.RebuildAsync(this.Designer);

            // These refreshes run only after the asynchronous rebuild finishes; because the
            // handler is async void, the Checked event returns before this point.
            this.Designer.InvokeRefreshDesigner();
            this.Designer.InvokeSelectedObjectsChanged();
            StiVisualUpdater.SimpleUpdateOnlySelection(this.Designer);
            this.InvalidateRulers();
        }
        #endregion
    }
}
