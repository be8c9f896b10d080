/*
 * Keeps a designer toolbar of six push buttons in step with the dock style of the report's current
 * page, and writes a button click back to that page. Init builds the image list and whichever
 * buttons the Show flags allow, then hooks Refresh to the designer's RefreshDesigner event.
 * Refresh reads the page's dock style and enables and presses the matching button, or disables
 * them all when there is no dock style. A click, direct or through an Invoke method, saves an undo
 * step, presses only its own button through PushOnly, and then SetDockStyle turns the pressed
 * button back into a DockStyle for the page. A button field stays null when its button is hidden
 * and after Dispose, so every method checks the fields before use.
 */
#region Using directives
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using Stimulsoft.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Report;
#endregion

namespace Stimulsoft.Report.Design.Toolbars
{
	/// <summary>
	/// Provides service for DockStyle toolbar.
	/// </summary>
	public class StiDockStyleToolbarService : StiToolbarService
	{
		#region Methods.Refresh
		/// <summary>
		/// Runs on every RefreshDesigner event once Init has subscribed it. It does nothing while
		/// the toolbar is hidden, so a hidden toolbar can hold stale button states until it is
		/// shown and refreshed again.
		/// </summary>
		private void Refresh(object sender, EventArgs e)
		{
            if (this.ToolBar.Visible)
			{
				// A null Report gives a null dock style too, so with no report loaded the else
				// branch disables every button.
				object dockStyle = this.Report != null ? this.Report.GetCurrentPage().GetDockStyle() : null;
                if (dockStyle != null)
                {
                    // Layout is suspended so that the enable and push changes below are laid out
                    // once, at ResumeLayout.
                    this.ToolBar.SuspendLayout();

                    // GetDockStyle returns a boxed value, which is unboxed here only after the
                    // null check above.
                    DockStyle ds = (DockStyle)dockStyle;

                    // Each button is enabled again in case an earlier refresh disabled it. Every
                    // property is assigned only when it differs, so buttons that already hold the
                    // right value are left untouched.
                    if (this.tbDockStyleBottom != null && !this.tbDockStyleBottom.Enabled)
                        this.tbDockStyleBottom.Enabled = true;

                    if (this.tbDockStyleLeft != null && !this.tbDockStyleLeft.Enabled)
                        this.tbDockStyleLeft.Enabled = true;

                    if (this.tbDockStyleTop != null && !this.tbDockStyleTop.Enabled)
                        this.tbDockStyleTop.Enabled = true;

                    if (this.tbDockStyleRight != null && !this.tbDockStyleRight.Enabled)
                        this.tbDockStyleRight.Enabled = true;

                    if (this.tbDockStyleNone != null && !this.tbDockStyleNone.Enabled)
                        this.tbDockStyleNone.Enabled = true;

                    if (this.tbDockStyleFill != null && !this.tbDockStyleFill.Enabled)
                        this.tbDockStyleFill.Enabled = true;


                    // Each button is pressed exactly when ds equals its own style, so one button
                    // ends up pressed. For example, ds = Left presses Left and releases the other
                    // five.
                    if (this.tbDockStyleBottom != null && this.tbDockStyleBottom.Pushed != (ds == DockStyle.Bottom))
                        this.tbDockStyleBottom.Pushed = ds == DockStyle.Bottom;

                    if (this.tbDockStyleTop != null && this.tbDockStyleTop.Pushed != (ds == DockStyle.Top))
                        this.tbDockStyleTop.Pushed = ds == DockStyle.Top;

                    if (this.tbDockStyleLeft != null && this.tbDockStyleLeft.Pushed != (ds == DockStyle.Left))
                        this.tbDockStyleLeft.Pushed = ds == DockStyle.Left;

                    if (this.tbDockStyleRight != null && this.tbDockStyleRight.Pushed != (ds == DockStyle.Right))
                        this.tbDockStyleRight.Pushed = ds == DockStyle.Right;

                    if (this.tbDockStyleFill != null && this.tbDockStyleFill.Pushed != (ds == DockStyle.Fill))
                        this.tbDockStyleFill.Pushed = ds == DockStyle.Fill;

                    if (this.tbDockStyleNone != null && this.tbDockStyleNone.Pushed != (ds == DockStyle.None))
                        this.tbDockStyleNone.Pushed = ds == DockStyle.None;

                    this.ToolBar.ResumeLayout();
                }
                else
                {
                    // No dock style is available, so every button is disabled; their Pushed states
                    // are left as they were.
                    this.ToolBar.SuspendLayout();

                    if (this.tbDockStyleBottom != null && this.tbDockStyleBottom.Enabled)
                        this.tbDockStyleBottom.Enabled = false;

                    if (this.tbDockStyleLeft != null && this.tbDockStyleLeft.Enabled)
                        this.tbDockStyleLeft.Enabled = false;

                    if (this.tbDockStyleTop != null && this.tbDockStyleTop.Enabled)
                        this.tbDockStyleTop.Enabled = false;

                    if (this.tbDockStyleRight != null && this.tbDockStyleRight.Enabled)
                        this.tbDockStyleRight.Enabled = false;

                    if (this.tbDockStyleNone != null && this.tbDockStyleNone.Enabled)
                        this.tbDockStyleNone.Enabled = false;

                    if (this.tbDockStyleFill != null && this.tbDockStyleFill.Enabled)
                        this.tbDockStyleFill.Enabled = false;

                    this.ToolBar.ResumeLayout();
                }
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Gets or sets value which indicates that toolbar button for Fill style should be shown.
		/// </summary>
		[StiServiceParam]
		[StiCategory("Parameters")]
		[Browsable(false)]
		[DefaultValue(true)]
		public bool ShowDockStyleFill
		{
			get
			{
				return this.showDockStyleFill;
			}
			set
			{
				this.showDockStyleFill = value;
			}
		}

		/// <summary>
		/// Gets or sets value which indicates that toolbar button for None style should be shown.
		/// </summary>
		[StiServiceParam]
		[StiCategory("Parameters")]
		[Browsable(false)]
		[DefaultValue(true)]
		public bool ShowDockStyleNone
		{
			get
			{
				return this.showDockStyleNone;
			}
			set
			{
				this.showDockStyleNone = value;
			}
		}

		/// <summary>
		/// Gets or sets value which indicates that toolbar button for Top style should be shown.
		/// </summary>
		[StiServiceParam]
		[StiCategory("Parameters")]
		[Browsable(false)]
		[DefaultValue(true)]
		public bool ShowDockStyleTop
		{
			get
			{
				return this.showDockStyleTop;
			}
			set
			{
				this.showDockStyleTop = value;
			}
		}

		/// <summary>
		/// Gets or sets value which indicates that toolbar button for Left style should be shown.
		/// </summary>
		[StiServiceParam]
		[StiCategory("Parameters")]
		[Browsable(false)]
		[DefaultValue(true)]
		public bool ShowDockStyleLeft
		{
			get
			{
				return this.showDockStyleLeft;
			}
			set
			{
				this.showDockStyleLeft = value;
			}
		}

		/// <summary>
		/// Gets or sets value which indicates that toolbar button for Bottom style should be shown.
		/// </summary>
		[StiServiceParam]
		[StiCategory("Parameters")]
		[Browsable(false)]
		[DefaultValue(true)]
		public bool ShowDockStyleBottom
		{
			get
			{
				return this.showDockStyleBottom;
			}
			set
			{
				this.showDockStyleBottom = value;
			}
		}

		/// <summary>
		/// Gets or sets value which indicates that toolbar button for Right style should be shown.
		/// </summary>
		[StiServiceParam]
		[StiCategory("Parameters")]
		[Browsable(false)]
		[DefaultValue(true)]
		public bool ShowDockStyleRight
		{
			get
			{
				return this.showDockStyleRight;
			}
			set
			{
				this.showDockStyleRight = value;
			}
		}
		#endregion

        #region EventHandlers
		/// <summary>
		/// Each click handler follows the same order: it saves undo state labelled with the
		/// localized style name, presses only this button, then applies the pressed button to the
		/// page.
		/// </summary>
		private void tbDockStyleFill_Click(object sender, EventArgs e)
		{
			// The undo step is saved before SetDockStyle changes the page, so undoing returns to
			// the dock style held before the click.
			this.Designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "DockStyleFill"));
			this.PushOnly(this.tbDockStyleFill);
            this.SetDockStyle();
		}

		private void tbDockStyleNone_Click(object sender, EventArgs e)
		{
			this.Designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "DockStyleNone"));
            this.PushOnly(this.tbDockStyleNone);
            this.SetDockStyle();
        }

		private void tbDockStyleTop_Click(object sender, EventArgs e)
		{
			this.Designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "DockStyleTop"));
			this.PushOnly(this.tbDockStyleTop);
            this.SetDockStyle();
		}

		private void tbDockStyleLeft_Click(object sender, EventArgs e)
		{
			this.Designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "DockStyleLeft"));
			this.PushOnly(this.tbDockStyleLeft);
            this.SetDockStyle();
		}

		private void tbDockStyleBottom_Click(object sender, EventArgs e)
		{
			this.Designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "DockStyleBottom"));
			this.PushOnly(this.tbDockStyleBottom);
            this.SetDockStyle();
		}

		private void tbDockStyleRight_Click(object sender, EventArgs e)
		{
			this.Designer.UndoRedoSave(StiLocalization.Get("PropertyEnum", "DockStyleRight"));
			this.PushOnly(this.tbDockStyleRight);
            this.SetDockStyle();
		}

		/// <summary>
		/// Imitates click on Fill Dock Style button.
		/// </summary>
		public void InvokeDockStyleFill()
		{
			// The handlers never read sender or e, so a null sender is enough to replay a click.
			// The Invoke methods also work when the toolbar is not visible.
			this.tbDockStyleFill_Click (null, EventArgs.Empty);
		}

		/// <summary>
		/// Imitates click on None Dock Style button.
		/// </summary>
		public void InvokeDockStyleNone_Click()
		{
			this.tbDockStyleNone_Click (null, EventArgs.Empty);
		}
		
		/// <summary>
		/// Imitates click on Top Dock Style button.
		/// </summary>
		public void InvokeDockStyleTop_Click()
		{
			this.tbDockStyleTop_Click (null, EventArgs.Empty);
		}
		
		/// <summary>
		/// Imitates click on Left Dock Style button.
		/// </summary>
		public void InvokeDockStyleLeft_Click()
		{
			this.tbDockStyleLeft_Click (null, EventArgs.Empty);
		}
		
		/// <summary>
		/// Imitates click on Bottom Dock Style button.
		/// </summary>
		public void InvokeDockStyleBottom_Click()
		{
			this.tbDockStyleBottom_Click (null, EventArgs.Empty);
		}
		
		/// <summary>
		/// Imitates click on Right Dock Style button.
		/// </summary>
		public void InvokeDockStyleRight()
		{
			this.tbDockStyleRight_Click (null, EventArgs.Empty);
		}
        #endregion

		#region Methods
		/// <summary>
		/// Gets StiDockStyleToolbarService service from default service container.
		/// </summary>
		public static StiDockStyleToolbarService GetService()
		{
			// A null designer makes the overload below search the global service list in StiConfig
			// instead of a designer's own services.
			return GetService(null);
		}
		
		/// <summary>
		/// Gets StiDockStyleToolbarService service from specified service container.
		/// </summary>
		/// <param name="designer">Source ServiceContainer.</param>
		public static StiDockStyleToolbarService GetService(StiDesigner designer)
		{
			// Picks the container: the designer's toolbar services when a designer is given,
			// otherwise the ones in StiConfig.Services.
			StiServiceContainer services = null;
            if (designer != null)
            {
                services = designer.Services.GetServices(typeof(StiToolbarService), false);
            }
            else
            {
                services = StiConfig.Services.GetServices(typeof(StiToolbarService), false);
            }

			foreach (StiToolbarService service in services)
			{
				// The check compares exact types, so a subclass of this service is not returned.
				// The first match is returned, and null means none was registered.
				if (service.GetType() == typeof(StiDockStyleToolbarService))return service as StiDockStyleToolbarService;
			}
			return null;
		}

        /// <summary>
        /// Makes the buttons act as a radio group. Only the button passed in, compared by
        /// reference, ends up pressed, and hidden (null) buttons are skipped.
        /// </summary>
        private void PushOnly(StiToolButton button)
        {
            StiToolButton[] buttons = { this.tbDockStyleFill, this.tbDockStyleNone, this.tbDockStyleTop,
                this.tbDockStyleLeft, this.tbDockStyleBottom, this.tbDockStyleRight };
            foreach (StiToolButton b in buttons)
            {
                if (b != null) b.Pushed = b == button;
            }
        }

        private void SetDockStyle()
        {
            // Without a report nothing is written to the page or refreshed, although the click
            // handler has already saved its undo step.
            if (this.Report == null)
                return;
            
            // None is the fallback, so both a pressed None button and a state where every button
            // is up produce DockStyle.None.
            DockStyle ds = DockStyle.None;

            // The first pushed button in this order wins. A click pushes its own button and
            // releases the others, so only the clicked button is read.
            if (this.tbDockStyleBottom != null && this.tbDockStyleBottom.Pushed)
                ds = DockStyle.Bottom;
            else if (this.tbDockStyleTop != null && this.tbDockStyleTop.Pushed)
                ds = DockStyle.Top;
            else if (this.tbDockStyleLeft != null && this.tbDockStyleLeft.Pushed)
                ds = DockStyle.Left;
            else if (this.tbDockStyleRight != null && this.tbDockStyleRight.Pushed)
                ds = DockStyle.Right;
            else if (this.tbDockStyleFill != null && this.tbDockStyleFill.Pushed)
                ds = DockStyle.Fill;

            // The style is applied only to the current page, the same page that Refresh reads its
            // dock style from.
            this.Report.GetCurrentPage().SetDockStyle(ds);

            // The designer is refreshed and the selection change is announced, so the designer and
            // anything watching the selection pick up the new dock style.
            this.Designer.Refresh();
            this.Designer.InvokeSelectedObjectsChanged();
        }

		/// <summary>
		/// Localizes this toolbar service.
		/// </summary>
		public override void Localize()
		{
			// The toolbar caption and button tooltips are rebuilt from StiLocalization, so they
			// follow a change of UI language.
			base.Localize ();
			if (this.ToolBar != null)
                this.ToolBar.Text = StiLocalization.Get("PropertyMain", "DockStyle");
            
            // Each tooltip is set only for a button that exists, because Init creates a button
            // only when its Show flag is true.
            if (this.tbDockStyleFill != null)
                this.Designer.ToolTip.SetToolTip(this.tbDockStyleFill, StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "DockStyleFill")));

            if (this.tbDockStyleNone != null)
                this.Designer.ToolTip.SetToolTip(this.tbDockStyleNone, StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "DockStyleNone")));

            if (this.tbDockStyleTop != null)
                this.Designer.ToolTip.SetToolTip(this.tbDockStyleTop, StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "DockStyleTop")));

            if (this.tbDockStyleLeft != null)
                this.Designer.ToolTip.SetToolTip(this.tbDockStyleLeft, StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "DockStyleLeft")));

            if (this.tbDockStyleBottom != null)
                this.Designer.ToolTip.SetToolTip(this.tbDockStyleBottom, StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "DockStyleBottom")));

            if (this.tbDockStyleRight != null)
                this.Designer.ToolTip.SetToolTip(this.tbDockStyleRight, StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "DockStyleRight")));
		}

		/// <summary>
		/// Initialize toolbar service by specified designer.
		/// </summary>
		/// <param name="designer">Source designer.</param>
        public override void Init(StiDesigner designer)
		{
			base.Init (designer);


            // The order of the images fixes their indexes: Fill 0, None 1, Top 2, Left 3, Bottom
            // 4, Right 5. These are the indexes passed to Add below, so both lists must change
            // together.
            this.ilDockStyle = new ImageList();
            this.ilDockStyle.ColorDepth = ColorDepth.Depth32Bit;
            this.ilDockStyle.ImageSize = new Size(16, 16);
            this.ilDockStyle.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.DockStyle.Fill.bmp"));
            this.ilDockStyle.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.DockStyle.None.bmp"));
            this.ilDockStyle.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.DockStyle.Top.bmp"));
            this.ilDockStyle.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.DockStyle.Left.bmp"));
            this.ilDockStyle.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.DockStyle.Bottom.bmp"));
            this.ilDockStyle.Images.Add(StiImageUtils.GetImage("Stimulsoft.Report", "Stimulsoft.Report.Design.Bmp.Toolbars.DockStyle.Right.bmp"));


            // Layout stays suspended until every button and separator has been added and the
            // toolbar is placed in the designer panel.
            this.ToolBar = new StiToolBar();
            this.ToolBar.SuspendLayout();
            this.ToolBar.Size = new Size(28, 28);
            this.ToolBar.Text = StiLocalization.Get("PropertyMain", "DockStyle");

            // The Show flags are read only here, so changing one after Init does not add or remove
            // a button from the existing toolbar.
            if (this.ShowDockStyleFill)
            {
                // Add assigns the new button to the field through ref; a button whose flag is
                // false keeps a null field for the service's whole lifetime.
                this.Add(ref this.tbDockStyleFill, this.ilDockStyle, 0, 
                    StiLocalization.Get("PropertyEnum", "DockStyleFill"),
                    new EventHandler(this.tbDockStyleFill_Click));
                this.tbDockStyleFill.Style = ToolBarButtonStyle.PushButton;
                // PushButton with AllowAllUp lets every button be up at once. SetDockStyle reads
                // that state as DockStyle.None.
                this.tbDockStyleFill.AllowAllUp = true;
            }


            if (this.ShowDockStyleNone)
            {
                this.Add(ref this.tbDockStyleNone, this.ilDockStyle, 1,
                    StiLocalization.Get("PropertyEnum", "DockStyleNone"),
                    new EventHandler(this.tbDockStyleNone_Click));
                this.tbDockStyleNone.Style = ToolBarButtonStyle.PushButton;
                this.tbDockStyleNone.AllowAllUp = true;
            }

            // The separator keeps Fill and None apart from the four edge styles that follow.
            this.AddToolButtonSeparator();


            if (this.ShowDockStyleTop)
            {
                this.Add(ref this.tbDockStyleTop, this.ilDockStyle, 2,
                    StiLocalization.Get("PropertyEnum", "DockStyleTop"),
                    new EventHandler(this.tbDockStyleTop_Click));
                this.tbDockStyleTop.Style = ToolBarButtonStyle.PushButton;
                this.tbDockStyleTop.AllowAllUp = true;
            }


            if (this.ShowDockStyleLeft)
            {
                this.Add(ref this.tbDockStyleLeft, this.ilDockStyle, 3,
                    StiLocalization.Get("PropertyEnum", "DockStyleLeft"),
                    new EventHandler(this.tbDockStyleLeft_Click));
                this.tbDockStyleLeft.Style = ToolBarButtonStyle.PushButton;
                this.tbDockStyleLeft.AllowAllUp = true;
            }


            if (this.ShowDockStyleBottom)
            {
                this.Add(ref this.tbDockStyleBottom, this.ilDockStyle, 4,
                    StiLocalization.Get("PropertyEnum", "DockStyleBottom"),
                    new EventHandler(this.tbDockStyleBottom_Click));
                this.tbDockStyleBottom.Style = ToolBarButtonStyle.PushButton;
                this.tbDockStyleBottom.AllowAllUp = true;
            }


            if (this.ShowDockStyleRight)
            {
                this.Add(ref this.tbDockStyleRight, this.ilDockStyle, 5,
                    StiLocalization.Get("PropertyEnum", "DockStyleRight"),
                    new EventHandler(this.tbDockStyleRight_Click));
                this.tbDockStyleRight.Style = ToolBarButtonStyle.PushButton;
                this.tbDockStyleRight.AllowAllUp = true;
            }
            
            this.CreateToolButtons();

            // CheckSeparators runs after all buttons are added, so it sees the final set of
            // buttons, including any hidden by their Show flags.
            this.Designer.PanelToolBars.Controls.Add(this.ToolBar);
            this.ToolBar.CheckSeparators();
            this.ToolBar.ResumeLayout(); 
            this.ToolBar.DoAutoSize();

            // The subscription is made last, so Refresh is never called before the toolbar and
            // buttons exist.
            designer.RefreshDesigner += new EventHandler(this.Refresh);
		}

		/// <summary>
		/// Dispose toolbar.
		/// </summary>
		public override void Dispose()
		{
			// Every field is set to null after its component is disposed, so the null checks in
			// Refresh and Localize skip the disposed buttons.
			base.Dispose();
			
			DisposeComponent(this.ilDockStyle);
			this.ilDockStyle = null;
			DisposeComponent(this.tbDockStyleFill);
			this.tbDockStyleFill = null;
			DisposeComponent(this.tbDockStyleNone);
			this.tbDockStyleNone = null;
			DisposeComponent(this.tbDockStyleTop);
			this.tbDockStyleTop = null;
			DisposeComponent(this.tbDockStyleLeft);
			this.tbDockStyleLeft = null;
			DisposeComponent(this.tbDockStyleBottom);
			this.tbDockStyleBottom = null;
			DisposeComponent(this.tbDockStyleRight);
			this.tbDockStyleRight = null;
		}
		#endregion

		#region Fields
		/// <summary>
		/// These defaults match the DefaultValue(true) attributes, so all six buttons are created
		/// unless a flag is turned off before Init.
		/// </summary>
		private bool showDockStyleFill = true;
		private bool showDockStyleNone = true;
		private bool showDockStyleTop = true;
		private bool showDockStyleLeft = true;
		private bool showDockStyleBottom = true;
		private bool showDockStyleRight = true;
		private ImageList ilDockStyle;
		private Stimulsoft.Controls.StiToolButton tbDockStyleFill;
		private Stimulsoft.Controls.StiToolButton tbDockStyleNone;
		private Stimulsoft.Controls.StiToolButton tbDockStyleTop;
		private Stimulsoft.Controls.StiToolButton tbDockStyleLeft;
		private Stimulsoft.Controls.StiToolButton tbDockStyleBottom;
		private Stimulsoft.Controls.StiToolButton tbDockStyleRight;
		#endregion

        #region Properties.Override
        [Browsable(false)]
        public override string ServiceName
		{
			get
			{
				// The name is looked up on every read, so it follows the current localization
				// rather than the language active when the service was created.
				return StiLocalization.Get("PropertyMain", "DockStyle");
			}
        }

        [Browsable(false)]
        public override int Position
        {
            get
            {
                return 5;
            }
        }
        #endregion
	}
}
