/*
 * Provides the shared behaviour of designer tools on the report page view: activation state with
 * Activated/Deactivated events, the view cursor, a status-bar readout of the cursor position in
 * page units, and drag-and-drop of components onto the current page. During a drag, OnDragOver
 * starts the drop animation on its first call, then moves it and highlights the text component
 * under the cursor. OnDrop stops the animation, picks a target container, inserts the label and
 * component, and aligns and sorts them. It then runs the subreport, data-band wizard, map,
 * highlight or placement follow-ups before refreshing. State passes between these calls through
 * the static StiWpfDesignerDragDrop fields and the isHighlightStateEnabled field.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Base.Drawing;
using ObtaFen.Services;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;
using Stimulsoft.Report.Maps;
using Stimulsoft.Report.Maps.Helpers;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.Designer;
using ObtaFen.Visuals;
using ObtaFen.Controls;
using ObtaFen.Wizards;
using ObtaFen.Toolbars;
using System.Linq;
using System.Collections.Generic;

namespace ObtaFen.Tools
{
    /// <summary>
    /// Concrete tools derive from this class and override GetCursor, Shortcut and the virtual mouse
    /// and drag handlers. The activation flag and the drag-and-drop logic stay here.
    /// </summary>
    public abstract class StiCloudToolService : StiCloudDesignerInitService
    {
        #region Methods
        /// <summary>
        /// Converts the WinForms screen cursor position into PageVisual coordinates. The result is
        /// left in visual units, without the page-unit conversion or margin offset that
        /// GetStatusBarInformation applies.
        /// </summary>
        public Point GetCursorPosition() => 
            this.Designer.PageViewControl.PageVisual.PointFromScreen(
                new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y));

        /// <summary>
        /// Set by Activate and cleared by Reset, so each of the two events fires only on a real
        /// change of state.
        /// </summary>
        private bool active;
        public void Activate()
        {
            // Activated is raised only on the inactive-to-active transition, while the toolbox
            // reset, CurrentTool assignment and cursor update below run on every call.
            if (!this.active)
                this.InvokeActivated(this, EventArgs.Empty);
            this.Designer.InvokeResetingToolbox();
            this.active = true;
            this.Designer.CurrentTool = this;
            this.Designer.PageViewControl.View.Cursor = this.GetCursor();
        }

        /// <summary>
        /// Only clears the flag and raises Deactivated if the tool was active. CurrentTool and the
        /// view cursor are left unchanged.
        /// </summary>
        public void Reset()
        {
            if (this.active)
                this.InvokeDeactivated(this, EventArgs.Empty);

            this.active = false;
        }

        /// <summary>
        /// Default arrow cursor. Activate and the mouse handlers reapply whatever an override
        /// returns.
        /// </summary>
        public virtual Cursor GetCursor() => Cursors.Arrow;
        
        /// <summary>
        /// Returns "X: … Y: …" in fixed-point format, or an empty string when there is no page view
        /// control.
        /// </summary>
        public virtual string GetStatusBarInformation()
        {
            var designControl = this.Designer.PageViewControl;

            if (designControl == null)
                return string.Empty;

            Point pagePoint;
            var point = new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y);

            var source = PresentationSource.FromVisual(designControl.PageVisual);

            // PointFromScreen needs the visual to be attached to a presentation source, so without
            // one the origin is used instead. The readout then shows minus the left and top
            // margins.
            if (source == null)
            {
                pagePoint = new Point(0.0, 0.0);
            }
            else
            {
                pagePoint = designControl.PageVisual.PointFromScreen(point);
            }
            var page = this.Designer.Report.GetCurrentPage();
            // Converts the visual coordinate with ConvertFromHInches into the page's unit, then
            // subtracts the margins so that 0,0 is the corner inside the margins. For example,
            // with a left margin of 1 and a converted X of 3.5, the readout shows 2.50.
            var pageX = page.Unit.ConvertFromHInches(pagePoint.X) - page.Margins.Left;
            var pageY = page.Unit.ConvertFromHInches(pagePoint.Y) - page.Margins.Top;
            return string.Format("X: {0:F} Y: {1:F}", pageX, pageY);
        }
        #endregion

        #region EventHandlers
        public event EventHandler Activated;
        protected virtual void OnActivated(EventArgs e)
        {
        }
        /// <summary>
        /// The OnActivated override runs before external subscribers, with the caller's sender
        /// passed through to them.
        /// </summary>
        public void InvokeActivated(object sender, EventArgs e)
        {
            this.OnActivated(e);
            if (Activated != null)
                Activated(sender, e);
        }

        public event EventHandler Deactivated;
        protected virtual void OnDeactivated(EventArgs e)
        {
        }
        /// <summary>
        /// Same order as InvokeActivated: the OnDeactivated hook runs first, then the event.
        /// </summary>
        public void InvokeDeactivated(object sender, EventArgs e)
        {
            this.OnDeactivated(e);
            if (this.Deactivated != null)
                this.Deactivated(sender, e);
        }

        /// <summary>
        /// Reapplies this tool's cursor after a click.
        /// </summary>
        public virtual void OnClick(object sender, MouseButtonEventArgs e)
        {
            this.Designer.PageViewControl.View.Cursor = this.GetCursor();
        }

        /// <summary>
        /// Any drag entering the view gets the Link effect.
        /// </summary>
        public virtual void OnDragEnter(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.Link;
        }

        public virtual void OnDragLeave(object sender, DragEventArgs e)
        {
        }

        /// <summary>
        /// Gives an empty subreport its own page. The dropped component is used if it is a
        /// subreport, otherwise the first selectable component of the current page. A new page is
        /// created only when neither a page guid nor a URL is set. It is marked Skip, added to the
        /// report and the builder, and linked to the subreport.
        /// </summary>
        private void CheckSubreport(StiComponent component)
        {
            StiSubReport subReport = component as StiSubReport;
            if (subReport == null)
                subReport = this.Designer.Report.GetCurrentPage().GetFirstSelectableCompanent() as StiSubReport;

            if (subReport == null) return;

            if (string.IsNullOrEmpty(subReport.SubReportPageGuid) && string.IsNullOrEmpty(subReport.SubReportUrl))
            {
                var newPage = new StiPage(this.Designer.Report)
                {
                    Skip = true
                };

                this.Designer.Report.Pages.Add(newPage);
                subReport.SubReportPage = newPage;
                this.Designer.Builder.AddNewPage(newPage, false);

                // The generated name uses the subreport's localized name plus "_", with
                // "subReport_" as the fallback argument. It is only assigned when a component was
                // passed in.
                if (component != null)
                {
                    newPage.Name = StiNameCreation.CreateName(this.Designer.Report, StiNameCreation.GenerateName(component.Report, subReport.LocalizedName + "_", "subReport_"));
                }

                this.Designer.Refresh(false);
            }
        }

        /// <summary>
        /// Does nothing unless drag-and-drop is active. The position is taken relative to the
        /// designer.
        /// </summary>
        public virtual void OnDragOver(object sender, DragEventArgs e)
        {
            if (!StiWpfDesignerDragDrop.ActivateDragDrop)
                return;

            Point pos = e.GetPosition(this.Designer);

            // The first call starts the animation. With a label, the array holds two items, label
            // first: index 0 is the label and index 1 the dragged component. Without a label it
            // holds only the component.
            if (this.Designer.DragDropAnimation == null)
            {
                this.Designer.DragDropOldCurrentPosition = new Point(0, 0);
                int kind = StiWpfDesignerDragDrop.DraggingLabelComponent == null ? 1 : 2;
                var components = new StiComponent[kind];
                int index = 0;
                if (StiWpfDesignerDragDrop.DraggingLabelComponent != null)
                {
                    components[index] = StiWpfDesignerDragDrop.DraggingLabelComponent;
                    index++;
                }
                components[index] = StiWpfDesignerDragDrop.DraggingComponent;
                this.Designer.DragDropStartAnimation(components);
            }
            else
            {
                // Later calls only do work when the position changed since the last call, which
                // avoids repeated offset and highlight updates.
                if (pos != this.Designer.DragDropOldCurrentPosition)
                {
                    // With grid alignment, the page view's shift vector is subtracted before the
                    // offsets are set.
                    if (this.Designer.Report.Info.AlignToGrid)
                    {
                        var offset = this.Designer.PageView.GetShiftVector();
                        Point pos2 = new Point(pos.X - offset.X, pos.Y - offset.Y);
                        this.Designer.DragDropSetOffsets(pos2);
                    }
                    else
                    {
                        this.Designer.DragDropSetOffsets(pos);
                    }

                    // Only text drags trigger highlighting. The cursor is mapped to page units the
                    // same way the status bar does, and that point is used to find a text
                    // component.
                    if (StiWpfDesignerDragDrop.DraggingComponent is StiText)
                    {
                        var page = this.Designer.Report.GetCurrentPage();

                        var pagePoint = this.Designer.PageViewControl.PageVisual.PointFromScreen(
                            new Point(System.Windows.Forms.Cursor.Position.X, System.Windows.Forms.Cursor.Position.Y));

                        double x = page.Unit.ConvertFromHInches(pagePoint.X) - page.Margins.Left;
                        double y = page.Unit.ConvertFromHInches(pagePoint.Y) - page.Margins.Top;

                        var rect = new RectangleD(x, y, StiWpfDesignerDragDrop.DraggingComponent.Width, StiWpfDesignerDragDrop.DraggingComponent.Height);
                        var text = this.Designer.SelectToolService.GetTextInControl(page, rect.X, rect.Y);

                        if (text != null)
                        {
                            // A text that is not yet active gets the highlight after all others
                            // are reset. The flag records that a highlight exists, so moving off
                            // the text clears it only once.
                            if (text.HighlightState != StiHighlightState.Active)
                            {
                                this.Designer.SelectToolService.ResetHighlightState(page);
                                text.HighlightState = StiHighlightState.Active;
                                this.Designer.ComponentsToUpdate.Add(text);
                                isHighlightStateEnabled = true;
                            }
                        }
                        else if (isHighlightStateEnabled)
                        {
                            isHighlightStateEnabled = false;
                            this.Designer.SelectToolService.ResetHighlightState(page);
                        }

                        // The visual update runs, and the event is marked handled, only when
                        // something was queued for update.
                        if (this.Designer.ComponentsToUpdate.Count > 0) {
                            StiVisualUpdater.SimpleHighlightUpdate(this.Designer);
                            this.Designer.HighlightManipulated = true;
                            e.Handled = true;
                        }
                    }

                    // Stored for the next comparison.
                    this.Designer.DragDropOldCurrentPosition = pos;
                }
            }
        }

        /// <summary>
        /// Carries "a highlight was set" from OnDragOver into later calls, and is cleared on drop.
        /// </summary>
        private bool isHighlightStateEnabled = false;

        /// <summary>
        /// The animation is stopped before the page check, so a drop with no current page ends the
        /// drag without adding anything.
        /// </summary>
        public void OnDrop(object sender, DragEventArgs e)
        {
            if (!StiWpfDesignerDragDrop.ActivateDragDrop)
                return;

            this.isHighlightStateEnabled = false;
            this.Designer.DragDropStopAnimation();
            e.Handled = true;

            StiComponent component = StiWpfDesignerDragDrop.DraggingComponent;
            var labelComponent = StiWpfDesignerDragDrop.DraggingLabelComponent;


            #region Check page
            StiPage page = this.Designer.Report.GetCurrentPage();
            if (page == null) return;
            #endregion

            #region Get cursor position
            var cursorPosition = this.Designer.PageView.GetCurrentCursorPos();
            StiContainer container = null;
            #endregion

            #region Get container
            // Takes the first top-level container whose rectangle contains the cursor. Its direct
            // child containers are scanned from last to first, and the first hit wins. Only one
            // nesting level is searched, and the top-level container is used when no child
            // matches.
            foreach (StiComponent comp in page.Components)
            {
                var cont = comp as StiContainer;
                if (cont != null)
                {
                    RectangleD rect = cont.ClientRectangle;
                    if (rect.Contains(cursorPosition.X, cursorPosition.Y))
                    {
                        StiComponentsCollection comps = cont.GetComponents();
                        for (int i = comps.Count - 1; i >= 0; i--)
                        {
                            var subcont = comps[i] as StiContainer;
                            if (subcont != null)
                            {
                                rect = subcont.ClientRectangle;
                                if (rect.Contains(cursorPosition.X, cursorPosition.Y))
                                {
                                    container = subcont;
                                    break;
                                }
                            }
                        }
                        if (container != null) break;

                        container = cont;
                        break;
                    }
                }
            }
            // Drops onto empty space or onto a table fall back to the page itself.
            if (container == null || container is StiTable)
                container = page;
            #endregion

            #region Set coordinates
            PointD cursorPositionContainer = container.PageToContainer(new PointD(cursorPosition.X, cursorPosition.Y));

            // The label goes at the cursor and the component is shifted right by the label's
            // width. For example, cursor X 2.0 and label width 1.5 put the component at X 3.5.
            if (labelComponent != null)
            {
                labelComponent.Dockable = true;
                labelComponent.ClientRectangle = new RectangleD(cursorPositionContainer.X, cursorPositionContainer.Y, labelComponent.Width, labelComponent.Height);
                container.Components.Add(labelComponent);
                labelComponent.Select();
                cursorPositionContainer.X += labelComponent.Width;
            }
            #endregion

            #region Add component
            component.Dockable = true;
            component.ClientRectangle = new RectangleD(cursorPositionContainer.X, cursorPositionContainer.Y, component.Width, component.Height);
            container.Components.Add(component);
            component.Select();
            #endregion

            #region Action
            // The page's offset rectangle is read and then zeroed. A copy, grid-aligned when
            // AlignToGrid is set, is applied through ChangePosition.
            RectangleD stored = page.OffsetRectangle;
            page.OffsetRectangle = new RectangleD(0, 0, 0, 0);
            stored = stored.AlignToGrid(this.Designer.Report.GetCurrentPage().GridSize, this.Designer.Report.Info.AlignToGrid);
            page.ChangePosition(stored);

            // Band parents order their children by left position, and all other parents by top
            // position.
            if (component.Parent is StiBand)
                component.Parent.Components.SortBandsByLeftPosition();
            else
                component.Parent.Components.SortBandsByTopPosition();

            // Dropping a band makes the page correct its layout.
            if (component is StiBand)
                component.Page.Correct(true);

            #endregion

            this.CheckSubreport(component);

            #region DataBand wizard
            // The wizard runs only for a dragged data band that already has a data source or a
            // business object guid. If a table is chosen, the band is removed from its container
            // and the wizard's table is added to the page. Cancelling removes the band, and
            // accepting any other placement keeps it. All outcomes end in the full refresh.
            if (StiWpfDesignerDragDrop.DragDropDataBand)
            {
                var dataBand = component as StiDataBand;

                if (dataBand != null && (dataBand.DataSource != null || dataBand.BusinessObjectGuid != null))
                {
                    var wizard = new StiCloudDataBandPlacementWizardWindow(this.Designer, dataBand)
                    {
                        Owner = this.Designer.Parameters.GetRootWindow()
                    };
                    bool? result = wizard.ShowDialog();

                    if (result.HasValue && result.Value)
                    {
                        if (wizard.PlacementCompanent == StiPlacementCompanentWizard.Table)
                        {
                            container.Components.Remove(dataBand);
                            StiTable table = wizard.Table;
                            page.Components.Add(table);
                            table.AutoSizeCells();
                        }
                    }
                    else
                        container.Components.Remove(dataBand);
                }
            }
            #endregion

            else
            {
                #region Map
                // For a non-custom map, the user picks a map ID. The map designer opens only if a
                // non-empty ID was confirmed and the restrictions helper allows changes. Execution
                // then continues into highlighting.
                if (StiWpfDesignerDragDrop.DraggingComponent is StiMap map)
                {
                    if (!StiCustomMapFinder.IsCustom(map.MapIdent))
                    {
                        var check = false;
                        var select = new StiCloudMapCategoryWindow(this.Designer.Report) { Owner = this.Designer.Parameters.GetRootWindow() };
                        if (select.ShowDialog() == true && !string.IsNullOrEmpty(select.MapID))
                        {
                            check = true;
                            map.MapIdent = select.MapID;
                        }

                        if (check && StiRestrictionsHelper.IsAllowChange(map))
                        {
                            var designer = new StiCloudMapDesigner(this.Designer);
                            designer.Design(map);
                        }
                    }
                }
                #endregion

                #region Highlighting
                // A text dropped while another text is highlighted goes to the highlight service.
                // If that service returns true, the highlight is set to Show, the property grid is
                // updated and the method returns without a full refresh. If it returns false, the
                // placement service is not tried.
                StiText highlightedText = this.Designer.SelectToolService.GetHighlightedText(page);
                if (highlightedText != null && component is StiText)
                {
                    if (this.Designer.ActivateHighlightComponentService(highlightedText, (StiText)component, labelComponent))
                    {
                        highlightedText.HighlightState = StiHighlightState.Show;
                        this.Designer.ComponentsToUpdate.Add(highlightedText);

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

                #endregion
            }

            #region FullRefresh
            // Reached after the wizard path, or when neither follow-up service handled the drop.
            this.Designer.Refresh();
            this.Designer.AddSelectedToPropertyGrid(true);
            #endregion
        }

        /// <summary>
        /// Empty hook for derived tools.
        /// </summary>
        public virtual void OnDoubleClick(object sender, MouseButtonEventArgs e)
        {
        }

        public virtual void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            this.Designer.PageViewControl.View.Cursor = this.GetCursor();
        }

        /// <summary>
        /// The status bar is refreshed on every move. StiCloudSelectToolService is excluded from
        /// the cursor reset here.
        /// </summary>
        public virtual void OnMouseMove(object sender, MouseEventArgs e)
        {
            this.Designer.InvokeRefreshStatusBar();

            if (!(this is StiCloudSelectToolService))
                this.Designer.PageViewControl.View.Cursor = this.GetCursor();
        }

        public virtual void OnMouseUp(object sender, MouseEventArgs e)
        {
            this.Designer.PageViewControl.View.Cursor = this.GetCursor();
        }

        /// <summary>
        /// Default: no keyboard shortcut.
        /// </summary>
        public virtual Key Shortcut => Key.None;

        /// <summary>
        /// Reports the flag maintained by Activate and Reset unless overridden.
        /// </summary>
        public virtual bool Active => this.active;
        #endregion
    }
}
