#region Using directives
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;

using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
#endregion

namespace Stimulsoft.Report.Design
{
	#region StiDesignerInitService
	/// <summary>
	/// The class describes services which must be initialized in a component of a designer.
	/// </summary>
    [StiServiceCategoryBitmap(typeof(Stimulsoft.Report.Design.StiDesignerInitService), "Stimulsoft.Report.Design.Bmp.ContextTools.Design.bmp")]
	public abstract class StiDesignerInitService : StiService
	{
		/// <summary>
		/// Gets a description of a group of services.
		/// </summary>
		public override string ServiceCategory
		{
			get
			{
				return StiLocalization.Get("Services", "categoryDesigner");
			}
		}

		#region Fields
		private StiDesigner designer;
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets a reference to a designer instance.
		/// </summary>
		public virtual StiDesigner Designer
		{
			get 
			{
				return designer;
			}
			set
			{
				designer = value;
			}			
		}

		/// <summary>
		/// Gets or sets a report instance which is in a designer.
		/// </summary>
		public virtual StiReport Report
		{
			get 
			{
				// Designer must be set first. After Dispose or before Init it is null, and this
				// throws NullReferenceException.
				return Designer.Report;
			}
			set
			{
				// Like the getter, this needs a non-null Designer.
				Designer.Report = value;
			}
		}
		#endregion

		#region Methods
        /// <summary>
		/// Starts localization.
		/// </summary>
		public virtual void Localize()
		{
		}

		/// <summary>
		/// Init designer to service.
		/// </summary>
		/// <param name="designer">Designer to init.</param>
		public virtual void Init(StiDesigner designer)
		{
			// The designer is set before Dispose so that an overriding Dispose can still reach it.
			// Base Dispose clears it, so it is assigned again afterwards. Without the second
			// assignment the service would end Init with no designer.
			this.designer = designer;
			this.Dispose();
			this.designer = designer;

		}

		/// <summary>
		/// Frees resources.
		/// </summary>
		public virtual void Dispose()
		{
			// This goes through the virtual Designer setter, so an override of that property also
			// sees the clear.
			this.Designer = null;
		}
		#endregion
	}
	#endregion
}

namespace Stimulsoft.Report.Design.Tools
{
	#region StiToolService
	/// <summary>
	/// The class describes a service allowing to have switching mode of adding of components into a report.
	/// </summary>
	[Stimulsoft.Report.Components.StiToolbox(true)]
	[Stimulsoft.Base.Services.StiServiceCategoryBitmap(typeof(Stimulsoft.Report.Design.Tools.StiToolService), "Stimulsoft.Report.Design.Bmp.Tools.ToolBox.bmp")]
	public abstract class StiToolService : StiDesignerInitService
	{
		/// <summary>
		/// Gets a value indicating a position of a service in a group of services.
		/// </summary>
		public abstract int Position { get;}

		/// <summary>
		/// Gets a description of a group of services.
		/// </summary>
		public sealed override string ServiceCategory
		{
			get
			{
				// Sealed, so all tools share the toolbox category title.
				return StiLocalization.Get("Toolbox", "title");
			}
		}

		/// <summary>
		/// Gets a type of a service.
		/// </summary>
		public sealed override Type ServiceType
		{
			get
			{
				// Sealed, so every tool registers under one service type regardless of the
				// subclass.
				return typeof(StiToolService);
			}
		}
		
		/// <summary>
		/// Occurs when a tool is activated.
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
		/// Invokes the Activated event.
		/// </summary>
		/// <param name="sender">A tool.</param>
		/// <param name="e">An System.EventArgs that contains the event data.</param>
		public virtual void InvokeActivated(object sender, EventArgs e)
		{
			// The protected OnActivated override runs before any subscribed handlers.
			OnActivated(e);
			// The null check skips raising the event when nothing is subscribed.
			if (Activated != null)Activated(sender, e);
		}

		/// <summary>
		/// Occurs when a tool is deactivated.
		/// </summary>		
		public event EventHandler Deactivated;

		/// <summary>
		/// Raises the Deactivated event.
		/// </summary>
		/// <param name="e">An System.EventArgs that contains the event data.</param>
		protected virtual void OnDeactivated(EventArgs e)
		{
		}

		/// <summary>
		/// Invokes the Deactivated event.
		/// </summary>
		/// <param name="sender">A tool.</param>
		/// <param name="e">An System.EventArgs that contains the event data.</param>
		public virtual void InvokeDeactivated(object sender, EventArgs e)
		{
			// The protected OnDeactivated override runs before any subscribed handlers.
			OnDeactivated(e);
			if (Deactivated != null)Deactivated(sender, e);
		}


		/// <summary>
		/// Activates a tool.
		/// </summary>
		public virtual void Activate()
		{
			// Activated is raised only on the switch from inactive to active, so repeated Activate
			// calls do not raise it again. It runs before the toolbox reset and before active is
			// set, so handlers still read Active as false.
			if (!this.active)
			{
				this.InvokeActivated(this, EventArgs.Empty);
			}
			// The toolbox reset comes before this tool marks itself active and pushes its button.
			this.Designer.InvokeResetingToolbox();
			this.active = true;
			// Button must be assigned before Activate, or this throws NullReferenceException.
			this.button.Pushed = true;
			// The designer's current tool is switched only after this tool's own state and button
			// are updated.
			this.Designer.CurrentTool = this;
            // With no current page view, only the cursor update is skipped. The tool still becomes
            // the designer's current tool.
            if (Designer.PageView.GetCurrentPageView() != null)
            {
                Designer.PageView.GetCurrentPageView().View.Cursor = this.GetCursor();
            }
		}

		/// <summary>
		/// Resets state of a tool.
		/// </summary>
		public virtual void Reset()
		{
			// Deactivated is raised only if the tool was active, so Reset on an inactive tool
			// raises nothing but still clears the button.
			if (this.active)
			{
				this.InvokeDeactivated(this, EventArgs.Empty);
			}
			this.active = false;
			// Button must be non-null here, just as in Activate.
			this.button.Pushed = false;
		}

		/// <summary>
		/// Gets a cursor for this tool.
		/// </summary>
		public virtual Cursor GetCursor()
		{
			return Cursors.Default;
		}

		/// <summary>
		/// Sets a status string.
		/// </summary>
		public virtual void SetStatusBar()
		{
			// Unlike Activate, this does not check for a missing current page view. It assumes one
			// exists whenever the mouse moves over a page.
			Point pt = Designer.PageView.GetCurrentPageView().View.PointToClient(Control.MousePosition);
			double x = StiConvert.XToPage(Designer, pt.X);
			double y = StiConvert.YToPage(Designer, pt.Y);
			// F formatting gives two decimals in the current culture. For example, x = 12.5 and y
			// = 3 show as "X:12.50  Y:3.00 ", with a trailing space.
			Designer.sbpLocation.Text = string.Format("{0}:{1:F}  {2}:{3:F} ", "X", x, "Y", y);
		}	

		/// <summary>
		/// Occurs when a tool button has clicked.
		/// </summary>
		/// <param name="sender">A tool which  has clicked.</param>
		/// <param name="e">An System.EventArgs that contains the event data.</param>
		public virtual void OnButtonClick(object sender, EventArgs e)
		{
			this.Activate();
		}

		/// <summary>
		/// Occurs when mouse click happened in a page.
		/// </summary>
		/// <param name="sender">A designer.</param>
		/// <param name="e">An System.EventArgs that contains the event data.</param>
		public virtual void OnClick(object sender, EventArgs e)
		{
			Designer.PageView.GetCurrentPageView().View.Cursor = this.GetCursor();
		}

		/// <summary>
		/// Occurs when a control dragged over a page.
		/// </summary>
		/// <param name="sender">A designer.</param>
		/// <param name="e">An System.Windows.Forms.DragEventArgs that contains the event data.</param>
		public virtual void OnDragEnter(object sender, DragEventArgs e)
		{
			// Every drag entering the page is accepted as a copy, whatever data it carries.
			// Derived tools can narrow this.
			e.Effect = DragDropEffects.Copy;
		}

		/// <summary>
		/// Occurs when a control comes out past borders of a page.
		/// </summary>
		/// <param name="sender">A designer.</param>
		/// <param name="e">An System.EventArgs that contains the event data.</param>
		public virtual void OnDragLeave(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Occurs when a dragging control dropped over a page.
		/// </summary>
		/// <param name="sender">A designer.</param>
		/// <param name="e">An System.Windows.Forms.DragEventArgs that contains the event data.</param>
		public virtual void OnDragDrop(object sender, DragEventArgs e)
		{
		}

		/// <summary>
		/// Occurs when double click happened in a page.
		/// </summary>
		/// <param name="sender">A designer.</param>
		/// <param name="e">An System.EventArgs that contains the event data.</param>
		public virtual void OnDoubleClick(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Occurs when mouse down event happened in a page.
		/// </summary>
		/// <param name="sender">A designer.</param>
		/// <param name="e">An System.Windows.Forms.MouseEventArgs that contains the event data.</param>
		public virtual void OnMouseDown(object sender, MouseEventArgs e)
		{
			Designer.PageView.GetCurrentPageView().View.Cursor = this.GetCursor();
		}

		/// <summary>
		/// Occurs when mouse move event happened in a page.
		/// </summary>
		/// <param name="sender">A designer.</param>
		/// <param name="e">An System.Windows.Forms.MouseEventArgs that contains the event data.</param>
		public virtual void OnMouseMove(object sender, MouseEventArgs e)
		{
			this.SetStatusBar();
            // The select tool is left out here, so the cursor it sets is not overwritten on every
            // move. The status bar is still updated for all tools.
            if (!(this is StiSelectToolService))
            {
                Designer.PageView.GetCurrentPageView().View.Cursor = this.GetCursor();
            }
		}

		/// <summary>
		/// Occurs when mouse up event happened in a page.
		/// </summary>
		/// <param name="sender">A designer.</param>
		/// <param name="e">An System.Windows.Forms.MouseEventArgs that contains the event data.</param>
		public virtual void OnMouseUp(object sender, MouseEventArgs e)
		{
			Designer.PageView.GetCurrentPageView().View.Cursor = this.GetCursor();
		}

		#region Fields
		private bool active;
		private StiToolButton button;
		#endregion

		#region Properties
		/// <summary>
		/// Gets a shortcut key of a service for a tool.
		/// </summary>
		public virtual Keys Shortcut
		{
			get
			{
				// By default a tool has no shortcut key.
				return Keys.None;
			}
		}

		/// <summary>
		/// Gets a value indicating that a tool is active.
		/// </summary>
		public virtual bool Active
		{
			get
			{
				return this.active;
			}
		}

		/// <summary>
		/// Gets or sets a reference to a button a tool.
		/// </summary>
		public StiToolButton Button
		{
			get 
			{
				return button;
			}
			set
			{
				button = value;
			}
		}
		#endregion

		#region Methods
		/// <summary>
		/// A new implementation of the Init method
		/// </summary>
		/// <param name="designer">Designer to init.</param>
		public override void Init(StiDesigner designer)
		{
			// This only forwards to the base Init, so Dispose is still called between the two
			// designer assignments.
			base.Init(designer);
		}
		#endregion
	}
	#endregion
}
