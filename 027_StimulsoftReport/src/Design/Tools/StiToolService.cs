using System;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Controls;

namespace Stimulsoft.Report.Design.Tools
{
    [StiServiceCategoryBitmap(typeof(StiToolService), "Stimulsoft.Report.Design.Bmp.Tools.ToolBox.bmp")]
    [StiToolbox(true)]
	public abstract class StiToolService : StiDesignerInitService
    {
        #region Properties
        public abstract int Position { get; }

        public sealed override string ServiceCategory
        {
			get
			{
				return Base.Localization.Loc.Get("Toolbox", "title");
			}
		}

		public sealed override Type ServiceType
		{
			get
			{
				return typeof(StiToolService);
			}
		}
		#endregion

        #region Events
        #region Activated
        /// <summary>
        /// Event сreate whenever the component is activated by the user.
        /// </summary>
        public event EventHandler Activated;

        /// <summary>
        /// Raises the Activated event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected virtual void OnActivated(EventArgs e)
        {
        }

        /// <summary>
        /// Calls all event handlers that are registered for this event.
        /// </summary>
        /// <param name="sender">The object which raised the event.</param>
        /// <param name="e">An EventArgs that contains the event data.</param>
        public virtual void InvokeActivated(object sender, EventArgs e)
        {
            // The virtual hook runs before outside handlers, so a derived tool can prepare its
            // state before subscribers see the event.
            OnActivated(e);
            Activated?.Invoke(sender, e);
        }
        #endregion

        #region Deactivated
        /// <summary>
        /// Event create whenever the component is goes to the deactivate state.
        /// </summary>
        public event EventHandler Deactivated;

        /// <summary>
        /// Raises the Deactivated event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        protected virtual void OnDeactivated(EventArgs e)
        {
        }

        /// <summary>
        /// Calls all event handlers that are registered for this event.
        /// </summary>
        /// <param name="sender">The object which raised the event.</param>
        /// <param name="e">An EventArgs that contains the event data.</param>
        public virtual void InvokeDeactivated(object sender, EventArgs e)
        {
            // As with activation, the derived tool's hook runs before subscribed handlers.
            OnDeactivated(e);
            Deactivated?.Invoke(sender, e);
        }
        #endregion
        #endregion

		#region Methods
        /// <summary>
        /// Activates this tool.
        /// </summary>
        public virtual void Activate()
		{
            // The Active check means repeated Activate calls raise Activated only once; the rest
            // of the body still runs each time, so the toolbox reset, button check and cursor
            // update are repeated.
            if (!Active) InvokeActivated(this, EventArgs.Empty);

            // Resetting the toolbox comes before Active is set, so if the reset calls Reset on
            // this tool as well, this tool is switched on again afterwards and stays the current
            // one.
            Designer.InvokeResetingToolbox();
            Active = true;

            if (Button != null) Button.Checked = true;

            Designer.CurrentTool = this;

			// Both page views are checked because the cursor can only be set once a page is shown;
			// otherwise activation leaves the cursor unchanged.
			if (Designer.PageView != null && Designer.CurrentPageView != null)
				Designer.CurrentPageView.View.Cursor= GetCursor();
		}

        /// <summary>
        /// Deactivates this tool.
        /// </summary>
        public virtual void Reset()
		{
            // Deactivated is raised only on a change from active to inactive; calling Reset on an
            // inactive tool only clears the flag and the button.
            if (Active) InvokeDeactivated(this, EventArgs.Empty);
            
            Active = false;

            if (Button != null) Button.Checked = false;
		}

        /// <summary>
        /// Returns associated with this tool mouse cursor.
        /// </summary>
        public virtual System.Windows.Forms.Cursor GetCursor()
		{
			return System.Windows.Forms.Cursors.Default;
		}

        /// <summary>
        /// Returns information which displays in the status bar component of the report designer.
        /// </summary>
        public virtual string GetStatusBarInformation()
		{
            StiPageViewControl pageView = Designer.CurrentPageView;
            // With no page view open, the status bar shows no coordinates.
            if (pageView == null) return string.Empty;

            // The screen position of the pointer is turned into view coordinates, and then into
            // page units by the designer.
            System.Drawing.Point pos = pageView.View.PointToClient(System.Windows.Forms.Cursor.Position);
            double x = Designer.XToPage(pos.X);
            double y = Designer.YToPage(pos.Y);
            // The F format gives two decimal places in the current culture, for example "X:12.50
            // Y:3.00 ", with a trailing space after the Y value.
            return $"X:{x:F} Y:{y:F} ";
		}

        /// <summary>
        /// Shows the information of the tool in the status bar of the designer.
        /// </summary>
        public virtual void SetStatusBar()
        {
            if (Designer?.sbpLocation != null)
                Designer.sbpLocation.Text = GetStatusBarInformation();
        }

        /// <summary>
        /// It is executed when user click on the button on the toolbox of report designer.
        /// </summary>
        public virtual void OnButtonClick(object sender, EventArgs e)
		{
			Activate();
		}

        /// <summary>
        /// It is executed when user click the left mouse button.
        /// </summary>
        public virtual void OnClick(object sender, EventArgs e)
		{
			// These mouse handlers assume a current page view exists and do not check it for null.
			Designer.CurrentPageView.View.Cursor = GetCursor();
		}

        /// <summary>
        /// It is executed when object is dragged into form's client area.
        /// </summary>
        public virtual void OnDragEnter(object sender, System.Windows.Forms.DragEventArgs e)
		{
			// Any dragged object is accepted as a copy by default; tools that accept only certain
			// data should override this.
			e.Effect = System.Windows.Forms.DragDropEffects.Copy;
		}

        /// <summary>
        /// It is executed when object is dragged out of form's client area.
        /// </summary>
        public virtual void OnDragLeave(object sender, EventArgs e)
		{
		}

        /// <summary>
        /// It is executed when object is dropped into form's client area.
        /// </summary>
        public virtual void OnDragDrop(object sender, System.Windows.Forms.DragEventArgs e)
		{
		}

        /// <summary>
        /// It is executed when user double-clicks a mouse button.
        /// </summary>
        /// <returns>true if designer must enter in edit mode of report object, otherwise false.</returns>
        public virtual bool OnDoubleClick(object sender, EventArgs e)
		{
			// By default a double-click does not put the designer into edit mode.
			return false;
		}

        /// <summary>
        /// It is executed when the mouse pointer is over a form and it is pressed left mouse button.
        /// </summary>
        public virtual void OnMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Designer.CurrentPageView.View.Cursor = GetCursor();
		}

        /// <summary>
        /// It is executed when user moves the mouse pointer while it is over a form.
        /// </summary>
        public virtual void OnMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Designer.InvokeRefreshStatusBar();
            // The select tool is skipped here, so it can set its own cursor, for example over a
            // component edge, without it being overwritten on every move.
            if (!(this is StiSelectToolService)) Designer.CurrentPageView.View.Cursor = GetCursor();
		}

        /// <summary>
        /// It is executed when releases the left mouse button.
        /// </summary>
        public virtual void OnMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			Designer.CurrentPageView.View.Cursor = GetCursor();
		}
		#endregion
		
        #region Properties
        public virtual System.Windows.Forms.Keys Shortcut
        {
            get
            {
                // No keyboard shortcut unless a derived tool overrides this.
                return System.Windows.Forms.Keys.None;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is active.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is active; otherwise, <c>false</c>.
        /// </value>
        public virtual bool Active 
        { 
            get;
            // Only Activate and Reset change this flag, so it always follows their calls.
            private set;
        }

        /// <summary>
        /// Gets or sets a reference to a button on the ToolBox.
        /// </summary>
        /// <value>
        /// A reference to a button on the ToolBox.
        /// </value>
        public Stimulsoft.Controls.Win.DotNetBar.ButtonItem Button
        { get; set; }
        #endregion
    }
}
