/*
 * Embeds the report designer, itself a form, as a child control inside another window. The
 * constructor turns off top-level behaviour, borders and the sizing grip, and sets main-menu
 * visibility from the main-menu service. Docking is applied by hand: setting Dock, changing
 * parent, resizing this control and resizing the parent all call FillDock. FillDock asks
 * GetDockRegion for the space left by sibling controls docked before this one and sets the bounds
 * to match. On first paint the saved toolbar visibility is restored, and Form properties are
 * hidden from the property grid and serialization.
 */
#region Using directives

using System;
using System.Drawing;
using System.Drawing.Design;
using System.Resources;
using System.Data.Common;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Design.Toolbars;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;

#endregion

namespace Stimulsoft.Report.Design
{
	/// <summary>
	/// Summary description for StiDesignerControl.
	/// </summary>
	[ToolboxBitmap(typeof(StiDesignerControl), "Toolbox.StiDesignerControlNet2.bmp")]	
	[ToolboxItem(true)]
	[Designer(typeof(StiDesignerControlDesigner))]
	public class StiDesignerControl : StiDesigner
	{
        #region Fields
        /// <summary>
        /// Parent whose SizeChanged event is currently subscribed, kept so the handler can be
        /// detached when the control moves to another parent.
        /// </summary>
        private Control prevParent;
        /// <summary>
        /// True until the first OnPaint has restored toolbar visibility; cleared there so that work
        /// runs once.
        /// </summary>
        private bool firstPaint = true;
        #endregion

        #region Properties
        public override DockStyle Dock
        {
            get
            {
                return base.Dock;
            }
            set
            {
                base.Dock = value;

                // Setting Dock recomputes the bounds at once from the parent's free area.
                FillDock();
            }
        }

        /// <summary>
        /// Always reports true, and assignments are ignored, so toolbars stay locked in the
        /// embedded designer.
        /// </summary>
        public override bool LockToolbars
        {
            get
            {
                return true;
            }
            set 
            {
            }
        }
        
        /// <summary>
        /// Reflects panelMainMenu visibility directly; the constructor sets the starting value from
        /// the main-menu service, so it may start false.
        /// </summary>
        [Category("Layout")]
        [Description("Gets or sets value which indicates that main menu is present or no on control.")]
        [DefaultValue(true)]
        public bool ShowMainMenu
        {
            get
            {
                return this.panelMainMenu.Visible;
            }
            set
            {
                this.panelMainMenu.Visible = value;
            }
        }
        #endregion

        /// <summary>
        /// Walks the parent's children in collection order up to this control and removes from the
        /// parent's client rectangle the strip each docked sibling takes. With an 800x600 parent, a
        /// Top sibling 30 high and then a Left sibling 200 wide, the result is X 200, Y 30, 600 by
        /// 570. Returns Rectangle.Empty without a parent, which makes FillDock do nothing.
        /// </summary>
        private Rectangle GetDockRegion()
        {
            if (this.Parent == null)
                return Rectangle.Empty;

            Rectangle clientRect = this.Parent.ClientRectangle;

            foreach (Control ctrl in this.Parent.Controls)
            {
                // Siblings after this control in the collection do not reduce its region.
                if (ctrl == this) break;

                switch (ctrl.Dock)
                {
                    case DockStyle.Bottom:
                        clientRect.Height -= ctrl.Height;
                        break;

                    case DockStyle.Right:
                        clientRect.Width -= ctrl.Width;
                        break;

                    case DockStyle.Top:
                        clientRect.Y += ctrl.Height;
                        clientRect.Height -= ctrl.Height;
                        break;

                    case DockStyle.Left:
                        clientRect.X += ctrl.Width;
                        clientRect.Width -= ctrl.Width;
                        break;

                    case DockStyle.Fill:
                        clientRect.Width -= ctrl.Width / 2;
                        clientRect.Height -= ctrl.Height / 2;
                        break;
                }
            }
            return clientRect;
        }

		/// <summary>
		/// Lays out the inherited designer panels and adds them to Controls; BeginInit/EndInit on
		/// the two status bar panels and SuspendLayout/ResumeLayout(false) batch the changes so no
		/// layout pass runs while properties are set.
		/// </summary>
		private void InitializeComponent()
		{
			ResourceManager resources = new ResourceManager(typeof(StiDesignerControl));
            ((System.ComponentModel.ISupportInitialize)(this.sbpUnit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbpLocation)).BeginInit();
            this.SuspendLayout();
            // 
            // TabControl
            // 
            this.TabControl.Location = new System.Drawing.Point(26, 160);
            this.TabControl.Size = new System.Drawing.Size(89, 0);
            this.TabControl.Visible = true;
            // 
            // sbDesigner
            // 
            this.sbDesigner.Location = new System.Drawing.Point(0, -48);
            this.sbDesigner.Size = new System.Drawing.Size(115, 27);
            this.sbDesigner.Visible = true;
            // 
            // PanelToolBars
            // 
            this.PanelToolBars.Location = new System.Drawing.Point(0, 20);
            this.PanelToolBars.Size = new System.Drawing.Size(115, 140);
            this.PanelToolBars.Visible = true;
            this.DockingManager.ShowingUndocked = true;
            // 
            // pnToolbox
            // 
            this.pnToolbox.Location = new System.Drawing.Point(0, 160);
            this.pnToolbox.Size = new System.Drawing.Size(26, 0);
            this.pnToolbox.Visible = true;
            // 
            // panelMainMenu
            // 
            this.panelMainMenu.Size = new System.Drawing.Size(115, 20);
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(115, -21);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                           this.TabControl,
                                                                           this.pnToolbox,
                                                                           this.sbDesigner,
                                                                           this.PanelToolBars,
                                                                           this.panelMainMenu});
            this.Name = "StiDesignerControl";
            this.Text = "-Designer";
            this.WindowState = System.Windows.Forms.FormWindowState.Normal;
            ((System.ComponentModel.ISupportInitialize)(this.sbpUnit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.sbpLocation)).EndInit();
            this.ResumeLayout(false);
		}

        /// <summary>
        /// Edge styles keep the control's own size across the docked edge and stretch along it,
        /// while Fill takes the whole region. With region 200,30,600,570, Dock Bottom and a height
        /// of 100, the bounds become 200,500,600,100. None has no case and leaves the bounds alone.
        /// </summary>
        private void FillDock()
        {
            Rectangle region = GetDockRegion();
            if (!region.IsEmpty)
                switch (this.Dock)
                {
                    case DockStyle.Bottom:
                        this.SetBounds(region.X, region.Bottom - this.Height, region.Width, this.Height);
                        break;

                    case DockStyle.Right:
                        this.SetBounds(region.Right - this.Width, region.Y, this.Width, region.Height);
                        break;

                    case DockStyle.Top:
                        this.SetBounds(region.X, region.Y, region.Width, this.Height);
                        break;

                    case DockStyle.Left:
                        this.SetBounds(region.X, region.Y, this.Width, region.Height);
                        break;

                    case DockStyle.Fill:
                        this.SetBounds(region.X, region.Y, region.Width, region.Height);
                        break;
                }
        }		

		#region Hide Base Properties of the Form class
		/// <summary>
		/// These Form properties only pass through to the base class; the attributes hide them from
		/// the property grid and stop the designer from serializing them for the embedded control.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new FormBorderStyle FormBorderStyle
		{
			get
			{
				return base.FormBorderStyle;
			}
			set
			{
				base.FormBorderStyle = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new Image BackgroundImage
		{
			get
			{
				return base.BackgroundImage;
			}
			set
			{
				base.BackgroundImage = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new FormStartPosition StartPosition
		{
			get
			{
				return base.StartPosition;
			}
			set
			{
				base.StartPosition = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new FormWindowState WindowState
		{
			get
			{
				return base.WindowState;
			}
			set
			{
				base.WindowState = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new IButtonControl CancelButton
		{
			get
			{
				return base.CancelButton;
			}
			set
			{
				base.CancelButton = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new IButtonControl AcceptButton
		{
			get
			{
				return base.AcceptButton;
			}
			set
			{
				base.AcceptButton = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new bool KeyPreview
		{
			get
			{
				return base.KeyPreview;
			}
			set
			{
				base.KeyPreview = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new bool AllowTransparency
		{
			get
			{
				return base.AllowTransparency;
			}
			set
			{
				base.AllowTransparency = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new bool ShowInTaskbar
		{
			get
			{
				return base.ShowInTaskbar;
			}
			set
			{
				base.ShowInTaskbar = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new SizeGripStyle SizeGripStyle
		{
			get
			{
				return base.SizeGripStyle;
			}
			set
			{
				base.SizeGripStyle = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new Color TransparencyKey
		{
			get
			{
				return base.TransparencyKey;
			}
			set
			{
				base.TransparencyKey = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new double Opacity
		{
			get
			{
				return base.Opacity;
			}
			set
			{
				base.Opacity = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new bool MinimizeBox
		{
			get
			{
				return base.MinimizeBox;
			}
			set
			{
				base.MinimizeBox = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new bool MaximizeBox
		{
			get
			{
				return base.MaximizeBox;
			}
			set
			{
				base.MaximizeBox = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new bool ControlBox
		{
			get
			{
				return base.ControlBox;
			}
			set
			{
				base.ControlBox = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new bool HelpButton
		{
			get
			{
				return base.HelpButton;
			}
			set
			{
				base.HelpButton = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new bool TopMost
		{
			get
			{
				return base.TopMost;
			}
			set
			{
				base.TopMost = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new bool IsMdiContainer
		{
			get
			{
				return base.IsMdiContainer;
			}
			set
			{
				base.IsMdiContainer = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new Icon Icon
		{
			get
			{
				return base.Icon;
			}
			set
			{
				base.Icon = value;
			}
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public new MainMenu Menu
		{
			get
			{
				return base.Menu;
			}
			set
			{
				base.Menu = value;
			}
		}
		#endregion

        /// <summary>
        /// After the base disposal, Closed is raised with empty arguments so handlers attached to
        /// the designer's Closed event run when the embedded control is disposed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            this.OnClosed(EventArgs.Empty);
        }
        
        #region Methods.overrided
        protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint (e);
			// On the first paint only, the control is forced visible and each toolbar gets the
			// visibility stored under its service's type name in ToolbarsVisibleStates; a missing
			// or non-bool entry shows the toolbar.
			if (this.firstPaint)
			{
				if (!this.Visible) this.Visible = true;
                StiService[] services = StiToolbarService.GetToolbarServices(this);
                foreach (StiToolbarService service in services)
                {
                    object val = this.ToolbarsVisibleStates[service.GetType().ToString()];
                    if (val is bool)
                    {
                        service.ToolBar.Visible = (bool)val;
                    }
                    else
                    {
                        service.ToolBar.Visible = true;
                    }
                }
                                                                                    
				// Cleared before InvokeOrderToolbars so later paints skip this block.
				this.firstPaint = false;
                InvokeOrderToolbars();
			}
		}

        protected override void OnParentChanged(EventArgs e)
        {
            base.OnParentChanged(e);
            // The embedded designer is visible only while it has a parent.
            if (this.Parent != null)
            {
                this.Visible = true;
            }
            else
            {
                this.Visible = false;
            }

            // The handler moves from the old parent to the new one before prevParent is updated;
            // otherwise a former parent would keep calling FillDock on this control.
            if (this.prevParent != null)
                this.prevParent.SizeChanged -= new EventHandler(OnSizeChanged);

            if (this.Parent != null)
                this.Parent.SizeChanged += new EventHandler(OnSizeChanged);

            this.prevParent = this.Parent;

            // Fits to the new parent's free area; with no parent the region is empty and nothing
            // moves.
            FillDock();
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            base.OnSizeChanged(e);

            // Any resize of this control re-applies the docked bounds, so a size set from outside
            // is replaced by the dock layout.
            FillDock();
        }

		/// <summary>
		/// Handler for the parent's SizeChanged, attached in OnParentChanged; it shares the
		/// override's name but has a different signature.
		/// </summary>
		private void OnSizeChanged(object sender, EventArgs e)
		{
			this.FillDock();
		}
        #endregion

        #region Constructors
        /// <summary>
        /// Creates a designer with no report; the null is passed on to the main constructor and to
        /// StiDictionary.DoAutoSynchronize.
        /// </summary>
        public StiDesignerControl() :
            this(null)
        {
        }

        public StiDesignerControl(StiReport report) :
            base(report)
        {
            StiDictionary.DoAutoSynchronize(report);
            // TopLevel false lets this form be added to another control's Controls collection;
            // borders and the sizing grip are removed because the host window provides the frame.
            this.TopLevel = false;
            this.TopMost = false;
            this.FormBorderStyle = FormBorderStyle.None;
            this.Visible = true;
            this.sbDesigner.SizingGrip = false;
            StiMainMenuService menuService = StiMainMenuService.GetService(this);
            // The main menu panel is shown only when the service is enabled and at least one of
            // its File, Edit, View, Tools or Help menus is set to show.
            this.panelMainMenu.Visible = menuService.ServiceEnabled && (menuService.ShowFile || menuService.ShowEdit || menuService.ShowView || menuService.ShowTools || menuService.ShowHelp);
            // The designer icon is loaded only outside design mode.
            if (!DesignMode)
            {
                this.Icon = StiAppIcons.GetDesignerIcon();
            }
        }
        #endregion
	}
}
