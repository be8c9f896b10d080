/*
 * StiView is a WPF canvas that hosts a report page's visuals in the designer and pans and zooms
 * them through one render transform made of a translation followed by a scale. Mouse and drag
 * events are passed to the designer's current tool. Drag-and-drop also detaches, or adds to the
 * current page, the component being dragged, which is held in static StiWpfDesignerDragDrop
 * fields. When a resize drag leaves the canvas, the view hooks the designer's preview mouse
 * events, so the resize keeps going until the pointer comes back or the button is released.
 */
#region Using directives

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Threading;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Automation.Peers;

using Stimulsoft.Base.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.WpfDesign;
using Stimulsoft.Report.WpfDesign.Designer;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Newtonsoft.Json;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Base.Plans;

#endregion


namespace Stimulsoft.Report.WpfDesign
{
	[System.ComponentModel.DesignTimeVisible(false)]
	public class StiView : Canvas
	{
		/// <summary>
		/// Because the translation is applied before the scale, Left is in unscaled units: Left 10
		/// at zoom 2 shifts the content 20 device-independent pixels.
		/// </summary>
		public double Left
		{
			get
			{
                return this.TranslateTransform.X;
			}
			set
			{
                this.TranslateTransform.X = value;
			}
		}

		public double Top
		{
			get
			{
                return this.TranslateTransform.Y;
			}
			set
			{
                this.TranslateTransform.Y = value;
			}
		}

        public TranslateTransform TranslateTransform { get; } = new TranslateTransform();

		public ScaleTransform ScaleTransform { get; } = new ScaleTransform();

        public List<StiWpfVisual> Visuals { get; } = [];

		/// <summary>
		/// Formed by appending "Translate" to the view's Name, so a view named "Page1" gives
		/// "Page1Translate".
		/// </summary>
		public string TranslateTransformName
		{
			get
			{
				return this.Name + "Translate";
			}
		}

		public string ScaleTransformName
		{
			get
			{
				return this.Name + "Scale";
			}
		}

		/// <summary>
		/// Returns null only when the view is detached. Otherwise it walks the fixed chain Grid,
		/// StiScrollViewer, DockPanel and page view control, and the casts throw if the visual tree
		/// is shaped differently.
		/// </summary>
		StiWpfDesignerControl Designer
		{
			get
			{
				if (this.Parent == null)
					return null;

				var pageViewControl = ((DockPanel)((Stimulsoft.Controls.Wpf.ControlsV3.StiScrollViewer)((Grid)this.Parent).Parent).Parent).Parent as StiWpfPageViewControl;
				return pageViewControl.Designer;
			}
		}

		/// <summary>
		/// Same parent chain as Designer but with no null-parent check, so the view must already be
		/// attached when this is read.
		/// </summary>
		StiWpfPageViewControl PageViewControl
		{
			get
			{
				return ((DockPanel)((Stimulsoft.Controls.Wpf.ControlsV3.StiScrollViewer)((Grid)this.Parent).Parent).Parent).Parent as StiWpfPageViewControl;
			}
		}

		/// <summary>
		/// The order of the children sets the transform order: translate first, then scale by the
		/// zoom factor.
		/// </summary>
		public StiView()
		{
			var transformGroup = new TransformGroup();
			transformGroup.Children.Add(this.TranslateTransform);
			transformGroup.Children.Add(this.ScaleTransform);
			this.RenderTransform = transformGroup;
		}


        #region Methods
        /// <summary>
        /// Keeps the list and the canvas children in step and registers three names in the
        /// namescope so they can be found by name. NameScope rejects duplicates, so adding the same
        /// visual twice, or two visuals with the same name, throws.
        /// </summary>
        public void AddVisual(StiWpfVisual visual)
        {
            this.Visuals.Add(visual);
            this.Children.Add(visual);
            this.RegisterName(visual.TranslateTransformName, visual.TranslateTransform);
            this.RegisterName(visual.RotateTransformName, visual.RotateTransform);
            this.RegisterName(visual.Name, visual);
        }

        /// <summary>
        /// Reverses AddVisual step by step. UnregisterName throws if a name was never registered,
        /// so only visuals added through AddVisual should be passed here.
        /// </summary>
        public void RemoveVisual(StiWpfVisual visual)
        {
            this.Visuals.Remove(visual);
            this.Children.Remove(visual);
            this.UnregisterName(visual.TranslateTransformName);
            this.UnregisterName(visual.RotateTransformName);
            this.UnregisterName(visual.Name);
        }

        /// <summary>
        /// Always removes index 0 and relies on RemoveVisual shrinking the list. Enumerating the
        /// list with foreach would fail, because the list changes during the loop.
        /// </summary>
        public void ClearVisuals()
        {
            while (this.Visuals.Count > 0)
            {
                this.RemoveVisual(this.Visuals[0]);
            }
        }

        /// <summary>
        /// Detaches the dragged component, and its label if any, from whatever parent the drag
        /// preview placed them in, and refreshes the designer after each removal. The static fields
        /// themselves are left set; callers clear or reuse them.
        /// </summary>
        void LeaveDragDrop()
        {
            if (StiWpfDesignerDragDrop.DraggingComponent != null && StiWpfDesignerDragDrop.DraggingComponent.Parent != null)
            {
                StiWpfDesignerDragDrop.DraggingComponent.Parent.Components.Remove(StiWpfDesignerDragDrop.DraggingComponent);
                StiWpfUpdater.Update(this.Designer, false);
            }

            if (StiWpfDesignerDragDrop.DraggingLabelComponent != null && StiWpfDesignerDragDrop.DraggingLabelComponent.Parent != null)
            {
                StiWpfDesignerDragDrop.DraggingLabelComponent.Parent.Components.Remove(StiWpfDesignerDragDrop.DraggingLabelComponent);
                StiWpfUpdater.Update(this.Designer, false);
            }
        }

        /// <summary>
        /// Uniform scale taken from the report's zoom, e.g. a zoom of 1.5 draws the page at 150%.
        /// </summary>
        public void SetZoom()
        {
            this.ScaleTransform.ScaleX = this.Designer.Report.Info.Zoom;
            this.ScaleTransform.ScaleY = this.Designer.Report.Info.Zoom;
        }

        /// <summary>
        /// Truncates the canvas point to int, converts it to page coordinates and asks the page for
        /// the component there. It then looks up that component type's designer. The result is null
        /// if there is no component or if the designer found is not a StiWpfComponentDesigner.
        /// </summary>
        public StiWpfComponentDesigner GetWpfComponentDesigner(Point pos, out StiComponent component)
        {
            component = PageViewControl.Page.GetComponentInControl(this.Designer.XToPage((int)pos.X), this.Designer.YToPage((int)pos.Y), true, StiGuiMode.Wpf);
            if (component != null)
                return StiComponentDesigner.GetComponentDesigner(this.Designer, component.GetType(), StiGuiMode.Wpf) as StiWpfComponentDesigner;

            component = null;
            return null;
        }
        #endregion

        #region Methods.override
        protected override void OnDragEnter(DragEventArgs e)
        {
            base.OnDragEnter(e);
            if (this.Designer.CurrentTool != null)
                this.Designer.CurrentTool.OnDragEnter(this, e);
        }

        /// <summary>
        /// After the tool has handled the drop, the dragged component and its label are saved,
        /// detached from their preview parent, then restored. An undo point labelled with the
        /// localized "Create" text and the component name is saved before they are added to the
        /// current page, so undo returns the page to its state without them.
        /// </summary>
        protected override void OnDrop(DragEventArgs e)
        {
            base.OnDrop(e);
            if (this.Designer.CurrentTool != null)
                this.Designer.CurrentTool.OnDrop(this, e);

            if (StiWpfDesignerDragDrop.DraggingComponent != null)
            {
                var dragOwner = (StiComponent)(StiWpfDesignerDragDrop.DraggingComponent);
                var labelDragOwner = (StiComponent)(StiWpfDesignerDragDrop.DraggingLabelComponent);

                this.LeaveDragDrop();
                StiWpfDesignerDragDrop.DraggingComponent = dragOwner;
                StiWpfDesignerDragDrop.DraggingLabelComponent = labelDragOwner;

                this.Designer.UndoRedoSave($"{StiLocalization.Get("PropertyMain", "Create")} {StiWpfDesignerDragDrop.DraggingComponent.LocalizedName}", true);

                this.Designer.Report.GetCurrentPage().Components.Add(StiWpfDesignerDragDrop.DraggingComponent);
                if (StiWpfDesignerDragDrop.DraggingLabelComponent != null)
                {
                    this.Designer.Report.GetCurrentPage().Components.Add(StiWpfDesignerDragDrop.DraggingLabelComponent);
                }
            }

            // The drag state is cleared whether or not a component was dropped.
            StiWpfDesignerDragDrop.DraggingComponent = null;
            StiWpfDesignerDragDrop.DraggingLabelComponent = null;
        }

        /// <summary>
        /// Detaching here means a drag that leaves the page leaves no preview component behind. The
        /// global event is raised afterwards.
        /// </summary>
        protected override void OnDragLeave(DragEventArgs e)
        {
            base.OnDragLeave(e);
            if (this.Designer.CurrentTool != null)
                this.Designer.CurrentTool.OnDragLeave(this, e);

            LeaveDragDrop();
            StiOptions.Engine.GlobalEvents.InvokeDragLeaveFromPageInDesigner(this.Designer, e);
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            base.OnDragOver(e);
            if (this.Designer.CurrentTool != null)
                this.Designer.CurrentTool.OnDragOver(this, e);
        }

        /// <summary>
        /// CancelDragDrop is a one-shot request: the next query cancels the drag, resets the flag,
        /// detaches the preview and clears the shared drag state.
        /// </summary>
        protected override void OnQueryContinueDrag(QueryContinueDragEventArgs e)
        {
            base.OnQueryContinueDrag(e);
            if (this.CancelDragDrop)
            {
                e.Action = DragAction.Cancel;
                this.CancelDragDrop = false;
                this.LeaveDragDrop();
                StiWpfDesignerDragDrop.DraggingComponent = null;
                StiWpfDesignerDragDrop.DraggingLabelComponent = null;
            }
        }

        /// <summary>
        /// Reached from mouse-up, both on the canvas and through the designer preview hook, not
        /// from mouse-down. Focus moves here so that later keyboard input goes to the page.
        /// </summary>
        protected void OnClick(MouseButtonEventArgs e)
        {
            if (this.Designer.CurrentTool != null)
                this.Designer.CurrentTool.OnClick(this, e);

            this.Focus();
        }

        /// <summary>
        /// Clears the moving flag, then finds the component under the pointer. An undo point named
        /// after the component is saved before its designer's double-click action, and only if
        /// restrictions allow the component to be changed.
        /// </summary>
        protected void OnDoubleClick(MouseButtonEventArgs e)
        {
            if (this.Designer.CurrentTool != null)
                this.Designer.CurrentTool.OnDoubleClick(this, e);

            if (this.Designer.Report != null)
            {
                this.Designer.Report.Info.IsComponentsMoving = false;
            }

            var pos = e.GetPosition(this);
            var componentDesigner = GetWpfComponentDesigner(pos, out var component);
            if (componentDesigner != null && component != null && StiRestrictionsHelper.IsAllowChange(component))
            {
                this.Designer.UndoRedoSave(component.LocalizedName, true);
                componentDesigner.OnDoubleClick(component);
            }
        }

        /// <summary>
        /// True while this view is subscribed to the designer's preview mouse events. It guards
        /// against subscribing or unsubscribing twice.
        /// </summary>
        private bool isLostMouseMove;

        /// <summary>
        /// A ClickCount of 2 goes to OnDoubleClick and skips the tool's mouse-down. With no tool
        /// active, only the cursor changes to a cross.
        /// </summary>
        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
            if (this.Designer == null) return;

            if (e.ClickCount == 2)
            {
                e.Handled = true;
                this.OnDoubleClick(e);
                return;
            }

            if (this.Designer.CurrentTool != null)
            {
                this.Designer.CurrentTool.OnMouseDown(this, e);
            }
            else
            {
                this.Designer.PageView.GetCurrentPageView().Cursor = Cursors.Cross;
            }
            e.Handled = true;
        }

        /// <summary>
        /// Exceptions from the tool are swallowed so that the rulers below still update on every
        /// move.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            if (this.Designer == null) return;

            try
            {
                this.Designer.CurrentTool?.OnMouseMove(this, e);
            }
            catch
            {
            }

            PageViewControl.horRollerLine.UpdateRollerPosition();
            PageViewControl.verRollerLine.UpdateRollerPosition();
        }

        /// <summary>
        /// The moving flag is cleared before the tool sees the release.
        /// </summary>
        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
            if (this.Designer == null) return;
            this.Designer.Report.Info.IsComponentsMoving = false;
            this.Designer.CurrentTool?.OnMouseUp(this, e);

            this.OnClick(e);
        }

        /// <summary>
        /// Only a select tool whose Action name starts with "Resize" triggers this. The canvas
        /// stops getting mouse events once the pointer leaves, so the designer's preview events are
        /// borrowed to carry on the resize.
        /// </summary>
        protected override void OnMouseLeave(MouseEventArgs e)
        {
            base.OnMouseLeave(e);
            if (this.Designer.CurrentTool != null && this.Designer.CurrentTool is StiWpfSelectToolService && (this.Designer.CurrentTool as StiWpfSelectToolService).Action.ToString().StartsWith("Resize") && !this.isLostMouseMove)
            {
                this.isLostMouseMove = true;
                this.Designer.PreviewMouseMove += this.Designer_PreviewMouseMove;
                this.Designer.PreviewMouseUp += this.Designer_PreviewMouseUp;
            }
        }

        /// <summary>
        /// Back on the canvas, its own mouse events take over, so the borrowed designer handlers
        /// are removed.
        /// </summary>
        protected override void OnMouseEnter(MouseEventArgs e)
        {
            base.OnMouseEnter(e);
            if (this.isLostMouseMove)
            {
                this.isLostMouseMove = false;
                if (this.Designer != null)
                {
                    this.Designer.PreviewMouseMove -= this.Designer_PreviewMouseMove;
                    this.Designer.PreviewMouseUp -= this.Designer_PreviewMouseUp;
                }
            }
        }

        /// <summary>
        /// Marked handled so other designer elements ignore the move. The tool gets this canvas as
        /// sender, so positions are measured relative to the page.
        /// </summary>
        private void Designer_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            e.Handled = true;
            if (this.Designer == null) return;
            if (this.Designer.CurrentTool != null)
            {
                this.Designer.CurrentTool.OnMouseMove(this, e);
            }

            PageViewControl.horRollerLine.UpdateRollerPosition();
            PageViewControl.verRollerLine.UpdateRollerPosition();
        }
        /// <summary>
        /// Unhooks first, so the release ends outside tracking, then repeats OnMouseUp's steps for
        /// a release outside the canvas.
        /// </summary>
        private void Designer_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            e.Handled = true;
            if (this.isLostMouseMove)
            {
                this.isLostMouseMove = false;
                this.Designer.PreviewMouseMove -= this.Designer_PreviewMouseMove;
                this.Designer.PreviewMouseUp -= this.Designer_PreviewMouseUp;
            }

            if (this.Designer == null) return;
            this.Designer.Report.Info.IsComponentsMoving = false;
            if (this.Designer.CurrentTool != null)
            {
                this.Designer.CurrentTool.OnMouseUp(this, e);
            }

            this.OnClick(e);
        }


        /// <summary>
        /// Read and reset in OnQueryContinueDrag; when true, the next query cancels the drag.
        /// </summary>
        private bool CancelDragDrop;

        #endregion
    }
}
