/*
 * A zoomable canvas that hosts the page during editing and passes drag-and-drop and mouse input to
 * the designer's current tool. While a component is dragged in, it is added to the current page as
 * a preview; it is removed on leave or cancel and re-added with an undo point on drop. During a
 * selection move, mouse tracking passes to the designer control when the pointer leaves the canvas
 * and comes back when it re-enters.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using ObtaFen.Tools;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Design;

namespace ObtaFen.Visuals
{
    [DesignTimeVisible(false)]
    internal sealed class StiView : Canvas
    {
        #region Transform

        internal StiDesignerControl designer;
        public TranslateTransform TranslateTransform = new TranslateTransform();

        public double Left
        {
            get => TranslateTransform.X;
            set => TranslateTransform.X = value;
        }

        public double Top
        {
            get => TranslateTransform.Y;
            set => TranslateTransform.Y = value;
        }

        public string TranslateTransformName => Name + "Translate";

        public ScaleTransform ScaleTransform = new ScaleTransform();

        public double ScaleX
        {
            get => ScaleTransform.ScaleX;
            set => ScaleTransform.ScaleX = value;
        }

        public double ScaleY
        {
            get => ScaleTransform.ScaleY;
            set => ScaleTransform.ScaleY = value;
        }

        public string ScaleTransformName => Name + "Scale";

        /// <summary>
        /// The drag state lives on the page view, so other code reading the page view shares it.
        /// The setter does nothing when no designer is attached.
        /// </summary>
        public StiComponent DraggingComponent
        {
            get => designer.PageView.DraggingComponent;

            set
            {
                if (designer != null)
                    designer.PageView.DraggingComponent = value;
            }
        }

        public StiComponent DraggingLabelComponent
        {
            get => designer.PageView.DraggingLabelComponent;

            set
            {
                if (designer != null)
                    designer.PageView.DraggingLabelComponent = value;
            }
        }

        /// <summary>
        /// Detaches the preview components from their containers and refreshes the visuals only if
        /// at least one was removed. The Dragging properties keep their values; callers clear them
        /// when needed.
        /// </summary>
        private void LeaveDragDrop()
        {
            var enableUpdate = false;

            if (DraggingComponent?.Parent != null)
            {
                DraggingComponent.Parent.Components.Remove(DraggingComponent);
                enableUpdate = true;
            }

            if (DraggingLabelComponent?.Parent != null)
            {
                DraggingLabelComponent.Parent.Components.Remove(DraggingLabelComponent);
                enableUpdate = true;
            }

            if (enableUpdate)
                StiVisualUpdater.Update(designer, false);
        }

        /// <summary>
        /// Applies the report zoom uniformly. With zoom 1.5, a Left of 20 puts the canvas origin 30
        /// pixels over, because translation is applied before scaling.
        /// </summary>
        public void SetZoom()
        {
            ScaleX = designer.Report.Info.Zoom;
            ScaleY = designer.Report.Info.Zoom;
        }

        #endregion

        /// <summary>
        /// Set while a selection move continues outside the canvas, so the designer-level handlers
        /// are attached only once and detached on re-entry.
        /// </summary>
        private bool isLostMouseMove;

        #region Methods

        /// <summary>
        /// Converts a canvas point from hundredths of an inch into page units, subtracts the page
        /// margins and asks the page which component is there. Returns that component's WPF
        /// designer, or null with component null when nothing is hit.
        /// </summary>
        public StiComponentDesigner GetComponentDesigner(Point pos, out StiComponent component)
        {
            var page = designer.Report.GetCurrentPage();
            component = designer.PageViewControl.Page.GetComponentInControl(
                page.Unit.ConvertFromHInches(pos.X) - page.Margins.Left, 
                page.Unit.ConvertFromHInches(pos.Y) - page.Margins.Top, 
                true, 
                StiGuiMode.Wpf);

            if (component != null)
            {
                return StiComponentDesigner.GetComponentDesigner(designer, component.GetType(),
                    StiGuiMode.Wpf);
            }

            return null;
        }

        #endregion


        #region Handlers.DragAndDrop

        /// <summary>
        /// The current tool reacts first. Dragged components that have no container yet are added
        /// to the current page so they render while hovering, and the visuals refresh only if
        /// something was added.
        /// </summary>
        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);

            designer.CurrentTool?.OnDragEnter(this, e);

            var enableUpdate = false;

            if (DraggingComponent != null && DraggingComponent.Parent == null)
            {
                designer.Report.GetCurrentPage().Components.Add(DraggingComponent);
                enableUpdate = true;
            }

            if (DraggingLabelComponent != null && DraggingLabelComponent.Parent == null)
            {
                designer.Report.GetCurrentPage().Components.Add(DraggingLabelComponent);
                enableUpdate = true;
            }

            if (enableUpdate)
                StiVisualUpdater.Update(designer, false);
        }

        /// <summary>
        /// The component is detached, the undo point is saved and only then is the component added
        /// to the page. The undo snapshot is therefore taken without it.
        /// </summary>
        private void CanvasPreviewDrop(object sender, DragEventArgs e)
        {
            designer.CurrentTool?.OnDrop(this, e);

            if (DraggingComponent != null)
            {
                var component = DraggingComponent;
                var labelComponent = DraggingLabelComponent;
                LeaveDragDrop();
                DraggingComponent = component;
                DraggingLabelComponent = labelComponent;

                var page = designer.Report.GetCurrentPage();

                designer.UndoRedoSave(StiLocalization.Get("PropertyMain", "Create") + " " + DraggingComponent.LocalizedName, true);

				page.Components.Add(DraggingComponent);

                if (DraggingLabelComponent != null)
                    page.Components.Add(DraggingLabelComponent);
            }

            // Cleared in every case so the next drag starts without leftover components.
            DraggingComponent = null;
            DraggingLabelComponent = null;
        }

        /// <summary>
        /// Removes the hover preview and then raises the global drag-leave event for this designer.
        /// </summary>
        protected override void OnDragLeave(DragEventArgs e)
        {
            base.OnDragLeave(e);

            designer.CurrentTool?.OnDragLeave(this, e);

            LeaveDragDrop();

            StiOptions.Engine.GlobalEvents.InvokeDragLeaveFromPageInDesigner(designer, e);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);

            designer.CurrentTool?.OnDragOver(this, e);
        }

        /// <summary>
        /// When set, the next drag query cancels the drag, removes the preview and clears the drag
        /// state. The flag is reset so only one drag is cancelled.
        /// </summary>
        private bool CancelDragDrop;

        protected override void OnQueryContinueDrag(QueryContinueDragEventArgs e)
        {
            base.OnQueryContinueDrag(e);

            if (CancelDragDrop)
            {
                e.Action = DragAction.Cancel;
                CancelDragDrop = false;
                LeaveDragDrop();
                DraggingComponent = null;
                DraggingLabelComponent = null;
            }
        }

        #endregion

        #region Handlers.MouseEvents

        private void OnClick(MouseButtonEventArgs e)
        {
            designer.CurrentTool?.OnClick(this, e);
            Focus();
        }

        /// <summary>
        /// Displays the editor of the selected component.
        /// </summary>
        private bool OnDoubleClick(MouseButtonEventArgs e)
        {
            // The tool sees the double click first, then any move in progress is ended. The click
            // is consumed only when the hit component has a designer and may be changed. In that
            // case an undo point named after it is saved, its designer's double-click action runs,
            // its visuals refresh and the select action resets.
            designer.CurrentTool?.OnDoubleClick(this, e);

            if (designer.Report != null)
                designer.Report.Info.IsComponentsMoving = false;

            var p = e.GetPosition(this);

            var componentDesigner = GetComponentDesigner(p, out var component);
            if (componentDesigner != null && component != null && StiRestrictionsHelper.IsAllowChange(component))
            {
                e.Handled = true;

                designer.UndoRedoSave(component.LocalizedName, true);
                designer.SelectToolService.requereUpdateSelectedObjects = false;

                componentDesigner.OnDoubleClick(component);

                StiVisualUpdater.SimpleUpdate(designer, component);

                if (designer.SelectToolService != null)
                    designer.SelectToolService.Action = StiAction.None;

                return true;
            }

            return false;
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);

            // A handled double click skips the tool's mouse-down. Otherwise the tool takes it, or,
            // with no tool, the cursor becomes a crosshair. The event is always marked handled.
            if (e.ClickCount == 2 && OnDoubleClick(e))
            {
                e.Handled = true;
                return;
            }

            if (designer.CurrentTool != null)
            {
                designer.CurrentTool.OnMouseDown(this, e);
            }
            else
            {
                designer.PageViewControl.Cursor = Cursors.Cross;
            }

            e.Handled = true;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);

            if (designer.Report == null)
                return;

            // Positions are measured against the page visual and ignored outside its bounds, so
            // neither the tool nor the rulers react there.
            var pos = e.GetPosition(designer.PageViewControl.PageVisual);
            var rect = new Rect(0, 0, designer.PageViewControl.PageVisual.ActualWidth, designer.PageViewControl.PageVisual.ActualHeight);
            if (!rect.Contains(pos))
                return;

            designer.CurrentTool?.OnMouseMove(this, e);

            if (designer.PageViewControl.ShowRules)
            {
                designer.PageViewControl.horRollerLine.UpdateRollerPosition();
                designer.PageViewControl.verRollerLine.UpdateRollerPosition();
            }
        }

        private void OnPreviewMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            // Ends any move before the tool sees the release, then runs the click path, which
            // calls the tool's click and focuses the canvas.
            designer.Report.Info.IsComponentsMoving = false;

            designer.CurrentTool?.OnMouseUp(this, e);

            OnClick(e);
        }

        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);

            // Only a select-tool move that is not already tracked outside subscribes to the
            // designer's preview events. This lets moves and the release keep reaching the tool
            // after the pointer leaves the canvas.
            if (designer.CurrentTool is StiCloudSelectToolService service && service.Action == StiAction.MoveSelection && isLostMouseMove == false)
            {
                isLostMouseMove = true;
                designer.PreviewMouseMove += Designer_PreviewMouseMove;
                designer.PreviewMouseUp += Designer_PreviewMouseUp;
            }
        }

        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);

            // Re-entering the canvas unsubscribes, and the canvas's own handlers take over again.
            if (isLostMouseMove)
            {
                isLostMouseMove = false;
                if (designer != null)
                {
                    designer.PreviewMouseMove -= Designer_PreviewMouseMove;
                    designer.PreviewMouseUp -= Designer_PreviewMouseUp;
                }
            }
        }

        /// <summary>
        /// Does the same as OnMouseMove but without the page-bounds check.
        /// </summary>
        private void Designer_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (designer == null)
                return;

            designer.CurrentTool?.OnMouseMove(this, e);

            if (designer.PageViewControl.ShowRules)
            {
                designer.PageViewControl.horRollerLine.UpdateRollerPosition();
                designer.PageViewControl.verRollerLine.UpdateRollerPosition();
            }
        }

        /// <summary>
        /// Does the same as OnPreviewMouseLeftButtonUp for a release outside the canvas. The
        /// subscription stays until the pointer re-enters.
        /// </summary>
        private void Designer_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (designer == null)
                return;

            designer.Report.Info.IsComponentsMoving = false;
            designer.CurrentTool?.OnMouseUp(this, e);

            OnClick(e);
        }

        #endregion

        /// <summary>
        /// TransformGroup applies its children in order, translate then scale. A point at X 0 with
        /// Left 10 and zoom 2 is drawn at 20.
        /// </summary>
        public StiView()
        {
            var transformGroup = new TransformGroup();

            transformGroup.Children.Add(TranslateTransform);
            transformGroup.Children.Add(ScaleTransform);

            RenderTransform = transformGroup;

            // Drop and left-button-up are handled in the preview phase, before child elements see
            // them.
            PreviewDrop += CanvasPreviewDrop;

            PreviewMouseLeftButtonUp += OnPreviewMouseLeftButtonUp;
        }
    }
}
