/*
 * Base class for designer tools. It tracks whether a tool is active and raises activation and
 * deactivation through virtual hooks followed by public events. It also supplies the cursor and
 * the status-bar coordinates. It implements dropping a component dragged from the toolbox onto the
 * current page. OnDragOver starts a drag animation on its first call. Later calls move the
 * animation and highlight a text component under the cursor when a text is dragged. OnDrop stops
 * the animation, chooses a parent container, inserts the component and an optional label, and
 * aligns and sorts them. It then creates a page for an empty subreport and may run a data-band
 * wizard, a map dialog or a highlight or placement service. The drag state is shared through
 * static StiWpfDesignerDragDrop fields, Designer drag fields and isHighlightStateEnabled.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using ObtaFen.Controls;
using ObtaFen.Designer;
using ObtaFen.Services;
using ObtaFen.Toolbars;
using ObtaFen.Visuals;
using ObtaFen.Wizards;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Maps.Helpers;

namespace ObtaFen.Tools
{
    /// <summary>
    /// Abstract base for all designer tools; derived tools override the mouse, drag and activation
    /// hooks.
    /// </summary>
    public abstract class StiToolService : StiDesignerInitService
    {
        #region Fields
        /// <summary>
        /// Only changed by Activate and Reset; it keeps the activation and deactivation hooks from
        /// firing twice in a row.
        /// </summary>
        private bool active;
        #endregion

        #region Properties
        /// <summary>
        /// No shortcut by default; tools override it, for example the style tool returns F6.
        /// </summary>
        public virtual Key Shortcut => Key.None;

        public virtual bool Active => this.active;
        #endregion

        #region Methods
        /// <summary>
        /// Reads the screen cursor position through WinForms and maps it into the page visual's
        /// coordinates, so callers without mouse event arguments can still locate the pointer.
        /// </summary>
        public Point GetCursorPosition()
        {
            return this.Designer.PageViewControl.PageVisual.PointFromScreen(new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y));
        }
        /// <summary>
        /// Sets the attributes of the work.
        /// </summary>
        public void Activate()
        {
            // OnActivated runs only on the inactive-to-active change and before active is set and
            // CurrentTool is assigned, so inside that hook Active is still false; the toolbox
            // reset and cursor update run on every call.
            if (!this.active)
                InvokeActivated(this, EventArgs.Empty);

            Designer.InvokeResetingToolbox();
            this.active = true;
            this.Designer.CurrentTool = this;
            // The cursor is set after OnActivated, so it reflects any mode the hook chose.
            this.Designer.PageViewControl.View.Cursor = GetCursor();
        }
        /// <summary>
        /// Resets the attributes of the work.
        /// </summary>
        public void Reset()
        {
            // The deactivation hook fires only if the tool was active; the cursor is left
            // unchanged.
            if (this.active)
                InvokeDeactivated(this, EventArgs.Empty);

            this.active = false;
        }
        public virtual Cursor GetCursor()
        {
            return Cursors.Arrow;
        }

        /// <summary>
        /// Returns an empty string without a page view. When the page visual is not connected to a
        /// PresentationSource, PointFromScreen would throw, so the position stays (0,0).
        /// </summary>
        public virtual string GetStatusBarInformation()
        {
            var pageView = Designer.PageViewControl;
            if (pageView == null)
                return string.Empty;

            var pos = new Point(0, 0);
            PresentationSource source = PresentationSource.FromVisual(pageView.PageVisual);
            if (source != null)
                pos = pageView.PageVisual.PointFromScreen(new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y));

            StiPage page = this.Designer.Report.GetCurrentPage();

            // Example: a point that converts to 3.5 with a left margin of 0.5 gives X 3.00 with
            // the fixed-point format under a two-decimal culture.
            double cursPosX = page.Unit.ConvertFromHInches(pos.X) - page.Margins.Left;
            double cursPosY = page.Unit.ConvertFromHInches(pos.Y) - page.Margins.Top;

            return $"X: {cursPosX.ToString("F")} Y: {cursPosY.ToString("F")}";
        }
        #endregion

        #region Events
        public event EventHandler Activated;

        protected virtual void OnActivated(EventArgs e)
        {
        }

        /// <summary>
        /// The virtual hook runs before external subscribers. This method does not check the active
        /// flag, so calling it directly bypasses Activate's guard.
        /// </summary>
        public void InvokeActivated(object sender, EventArgs e)
        {
            this.OnActivated(e);
            this.Activated?.Invoke(sender, e);
        }

        public event EventHandler Deactivated;

        protected virtual void OnDeactivated(EventArgs e)
        {
        }

        /// <summary>
        /// Same order as activation: the override first, then subscribers.
        /// </summary>
        public void InvokeDeactivated(object sender, EventArgs e)
        {
            this.OnDeactivated(e);
            if (Deactivated != null)
                Deactivated(sender, e);
        }

        public virtual void OnClick(object sender, MouseButtonEventArgs e)
        {
            // The base click only refreshes the cursor from GetCursor.
            this.Designer.PageViewControl.View.Cursor = this.GetCursor();
        }

        public virtual void OnDragEnter(object sender, DragEventArgs e)
        {
            // Every drag entering the designer is shown with the Link effect.
            e.Effects = DragDropEffects.Link;
        }

        public virtual void OnDragLeave(object sender, DragEventArgs e)
        {
        }

        /// <summary>
        /// Works on the given component if it is a subreport, else on the current page's first
        /// selectable component. A subreport with neither a page GUID nor a URL gets a new report
        /// page marked with Skip; the page is named only when a component was passed.
        /// </summary>
        private void CheckSubreport(StiComponent component)
        {
            //check subreport
            StiSubReport subreport = component as StiSubReport;
            if (subreport == null)
                subreport = Designer.Report.GetCurrentPage().GetFirstSelectableCompanent() as StiSubReport;
            if (subreport == null)
                return;

            if ((string.IsNullOrEmpty(subreport.SubReportPageGuid)) && (string.IsNullOrEmpty(subreport.SubReportUrl)))
            {
                var page = new StiPage(Designer.Report) { Skip = true };
                this.Designer.Report.Pages.Add(page);
                subreport.SubReportPage = page;
                this.Designer.Builder.AddNewPage(page, false);
                if (component != null)
                    page.Name = StiNameCreation.CreateName(this.Designer.Report, StiNameCreation.GenerateName(component.Report, subreport.LocalizedName + "_", "subReport_"));
                this.Designer.Refresh(false);
            }
        }

        /// <summary>
        /// Does nothing unless drag-and-drop was activated. The first call, while no animation
        /// exists, starts one; later calls act only when the position differs from the last handled
        /// one.
        /// </summary>
        public virtual void OnDragOver(object sender, DragEventArgs e)
        {
            if (!Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.ActivateDragDrop)
                return;

            Point pos = e.GetPosition(this.Designer);
            if (this.Designer.DragDropAnimation == null)
            {
                this.Designer.DragDropOldCurrentPosition = new Point(0, 0);
                // One slot for the dragged component, plus one in front for the label when a label
                // is dragged too; for example, a label and a text give [label, text].
                var components = new StiComponent[Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DraggingLabelComponent == null ? 1 : 2];
                int count = 0;
                if (Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DraggingLabelComponent != null)
                {
                    components[count] = Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DraggingLabelComponent;
                    count++;
                }
                components[count] = Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DraggingComponent;
                this.Designer.DragDropStartAnimation(components);
            }
            else
            {
                if (pos != this.Designer.DragDropOldCurrentPosition)
                {
                    // With grid alignment on, the page view's shift vector is subtracted before
                    // the offsets are set.
                    if (this.Designer.Report.Info.AlignToGrid)
                    {
                        Vector vector = this.Designer.PageView.GetShiftVector();
                        var currDragDropPos = new Point(pos.X - vector.X, pos.Y - vector.Y);
                        this.Designer.DragDropSetOffsets(currDragDropPos);
                    }
                    else
                    {
                        this.Designer.DragDropSetOffsets(pos);
                    }

                    #region OnDragOverHighlight
                    // Text highlighting applies only when a text component is dragged; its
                    // position is read from the screen cursor rather than from the event.
                    if (Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DraggingComponent is StiText)
                    {
                        StiPage currentPage = this.Designer.Report.GetCurrentPage();

                        Point p = this.Designer.PageViewControl.PageVisual.PointFromScreen(new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y));
                        double cursPosX = currentPage.Unit.ConvertFromHInches(p.X) - currentPage.Margins.Left;
                        double cursPosY = currentPage.Unit.ConvertFromHInches(p.Y) - currentPage.Margins.Top;

                        var rect = new RectangleD(cursPosX, cursPosY, Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DraggingComponent.Width, Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DraggingComponent.Height);

                        var comp = this.Designer.SelectToolService.GetTextInControl(currentPage, rect.X, rect.Y);

                        if (comp != null)
                        {
                            // Switching the highlight clears the others on the page first, so at
                            // most one text is marked, and the flag records that this drag set it.
                            if (comp.HighlightState != StiHighlightState.HighlightText)
                            {
                                this.Designer.SelectToolService.ResetHighlightState(currentPage);
                                comp.HighlightState = StiHighlightState.HighlightText;
                                Designer.ComponentsToUpdate.Add(comp);
                                this.isHighlightStateEnabled = true;
                            }
                        }
                        else
                        {
                            // The flag keeps the page's highlights from being reset on every move
                            // while nothing is highlighted.
                            if (this.isHighlightStateEnabled)
                            {
                                this.isHighlightStateEnabled = false;
                                this.Designer.SelectToolService.ResetHighlightState(currentPage);
                            }
                        }

                        // Redraws only when something is queued for update, and marks the event
                        // handled.
                        if (this.Designer.ComponentsToUpdate.Count > 0)
                        {
                            StiVisualUpdater.SimpleHighlightUpdate(this.Designer);
                            this.Designer.HighlightManipulated = true;
                            e.Handled = true;
                        }
                    }
                    #endregion

                    // Stored so repeated drag-over events at the same point are skipped.
                    this.Designer.DragDropOldCurrentPosition = pos;
                }
            }
        }
        /// <summary>
        /// True while this drag has marked a text as highlighted; OnDrop clears it.
        /// </summary>
        private bool isHighlightStateEnabled = false;

        public void OnDrop(object sender, DragEventArgs e)
        {
            if (!Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.ActivateDragDrop)
                return;

            this.isHighlightStateEnabled = false;
            this.Designer.DragDropStopAnimation();
            e.Handled = true;

            StiComponent component = Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DraggingComponent;
            StiComponent labelComponent = Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DraggingLabelComponent;

            StiPage page = this.Designer.Report.GetCurrentPage();
            if (page == null)
                return;

            Point dragDropPosition = this.Designer.PageView.GetCurrentCursorPos();

            StiContainer newParent = null;
            // Parent search: the first top-level container, in page order, whose rectangle holds
            // the drop point. Inside it, child containers are tried from last to first, and the
            // first hit wins. Only one level is searched.
            foreach (StiComponent c in page.Components)
            {
                var container = c as StiContainer;
                if (container != null)
                {
                    if (container.ClientRectangle.Contains(dragDropPosition.X, dragDropPosition.Y))
                    {
                        StiComponentsCollection invertZOrderComps = container.GetComponents();
                        for (int index = invertZOrderComps.Count - 1; index >= 0; index--)
                        {
                            StiContainer invertZOrderComp = invertZOrderComps[index] as StiContainer;
                            if (invertZOrderComp != null)
                            {
                                if (invertZOrderComp.ClientRectangle.Contains(dragDropPosition.X, dragDropPosition.Y))
                                {
                                    newParent = invertZOrderComp;
                                    break;
                                }
                            }
                        }

                        if (newParent != null)
                            break;

                        newParent = container;
                        break;
                    }
                }
            }
            // A drop outside every container or onto a table goes to the page itself.
            if ((newParent == null) || newParent is StiTable)
                newParent = page;

            // Example: a drop point of X=2 in parent coordinates with a label 1 wide puts the
            // label at X=2 and the component at X=3.
            PointD p1 = newParent.PageToContainer(new PointD(dragDropPosition.X, dragDropPosition.Y));
            if (labelComponent != null)
            {
                labelComponent.Dockable = true;
                labelComponent.ClientRectangle = new RectangleD(p1.X, p1.Y, labelComponent.Width, labelComponent.Height);
                newParent.Components.Add(labelComponent);
                labelComponent.Select();
                p1.X += labelComponent.Width;
            }

            component.Dockable = true;
            component.ClientRectangle = new RectangleD(p1.X, p1.Y, component.Width, component.Height);
            newParent.Components.Add(component);
            component.Select();

            RectangleD offsetRect = page.OffsetRectangle;
            // The page's offset rectangle is reset to zero, then its previous value is aligned to
            // the grid and applied with ChangePosition.
            page.OffsetRectangle = new RectangleD(0, 0, 0, 0);
            offsetRect = offsetRect.AlignToGrid(this.Designer.Report.GetCurrentPage().GridSize, this.Designer.Report.Info.AlignToGrid);
            page.ChangePosition(offsetRect);

            // Siblings inside a band are ordered by left position, others by top position.
            if (component.Parent is StiBand)
                component.Parent.Components.SortBandsByLeftPosition();
            else
                component.Parent.Components.SortBandsByTopPosition();

            if (component is StiBand)
                component.Page.Correct(true, false);

            CheckSubreport(component);

            // A dropped data band bound to a data source or business object opens the placement
            // wizard. Cancelling removes the band; choosing a table replaces it with a table added
            // to the page and sized to its cells.
            if (Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragDropDataBand)
            {
                var dataBand = component as StiDataBand;
                if ((dataBand != null) && ((dataBand.DataSource != null) || (dataBand.BusinessObjectGuid != null)))
                {
                    var window = new StiDataBandPlacementWizardWindow(this.Designer, dataBand) { Owner = Designer.Parameters.GetRootWindow() };

                    if (window.ShowDialog().GetValueOrDefault())
                    {
                        if (window.PlacementCompanent == StiPlacementCompanentWizard.Table)
                        {
                            newParent.Components.Remove(dataBand);

                            var table = window.Table;
                            page.Components.Add(table);

                            table.AutoSizeCells();
                        }
                    }
                    else
                        newParent.Components.Remove(dataBand);
                }
            }
            else
            {
                if (Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DraggingComponent is StiMap)
                {
                    var map = (StiMap)Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DraggingComponent;
                    // A non-custom map asks for a map ID, and the map designer opens only when an
                    // ID was chosen and the map may be changed.
                    if (!StiCustomMapFinder.IsCustom(map.MapIdent))
                    {
                        bool result = false;
                        var window = new StiCloudMapCategoryWindow(this.Designer.Report) { Owner = Designer.Parameters.GetRootWindow() };

                        if (window.ShowDialog().GetValueOrDefault() && !string.IsNullOrEmpty(window.MapID))
                        {
                            result = true;
                            map.MapIdent = window.MapID;
                        }

                        if (result && StiRestrictionsHelper.IsAllowChange(map))
                        {
                            var mapDesigner = new StiCloudMapDesigner(this.Designer);
                            mapDesigner.Design(map);
                        }
                    }
                }

                StiText highlightedComponent = this.Designer.SelectToolService.GetHighlightedText(page);
                // When a text is dropped onto a highlighted text, the highlight service handles
                // it. On success the highlight is cleared and the method returns before the
                // general refresh. If a highlighted text exists, the placement service is not
                // tried.
                if ((highlightedComponent != null) && (component is StiText))
                {
                    if (this.Designer.ActivateHighlightComponentService(highlightedComponent, (StiText)component, labelComponent))
                    {
                        highlightedComponent.HighlightState = StiHighlightState.None;
                        Designer.ComponentsToUpdate.Add(highlightedComponent);
                        StiVisualUpdater.SimpleHighlightUpdate(this.Designer);
                        this.Designer.HighlightManipulated = false;
                        this.Designer.AddSelectedToPropertyGrid(true);
                        return;
                    }
                }
                else if (this.Designer.ActivatePlacementComponentService(component, labelComponent))
                {
                    this.Designer.AddSelectedToPropertyGrid(true);
                    return;
                }
            }

            // Reached when no service took over the drop.
            this.Designer.Refresh();
            this.Designer.AddSelectedToPropertyGrid(true);
        }

        public virtual void OnDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }

        public virtual void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            this.Designer.PageViewControl.View.Cursor = this.GetCursor();
        }

        public virtual void OnMouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Every mouse move refreshes the status bar; the cloud select tool keeps its own
            // cursor, so the cursor is not reset for it.
            this.Designer.InvokeRefreshStatusBar();

            if (!(this is StiCloudSelectToolService))
                this.Designer.PageViewControl.View.Cursor = this.GetCursor();
        }

        public virtual void OnMouseUp(object sender, MouseEventArgs e)
        {
            this.Designer.PageViewControl.View.Cursor = this.GetCursor();
        }

        #endregion
    }
}
