/*
 * Shows a popup beside a component on the designer page that pushes the component, and an optional
 * label component moved with it, left or right into free space inside its parent band. Activate
 * stores the component, its band and the label in fields that every later call reads, then skips
 * tables, containers and primitives, positions the popup and opens it. Before a dock state
 * changes, the pre-change handler computes a preview rectangle into the band's
 * RectangleMoveComponent. When the state changes, the dock-state handler applies the rectangle to
 * the component or components, closes the popup and refreshes the designer. Free space comes from
 * cutting the other components out of a strip of the band.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Stimulsoft.Report.WpfDesign.Wizards;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Dialogs;

namespace Stimulsoft.Report.WpfDesign
{
    internal class StiPlacementComponentService
    {
        #region Fields
        private StiWpfDesignerControl designer;
        /// <summary>
        /// Parent band of the active component; null when the parent is not a band, and the
        /// free-space methods then return an empty rectangle.
        /// </summary>
        private StiBand container;
        private StiComponent component;
        /// <summary>
        /// Label component moved with the component; when set, the free width is split in half
        /// between the two, and it is excluded from the free-space cuts.
        /// </summary>
        private StiComponent labelComponent;
        #endregion

        #region Properties
        private Popup popupWindow;
        private StiPlacementComponentControl placementComponentControl;

        /// <summary>
        /// False until Activate has built the popup at least once.
        /// </summary>
        public bool IsOpen
        {
            get 
            {
                if (this.popupWindow == null) return false;
                return this.popupWindow.IsOpen;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Builds the popup and its control once and reuses them on later calls; StaysOpen false
        /// lets WPF close the popup when the user clicks outside it.
        /// </summary>
        private void Initialize()
        {
            if (this.popupWindow == null)
            {
                this.popupWindow = new Popup();
                this.popupWindow.StaysOpen = false;
                this.popupWindow.AllowsTransparency = true;
                this.placementComponentControl = new StiPlacementComponentControl();
                this.placementComponentControl.Background = System.Windows.Media.Brushes.Transparent;
                this.placementComponentControl.DockStateChanged += new EventHandler(specialDockControlDockStateChanged);
                this.placementComponentControl.PreChangeDockState += new StiPreChangePlacementComponentStateEventHandler(specialDockControlPreChangeDockState);

                //Close button
                placementComponentControl.btClose.Click += new System.Windows.RoutedEventHandler(btCloseClick);

                this.popupWindow.Child = this.placementComponentControl;
            }
        }

        /// <summary>
        /// Table parents, containers and primitives return before the popup is built or opened, so
        /// no placement is offered for them.
        /// </summary>
        public void Activate(StiComponent comp, StiComponent draggingLabelComponent)
        {
            this.labelComponent = draggingLabelComponent;
            this.component = comp;
            this.container = comp.Parent as StiBand;
            if (this.container is StiTable) return;

            //StiContainer, StiPrimitive
            if (comp is StiContainer || comp is StiPrimitive) return;

            Initialize();
            // Detaching the Closed handler before attaching it again keeps at most one
            // subscription, however many times Activate runs.
            this.ClosePopupWindow();
            this.popupWindow.Closed += new EventHandler(popupWindowClosed);

            #region Position
            var page = comp.Page;
            var r = comp.GetPaintRectangle(true, false);
            // The page margins are added to the paint rectangle so the point is measured from the
            // page view's origin before it is mapped to screen coordinates.
            int top = (int) page.Unit.ConvertToHInches(page.Margins.Top);
            int left = (int) page.Unit.ConvertToHInches(page.Margins.Left);
            var pos = designer.PageView.GetCurrentPageView().view.PointToScreen(new System.Windows.Point(r.X + left, r.Y + top));

            // The popup normally goes 5 units below the component's zoomed bottom edge. If that
            // passes the primary screen's working-area height, it moves above the component, and
            // if that would go above the top of the screen, it goes to the cursor position
            // instead.
            if (pos.Y + this.placementComponentControl.ActualHeight + r.Height * page.Zoom + 5 > System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height)
            {
                if (pos.Y - this.placementComponentControl.ActualHeight - 5 < 0)
                {
                    this.popupWindow.HorizontalOffset = System.Windows.Forms.Cursor.Position.X;
                    this.popupWindow.VerticalOffset = System.Windows.Forms.Cursor.Position.Y;
                }
                else
                {
                    // Worked example: pos.X 400, width 100 and zoom 2 give 400 + (200 - 302) / 2 =
                    // 349.
                    this.popupWindow.HorizontalOffset = pos.X + (r.Width * page.Zoom - 302) / 2;
                    this.popupWindow.VerticalOffset = pos.Y - this.placementComponentControl.ActualHeight - 5;
                }
            }
            else
            {
                this.popupWindow.HorizontalOffset = pos.X + (r.Width * page.Zoom - 302) / 2;
                this.popupWindow.VerticalOffset = pos.Y + r.Height * page.Zoom + 5;
            }
            #endregion

            Show();
        }

        private void Show()
        {
            this.popupWindow.IsOpen = true;
        }

        /// <summary>
        /// Safe to call before Initialize; the handler is detached even when the popup is already
        /// closed.
        /// </summary>
        public void ClosePopupWindow()
        {
            if (this.popupWindow != null)
            {
                this.popupWindow.Closed -= new EventHandler(popupWindowClosed);
            }

            if (this.popupWindow != null && this.popupWindow.IsOpen)
            {
                this.popupWindow.IsOpen = false;
            }
        }

        public void Localize()
        {
            if (this.placementComponentControl != null)
                this.placementComponentControl.Localize();
        }

        /// <summary>
        /// With a null rectangle it starts from a strip the full width of the band, at the
        /// component's top and height. It then removes every other component from it, except the
        /// label and primitives. It returns an empty rectangle when no component or band is set.
        /// </summary>
        private RectangleD CalculateHorizontalFreeSpace(RectangleD? rect)
        {
            if (component == null || container == null) return RectangleD.Empty;

            RectangleD freeSpace;
            if (rect == null)
            {
                freeSpace = new RectangleD(0, 0, container.Width, container.Height);
                freeSpace.Y = freeSpace.Y + component.Top;
                freeSpace.Height = component.Height;
            }
            else 
                freeSpace = (RectangleD)rect;

            foreach (StiComponent comp in container.Components)
            {
                if (comp != component && comp != labelComponent && !(comp is StiPrimitive))
                    CutHorizontalRegion(ref freeSpace, comp.ClientRectangle);
            }
            return freeSpace;
        }

        /// <summary>
        /// Works like the horizontal version but on a column: with a null rectangle it spans the
        /// band's height at the component's left and width, and each other component trims it from
        /// above or below.
        /// </summary>
        private RectangleD CalculateVerticalFreeSpace(RectangleD? rect)
        {
            if (component == null || container == null) return RectangleD.Empty;

            RectangleD freeSpace;
            if (rect == null)
            {
                freeSpace = new RectangleD(0, 0, container.Width, container.Height);
                freeSpace.X = freeSpace.X + component.Left;
                freeSpace.Width = component.Width;
            }
            else 
                freeSpace = (RectangleD)rect;

            foreach (StiComponent comp in container.Components)
            {
                if (comp != component && comp != labelComponent && !(comp is StiPrimitive))
                    CutVerticalRegion(ref freeSpace, comp.ClientRectangle);
            }
            return freeSpace;
        }

        /// <summary>
        /// Keeps the larger of the two sides left after removing the overlap; on a tie the right
        /// side is kept. Example: rect 0..100 and cut 30..50 give a left gap of 30 and a right gap
        /// of 50, so the rect becomes 50..100.
        /// </summary>
        private static void CutHorizontalRegion(ref RectangleD rect, RectangleD cutRect)
        {
            if (rect.IntersectsWith(cutRect) && (cutRect.Left < rect.Right & cutRect.Right >= rect.Left))
            {
                var interLeft = cutRect.Left < rect.Left ? rect.Left : cutRect.Left;
                var interRight = cutRect.Right > rect.Right ? rect.Right : cutRect.Right;

                double width;
                if (interLeft - rect.Left > rect.Right - interRight)
                {
                    width = interLeft - rect.Left;
                    if (width < 0) width = 0;

                    rect = new RectangleD(rect.X, rect.Y, width, rect.Height);
                }
                else
                {
                    width = rect.Right - interRight;
                    if (width < 0) width = 0;

                    rect = new RectangleD(interRight, rect.Y, width, rect.Height);
                }
            }
        }

        /// <summary>
        /// When the overlap reaches the rect's top, the part below the overlap is kept; otherwise
        /// the part above it is kept. Example: rect Y 0..100 with a cut at 40..60 becomes 0..40; a
        /// cut at -10..20 gives 20..100.
        /// </summary>
        private static void CutVerticalRegion(ref RectangleD rect, RectangleD cutRect)
        {
            if (rect.IntersectsWith(cutRect))
            {
                var intersect = RectangleD.Intersect(rect, cutRect);

                if (intersect.Top <= rect.Top && intersect.Bottom >= rect.Top)   //header
                {
                    if (intersect.Bottom > rect.Bottom)
                        rect = RectangleD.Empty;
                    else
                        rect = new RectangleD(rect.X, intersect.Bottom, rect.Width, rect.Bottom - intersect.Bottom);
                }
                else
                    rect = new RectangleD(rect.X, rect.Y, rect.Width, intersect.Top - rect.Top);
            }
        }

        /// <summary>
        /// Finds the free horizontal strip on the component's row, then narrows a full-height
        /// column of component width at the strip's left edge. The width is the smaller of the free
        /// width and the component width. With isApplySize it moves the components and returns an
        /// empty rectangle; without it, it only returns the preview. Because the column spans the
        /// whole band, the resulting height can differ from the component's original height.
        /// </summary>
        private RectangleD SetMoveLeftFreeSpace(bool isApplySize)
        {
            var freeSpace = CalculateHorizontalFreeSpace(null);
            if (freeSpace.Width > 0 && freeSpace.Height > 0)
            {
                freeSpace = CalculateVerticalFreeSpace(new RectangleD(freeSpace.Left, 0, component.Width, container.Height));
                double newWidth = freeSpace.Width < component.Width ? freeSpace.Width : component.Width;
                
                if (isApplySize)
                {
                    if (this.labelComponent == null)
                    {
                        component.ClientRectangle = new RectangleD(freeSpace.Left, freeSpace.Top, newWidth, freeSpace.Height);
                    }
                    else
                    {
                        // Example: newWidth 80 places the label at the left with width 40 and the
                        // component at left + 40 with width 40.
                        this.labelComponent.ClientRectangle = new RectangleD(freeSpace.Left, freeSpace.Top, newWidth / 2, freeSpace.Height);
                        component.ClientRectangle = new RectangleD(freeSpace.Left + newWidth / 2, freeSpace.Top, newWidth / 2, freeSpace.Height);
                    }
                }
                else
                    return new RectangleD(freeSpace.Left, freeSpace.Top, newWidth, freeSpace.Height);

            }

            return RectangleD.Empty;
        }

        /// <summary>
        /// Mirror of SetMoveLeftFreeSpace: the column and the result are aligned to the right edge
        /// of the free strip, not the left.
        /// </summary>
        private RectangleD SetMoveRightFreeSpace(bool isApplySize)
        {
            var freeSpace = CalculateHorizontalFreeSpace(null);
            if (freeSpace.Width > 0 && freeSpace.Height > 0)
            {
                freeSpace = CalculateVerticalFreeSpace(new RectangleD(freeSpace.Right - component.Width, 0, component.Width, container.Height));
                double newWidth = freeSpace.Width < component.Width ? freeSpace.Width : component.Width;

                if (isApplySize)
                {
                    if (this.labelComponent == null)
                    {
                        component.ClientRectangle = new RectangleD(freeSpace.Right - newWidth, freeSpace.Top, newWidth, freeSpace.Height);
                    }
                    else
                    {
                        // With a label, the label takes the left half and the component takes the
                        // right half of the right-aligned area.
                        this.labelComponent.ClientRectangle = new RectangleD(freeSpace.Right - newWidth, freeSpace.Top, newWidth / 2, freeSpace.Height);
                        component.ClientRectangle = new RectangleD(freeSpace.Right - newWidth / 2, freeSpace.Top, newWidth / 2, freeSpace.Height);
                    }
                }
                else
                    return new RectangleD(freeSpace.Right - newWidth, freeSpace.Top, newWidth, freeSpace.Height);
            }

            return RectangleD.Empty;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Detaches itself on close, so the next Activate starts with no subscription.
        /// </summary>
        private void popupWindowClosed(object sender, EventArgs e)
        {
            if (this.popupWindow != null)
            {
                this.popupWindow.Closed -= new EventHandler(popupWindowClosed);
            }
        }

        private void btCloseClick(object sender, System.Windows.RoutedEventArgs e)
        {
            ClosePopupWindow();
        }

        /// <summary>
        /// Applies the placement only for the two move styles; every other style just closes the
        /// popup and refreshes.
        /// </summary>
        private void specialDockControlDockStateChanged(object sender, EventArgs e)
        {
            if (component != null)
            {
                switch (placementComponentControl.DockStyle)
                {
                    case StiPlacementComponentDockStyle.MoveLeftFreeSpace:
                        SetMoveLeftFreeSpace(true);
                        break;
                    case StiPlacementComponentDockStyle.MoveRightFreeSpace:
                        SetMoveRightFreeSpace(true);
                        break;
                }
            }
            ClosePopupWindow();
            designer.Refresh();
        }

        /// <summary>
        /// Stores the preview rectangle on the band. None clears it, and other styles leave it as
        /// it was.
        /// </summary>
        private void specialDockControlPreChangeDockState(object sender, StiPreChangePlacementComponentStateEventArgs e)
        {
            if (container == null) return;

            switch (e.DockStyle)
            {
                case StiPlacementComponentDockStyle.MoveLeftFreeSpace:
                    container.RectangleMoveComponent = SetMoveLeftFreeSpace(false);
                    break;
                case StiPlacementComponentDockStyle.MoveRightFreeSpace:
                    container.RectangleMoveComponent = SetMoveRightFreeSpace(false);
                    break;
                case StiPlacementComponentDockStyle.None:
                    container.RectangleMoveComponent = null;
                    break;
            }

            // Queuing the band in ComponentsToUpdate before Refresh makes the designer repaint it
            // with the new preview.
            designer.ComponentsToUpdate.Add(container);
            designer.Refresh();
        }
        #endregion

        /// <summary>
        /// The designer supplies the page view used for screen positioning and the refresh calls;
        /// the popup itself is built later, on the first Activate.
        /// </summary>
        public StiPlacementComponentService(StiWpfDesignerControl designer)
        {
            this.designer = designer;
        }
    }
}
