/*
 * Keeps the designer's row of page tab buttons in step with the report's pages, and switches the
 * editing surface between the page view and a code editor. Each page button's Tag holds its
 * position, and that position is used as the index into Report.Pages, so buttons must stay in page
 * order with the code tab last. Most methods rebuild, insert, remove or renumber buttons to keep
 * that true. Checking a page button loads that page into the page view, checking the code tab
 * swaps in a code editor, and lockPagesChecked suppresses both while the tab row is being rebuilt.
 * Dragging a tab reorders both the buttons and Report.Pages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.IO;
using System.Data;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Drawing;
using System.Windows.Media.Animation;
using System.Windows.Documents;

using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Editor.Wpf;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Meters;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Wpf;
using ObtaFen.Animation;
using ObtaFen.Controls;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Controls.Wpf.Helpers;
using ObtaFen.Visuals;

namespace ObtaFen
{
    public sealed class StiDesignerBuilder
    {
        #region Fields
        /// <summary>
        /// The designer's page navigator panel; its children are the page buttons followed by the
        /// code tab.
        /// </summary>
        private StackPanel panelReportPages;

        /// <summary>
        /// While true, the Checked handlers return at once, so rebuilding buttons neither loads
        /// pages nor opens the code editor.
        /// </summary>
        private bool lockPagesChecked = false;

        /// <summary>
        /// Tab for the report script; null until BuildReport runs with a report.
        /// </summary>
        internal RibbonPageButtonV2 codePage = null;

        /// <summary>
        /// Drag state, set only for the duration of PageButton_StartDragDropMove; a dropPageIndex
        /// of -1 means the cursor is not over a valid drop target.
        /// </summary>
        private StiMovePageAdorner movePageAdorner = null;
        private RibbonPageButtonV2 dragButton = null;
        private int dropPageIndex = -1;
        #endregion

        #region Properties
        public StiDesignerControl Designer { get; }
        #endregion

        public StiDesignerBuilder(StiDesignerControl designer)
        {
            this.Designer = designer;
            this.panelReportPages = designer.panelPagesNavigator;
        }

        public void Localize()
        {
            // codePage is null until BuildReport has created it.
            if (codePage != null)
                codePage.Text = StiLocalization.Get("FormDesigner", "Code");
        }

        /// <summary>
        /// Assumes child index equals page index, which holds while the buttons stay in page order
        /// ahead of the code tab.
        /// </summary>
        internal void SelectPage(int value)
        {
            ((RibbonPageButtonV2)this.panelReportPages.Children[value]).IsChecked = true;
        }

        #region Methods
        public void AddNewPage(StiPage page, bool isChecked)
        {
            // The Tag is the page's current index in its report; the button starts transparent and
            // fades in below.
            var btnPage = new RibbonPageButtonV2 { Tag = page.Report.Pages.IndexOf(page), Opacity = 0 };
            btnPage.StartDragDropMove += PageButton_StartDragDropMove;
            btnPage.Checked += ButtonPage_Checked;
            btnPage.PageRename += ButtonPageRename_Click;
            UpdatePageName(btnPage, page);
            // Inserting at Count - 1 places the button just before the code tab, which stays last.
            this.panelReportPages.Children.Insert(this.panelReportPages.Children.Count - 1, btnPage);

            var doubleAnimation = new DoubleAnimation(0, 1, TimeSpan.FromMilliseconds(300)) 
            { 
                BeginTime = TimeSpan.Zero,
                EasingFunction = new CircleEase { EasingMode = EasingMode.EaseOut }
            };
            btnPage.BeginAnimation(UIElement.OpacityProperty, doubleAnimation);
            this.Designer.ribbonPagesNavigator.ScrollToRightEnd();

            // Checking raises ButtonPage_Checked, which loads the page into the page view.
            if (isChecked) btnPage.IsChecked = true;
        }

        internal void UpdatePagesName()
        {
            // Iterates every page button and reads (int)Tag from each. The code tab is skipped,
            // since its Tag is not a page index.
            foreach (RibbonPageButtonV2 btnPage in this.panelReportPages.Children)
            {
                if (btnPage == this.codePage) continue;
                var page = this.Designer.Report.Pages[(int)btnPage.Tag];
                UpdatePageName(btnPage, page);
            }
        }

        internal void SelectTabPage(StiPage page)
        {
            // The page's index in the report is also its button's index.
            int index = page.Report.Pages.IndexOf(page);
            var btnPage = (RibbonPageButtonV2)this.panelReportPages.Children[index];
            btnPage.IsChecked = true;
        }

        public void InsertPage(StiPage page, int index)
        {
            // CurrentPage is set first, so it already points at the new page when checking the
            // button below loads it.
            page.Report.CurrentPage = index;

            var btnPage = new RibbonPageButtonV2();
            btnPage.StartDragDropMove += PageButton_StartDragDropMove;
            btnPage.Checked += ButtonPage_Checked;
            btnPage.PageRename += ButtonPageRename_Click;
            UpdatePageName(btnPage, page);
            this.panelReportPages.Children.Insert(index, btnPage);
            // Buttons after index have shifted right, so every Tag is rewritten to match its new
            // position.
            UpdatePageNumbers();

            var doubleAnimation = new DoubleAnimation(0, 1, TimeSpan.FromMilliseconds(300))
            {
                BeginTime = TimeSpan.Zero,
                EasingFunction = new CircleEase { EasingMode = EasingMode.EaseOut }
            };
            btnPage.BeginAnimation(UIElement.OpacityProperty, doubleAnimation);

            btnPage.IsChecked = true;
        }

        public void RemovePage(int index)
        {
            var btnPage = (RibbonPageButtonV2)panelReportPages.Children[index];
            panelReportPages.Children.RemoveAt(index);
            UpdatePageNumbers();

            // If the removed tab was selected, the tab to its left is selected instead, or the new
            // first tab when index was 0; for example, removing a checked index 2 checks index 1.
            if (btnPage.IsChecked.GetValueOrDefault())
            {
                if (index > 0) index--;

                btnPage = (RibbonPageButtonV2)panelReportPages.Children[index];
                btnPage.IsChecked = true;
            }
        }

        /// <summary>
        /// Moves the button at index - 1 one step right, so the button at index moves one step
        /// left. With A, B, C and index 2, B is taken out and reinserted at 2, giving A, C, B, and
        /// CurrentPage becomes 1. Report.Pages is not reordered here.
        /// </summary>
        public void PageMoveLeft(int index)
        {
            var btnPage = (RibbonPageButtonV2)this.panelReportPages.Children[index - 1];
            this.panelReportPages.Children.RemoveAt(index - 1);
            this.panelReportPages.Children.Insert(index, btnPage);
            this.Designer.Report.CurrentPage = index - 1;
            UpdatePageNumbers();
        }

        /// <summary>
        /// Moves the button at index one step right: with A, B, C and index 1, B is reinserted at
        /// 2, giving A, C, B, and CurrentPage becomes 2.
        /// </summary>
        public void PageMoveRight(int index)
        {
            var btnPage = (RibbonPageButtonV2)this.panelReportPages.Children[index];
            this.panelReportPages.Children.RemoveAt(index);
            this.panelReportPages.Children.Insert(index + 1, btnPage);
            this.Designer.Report.CurrentPage = index + 1;
            UpdatePageNumbers();
            UpdatePageNumbers();
        }

        public void BuildReport()
        {
            if (this.Designer == null) return;
            var report = this.Designer.Report;

            // Checked handlers stay suppressed while buttons are rebuilt, so nothing is loaded
            // until the first button is checked at the end.
            this.lockPagesChecked = true;
            this.panelReportPages.Children.Clear();

            var index = 0;
            if (report != null)
            {
                //init pages
                if (this.Designer.PageViewControl == null)
                {
                    // The page view control is created once and reused on later builds.
                    this.Designer.PageViewControl = new StiPageViewControl(this.Designer);
                    this.Designer.presenterPageView.Content = this.Designer.PageViewControl;
                }

                this.Designer.PageViewControl.CheckRulers();

                //add pages
                foreach (StiPage page in report.Pages)
                {
                    // Tags run 0, 1, 2 and so on, in the same order as report.Pages.
                    var btnPage = new RibbonPageButtonV2 { Tag = index };
                    btnPage.StartDragDropMove += PageButton_StartDragDropMove;
                    btnPage.Checked += ButtonPage_Checked;
                    btnPage.PageRename += ButtonPageRename_Click;
                    UpdatePageName(btnPage, page);

                    page.CheckLargeHeight(true);
                    this.panelReportPages.Children.Add(btnPage);
                    index++;
                }

                //+code page
                StiSettings.Load();
                // Settings are loaded before ShowCodeTab is read; that option defaults to false.
                // The code tab is visible only in Interpretation mode with the option on. It is
                // added last and gets no Tag.
                this.codePage = new RibbonPageButtonV2
                {
                    IsCodePage = true,
                    Visibility = report.CalculationMode == StiCalculationMode.Interpretation && StiSettings.GetBool("StiDesignerOptions", "ShowCodeTab", false)
                        ? Visibility.Visible
                        : Visibility.Collapsed,
                    Text = StiLocalization.Get("FormDesigner", "Code")
                };

                codePage.Checked += CodePage_Checked;
                codePage.Unchecked += CodePage_Unchecked;
                this.panelReportPages.Children.Add(this.codePage);
            }

            // Runs even when there is no report.
            this.Designer.InvokeRefreshDictionary();

            //select page
            this.lockPagesChecked = false;
            // The lock is already off, so checking the first button loads that page through
            // ButtonPage_Checked.
            if (report != null)
            {
                ((RibbonPageButtonV2)this.panelReportPages.Children[0]).IsChecked = true;
            }
        }

        internal void SelectCodePage()
        {
            // Checking the code tab runs CodePage_Checked, which builds and shows the code editor.
            this.codePage.IsChecked = true;
            this.codePage.Focus();
        }

        internal void SelectCode(int line, int column)
        {
            // An editor is present only while the code tab is checked, since CodePage_Unchecked
            // clears the presenter; otherwise nothing happens.
            var codeEditor = this.Designer.presenterPageCode.Content as StiCodeEditor;

            if (codeEditor != null)
            {
                codeEditor.editor.Focus();
                codeEditor.editor.ScrollTo(line, column);
            }
        }

        internal void UpdateCodePageState(bool visible)
        {
            // The tab is shown only when the report uses Interpretation mode and visible is true.
            this.codePage.Visibility = this.Designer.Report.CalculationMode == StiCalculationMode.Interpretation && visible
                ? Visibility.Visible
                : Visibility.Collapsed;

            if (this.codePage.Visibility == Visibility.Collapsed)
            {
                // If the code tab is hidden while selected, the first page button is checked so
                // that a page is selected again.
                if (this.codePage.IsChecked.GetValueOrDefault())
                {
                    var firstPageBtn = (RibbonPageButtonV2)this.panelReportPages.Children[0];
                    firstPageBtn.IsChecked = true;
                    this.codePage.Focus();
                }
            }
        }

        public void UpdatePage(StiPage page)
        {
            if (this.Designer == null) return;
            var report = this.Designer.Report;
            if (report == null) return;

            // Pages not in the report give -1 and are ignored.
            var index = report.Pages.IndexOf(page);
            if (index != -1)
            {
                var btnPage = (RibbonPageButtonV2)this.panelReportPages.Children[index];
                UpdatePageName(btnPage, page);
            }
        }

        public void RefreshPages()
        {
            if (this.Designer == null) return;
            var report = this.Designer.Report;
            if (report == null) return;

            //count pages
            this.lockPagesChecked = true;

            // The +1 allows for the code tab. For example, 5 pages and 3 children (2 page buttons
            // plus the code tab) give count 3. The code is skipped only when there is one button
            // per page plus the code tab.
            if (report.Pages.Count != this.panelReportPages.Children.Count - 1)
            {
                var count = report.Pages.Count - this.panelReportPages.Children.Count + 1;
                // A positive difference appends blank buttons, which are named in the loop below;
                // a negative one removes buttons from the front.
                if (count > 0)
                {
                    for (var index = 0; index < count; index++)
                    {
                        var btnPage = new RibbonPageButtonV2();
                        btnPage.StartDragDropMove += PageButton_StartDragDropMove;
                        btnPage.Checked += ButtonPage_Checked;
                        btnPage.PageRename += ButtonPageRename_Click;
                        this.panelReportPages.Children.Add(btnPage);
                    }
                }
                else
                {
                    count = count * -1;
                    for (var index = 0; index < count; index++)
                    {
                        this.panelReportPages.Children.RemoveAt(0);
                    }
                }
            }

            // Removing and re-adding moves the code tab back to the end, since buttons may have
            // been appended after it.
            if (this.codePage != null)
            {
                this.panelReportPages.Children.Remove(this.codePage);
                this.panelReportPages.Children.Add(this.codePage);
            }

            // Count - 1 skips the last child, the code tab. Each remaining button gets its
            // position as its Tag, plus the name and icon of the page at that index.
            for (var index = 0; index < this.panelReportPages.Children.Count - 1; index++)
            {
                var btnPage = (RibbonPageButtonV2)this.panelReportPages.Children[index];
                btnPage.Tag = index;

                var page = report.Pages[index];
                UpdatePageName(btnPage, page);
            }

            this.lockPagesChecked = false;

            // Clearing and then setting IsChecked lets ButtonPage_Checked run for the current page
            // even if its button was already checked.
            var btnCurrentPage = (RibbonPageButtonV2)this.panelReportPages.Children[report.CurrentPage];
            btnCurrentPage.IsChecked = false;
            btnCurrentPage.IsChecked = true;
        }

        private void UpdatePageName(RibbonPageButtonV2 button, StiPage page)
        {
            // The text shows only the alias when both the global option and the designer's
            // UseAliases are on. The text is set before the icon, so a failed icon still leaves
            // the name updated.
            button.Text = page.ToString(StiOptions.Dictionary.ShowOnlyAliasForPages && this.Designer.UseAliases);

            if (page.Icon == null)
            {
                button.Icon = null;
                return;
            }

            // Any decoding failure is swallowed and leaves the button's previous icon in place.
            try
            {
                if (StiSvgHelper.IsSvg(page.Icon))
                {
                    // SVG icons are rendered to a 16 by 16 image.
                    var image = StiSvgHelper.ConvertSvgToImage(page.Icon, 16, 16, true, false, false);

                    button.Icon = StiWpfControlsImageHelper.GetImageSource(image);
                }
                else
                {
                    // Other icon bytes are decoded as a bitmap from a stream over the array.
                    var image = new BitmapImage();
                    image.BeginInit();
                    image.StreamSource = new MemoryStream(page.Icon);
                    image.EndInit();

                    button.Icon = image;
                }
            }
            catch
            {
            }
        }

        public void InvalidateRulers()
        {
            // Nothing is redrawn without a report or while rulers are hidden.
            if (this.Designer.Report == null || !this.Designer.PageViewControl.ShowRules) return;

            this.Designer.PageViewControl.CheckRulers();
            this.Designer.PageViewControl.horRollerLine.InvalidateVisual();
            this.Designer.PageViewControl.verRollerLine.InvalidateVisual();
        }

        /// <summary>
        /// Sets each child's Tag to its position, the code tab included, after buttons have been
        /// inserted, removed or moved.
        /// </summary>
        private void UpdatePageNumbers()
        {
            var count = this.panelReportPages.Children.Count;
            for (var index = 0; index < count; index++)
            {
                var btnPage = (RibbonPageButtonV2)this.panelReportPages.Children[index];
                btnPage.Tag = index;
            }
        }

        public void RefreshPageNames()
        {
            var count = this.panelReportPages.Children.Count;
            // count - 1 leaves out the code tab, and each button's Tag picks its page.
            for (var index = 0; index < count - 1; index++)
            {
                var btnPage = (RibbonPageButtonV2)this.panelReportPages.Children[index];
                var page = this.Designer.Report.Pages[(int)btnPage.Tag];
                UpdatePageName(btnPage, page);
            }
        }

        public void RefreshDesigner(bool allowAnimation)
        {
            StiVisualUpdater.Update(this.Designer, allowAnimation);
            this.InvalidateRulers();
            this.RefreshPageNames();
        }

        internal void SelectPageByIndex(int pageIndex)
        {
            var btnPage = (RibbonPageButtonV2)this.panelReportPages.Children[pageIndex];
            btnPage.IsChecked = true;
        }
        #endregion

        #region Handler
        private void ButtonPageRename_Click(object sender, EventArgs e)
        {
            var btnPage = (RibbonPageButtonV2)sender;
            var report = this.Designer.Report;
            if (report == null) return;

            // The tab's Tag picks the page, and the edited tab text becomes the page name.
            StiPage page = report.Pages[(int)btnPage.Tag];
            page.Name = btnPage.Text;
        }

        private void CodePage_Checked(object sender, RoutedEventArgs e)
        {
            // A new editor is built on each check, loaded with the report script, and shown in
            // place of the page view.
            if (this.lockPagesChecked || this.Designer.Report == null) return;

            var codeEditor = new StiCodeEditor();
            codeEditor.Init(this.Designer.Report, StiCodeEditorMode.EditorReportCode);
            this.Designer.presenterPageCode.Content = codeEditor;
            this.Designer.presenterPageView.Visibility = Visibility.Collapsed;
            this.Designer.presenterPageCode.Visibility = Visibility.Visible;

            codeEditor.OpenEditor();
        }

        private void CodePage_Unchecked(object sender, RoutedEventArgs e)
        {
            var codeEditor = this.Designer.presenterPageCode.Content as StiCodeEditor;
            if (codeEditor != null && this.Designer.Report != null)
            {
                // The edited text is written back to Report.Script before the editor is dropped,
                // so each switch away from the code tab saves the script; this runs even while
                // lockPagesChecked is set.
                this.Designer.Report.Script = codeEditor.Text;
            }

            this.Designer.presenterPageView.Visibility = Visibility.Visible;
            this.Designer.presenterPageCode.Visibility = Visibility.Collapsed;

            this.Designer.presenterPageCode.Content = null;
        }

        private async void ButtonPage_Checked(object sender, RoutedEventArgs e)
        {
            if (this.lockPagesChecked || this.Designer.Report == null) return;

            var btnPage = (RibbonPageButtonV2)sender;
            var pageIndex = (int)btnPage.Tag;
            var page = this.Designer.Report.Pages[pageIndex];
            page.Select();
            // The page is selected and made current even when it is already displayed; only the
            // rebuild below is skipped in that case.
            this.Designer.Report.CurrentPage = pageIndex;

            if (this.Designer.PageViewControl.Page == page) return;
            this.Designer.PageViewControl.SetNewPage(page);

            // After the new page is set, it is rebuilt and the asynchronous rebuild is awaited.
            // Only then are refresh and selection events raised and the rulers redrawn.
            this.Designer.RebuildPage();
            await StiVisualUpdaterAsync.RebuildAsync(this.Designer);
            this.Designer.InvokeRefreshDesigner();
            this.Designer.InvokeSelectedObjectsChanged();
            StiVisualUpdater.SimpleUpdateOnlySelection(this.Designer);
            this.InvalidateRulers();
        }

        private void PageButton_StartDragDropMove(object sender, EventArgs e)
        {
            // The dragged button is remembered, and the panel accepts drops only for the duration
            // of this drag.
            this.dragButton = (RibbonPageButtonV2)sender;

            this.panelReportPages.AllowDrop = true;
            this.panelReportPages.DragEnter += PanelReportPages_DragEnter;
            this.panelReportPages.DragLeave += this.PanelReportPages_DragLeave;
            this.panelReportPages.DragOver += PanelReportPages_DragOver;
            this.panelReportPages.Drop += PanelReportPages_Drop;

            // The drop marker starts invisible and is shown by DragOver once the cursor is over a
            // valid target.
            this.movePageAdorner = new StiMovePageAdorner(panelReportPages) { Opacity = 0 };
            var adornerLayer = AdornerLayer.GetAdornerLayer(this.panelReportPages);
            adornerLayer?.Add(this.movePageAdorner);

            this.dropPageIndex = -1;
            // DoDragDrop blocks until the drag ends, so the cleanup below runs after any Drop
            // handling.
            DragDrop.DoDragDrop(this.dragButton, this.panelReportPages, DragDropEffects.Move);

            adornerLayer = AdornerLayer.GetAdornerLayer(this.panelReportPages);
            adornerLayer?.Remove(this.movePageAdorner);

            this.panelReportPages.AllowDrop = false;
            this.panelReportPages.DragEnter -= this.PanelReportPages_DragEnter;
            this.panelReportPages.DragLeave -= this.PanelReportPages_DragLeave;
            this.panelReportPages.DragOver -= this.PanelReportPages_DragOver;
            this.panelReportPages.Drop -= this.PanelReportPages_Drop;

            this.dragButton = null;
            this.movePageAdorner = null;
            this.dropPageIndex = -1;
        }

        private void PanelReportPages_DragLeave(object sender, System.Windows.DragEventArgs e)
        {
            e.Handled = true;
            e.Effects = DragDropEffects.Move;
            this.movePageAdorner.Opacity = 0;
            // Leaving or entering the panel hides the marker and clears the target until DragOver
            // finds a button.
            this.dropPageIndex = -1;
        }

        private void PanelReportPages_DragEnter(object sender, System.Windows.DragEventArgs e)
        {
            e.Handled = true;
            e.Effects = DragDropEffects.Move;
            this.movePageAdorner.Opacity = 0;
            this.dropPageIndex = -1;
        }

        private void PanelReportPages_Drop(object sender, System.Windows.DragEventArgs e)
        {
            e.Handled = true;
            e.Effects = DragDropEffects.Move;

            // A drop with no valid target does nothing.
            if (this.dragButton == null || this.dropPageIndex == -1) return;
            int oldIndex = (int)this.dragButton.Tag;

            var page = this.Designer.Report.Pages[oldIndex];

            // A fresh button replaces the dragged one. With A, B, C and the code tab, dragging A
            // (Tag 0) onto the right half of C gives dropPageIndex 3. The new button goes in at 3
            // and A's button is removed, leaving the new one at 2. Page A is then moved to index 2
            // in Report.Pages, giving B, C, A.
            var newButton = new RibbonPageButtonV2();
            newButton.StartDragDropMove += PageButton_StartDragDropMove;
            newButton.Checked += ButtonPage_Checked;
            newButton.PageRename += ButtonPageRename_Click;
            UpdatePageName(newButton, this.Designer.Report.Pages[oldIndex]);

            this.panelReportPages.Children.Insert(this.dropPageIndex, newButton);
            this.panelReportPages.Children.Remove(this.dragButton);

            this.Designer.Report.Pages.Remove(page);
            this.Designer.Report.Pages.Insert(this.panelReportPages.Children.IndexOf(newButton), page);

            // Tags are renumbered so that checking the new button loads the moved page from its
            // new index.
            this.UpdatePageNumbers();

            newButton.IsChecked = true;
        }

        private void PanelReportPages_DragOver(object sender, System.Windows.DragEventArgs e)
        {
            e.Handled = true;
            e.Effects = DragDropEffects.Move;

            var button = e.Source as RibbonPageButtonV2;
            // Only page buttons other than the dragged one and the code tab count as targets; the
            // Tag check rules out elements without an index.
            if (button != null && button.Tag is int && button != this.dragButton && button != this.codePage)
            {
                var point = e.GetPosition(button);
                // The left half of a button drops before it, the right half after it. LeftOffset
                // places the marker at that edge in panel coordinates. For a button at X 100 and
                // 80 wide, with the cursor at X 150, point.X is 50, so the index is Tag + 1 and
                // the offset is 150 + 30 = 180, the right edge.
                if (point.X < button.ActualWidth / 2)
                {
                    this.dropPageIndex = (int)button.Tag;
                    this.movePageAdorner.LeftOffset = e.GetPosition(panelReportPages).X - point.X;
                }
                else
                {
                    this.dropPageIndex = (int)button.Tag + 1;
                    this.movePageAdorner.LeftOffset = e.GetPosition(panelReportPages).X + (button.ActualWidth - point.X);
                }
                this.movePageAdorner.Opacity = 1;
            }
            else
            {
                this.dropPageIndex = -1;
                this.movePageAdorner.Opacity = 0;
            }
        }
        #endregion
    }
}
