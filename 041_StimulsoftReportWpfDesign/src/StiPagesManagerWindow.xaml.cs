/*
 * Shows each report page as a thumbnail in lbPages and keeps that list in step with the designer's
 * report. Toolbar handlers run a designer action, refresh the designer, rebuild the list with
 * Build and then reselect the report's current page. The lookSelected flag is raised around every
 * programmatic change to lbPages so that lbPagesSelectionChanged does not write a half-built index
 * back into Report.CurrentPage. Drag and drop runs inside item_PreviewMouseDown: one adorner
 * follows the dragged thumbnail, and a second marks the side of the item where the page would
 * land. On drop, MovePage moves the page in both Report.Pages and lbPages.Items, so the two lists
 * keep matching indices.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.CodeDom;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.WpfDesign.Animation;
using Stimulsoft.Base;
using StiCheckBox = Stimulsoft.Report.Wpf.ControlsV2.StiCheckBox;

namespace Stimulsoft.Report.WpfDesign
{
    public partial class StiPagesManagerWindow : StiWindow
    {
        #region Events
        
        private void WindowClosed(object sender, EventArgs e)
        {
            // Uses the same 800x494 default size that the constructor passes to LoadStateWindow.
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(800, 494));
        }

        private void WindowKeyDown(object sender, KeyEventArgs e)
        {
            // Handled is set so the Escape key does not travel further once the window closes.
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void tbPageNewClick(object sender, RoutedEventArgs e)
        {
            StiActions.MainMenu.InvokePageNew(designer);
            designer.Refresh();

            // Build recreates every thumbnail from Report.Pages, so the new page appears at its
            // real position.
            this.Build();

            // The selection is restored with lookSelected raised, so the selection handler does
            // not set CurrentPage and refresh the designer a second time.
            this.lookSelected = true;
            lbPages.SelectedIndex = designer.Report.CurrentPage;
            this.lookSelected = false;
        }

        private void tbFormNewClick(object sender, RoutedEventArgs e)
        {
            StiActions.MainMenu.InvokeFormNew(designer);
            designer.Refresh();

            this.Build();

            this.lookSelected = true;
            lbPages.SelectedIndex = designer.Report.CurrentPage;
            this.lookSelected = false;
        }

        private void tbPageCloseClick(object sender, RoutedEventArgs e)
        {
            // After the delete, Report.CurrentPage is used as the index to select, so it must be a
            // valid index into the rebuilt list.
            StiActions.MainMenu.InvokePageDelete(designer);
            designer.Refresh();

            this.Build();

            this.lookSelected = true;
            lbPages.SelectedIndex = designer.Report.CurrentPage;
            this.lookSelected = false;
        }

        private void tbPageSetupClick(object sender, RoutedEventArgs e)
        {
            // Only the designer is refreshed here; the thumbnail list is left as it is.
            StiActions.MainMenu.InvokePageSetup(designer);
            designer.Refresh();
        }

        private void tbUpClick(object sender, RoutedEventArgs e)
        {
            int currentPageIndex = lbPages.SelectedIndex;
            // A value below 1 covers both "nothing selected" (-1) and "already first" (0).
            if (currentPageIndex < 1)
                return;
            // The page swaps with its predecessor. For example, index 2 is removed and reinserted
            // at 1, and CurrentPage becomes 1.
            StiPage page = designer.Report.Pages[currentPageIndex];
            designer.Report.Pages.RemoveAt(currentPageIndex);
            designer.Report.Pages.Insert(currentPageIndex - 1, page);
            designer.Report.CurrentPage = currentPageIndex - 1;
            //build report
            designer.Builder.BuildReport();
            this.Build();
            this.lookSelected = true;
            lbPages.SelectedIndex = currentPageIndex - 1;
            this.lookSelected = false;
        }

        private void tbDownClick(object sender, RoutedEventArgs e)
        {
            int currentPageIndex = lbPages.SelectedIndex;
            // Returns when nothing is selected or the page is already last. With 3 pages, index 2
            // returns and index 1 moves to 2.
            if (currentPageIndex < 0 || currentPageIndex >= designer.Report.Pages.Count - 1)
                return;
            StiPage page = designer.Report.Pages[currentPageIndex];
            // After RemoveAt the list holds Count-1 items, so index+1 is still a valid insert
            // position at most at its end.
            designer.Report.Pages.RemoveAt(currentPageIndex);
            designer.Report.Pages.Insert(currentPageIndex + 1, page);
            designer.Report.CurrentPage = currentPageIndex + 1;
            //build report
            designer.Builder.BuildReport();
            this.Build();
            this.lookSelected = true;
            lbPages.SelectedIndex = currentPageIndex + 1;
            this.lookSelected = false;
        }

        private void lbPagesSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Skips selection changes made by code, including the Clear and Add calls in Build,
            // which would otherwise push -1 or a stale index into the report.
            if (this.lookSelected)
                return;

            // ListBox and report indices match because Build adds exactly one item per page, in
            // order.
            designer.Report.CurrentPage = lbPages.SelectedIndex;

            designer.SelectTabPage(designer.Report.GetCurrentPage());
            designer.Refresh();
            selectedBorder = lbPages.SelectedItem as Border;
        }

        private void tbPageNameClick(object sender, RoutedEventArgs e)
        {
            if (lbPages.SelectedIndex != -1)
            {
                StiPage page = designer.Report.Pages[lbPages.SelectedIndex];
                var window = new StiPageRenameWindow(page)
                {
                    Owner = StiWindowHelper.FindWindow(designer)
                };
                window.ShowDialog();
                if (window.DialogResult == true)
                {
                    // Only the label text of the existing thumbnail is updated; the image and
                    // checkbox are kept, so no rebuild is needed.
                    SetNewName(page, lbPages.SelectedIndex);
                    designer.Refresh();
                }
            }
        }
        #endregion

        /// <summary>
        /// The designer whose report pages this window lists and edits.
        /// </summary>
        private StiWpfDesignerControl designer;
        private Border selectedBorder;
        /// <summary>
        /// Raised while code changes lbPages so the selection handler ignores those changes.
        /// </summary>
        private bool lookSelected;
        /// <summary>
        /// Follows the dragged thumbnail; its offsets are updated in lbPages_DragOver.
        /// </summary>
        private StiWpfPagesManagerAdorner pageAdorner;
        /// <summary>
        /// Marks whether a drop would land to the left or the right of the hovered thumbnail.
        /// </summary>
        private StiWpfPagesManagerMoveAdorner moveAdorner;

        /// <summary>
        /// True only while DoDragDrop runs inside item_PreviewMouseDown; the DragOver and Drop
        /// handlers ignore events when it is false.
        /// </summary>
        private bool dragDropStart = false;
        private Border dragBorder = null;
        private Border dragMoveBorder = null;
        /// <summary>
        /// Start and last seen mouse positions, both in lbPages coordinates. The last position lets
        /// DragOver skip repeated events at the same point.
        /// </summary>
        private Point startPoint;
        private Point pageOldCurrentPosition;

        public StiPagesManagerWindow(StiWpfDesignerControl designer)
        {
            // InitializeComponent must run first, because Build fills lbPages.
            this.InitializeComponent();
            this.designer = designer;
            this.Build();
            this.Localize();
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(800, 494), true);
            
            //Drag-Drop events
            lbPages.AddHandler(ListBoxItem.PreviewMouseDownEvent, new MouseButtonEventHandler(this.item_PreviewMouseDown));
        }

        private void Localize()
        {
            this.Title = StiLocalization.Get("FormTitles", "PagesManagerForm");
            this.tbPageNew.ToolTip = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFilePageNew"));
            this.tbFormNew.ToolTip = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFileFormNew"));
            this.tbPageClose.ToolTip = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFilePageDelete"));
            this.tbPageSetup.ToolTip = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuFilePageSetup"));
            this.tbPageName.ToolTip = StiHint.CreateHint(StiLocalization.Get("Buttons", "Rename"));
            this.tbUp.ToolTip = StiHint.CreateHint(StiLocalization.Get("Buttons", "Up"));
            this.tbDown.ToolTip = StiHint.CreateHint(StiLocalization.Get("Buttons", "Down"));
        }

        private void Build()
        {
            // The flag covers only the clear-and-fill, so the final SelectedIndex assignment does
            // reach the selection handler and syncs the designer.
            this.lookSelected = true;
            lbPages.Items.Clear();
            foreach (StiPage page in designer.Report.Pages)
            {
                // Each thumbnail's longer side is 300 units; see GetPageImage.
                lbPages.Items.Add(this.GetPageImage(page, 300));
            }
            this.lookSelected = false;
            lbPages.SelectedIndex = designer.Report.CurrentPage;
        }

        /// <summary>
        /// Builds a Border around a three-row grid: a 20-unit name row, a star-sized image row and
        /// a 20-unit checkbox row. SetNewName relies on the name TextBlock being the grid's first
        /// child.
        /// </summary>
        private Border GetPageImage(StiPage page, double pageWidth)
        {
            var grid = new Grid();

            var r1 = new RowDefinition() { Height = new GridLength(20) };
            var r2 = new RowDefinition();
            var r3 = new RowDefinition() { Height = new GridLength(20) };

            grid.RowDefinitions.Add(r1);
            grid.RowDefinitions.Add(r2);
            grid.RowDefinitions.Add(r3);

            var label = new TextBlock()
            {
                Text = page.Name,
                HorizontalAlignment = HorizontalAlignment.Center
            };
            grid.Children.Add(label);
            Grid.SetRow(label, 0);

            var dropShadowDecorator = new Stimulsoft.Report.Wpf.ControlsV2.StiDropShadowDecorator()
            {
                HorizontalAlignment = HorizontalAlignment.Center,
                Color = Colors.LightGray,
                OffsetMode = Report.Wpf.ControlsV2.StiOffsetMode.Right,
                Offset = 5,
                CornerRadius = new CornerRadius(1),
                Margin = new Thickness(0, 0, 5, 5)                
            };

            // The longer page side gets pageWidth and the other side is scaled by the aspect
            // ratio. A 297x210 page at 300 gives 300x212; a 210x297 page gives 212x300.
            if (page.Width > page.Height)
            {
                double relationship = page.Width / page.Height;
                var imagePage = page.GetThumbnail((int)pageWidth, (int)(pageWidth / relationship), false);
                var image = new System.Windows.Controls.Image() { Source = StiWpfImageHelper.GetImageSource(imagePage) };
                dropShadowDecorator.Child = image;
            }
            else
            {
                double relationship = page.Height / page.Width;
                var imagePage = page.GetThumbnail((int)(pageWidth / relationship), (int)pageWidth, false);
                var image = new System.Windows.Controls.Image() { Source = StiWpfImageHelper.GetImageSource(imagePage) };
                dropShadowDecorator.Child = image;
            }

            dropShadowDecorator.VerticalAlignment = VerticalAlignment.Center;
            grid.Children.Add(dropShadowDecorator);
            Grid.SetRow(dropShadowDecorator, 1);

            var checkBox = new Stimulsoft.Report.Wpf.ControlsV2.StiCheckBox()
            {
                Content = StiLocalization.GetValue("PropertyMain", "Enabled"),
                Tag = page,
                IsChecked = page.Enabled,
                HorizontalAlignment = System.Windows.HorizontalAlignment.Center
            };
            checkBox.Checked += new System.Windows.RoutedEventHandler(this.checkBoxChecked);
            checkBox.Unchecked += new System.Windows.RoutedEventHandler(this.checkBoxUnchecked);
            grid.Children.Add(checkBox);
            Grid.SetRow(checkBox, 2);

            var border = new Border() { Margin = new Thickness(4) };
            border.Child = grid;

            return border;
        }

        /// <summary>
        /// Returns the first list item whose screen rectangle, taken from its top-left corner and
        /// DesiredSize, contains the cursor, or null when the cursor is over none.
        /// </summary>
        private Border GetBorder()
        {
            // The cursor is read as a WinForms screen position so it can be compared with
            // PointToScreen results.
            var point = new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);

            foreach (Border border in lbPages.Items)
            {
                Rect rect = new Rect(border.PointToScreen(new Point()), border.DesiredSize);
                if (rect.Contains(point))
                    return border;
            }
            return null;
        }

        private void SetNewName(StiPage page, int indexPage)
        {
            if (indexPage != -1)
            {
                // indexPage must be a valid index into lbPages.Items, whose items are the Borders
                // that GetPageImage built.
                Border border = lbPages.Items[indexPage] as Border;

                if (border.Child is Panel panel && panel.Children.Count > 0)
                {
                    if (panel.Children[0] is TextBlock)
                        (panel.Children[0] as TextBlock).Text = page.Name;
                }
            }
        }

        /// <summary>
        /// newIndex is an insert position counted before the dragged item is removed. Dragging
        /// index 0 to after item 2 passes 3, which becomes 2 after the removal shift.
        /// </summary>
        private void MovePage(int newIndex)
        {
            if (dragBorder == null && newIndex == -1)
                return;

            int oldPageIndex = lbPages.Items.IndexOf(dragBorder);
            if (oldPageIndex == newIndex) return;

            // The adorners are removed before the dragged Border is taken out of and put back into
            // the list.
            this.StopAnimations();

            StiPage page = designer.Report.Pages[oldPageIndex];

            // The report and the list are changed together under lookSelected, so their indices
            // match again before the selection handler runs.
            this.lookSelected = true;
            designer.Report.Pages.RemoveAt(oldPageIndex);
            lbPages.Items.RemoveAt(oldPageIndex);

            if (newIndex > oldPageIndex)
                newIndex--;

            designer.Report.Pages.Insert(newIndex, page);
            // The same Border object is reinserted instead of building a new thumbnail.
            lbPages.Items.Insert(newIndex, dragBorder);
            this.lookSelected = false;

            // Set with the flag lowered, so the selection handler makes the moved page the
            // designer's current page.
            lbPages.SelectedIndex = newIndex;
        }

        #region Methods.Event
        private void checkBoxUnchecked(object sender, System.Windows.RoutedEventArgs e)
        {
            StiPage page = (sender as StiCheckBox).Tag as StiPage;
            // Writes straight to the page held in the checkbox Tag. The report is not rebuilt and
            // the designer is not refreshed.
            page.Enabled = false;
        }

        private void checkBoxChecked(object sender, System.Windows.RoutedEventArgs e)
        {
            StiPage page = (sender as StiCheckBox).Tag as StiPage;
            page.Enabled = true;
        }
        #endregion

        #region Methods.Helper
        private void StopAnimations()
        {
            StopAnimationDragDrop();
            StopMoveAnimation();
        }

        private void StartAnimationDragDrop()
        {
            // Any previous drag adorner is removed first, so at most one is attached.
            StopAnimationDragDrop();
            this.pageAdorner = new StiWpfPagesManagerAdorner(dragBorder);
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(this.dragBorder);
            layer.Add(this.pageAdorner);
        }

        private void StopAnimationDragDrop()
        {
            if (this.pageAdorner != null)
            {
                // The layer is looked up from the adorned element. It can be null, for example
                // once the element has left the visual tree.
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(this.pageAdorner.AdornedElement);
                if (layer != null)
                    layer.Remove(this.pageAdorner);

                this.pageAdorner = null;
            }
        }

        private void StartMoveAnimation(Border border, bool left)
        {
            // Replaces any current marker and records the hovered Border in dragMoveBorder, which
            // ChangeMoveAnimation compares against.
            this.StopMoveAnimation();
            this.moveAdorner = new StiWpfPagesManagerMoveAdorner(border, left, this.designer);
            // The marker goes into the dragged Border's adorner layer, which is expected to be the
            // same layer the hovered items use.
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(this.dragBorder);
            layer.Add(this.moveAdorner);
            this.dragMoveBorder = border;
        }

        private void StopMoveAnimation()
        {
            if (this.moveAdorner != null)
            {
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(this.moveAdorner.AdornedElement);
                if (layer != null)
                    layer.Remove(this.moveAdorner);

                this.moveAdorner = null;
            }
            // Cleared even when no adorner existed, so a stale hover target never survives.
            this.dragMoveBorder = null;
        }

        /// <summary>
        /// Finds the item under the screen cursor and uses the half it is in to choose the marker
        /// side. For a rect with Left 100 and Width 200, X 150 is left and X 250 is right.
        /// </summary>
        private void ChangeMoveAnimation()
        {
            System.Windows.Point point = new System.Windows.Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);
            for (int index = 0; index < lbPages.Items.Count; index++)
            {
                var border = lbPages.Items[index] as Border;
                if (border != null)
                {
                    var rect = new System.Windows.Rect(border.PointToScreen(new Point()), border.DesiredSize);
                    if (rect.Contains(point))
                    {
                        if (border == this.dragBorder)
                        {
                            // Hovering over the dragged item itself shows no marker, since
                            // dropping there does not move anything.
                            this.StopMoveAnimation();
                            return;
                        }

                        double centerX = rect.Left + (rect.Width / 2);
                        bool left = point.X < centerX;

                        if (this.moveAdorner == null)
                        {
                            this.StartMoveAnimation(border, left);
                        }
                        else
                        {
                            // Only a side change on the same item updates the adorner in place.
                            // Any other case, including the same item and the same side, rebuilds
                            // the adorner.
                            if (border == dragMoveBorder && this.moveAdorner.Left != left)
                            {
                                this.moveAdorner.Left = left;
                            }
                            else
                            {
                                this.StartMoveAnimation(border, left);
                            }
                        }
                    }
                }
            }
        }
        #endregion

        #region Events.DragDrop
        private void item_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only a left-button press starts a drag.
            if (e.LeftButton != MouseButtonState.Pressed) return;

            var border = this.GetBorder();
            if (border == null) return;

            var rect = new System.Windows.Rect(border.DesiredSize);
            // A second check in the item's own coordinates against its DesiredSize, taken after
            // the screen-space hit test.
            if (!rect.Contains(e.GetPosition(border))) return;

            this.dragDropStart = true;
            this.dragBorder = border;

            var position = Mouse.GetPosition(lbPages);
            this.startPoint = new Point(position.X, position.Y);
            this.pageOldCurrentPosition = this.startPoint;

            this.StartAnimationDragDrop();
            // DoDragDrop blocks until the drop or cancel. The DragOver and Drop handlers run
            // during this call, so the cleanup below runs only after the move is done.
            DragDrop.DoDragDrop(this, lbPages, DragDropEffects.Move);

            this.StopAnimations();
            this.dragMoveBorder = null;
            this.dragBorder = null;
            this.dragDropStart = false;
        }

        private void lbPages_DragOver(object sender, DragEventArgs e)
        {
            if (!this.dragDropStart) return;

            var point = e.GetPosition(lbPages);
            if (this.pageOldCurrentPosition != point)
            {
                // Moves the drag adorner by the mouse's offset from the press point, for example
                // 40 to the right and 10 down.
                this.pageAdorner.SetOffsets(point.X - this.startPoint.X, point.Y - this.startPoint.Y);

                this.pageOldCurrentPosition = point;
                this.ChangeMoveAnimation();
            }
        }

        private void lbPages_Drop(object sender, DragEventArgs e)
        {
            if (!this.dragDropStart) return;

            // Uses the same screen-space hit test and left/right split as ChangeMoveAnimation, so
            // the drop matches the marker.
            System.Windows.Point point = new System.Windows.Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);
            for (int index = 0; index < lbPages.Items.Count; index++)
            {
                var border = lbPages.Items[index] as Border;
                if (border != null)
                {
                    var rect = new System.Windows.Rect(border.PointToScreen(new Point()), border.DesiredSize);
                    if (rect.Contains(point))
                    {
                        // A drop on the dragged item itself changes nothing; a drop outside every
                        // item also moves nothing.
                        if (border == this.dragBorder)
                            return;

                        double centerX = rect.Left + (rect.Width / 2);
                        bool left = point.X < centerX;

                        // The left half inserts before the hovered item and the right half after
                        // it. A drop on the right half of item 1 calls MovePage(2).
                        this.MovePage(left ? lbPages.Items.IndexOf(border) : lbPages.Items.IndexOf(border) + 1);
                        break;
                    }
                }
            }
        }

        #endregion
    }
}
