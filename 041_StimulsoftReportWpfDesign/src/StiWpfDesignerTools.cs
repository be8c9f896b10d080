/*
 * Supplies the shared behavior of toolbox tools in the WPF report designer, plus helpers for
 * showing components and dimension markers. Activate and Reset switch a tool on and off, keep its
 * toggle button in step and apply its cursor to the current page view. Activated fires only on an
 * inactive-to-active change and Deactivated only on the reverse. The drag handlers animate a
 * dragged component and an optional label, highlight a text component under the cursor and, on
 * drop, put both into the container under the cursor and start a wizard or a placement service.
 * StiInfo holds a component's bounds, StiWpfComponentVisual paints one component at a movable
 * offset, and the two dimension visuals draw measurement lines with a title.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Wpf;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Editor.Wpf;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Table;

using WForms = global::System.Windows.Forms;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.WpfDesign.Designer;
using Stimulsoft.Report.WpfDesign.Wizards;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using StiWindowHelper = Stimulsoft.Controls.Wpf.Helpers.StiWindowHelper;


namespace Stimulsoft.Report.WpfDesign
{
	/// <summary>
	/// Describes the base class for the tools of the designer toolbox.
	/// </summary>
	[StiServiceCategoryBitmap(typeof(StiWpfToolService), 
		"Stimulsoft.Report.WpfDesign.ImagesLight.Tools.ToolBox.png", null,
		"Stimulsoft.Report.WpfDesign.ImagesDark.Tools.ToolBox.png", null)]
	[StiToolbox(true)]
	public abstract class StiWpfToolService : StiWpfDesignerInitService
	{
		#region Properties
		/// <summary>
		/// Gets a position of service on a toolbar.
		/// </summary>
		public abstract int Position { get; }


        /// <summary>
        /// Gets the name of the service.
        /// </summary>
        public sealed override string ServiceCategory
        {
            get
            {
                // The getter is sealed, so every derived tool reports the same localized toolbox
                // title as its category.
                return Base.Localization.StiLocalization.Get("Toolbox", "title");
            }
        }

        /// <summary>
        /// Gets a type of service.
        /// </summary>
        public sealed override Type ServiceType
        {
            get
            {
                // Sealed so every derived tool is registered under the base tool type, which lets
                // a lookup by typeof(StiWpfToolService) return all tools.
                return typeof(StiWpfToolService);
            }
        }
        #endregion

        #region Events
        /// <summary>
        /// Occurs when tool is activated.
        /// </summary>
        public event EventHandler Activated;

        /// <summary>
        /// Performs additional custom processes when activating a tool.
        /// </summary>
        protected virtual void OnActivated(EventArgs e)
        {
        }

        /// <summary>
        /// Manualy call activate event for the tool.
        /// </summary>
        public virtual void InvokeActivated(object sender, EventArgs e)
        {
            // The virtual hook runs before subscribers are notified, so state a derived tool sets
            // there is already in place when handlers see the event.
            OnActivated(e);
            Activated?.Invoke(sender, e);
        }
        #endregion

        #region Events        
        /// <summary>
        /// Occurs when tool is deactivated.
        /// </summary>
        public event EventHandler Deactivated;

        /// <summary>
        /// Performs additional custom processes when deactivating a tool.
        /// </summary>
        protected virtual void OnDeactivated(EventArgs e)
        {
        }

        /// <summary>
        /// Manualy call deactivate event for the tool.
        /// </summary>
        public virtual void InvokeDeactivated(object sender, EventArgs e)
        {
            // Same order as activation: the derived hook runs first, then the subscribers.
            OnDeactivated(e);
            Deactivated?.Invoke(sender, e);
        }

        /// <summary>
		/// Activate the service.
		/// </summary>
		public virtual void Activate()
        {
            // Activated is raised only on a change from inactive to active. Calling Activate again
            // on an active tool skips the event but still redoes the toolbox reset, the button
            // state and the cursor.
            if (!active)
                InvokeActivated(this, EventArgs.Empty);

            // The toolbox reset is raised before this tool sets its own flag and checks its
            // button, so this tool's state is written last here.
            Designer.InvokeResetingToolbox();
            active = true;
            if (Button != null) Button.IsChecked = true;
            Designer.CurrentTool = this;

            // The cursor is updated only when a page view exists, so activating a tool before any
            // page is shown does not fail.
            if (Designer.PageView != null && Designer.PageView.GetCurrentPageView() != null)
                Designer.PageView.GetCurrentPageView().view.Cursor = GetCursor();
        }

        /// <summary>
        /// Reset the service.
        /// </summary>
        public virtual void Reset()
        {
            // Deactivated is raised only if the tool was active, so repeated resets notify
            // subscribers once.
            if (active)
                InvokeDeactivated(this, EventArgs.Empty);

            active = false;
            if (Button != null) Button.IsChecked = false;
        }
        #endregion
        
        #region Methods
        /// <summary>
		/// Returns a cursor of current service.
		/// </summary>
		public virtual Cursor GetCursor()
        {
            // Derived tools override this to supply their own cursor; Activate and the mouse
            // handlers apply whatever it returns.
            return Cursors.Arrow;
        }
        #endregion
               
        #region Helper methods
        /// <summary>
        /// Shorthand for the current page view; it assumes that a page view exists.
        /// </summary>
        private Point GetCursorPosition()
        {
            return GetCursorPosition(Designer.PageView.GetCurrentPageView());
        }

        private Point GetCursorPosition(StiWpfPageViewControl control)
        {
            // PointFromScreen needs the visual to be attached to a presentation source, so when
            // the page visual is not displayed the origin is returned. The screen position comes
            // from the Windows Forms cursor in screen pixels.
            if (PresentationSource.FromVisual(control.PageVisual) != null)
                return control.PageVisual.PointFromScreen(new Point(WForms.Cursor.Position.X, WForms.Cursor.Position.Y));

            else
                return new Point(0, 0);
        }

        /// <summary>
        /// Returns the information to show in the status bar.
        /// </summary>
        public virtual string GetStatusBarInformation()
        {
            var currentView = Designer.PageView.GetCurrentPageView();
            // With no current page view the status bar gets an empty string.
            if (currentView == null) return string.Empty;

            Point p = GetCursorPosition(currentView);
            // The page-visual coordinates are truncated to integers before the designer converts
            // them to page units.
            double x = Designer.XToPage((int)p.X);
            double y = Designer.YToPage((int)p.Y);
            
            // The values use the current culture's default F precision; under a culture with two
            // decimals, x 12.5 and y 3 give "X:12.50  Y:3.00 ", with two spaces between the axes
            // and a trailing space.
            return string.Format("{0}:{1:F}  {2}:{3:F} ", "X", x, "Y", y);
        }
        #endregion

        #region Events handlers
        /// <summary>
		/// Performs an action, when user click a button of a service.
		/// </summary>
		public virtual void OnButtonClick(object sender, EventArgs e)
        {
            // A click on the toolbox button only activates the tool; derived tools can override
            // this to do more.
            Activate();
        }

        /// <summary>
        /// Performs an action, when the user click on any control.
        /// </summary>
        public virtual void OnClick(object sender, EventArgs e)
        {
            Designer.PageView.GetCurrentPageView().view.Cursor = GetCursor();
        }

        /// <summary>
        /// Occurs, when the user drag data over any control.
        /// </summary>
        public virtual void OnDragEnter(object sender, global::System.Windows.DragEventArgs e)
        {
        }

        /// <summary>
        /// Occurs, when the user leave any control.
        /// </summary>
        public virtual void OnDragLeave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Performs an action, when same object drag over any control.
        /// </summary>
        public virtual void OnDragOver(object sender, global::System.Windows.DragEventArgs e)
        {
            // All drag-over work depends on the static drag-drop flag; when it is off, the event
            // passes through unchanged.
            if (StiWpfDesignerDragDrop.ActivateDragDrop)
            {
                // The position is relative to the designer control and is compared with the last
                // stored one, so repeated events at the same point do no work.
                Point p = e.GetPosition(Designer);

                // When no animation is running, the first drag-over starts one, and offsets are
                // applied only from the next event on.
                if (Designer.dragDropAnimation == null)
                {
                    // Reset to the origin so that the next event counts as a move unless it lands
                    // exactly on (0,0).
                    Designer.dragDropOldCurrentPosition = new Point(0, 0);

                    // The array has one slot for the dragged component, plus a leading slot for
                    // the label when there is one; a label and a text give [label, text].
                    int length = StiWpfDesignerDragDrop.DraggingLabelComponent == null ? 1 : 2;
                    var components = new StiComponent[length];
                    int index = 0;
                    if (StiWpfDesignerDragDrop.DraggingLabelComponent != null)
                    {
                        components[index] = StiWpfDesignerDragDrop.DraggingLabelComponent;
                        index++;
                    }
                    components[index] = StiWpfDesignerDragDrop.DraggingComponent;
                    Designer.DragDropStartAnimation(components);
                }
                else if (p != Designer.dragDropOldCurrentPosition)
                {
                    // With align-to-grid on, the page view's shift vector is subtracted before the
                    // offsets are set; a point of (120,80) with a shift of (20,10) becomes
                    // (100,70).
                    if (Designer.Report.Info.AlignToGrid)
                    {
                        var shiftVector = Designer.PageView.GetShiftVector();
                        var newPos = new Point(p.X - shiftVector.X, p.Y - shiftVector.Y);
                        Designer.DragDropSetOffsets(newPos);
                    }
                    else
                    {
                        Designer.DragDropSetOffsets(p);
                    }

                    // Only a dragged text component triggers the search for a text component under
                    // the cursor to act as a drop target.
                    if (StiWpfDesignerDragDrop.DraggingComponent is StiText)
                    {
                        var page = Designer.Report.GetCurrentPage();
                        // This point is read from the screen cursor relative to the page visual,
                        // not from the event position used for the offsets above.
                        var cursorPoint = GetCursorPosition();

                        double x = Designer.XToPage((int)cursorPoint.X);
                        double y = Designer.YToPage((int)cursorPoint.Y);
                        var rect = new RectangleD(x, y, StiWpfDesignerDragDrop.DraggingComponent.Width, StiWpfDesignerDragDrop.DraggingComponent.Height);
                        var text = Designer.SelectTool.GetTextInControl(page, rect.X, rect.Y);
                        if (text != null)
                        {
                            // The highlight is reset and set again only when the hovered text is
                            // not already focused, so hovering over the same component does not
                            // queue repeated redraws.
                            if (text.HighlightState != StiHighlightState.Focused)
                            {
                                Designer.SelectTool.ResetHighlightState(page);
                                text.HighlightState = StiHighlightState.Focused;
                                Designer.ComponentsToUpdate.Add(text);
                                // Remembers that a highlight was set, so leaving every text
                                // component clears it once instead of on each event.
                                isHighlightStateEnabled = true;
                            }
                        }
                        else if (isHighlightStateEnabled)
                        {
                            isHighlightStateEnabled = false;
                            Designer.SelectTool.ResetHighlightState(page);
                        }

                        // A redraw happens and the event is marked handled only when some
                        // component was queued for an update.
                        if (Designer.ComponentsToUpdate.Count > 0)
                        {
                            StiWpfUpdater.SimpleUpdate(Designer);
                            e.Handled = true;
                        }
                    }

                    // Stored only after a move has been processed, so the next event is compared
                    // against this point.
                    Designer.dragDropOldCurrentPosition = p;
                }
            }
        }
        /// <summary>
        /// Set when drag-over highlights a text component, and cleared when the cursor leaves all
        /// text components or on drop; it persists across events on this tool instance.
        /// </summary>
        bool isHighlightStateEnabled;
        
        /// <summary>
        /// Performs an action, when the user drop same object on any control.
        /// </summary>
        public virtual void OnDrop(object sender, global::System.Windows.DragEventArgs e)
        {
            if (StiWpfDesignerDragDrop.ActivateDragDrop)
            {
                // The remembered highlight is cleared and the animation stopped before anything is
                // placed, so a later drag starts from a clean state.
                isHighlightStateEnabled = false;
                Designer.DragDropStopAnimation();

                e.Handled = true;

                var component = StiWpfDesignerDragDrop.DraggingComponent;
                var labelComponent = StiWpfDesignerDragDrop.DraggingLabelComponent;

                var container = Designer.Report.GetCurrentPage();
                // Without a current page the drop ends here, after the animation has been stopped
                // and the event marked handled.
                if (container == null) return;

                // The cursor position in page units; it is used both to find the target container
                // and, once converted, as the new location.
                var cursorPoint = Designer.PageView.GetCurrentCursorPos();
                StiContainer target = null;

                // Takes the first top-level container on the page whose rectangle holds the
                // cursor. Its GetComponents result is scanned from last to first, and the first
                // container there that holds the cursor becomes the target; if there is none, the
                // outer container itself is the target.
                foreach (StiComponent p in container.Components)
                {
                    if (p is StiContainer cont)
                    {
                        if (cont.ClientRectangle.Contains(cursorPoint.X, cursorPoint.Y))
                        {
                            var components = cont.GetComponents();
                            for (int index = components.Count - 1; index >= 0; index--)
                            {
                                if (components[index] is StiContainer current)
                                {
                                    if (current.ClientRectangle.Contains(cursorPoint.X, cursorPoint.Y))
                                    {
                                        target = current;
                                        break;
                                    }
                                }
                            }

                            if (target != null)
                                break;

                            target = cont;
                            break;
                        }
                    }
                }

                // When no container is hit, or the hit is a table, the page itself is the target,
                // so this path never drops into a table.
                if (target == null || target is StiTable)
                {
                    target = container;
                }

                // Converts the page-space cursor point into the target's own coordinates, which is
                // what ClientRectangle expects.
                var pd = target.PageToContainer(new PointD(cursorPoint.X, cursorPoint.Y));

                // The label goes at the cursor and the main component is moved right by the
                // label's width to sit beside it; a drop at X 1.0 with a label 0.8 wide puts the
                // component at X 1.8.
                if (labelComponent != null)
                {
                    labelComponent.Dockable = true;
                    labelComponent.ClientRectangle = new RectangleD(pd.X, pd.Y,
                        labelComponent.Width, labelComponent.Height);

                    target.Components.Add(labelComponent);
                    labelComponent.Select();
                    pd.X += labelComponent.Width;
                }

                component.Dockable = true;
                component.ClientRectangle = new RectangleD(pd.X, pd.Y, component.Width, component.Height);

                // The check keeps a component that is already in the target from being added a
                // second time.
                if (!target.Components.Contains(component))
                {
                    target.Components.Add(component);
                }

                // Only a band gets an extra Correct call on its page after it is inserted.
                if (component is StiBand band)
                {
                    band.Page.Correct(true, false);
                }
                component.Select();

                //Launch Wizard
                if (StiWpfDesignerDragDrop.DragDropDataBand)
                {
                    // The wizard runs only for a data band that has a data source or a business
                    // object Guid, and only when the designer option allows it.
                    var databand = component as StiDataBand;
                    if (databand != null && 
                        (databand.DataSource != null || databand.BusinessObjectGuid != null) && 
                        StiOptions.Designer.AllowRunDataBandPlacementWizard)
                    {
                        var dataBandPlacementWizardWindow = new StiDataBandPlacementWizardWindow(databand);
                        // The dialog's owner is the window that hosts the designer control.
                        if (Designer != null)
                            dataBandPlacementWizardWindow.Owner = StiWindowHelper.FindWindow(Designer.DesignerControl as StiWpfDesignerControl);                    
                        
                        // On choosing the table placement the data band is removed from its parent's
                        // components and replaced by the wizard's table on the page.
                        if (dataBandPlacementWizardWindow.ShowDialog() == true &&
                            dataBandPlacementWizardWindow.PlacementCompanent == StiPlacementCompanentWizard.Table)
                        {
                            databand.Parent.Components.Remove(databand);

                            // The table is added to the page, not to the container that held the
                            // data band.
                            var table = dataBandPlacementWizardWindow.Table;
                            container.Components.Add(table);
                            table.AutoSizeCells();
                        }
                    }
                }
                //Launch Service
                else
                {
                    // If a text component is highlighted and the dropped component is a text, the
                    // highlight service takes over; otherwise the placement service gets the
                    // component and its label.
                    var highlightedText = Designer.SelectTool.GetHighlightedText(container);
                    if (highlightedText != null && component is StiText)
                        Designer.ActivateHighlightComponentService(highlightedText, component as StiText, labelComponent);

                    else
                        Designer.ActivatePlacementComponentService(component, labelComponent);
                }

                // Once the component is placed, the selection goes to the property grid, the page
                // is normalized and selection drawing is switched off.
                Designer.AddSelectedToPropertyGrid(true);
                Designer.Report.GetCurrentPage().Normalize();
                Designer.PageView.IsDrawSelection = false;

                // Focus and refresh are queued at Input priority, so they run after this handler
                // has returned; if Dispatcher is null, this step is skipped.
                Designer.Dispatcher?.BeginInvoke(global::System.Windows.Threading.DispatcherPriority.Input, new Action(() =>
                {
                    Designer.Focus();
                    Keyboard.Focus(Designer);

                    Designer.Refresh();
                }));
            }
        }

        /// <summary>
        /// Performs an action, when user double click a service on a toolbar.
        /// </summary>
        public virtual void OnDoubleClick(object sender, EventArgs e)
        {
        }

        /// <summary>
		/// Performs an action, when user press a mouse button in a work area.
		/// </summary>
		public virtual void OnMouseDown(object sender, global::System.Windows.Input.MouseEventArgs e)
        {
            Designer.PageView.GetCurrentPageView().View.Cursor = GetCursor();
        }

        /// <summary>
		/// Performs an action, when user move a mouse in a work area.
		/// </summary>
		public virtual void OnMouseMove(object sender, global::System.Windows.Input.MouseEventArgs e)
        {
            // Each mouse move asks the designer to refresh its status bar.
            Designer.InvokeRefreshStatusBar();

            // The select tool is left out of the cursor reset here, so its own cursor choice
            // stands.
            if (!(this is StiWpfSelectToolService))
                Designer.PageView.GetCurrentPageView().view.Cursor = GetCursor();
        }

        /// <summary>
        /// Performs an action, when user raise up a mouse button in a work area.
        /// </summary>
        public virtual void OnMouseUp(object sender, global::System.Windows.Input.MouseEventArgs e)
        {
            Designer.PageView.GetCurrentPageView().view.Cursor = GetCursor();
        }        
        #endregion        
                
        #region Fields for Tools
        /// <summary>
		/// Gets a shortcut key for service. By default service has no shortcut.
		/// </summary>
		public virtual Key Shortcut
        {
            get
            {
                // Key.None means no shortcut; derived tools override this, as the style tool does
                // with F6.
                return Key.None;
            }
        }
        #endregion

        #region IStiWpfService
        /// <summary>
        /// Gets a state of a service.
        /// </summary>
        public virtual bool Active => active;

        /// <summary>
        /// Gets or sets a button which has been associated with various service element.
        /// </summary>
        public StiToggleButton Button { get; set; }
        #endregion

        /// <summary>
        /// Backing flag for Active; in the shown code only Activate and Reset change it.
        /// </summary>
        private bool active = false;
    }
    
        
    #region StiInfo
    /// <summary>
	/// Represents an information about visual of report components.
	/// </summary>
	public struct StiInfo
    {
        #region Variables
        /// <summary>
        /// Public fields; GetVisual does not set visual, and Equals does not compare it.
        /// </summary>
        public StiWpfComponentVisual visual;
        public StiComponent Component;
        
        /// <summary>
        /// The bounds both position the visual that GetVisual creates and take part in equality.
        /// </summary>
        public double Left;
        public double Top;
        public double Width;
        public double Height;
        #endregion        

        /// <summary>
        /// Gets a visual element on the base of current information.
        /// </summary>
        /// <returns>A visual element on the base of current information </returns>
        public StiWpfComponentVisual GetVisual()
        {
            // Each call creates a new visual. Because StiInfo is a struct, Info receives a copy,
            // so later changes to this value do not reach the visual.
            return new StiWpfComponentVisual
            {
                Info = this,
                Left = Left,
                Top = Top,
                Width = Width,
                Height = Height
            };
        }

        /// <summary>
        /// Determines whether an information is equal to the current info.
        /// </summary>
        public bool Equals(StiInfo other)
        {
            // Component is compared by reference and the bounds by exact double equality, so even
            // a tiny rounding difference makes two infos unequal.
            if (Component != other.Component) return false;
            if (Left != other.Left) return false;
            if (Top != other.Top) return false;
            if (Width != other.Width) return false;
            if (Height != other.Height) return false;

            return true;
        }
    }
    #endregion

    #region StiWpfComponentVisual
    /// <summary>
    /// Represents a visual element of any report component.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiWpfComponentVisual : FrameworkElement
    {
        #region Fields
        public StiInfo Info;
        /// <summary>
        /// Both transforms sit in the group assigned to RenderTransform in the constructor; they
        /// are readonly, so only their values change and the group stays wired.
        /// </summary>
        public readonly RotateTransform RotateTransform;
        public readonly TranslateTransform TranslateTransform;
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets position in axis X.
        /// </summary>
        public double Left
        {
            get
            {
                // Left and Top live in the translation rather than in layout, so moving a visual
                // changes only its render offset.
                return TranslateTransform.X;
            }
            set
            {
                TranslateTransform.X = value;
            }
        }

        /// <summary>
        /// Gets or sets position in axis Y.
        /// </summary>
        public double Top
        {
            get
            {
                return TranslateTransform.Y;
            }
            set
            {
                TranslateTransform.Y = value;
            }
        }

		/// <summary>
		/// Gets or sets information about rectangle.
		/// </summary>
		public Rect Rect
        {
            get
            {
                // Width and Height are the layout properties of the FrameworkElement, so Rect
                // combines the render offset with the layout size.
                return new Rect(Left, Top, Width, Height);
            }
            set
            {
                Left = value.Left;
                Top = value.Top;
                Width = value.Width;
                Height = value.Height;
            }
        }
        #endregion
        protected override void OnRender(global::System.Windows.Media.DrawingContext dc)
        {
            // Nothing is drawn until Info holds a component.
            if (Info.Component == null) return;

            // The component paints at its own page coordinates. Shifting by the negative of its
            // paint rectangle's origin draws it at the visual's local origin; a rectangle at
            // (50,30) is moved by (-50,-30).
            RectangleD rect = Info.Component.GetPaintRectangle(true, false);

            dc.PushTransform(new TranslateTransform(-rect.Left, -rect.Top));

            // An empty rectangle is passed, and DrawChilds is turned off so that child components
            // are not painted into this visual.
            var p = new StiPaintEventArgs(dc, RectangleD.Empty);
            p.DrawChilds = false;
            Info.Component.Paint(p);

            // Balances the single PushTransform above.
            dc.Pop();
        }

        #region Constructors
        public StiWpfComponentVisual()
        {
            // Rotation is added to the group before translation, so the element is turned around
            // its local origin and then moved to Left and Top.
            RotateTransform = new RotateTransform();
            TranslateTransform = new TranslateTransform();

            var transformGroup = new TransformGroup();
            transformGroup.Children.Add(RotateTransform);
            transformGroup.Children.Add(TranslateTransform);
            RenderTransform = transformGroup;

            FlowDirection = FlowDirection.LeftToRight;

            // The default size is 200 by 280 until Rect or Width and Height are set.
            Width = 200;
            Height = 280;

            // The Guid has its dashes removed and gets a letter prefix, because WPF element names
            // must start with a letter or underscore.
            this.Name = "n" + Guid.NewGuid().ToString().Replace("-", "");
        }
        #endregion
    }
    #endregion

    #region StiWpfDimensionLeftVisual
    /// <summary>
    /// Draws a vertical dimension marker: short horizontal ticks at the top and bottom of rect, a
    /// vertical line through its center, and the title turned to read upward inside a gap in that
    /// line.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiWpfDimensionLeftVisual : StiWpfDimensionVisual
    {
        #region Methods
        protected override void DrawBackground(DrawingContext dc, Rect rect)
        {
            // Nothing is drawn without a page view.
            if (PageView == null) return;
            var page = PageView.Page;
            var args = new StiPaintEventArgs(dc, RectangleD.Empty);

            // Everything is shifted by the page's left and top margins, converted with
            // ConvertToHInches, so rect is measured from the page's margin corner.
            double dx = page.Unit.ConvertToHInches(page.Margins.Left);
            double dy = page.Unit.ConvertToHInches(page.Margins.Top);

            dc.PushTransform(new TranslateTransform(dx, dy));

            // The text gap is filled with semi-transparent white (alpha 160 of 255) so the title
            // stays readable over the content beneath.
            var textColor = global::System.Windows.Media.Colors.White;
            textColor.A = 160;
            var brush = new SolidColorBrush(textColor);

            // The title is set in blue Arial 9 with invariant culture, and the UI scale factor is
            // passed as pixels per dip.
            var fText = new FormattedText(Title, 
                global::System.Globalization.CultureInfo.InvariantCulture, FlowDirection.LeftToRight, 
                new Typeface("Arial"), 9, Brushes.Blue, StiScaleUI.Factor);

            // The ticks are inset 3 from the left edge and 5 from the right.
            StiWpfDrawing.DrawLine(dc, Pens.Blue,
                        new Point(rect.X + 3, rect.Y),
                        new Point(rect.Right - 5, rect.Top));

            StiWpfDrawing.DrawLine(dc, Pens.Blue,
                        new Point(rect.X + 3, rect.Bottom),
                        new Point(rect.Right - 5, rect.Bottom));

            double xCenter = rect.X + rect.Width / 2;
            double yCenter = rect.Y + rect.Height / 2;

            // The text runs vertically, so its width plus 4 is the gap height it needs; text 40
            // wide needs 44, and a rect 44 or shorter gets one unbroken line and no title.
            double textSlotHeight = fText.Width + 4;
            bool drawText = true;

            if (rect.Height > textSlotHeight)
            {
                StiWpfDrawing.DrawLine(dc, Pens.Blue,
                    new Point(xCenter, rect.Y),
                    new Point(xCenter, yCenter - textSlotHeight / 2));

                StiWpfDrawing.DrawLine(dc, Pens.Blue,
                    new Point(xCenter, yCenter + textSlotHeight / 2),
                    new Point(xCenter, rect.Bottom));
            }
            else
            {
                StiWpfDrawing.DrawLine(dc, Pens.Blue,
                    new Point(xCenter, rect.Y),
                    new Point(xCenter, rect.Bottom));

                drawText = false;
            }

            if (string.IsNullOrEmpty(Title))
                drawText = false;

            if (drawText)
            {
                // The backing rectangle is as wide as the text is tall and as tall as the gap,
                // centered on the line.
                StiWpfDrawing.DrawRectangle(dc, brush, null, new Rect(
                    xCenter - fText.Height / 2, yCenter - fText.Width / 2, fText.Height, textSlotHeight));
                
                // Moves the origin to the center and rotates by 270 degrees, then draws the text
                // centered on that origin; the two Pops undo both transforms.
                dc.PushTransform(new TranslateTransform(xCenter, yCenter));
                dc.PushTransform(new RotateTransform(90 * 3));

                var location = new Point(-fText.Width / 2, -fText.Height / 2);
                dc.DrawText(fText, location);

                dc.Pop();
                dc.Pop();
            }

            // This pop matches the margin transform.
            dc.Pop();
        }
        #endregion
    }
    #endregion 

    #region StiWpfDimensionBottomVisual
    /// <summary>
    /// Horizontal counterpart: vertical ticks at the left and right edges, a line across the
    /// vertical center, and the unrotated title in a gap.
    /// </summary>
    [DesignTimeVisible(false)]
    public class StiWpfDimensionBottomVisual : StiWpfDimensionVisual
    {
        #region Methods
        protected override void DrawBackground(DrawingContext dc, Rect rect)
        {
            if (PageView == null) return;
            var page = PageView.Page;

            double dx = page.Unit.ConvertToHInches(page.Margins.Left);
            double dy = page.Unit.ConvertToHInches(page.Margins.Top);

            dc.PushTransform(new TranslateTransform(dx, dy));

            var textColor = global::System.Windows.Media.Colors.White;
            textColor.A = 160;
            var brush = new SolidColorBrush(textColor);

            var fText = new FormattedText(Title,
                global::System.Globalization.CultureInfo.InvariantCulture, FlowDirection.LeftToRight,
                new Typeface("Arial"), 9, Brushes.Blue, StiScaleUI.Factor);

            // The ticks are inset 3 from the top and 5 from the bottom.
            StiWpfDrawing.DrawLine(dc, Pens.Blue,
                        new Point(rect.X, rect.Y + 3),
                        new Point(rect.X, rect.Bottom - 5));

            StiWpfDrawing.DrawLine(dc, Pens.Blue,
                        new Point(rect.Right, rect.Y + 3),
                        new Point(rect.Right, rect.Bottom - 5));

            double xCenter = rect.X + rect.Width / 2;
            double yCenter = rect.Y + rect.Height / 2;

            // With a rect 100 wide and text 30 wide, the gap is 34, so the lines run from X to
            // center minus 17 and from center plus 17 to Right.
            var textSlotWidth = fText.Width + 4;
            bool drawText = true;

            if (rect.Width > textSlotWidth)
            {
                StiWpfDrawing.DrawLine(dc, Pens.Blue,
                    new Point(rect.X, yCenter), 
                    new Point(xCenter - textSlotWidth / 2, yCenter));

                StiWpfDrawing.DrawLine(dc, Pens.Blue,
                    new Point(xCenter + textSlotWidth / 2, yCenter), 
                    new Point(rect.Right, yCenter));
            }
            else
            {
                StiWpfDrawing.DrawLine(dc, Pens.Blue,
                    new Point(rect.X, yCenter), 
                    new Point(rect.Right, yCenter));

                drawText = false;
            }

            if (string.IsNullOrEmpty(Title))
                drawText = false;

            if (drawText)
            {
                // The text is centered both ways; its backing rectangle starts at the text's left
                // edge and is 4 wider than the text.
                var location = new Point(xCenter - fText.Width / 2, rect.Y + (rect.Height - fText.Height) / 2);
                StiWpfDrawing.DrawRectangle(dc, brush, null, new Rect(location.X, location.Y, textSlotWidth, fText.Height));
                dc.DrawText(fText, location);
            }

            // This pop matches the margin transform.
            dc.Pop();
        }
        #endregion
    }
    #endregion
}
