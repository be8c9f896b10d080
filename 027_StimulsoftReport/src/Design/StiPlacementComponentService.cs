/*
 * Shows a small popup beside a component that sits in a band, so the user can move it into free
 * space on the left or right of its row. Activate records the component, an optional label
 * component and the parent band. It builds the popup around a StiPlacementComponentControl and
 * places it on screen. While the user previews a choice, PreChangeDockState stores a target
 * rectangle in the band's RectangleMoveComponent. Committing a choice resizes the component and
 * label, tears the popup down and clears the preview marks on every band. The free-space helpers
 * first cut the component's row by its siblings, then cut a column by them, using the fields
 * Activate set.
 */
using System;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Wizards;
using Stimulsoft.Controls;

namespace Stimulsoft.Report.Design
{
    internal class StiPlacementComponentService
    {
        #region Fields
        /// <summary>
        /// Set once by the constructor; used for the page view, the report's bands and repainting.
        /// </summary>
        private StiDesignerControl designer;

        /// <summary>
        /// Parent band of the component being placed; null when the parent is not a band, which
        /// makes Activate return early and the free-space helpers return Empty.
        /// </summary>
        private StiBand container;

        private StiComponent component;

        /// <summary>
        /// Component dragged together with the main one; may be null. When set, it is ignored as an
        /// obstacle and takes the left half of the chosen space.
        /// </summary>
        private StiComponent labelComponent;

        private StiPlacementComponentControl specialDockControl;

        private StiPopupForm popupWindow;
        #endregion

        #region Properties
        /// <summary>
        /// True from a completed Activate until the popup is closed by the close button, the
        /// popup's own close event, or a committed dock choice.
        /// </summary>
        public bool IsOpen { get; private set; }
        #endregion

        #region Methods
        public void Activate(StiComponent comp, StiComponent draggingLabelComponent)
        {
            this.labelComponent = draggingLabelComponent;
            this.component = comp;
            // The 'as' cast yields null for any non-band parent, which the guard below treats as
            // "no placement".
            this.container = comp.Parent as StiBand;
            // Components outside a band, tables, containers and primitives get no popup, so IsOpen
            // stays unchanged and popupWindow keeps any earlier value.
            if (this.container == null || this.container is StiTable || comp is StiContainer || comp is StiPrimitive)
                return;

            // A new popup and control are built on each call, and the handlers are attached to
            // these new instances.
            this.popupWindow = new StiPopupForm { IsDrawShadowInPopupWindow = false };
            this.popupWindow.ClosePopup += PopupWindow_ClosePopup;
            this.specialDockControl = new StiPlacementComponentControl();
            this.specialDockControl.DockStateChanged += SpecialDockControl_DockStateChanged;
            this.specialDockControl.PreChangeDockState += SpecialDockControl_PreChangeDockState;
            this.specialDockControl.btClose.Click += ButtonClose_Click;
            this.specialDockControl.DockStyle = StiPlacementComponentDockStyle.None;
            // The popup takes the control's size, so its placement below depends on the control's
            // dimensions.
            this.popupWindow.Width = this.specialDockControl.Width;
            this.popupWindow.Height = this.specialDockControl.Height;
            this.popupWindow.Controls.Add(this.specialDockControl);
            var page = comp.Page;
            var rect = comp.GetPaintRectangle();
            // Converts the component's paint rectangle from page-view coordinates into screen
            // coordinates, so it can be compared with the screen working area.
            var pageRect = designer.PageView.GetCurrentPageView().View.RectangleToScreen(new System.Drawing.Rectangle((int)rect.X, (int)rect.Y, (int)rect.Width, (int)rect.Height));
            int x;
            int y;

            // Page margins are converted to hundredths of an inch, scaled by the page zoom and the
            // UI scale, and then added to the popup's x and y.
            int top = StiScaleUI.I((int)(page.Unit.ConvertToHInches(page.Margins.Top) * page.Zoom));
            int left = StiScaleUI.I((int)(page.Unit.ConvertToHInches(page.Margins.Left) * page.Zoom));

            // If the area below the component (its height plus 44 scaled pixels) would pass the
            // bottom of the primary screen's working area, the popup goes above. If there is no
            // room above either, it opens at the mouse cursor.
            if (pageRect.Y + StiScaleUI.I(44) + rect.Height > System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height)
            {
                if (pageRect.Y - this.popupWindow.Height - StiScaleUI.I5 < 0)
                {
                    x = System.Windows.Forms.Cursor.Position.X;
                    y = System.Windows.Forms.Cursor.Position.Y;
                }
                else
                {
                    // Centres the popup horizontally on the component; for a 200-pixel component
                    // and a 120-pixel popup, the popup starts 40 pixels right of the component's
                    // left edge.
                    x = pageRect.X + (int)((rect.Width - this.popupWindow.Width) / 2) + left;
                    y = pageRect.Y - StiScaleUI.I(44) + top;
                }
            }
            else
            {
                x = pageRect.X + (int)((rect.Width - this.popupWindow.Width) / 2) + left;
                // Places the popup 5 scaled pixels below the component's bottom edge.
                y = pageRect.Y + ((int)rect.Height + StiScaleUI.I5 + top);
            }
            this.popupWindow.SetLocation(x, y, this.specialDockControl.Width, this.specialDockControl.Height);
            this.popupWindow.ShowPopupForm();
            this.IsOpen = true;
        }

        public void ClosePopup()
        {
            this.popupWindow.ClosePopupForm();
        }

        /// <summary>
        /// Finds free horizontal space. With no rectangle, it starts from a strip as wide as the
        /// band, at the component's Top and Height. Each sibling other than the component, the
        /// label and primitives is cut out of it in collection order.
        /// </summary>
        private RectangleD CalculateHorizontalFreeSpace(RectangleD? rect)
        {
            if (component == null || container == null)
                return RectangleD.Empty;

            RectangleD resultRectangle;
            if (!rect.HasValue)
            {
                resultRectangle = new RectangleD(0, 0, container.Width, container.Height);
                resultRectangle.Y += component.Top;
                resultRectangle.Height = component.Height;
            }
            else
                resultRectangle = rect.Value;

            foreach (StiComponent c in container.Components)
                if (c != component && c != labelComponent && !(c is StiPrimitive))
                    CutHorizontalRegion(ref resultRectangle, c.ClientRectangle);

            return resultRectangle;
        }

        /// <summary>
        /// Vertical counterpart: with no rectangle, it starts from a column at the component's Left
        /// and Width, spanning the band's full height, and cuts out the same siblings.
        /// </summary>
        private RectangleD CalculateVerticalFreeSpace(RectangleD? rect)
        {
            if (component == null || container == null)
                return RectangleD.Empty;

            RectangleD resultRectangle;
            if (!rect.HasValue)
            {
                resultRectangle = new RectangleD(0, 0, container.Width, container.Height);
                resultRectangle.X += component.Left;
                resultRectangle.Width = component.Width;
            }
            else
                resultRectangle = rect.Value;

            foreach (StiComponent c in container.Components)
                if (c != component && c != labelComponent && !(c is StiPrimitive))
                    CutVerticalRegion(ref resultRectangle, c.ClientRectangle);

            return resultRectangle;
        }

        /// <summary>
        /// Removes the overlap with cutRect and keeps whichever side of it is wider. For a
        /// rectangle spanning 0..100 and a cut at 30..50, the left side is 30 and the right side is
        /// 50. So the result is 50..100, width 50.
        /// </summary>
        private void CutHorizontalRegion(ref RectangleD rect, RectangleD cutRect)
        {
            if (!rect.IntersectsWith(cutRect) || !(cutRect.Left < rect.Right & cutRect.Right >= rect.Left)) return;

            double regionLeft = (cutRect.Left < rect.Left) ? rect.Left : cutRect.Left;
            double regionRight = (cutRect.Right > rect.Right) ? rect.Right : cutRect.Right;
            // On a tie the right side is kept, because the comparison is strict.
            if ((regionLeft - rect.Left) > (rect.Right - regionRight))
            {
                var width = regionLeft - rect.Left;
                if (width < 0) width = 0;
                rect = new RectangleD(rect.X, rect.Y, width, rect.Height);
            }
            else
            {
                var width = rect.Right - regionRight;
                if (width < 0) width = 0;
                rect = new RectangleD(regionRight, rect.Y, width, rect.Height);
            }
        }

        /// <summary>
        /// If the overlap touches the rectangle's top edge, the part below the overlap is kept;
        /// otherwise the part above it is kept. For a span of 0..100, a cut at 0..30 keeps 30..100,
        /// while a cut at 40..60 keeps 0..40.
        /// </summary>
        private void CutVerticalRegion(ref RectangleD rect, RectangleD cutRect)
        {
            if (!rect.IntersectsWith(cutRect))
                return;

            var commonRect = RectangleD.Intersect(rect, cutRect);
            if (commonRect.Top <= rect.Top && commonRect.Bottom >= rect.Top)
                rect = commonRect.Bottom > rect.Bottom
                    ? RectangleD.Empty
                    : new RectangleD(rect.X, commonRect.Bottom, rect.Width, rect.Bottom - commonRect.Bottom);
            else
                rect = new RectangleD(rect.X, rect.Y, rect.Width, commonRect.Top - rect.Top);
        }

        /// <summary>
        /// Picks the space at the left edge of the free strip in the component's row. A column the
        /// component's width, starting at the band top with the band's full height, is then cut
        /// vertically by siblings. The width is capped at the component's width, but the height is
        /// whatever remains of the column. With isApplySize the rectangles are written and Empty is
        /// returned; otherwise the preview rectangle is returned and nothing changes.
        /// </summary>
        private RectangleD SetMoveLeftFreeSpace(bool isApplySize)
        {
            var freeSpace = CalculateHorizontalFreeSpace(null);
            if (freeSpace.Width <= 0 || freeSpace.Height <= 0) return RectangleD.Empty;

            freeSpace = CalculateVerticalFreeSpace(new RectangleD(freeSpace.Left, 0, component.Width, container.Height));
            double width = freeSpace.Width < component.Width ? freeSpace.Width : component.Width;
            if (isApplySize)
                if (labelComponent == null)
                    component.ClientRectangle = new RectangleD(freeSpace.Left, freeSpace.Top, width, freeSpace.Height);
                else
                {
                    // The width is split equally: a 60-unit space gives the label 30 units at the
                    // left and the component the next 30.
                    labelComponent.ClientRectangle = new RectangleD(freeSpace.Left, freeSpace.Top, width / 2, freeSpace.Height);
                    component.ClientRectangle = new RectangleD(freeSpace.Left + width / 2, freeSpace.Top, width / 2, freeSpace.Height);
                }
            else return new RectangleD(freeSpace.Left, freeSpace.Top, width, freeSpace.Height);
            return RectangleD.Empty;
        }

        /// <summary>
        /// Mirror of SetMoveLeftFreeSpace, anchored at the right edge of the free strip; the label
        /// takes the left half and the component the right half.
        /// </summary>
        private RectangleD SetMoveRightFreeSpace(bool isApplySize)
        {
            
            var freeSpace = CalculateHorizontalFreeSpace(null);
            if (freeSpace.Width <= 0 || freeSpace.Height <= 0) return RectangleD.Empty;

            freeSpace = CalculateVerticalFreeSpace(new RectangleD(freeSpace.Right - component.Width, 0, component.Width, container.Height));
            double width = freeSpace.Width < component.Width ? freeSpace.Width : component.Width;
            if (isApplySize)
                if (labelComponent == null)
                    component.ClientRectangle = new RectangleD(freeSpace.Right - width, freeSpace.Top, width, freeSpace.Height);
                else
                {
                    labelComponent.ClientRectangle = new RectangleD(freeSpace.Right - width, freeSpace.Top, width / 2, freeSpace.Height);
                    component.ClientRectangle = new RectangleD(freeSpace.Right - width / 2, freeSpace.Top, width / 2, freeSpace.Height);
                }
            else return new RectangleD(freeSpace.Right - width, freeSpace.Top, width, freeSpace.Height);
            return RectangleD.Empty;
        }

        /// <summary>
        /// Runs when the popup raises ClosePopup. It marks the service closed, detaches itself, and
        /// removes any preview rectangle left on the bands.
        /// </summary>
        private void PopupWindow_ClosePopup(object sender, EventArgs e)
        {
            this.IsOpen = false;
            this.popupWindow.ClosePopup -= this.PopupWindow_ClosePopup;
            this.ClearPlacementMarks();
        }

        /// <summary>
        /// Resets the preview on every band in the report, not just the container, so no band keeps
        /// a stale mark.
        /// </summary>
        private void ClearPlacementMarks()
        {
            designer.Report.GetComponents().ToList().Where(c => c is StiBand).Cast<StiBand>().ToList().
                   ForEach(c => c.RectangleMoveComponent = RectangleD.Empty);
        }

        private void ButtonClose_Click(object sender, EventArgs e)
        {
            this.IsOpen = false;
            // The close handler is detached before the form is closed, so the cleanup below is
            // done here only once.
            this.popupWindow.ClosePopup -= this.PopupWindow_ClosePopup;
            this.popupWindow.ClosePopupForm();
            this.ClearPlacementMarks();
        }

        /// <summary>
        /// Preview step: the band's RectangleMoveComponent receives the rectangle computed without
        /// applying it, or null for None. The designer repaint then draws the preview.
        /// </summary>
        private void SpecialDockControl_PreChangeDockState(object sender, StiPreChangePlacementComponentStateEventArgs e)
        {
            switch (e.DockStyle)
            {
                case StiPlacementComponentDockStyle.MoveLeftFreeSpace:
                    this.container.RectangleMoveComponent = this.SetMoveLeftFreeSpace(false);
                    break;

                case StiPlacementComponentDockStyle.MoveRightFreeSpace:
                    this.container.RectangleMoveComponent = this.SetMoveRightFreeSpace(false);
                    break;

                case StiPlacementComponentDockStyle.None:
                    this.container.RectangleMoveComponent = null;
                    break;
            }
            designer.Refresh();
        }

        /// <summary>
        /// Commit step: the chosen side is applied to the component and label. The popup and
        /// control are then closed, detached and set to null; Activate builds new ones for the next
        /// placement.
        /// </summary>
        private void SpecialDockControl_DockStateChanged(object sender, EventArgs e)
        {
            if (this.component != null)
            {
                switch (this.specialDockControl.DockStyle)
                {
                    case StiPlacementComponentDockStyle.MoveLeftFreeSpace:
                        this.SetMoveLeftFreeSpace(true);
                        break;

                    case StiPlacementComponentDockStyle.MoveRightFreeSpace:
                        this.SetMoveRightFreeSpace(true);
                        break;
                }
            }

            // The null checks let this run even if the popup or control were already cleared.
            if (this.popupWindow != null)
            {
                this.popupWindow.ClosePopup -= this.PopupWindow_ClosePopup;
                this.IsOpen = false;
                this.popupWindow.ClosePopupForm();
                this.popupWindow = null;
            }

            if (this.specialDockControl != null)
            {
                this.specialDockControl.DockStateChanged -= this.SpecialDockControl_DockStateChanged;
                this.specialDockControl.PreChangeDockState -= this.SpecialDockControl_PreChangeDockState;
                this.specialDockControl = null;
            }

            this.ClearPlacementMarks();
            designer.Refresh();
        }
        #endregion

        #region Ctor
        /// <summary>
        /// The designer must be non-null before Activate, which reads its page view.
        /// </summary>
        public StiPlacementComponentService(StiDesignerControl designer)
        {
            this.designer = designer;
        }
        #endregion
    }
}
