/*
 * Provides the designer toolbar that shows and sets the dock style of the report's current page
 * content through six toggle buttons: Fill, None, Top, Left, Bottom and Right. Init builds the
 * toolbar, creating only the buttons whose global options flags are on, and subscribes to the
 * designer's refresh event. Designer_RefreshDesigner then keeps each button's enabled and checked
 * state in step with the page. A button click, or one of the public Invoke methods, checks that
 * button alone and passes the change on to StiActions.DockStyle with the current designer. Any
 * button field can be null, because its option was off at Init or Dispose has run, so every access
 * to a button is null-checked.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Images;

namespace Stimulsoft.Report.Design.Toolbars
{
	/// <summary>
	/// Holds one field per dock style button; the fields are filled by Add in Init and cleared in
	/// Dispose.
	/// </summary>
	public class StiDockStyleToolbarService : StiToolbarService
    {
		#region Fields
		/// <summary>
		/// Null whenever ShowDockStyleFill was false at Init time, and after Dispose; the same
		/// holds for each of the other five button fields.
		/// </summary>
		private ButtonItem buttonDockStyleFill;
        private ButtonItem buttonDockStyleNone;
        private ButtonItem buttonDockStyleTop;
        private ButtonItem buttonDockStyleLeft;
        private ButtonItem buttonDockStyleBottom;
        private ButtonItem buttonDockStyleRight;
        #endregion

        #region Properties
        /// <summary>
        /// Looked up through StiLocalization on every read, so the name follows the current UI
        /// language.
        /// </summary>
        public override string ServiceName => StiLocalization.Get("PropertyMain", "DockStyle");

        /// <summary>
        /// Position, DefaultDockLine and DefaultVisible are fixed overrides of the base toolbar
        /// service settings.
        /// </summary>
        public override int Position => 6;

        public override int DefaultDockLine => 3;

        public override bool DefaultVisible => false;
        #endregion

        #region Handlers
        /// <summary>
        /// Runs on every designer refresh once Init has subscribed it, and syncs the buttons with
        /// the page's dock style.
        /// </summary>
        private void Designer_RefreshDesigner(object sender, EventArgs e)
        {
            // Skipped while the toolbar is hidden, so a hidden toolbar keeps whatever button state
            // it last had until it is shown and a refresh follows.
            if (!this.ToolBar.Visible)
                return;

            // The null-conditional makes a missing Report give null, which sends control to the
            // branch that disables every button.
            var styleDesigner = this.Report?.GetCurrentPage().GetDockStyle();
            // When DockStyle editing is not allowed for this report, the value is discarded so the
            // buttons are disabled rather than shown as usable.
            if (styleDesigner != null && !CheckPropertyEnabled(this.Report, "DockStyle"))
                styleDesigner = null;

            if (styleDesigner != null)
            {
                this.ToolBar.SuspendLayout();

                // The value is unboxed here; this branch is reached only with a non-null result
                // from GetDockStyle.
                var dockStyle = (StiDockStyle)styleDesigner;

                // Enabled is written only when it differs, so a refresh that changes nothing does
                // not touch the property.
                if (this.buttonDockStyleBottom != null && !this.buttonDockStyleBottom.Enabled) this.buttonDockStyleBottom.Enabled = true;
                if (this.buttonDockStyleLeft != null && !this.buttonDockStyleLeft.Enabled) this.buttonDockStyleLeft.Enabled = true;
                if (this.buttonDockStyleTop != null && !this.buttonDockStyleTop.Enabled) this.buttonDockStyleTop.Enabled = true;
                if (this.buttonDockStyleRight != null && !this.buttonDockStyleRight.Enabled) this.buttonDockStyleRight.Enabled = true;
                if (this.buttonDockStyleNone != null && !this.buttonDockStyleNone.Enabled) this.buttonDockStyleNone.Enabled = true;
                if (this.buttonDockStyleFill != null && !this.buttonDockStyleFill.Enabled) this.buttonDockStyleFill.Enabled = true;


                // Exactly one button ends up checked, the one whose style equals the page value.
                // For example, a Left value checks only the Left button and unchecks the other
                // five.
                if (this.buttonDockStyleBottom != null) this.buttonDockStyleBottom.Checked = dockStyle == StiDockStyle.Bottom;
                if (this.buttonDockStyleTop != null) this.buttonDockStyleTop.Checked = dockStyle == StiDockStyle.Top;
                if (this.buttonDockStyleLeft != null) this.buttonDockStyleLeft.Checked = dockStyle == StiDockStyle.Left;
                if (this.buttonDockStyleRight != null) this.buttonDockStyleRight.Checked = dockStyle == StiDockStyle.Right;
                if (this.buttonDockStyleFill != null) this.buttonDockStyleFill.Checked = dockStyle == StiDockStyle.Fill;
                if (this.buttonDockStyleNone != null) this.buttonDockStyleNone.Checked = dockStyle == StiDockStyle.None;
                
                this.ToolBar.ResumeLayout();
            }
            else
            {
                this.ToolBar.SuspendLayout();

                // Mirror of the enable step: each button is turned off only if it is currently on.
                // Checked states are left as they were.
                if (this.buttonDockStyleBottom != null && this.buttonDockStyleBottom.Enabled) this.buttonDockStyleBottom.Enabled = false;
                if (this.buttonDockStyleLeft != null && this.buttonDockStyleLeft.Enabled) this.buttonDockStyleLeft.Enabled = false;
                if (this.buttonDockStyleTop != null && this.buttonDockStyleTop.Enabled) this.buttonDockStyleTop.Enabled = false;
                if (this.buttonDockStyleRight != null && this.buttonDockStyleRight.Enabled) this.buttonDockStyleRight.Enabled = false;
                if (this.buttonDockStyleNone != null && this.buttonDockStyleNone.Enabled) this.buttonDockStyleNone.Enabled = false;
                if (this.buttonDockStyleFill != null && this.buttonDockStyleFill.Enabled) this.buttonDockStyleFill.Enabled = false;

                this.ToolBar.ResumeLayout();
            }
        }
        #endregion

        #region Parameters
        /// <summary>
        /// Gets or sets a value indicating whether the button "DockStyle.Fill" is visible.
        /// </summary>
		[StiServiceParam, Browsable(false), DefaultValue(true)]
		[StiCategory("Parameters")]
		public bool ShowDockStyleFill
		{
			// The getter and setter pass straight through to the global StiOptions flag, so every
			// instance of this service shares one value. The flag is read only in Init, so a
			// change shows up the next time a toolbar is built, not on a toolbar that already
			// exists.
			get
			{
                return StiOptions.Designer.Toolbars.DockStyleToolbar.ShowDockStyleFill;
			}
			set
			{
                StiOptions.Designer.Toolbars.DockStyleToolbar.ShowDockStyleFill = value;
			}
		}

        /// <summary>
        /// Gets or sets a value indicating whether the button "DockStyle.None" is visible.
        /// </summary>
        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDockStyleNone
		{
			// Same pass-through to the shared global option as ShowDockStyleFill; it affects
			// toolbars built after the change.
			get
			{
                return StiOptions.Designer.Toolbars.DockStyleToolbar.ShowDockStyleNone;
			}
			set
			{
                StiOptions.Designer.Toolbars.DockStyleToolbar.ShowDockStyleNone = value;
			}
		}

        /// <summary>
        ///Gets or sets a value indicating whether the button "DockStyle.Top" is visible.
        /// </summary>
        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDockStyleTop
		{
			// Pass-through to the shared global option; it is read once in Init when the Top
			// button is created.
			get
			{
                return StiOptions.Designer.Toolbars.DockStyleToolbar.ShowDockStyleTop;
			}
			set
			{
                StiOptions.Designer.Toolbars.DockStyleToolbar.ShowDockStyleTop = value;
			}
		}

        /// <summary>
        /// Gets or sets a value indicating whether the button "DockStyle.Left" is visible.
        /// </summary>
        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDockStyleLeft
        {
            // Pass-through to the shared global option; it is read once in Init when the Left
            // button is created.
            get
            {
                return StiOptions.Designer.Toolbars.DockStyleToolbar.ShowDockStyleLeft;
            }
            set
            {
                StiOptions.Designer.Toolbars.DockStyleToolbar.ShowDockStyleLeft = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the button "DockStyle.Bottom" is visible.
        /// </summary>
        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDockStyleBottom
        {
            // Pass-through to the shared global option; it is read once in Init when the Bottom
            // button is created.
            get
            {
                return StiOptions.Designer.Toolbars.DockStyleToolbar.ShowDockStyleBottom;
            }
            set
            {
                StiOptions.Designer.Toolbars.DockStyleToolbar.ShowDockStyleBottom = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the button "DockStyle.Right" is visible.
        /// </summary>
        [StiServiceParam, Browsable(false), DefaultValue(true)]
        [StiCategory("Parameters")]
        public bool ShowDockStyleRight
        {
            // Pass-through to the shared global option; it is read once in Init when the Right
            // button is created.
            get
            {
                return StiOptions.Designer.Toolbars.DockStyleToolbar.ShowDockStyleRight;
            }
            set
            {
                StiOptions.Designer.Toolbars.DockStyleToolbar.ShowDockStyleRight = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Makes the buttons act as one radio group: this button is checked and the other five are
        /// unchecked before the action runs. The action then changes the dock style through the
        /// designer. The other five click handlers follow the same pattern, each with its own
        /// style.
        /// </summary>
        private void ButtonDockStyleFill_Click(object sender, EventArgs e)
        {
            if (this.buttonDockStyleFill != null) this.buttonDockStyleFill.Checked = true;
            if (this.buttonDockStyleNone != null) this.buttonDockStyleNone.Checked = false;
            if (this.buttonDockStyleTop != null) this.buttonDockStyleTop.Checked = false;
            if (this.buttonDockStyleLeft != null) this.buttonDockStyleLeft.Checked = false;
            if (this.buttonDockStyleBottom != null) this.buttonDockStyleBottom.Checked = false;
            if (this.buttonDockStyleRight != null) this.buttonDockStyleRight.Checked = false;
            // Runs even when the Fill button itself is null, so InvokeDockStyleFill still applies
            // the style when that button is hidden.
            StiActions.DockStyle.InvokeDockStyleFill(this.Designer);
        }

        /// <summary>
        /// Same radio-group update as the Fill handler, with only None checked, then it applies
        /// None through StiActions.
        /// </summary>
        private void ButtonDockStyleNone_Click(object sender, EventArgs e)
        {
            if (this.buttonDockStyleFill != null) this.buttonDockStyleFill.Checked = false;
            if (this.buttonDockStyleNone != null) this.buttonDockStyleNone.Checked = true;
            if (this.buttonDockStyleTop != null) this.buttonDockStyleTop.Checked = false;
            if (this.buttonDockStyleLeft != null) this.buttonDockStyleLeft.Checked = false;
            if (this.buttonDockStyleBottom != null) this.buttonDockStyleBottom.Checked = false;
            if (this.buttonDockStyleRight != null) this.buttonDockStyleRight.Checked = false;
            StiActions.DockStyle.InvokeDockStyleNone(this.Designer);
        }

        /// <summary>
        /// Checks only Top, clears the rest, and then applies Top through StiActions.
        /// </summary>
        private void ButtonDockStyleTop_Click(object sender, EventArgs e)
        {
            if (this.buttonDockStyleFill != null) this.buttonDockStyleFill.Checked = false;
            if (this.buttonDockStyleNone != null) this.buttonDockStyleNone.Checked = false;
            if (this.buttonDockStyleTop != null) this.buttonDockStyleTop.Checked = true;
            if (this.buttonDockStyleLeft != null) this.buttonDockStyleLeft.Checked = false;
            if (this.buttonDockStyleBottom != null) this.buttonDockStyleBottom.Checked = false;
            if (this.buttonDockStyleRight != null) this.buttonDockStyleRight.Checked = false;
            StiActions.DockStyle.InvokeDockStyleTop(this.Designer);
        }

        /// <summary>
        /// Checks only Left, clears the rest, and then applies Left through StiActions.
        /// </summary>
        private void ButtonDockStyleLeft_Click(object sender, EventArgs e)
        {
            if (this.buttonDockStyleFill != null) this.buttonDockStyleFill.Checked = false;
            if (this.buttonDockStyleNone != null) this.buttonDockStyleNone.Checked = false;
            if (this.buttonDockStyleTop != null) this.buttonDockStyleTop.Checked = false;
            if (this.buttonDockStyleLeft != null) this.buttonDockStyleLeft.Checked = true;
            if (this.buttonDockStyleBottom != null) this.buttonDockStyleBottom.Checked = false;
            if (this.buttonDockStyleRight != null) this.buttonDockStyleRight.Checked = false;
            StiActions.DockStyle.InvokeDockStyleLeft(this.Designer);
        }

        /// <summary>
        /// Checks only Bottom, clears the rest, and then applies Bottom through StiActions.
        /// </summary>
        private void ButtonDockStyleBottom_Click(object sender, EventArgs e)
        {
            if (this.buttonDockStyleFill != null) this.buttonDockStyleFill.Checked = false;
            if (this.buttonDockStyleNone != null) this.buttonDockStyleNone.Checked = false;
            if (this.buttonDockStyleTop != null) this.buttonDockStyleTop.Checked = false;
            if (this.buttonDockStyleLeft != null) this.buttonDockStyleLeft.Checked = false;
            if (this.buttonDockStyleBottom != null) this.buttonDockStyleBottom.Checked = true;
            if (this.buttonDockStyleRight != null) this.buttonDockStyleRight.Checked = false;
            StiActions.DockStyle.InvokeDockStyleBottom(this.Designer);
        }

        /// <summary>
        /// Checks only Right, clears the rest, and then applies Right through StiActions.
        /// </summary>
        private void ButtonDockStyleRight_Click(object sender, EventArgs e)
        {
            if (this.buttonDockStyleFill != null) this.buttonDockStyleFill.Checked = false;
            if (this.buttonDockStyleNone != null) this.buttonDockStyleNone.Checked = false;
            if (this.buttonDockStyleTop != null) this.buttonDockStyleTop.Checked = false;
            if (this.buttonDockStyleLeft != null) this.buttonDockStyleLeft.Checked = false;
            if (this.buttonDockStyleBottom != null) this.buttonDockStyleBottom.Checked = false;
            if (this.buttonDockStyleRight != null) this.buttonDockStyleRight.Checked = true;
            StiActions.DockStyle.InvokeDockStyleRight(this.Designer);
        }

		/// <summary>
		/// Sets the hint on every existing button. Both Init and Localize call it, so the hints are
		/// rebuilt whenever the language changes.
		/// </summary>
		private void LocalizeSuperToolTip()
		{
            // With no designer attached, no hints are set at all.
            if (Designer == null)
                return;

            // The global option picks the hint form. Rich super tooltips need the shared measuring
            // Graphics and a key for each button. Otherwise each button's plain Tooltip string is
            // set.
            if (StiOptions.Designer.ShowSuperToolTip)
			{
				// One Graphics instance is fetched once and reused for all six tooltip calls.
				var g = StiReport.GlobalMeasureGraphics;

                if (this.buttonDockStyleFill != null) SetSuperToolTip(this.buttonDockStyleFill, StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiDockStyleFill")), "DockStyleFill", g);
                if (this.buttonDockStyleNone != null) SetSuperToolTip(this.buttonDockStyleNone, StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiDockStyleNone")), "DockStyleNone", g);
                if (this.buttonDockStyleTop != null) SetSuperToolTip(this.buttonDockStyleTop, StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiDockStyleTop")), "DockStyleTop", g);
                if (this.buttonDockStyleLeft != null) SetSuperToolTip(this.buttonDockStyleLeft, StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiDockStyleLeft")), "DockStyleLeft", g);
                if (this.buttonDockStyleBottom != null) SetSuperToolTip(this.buttonDockStyleBottom, StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiDockStyleBottom")), "DockStyleBottom", g);
                if (this.buttonDockStyleRight != null) SetSuperToolTip(this.buttonDockStyleRight, StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiDockStyleRight")), "DockStyleRight", g);
            }
			else
			{
                // Plain-text fallback: the same localized hint is used as for the super tooltip,
                // but with no key and no Graphics.
                if (this.buttonDockStyleFill != null) this.buttonDockStyleFill.Tooltip = StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiDockStyleFill"));
                if (this.buttonDockStyleNone != null) this.buttonDockStyleNone.Tooltip = StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiDockStyleNone"));
                if (this.buttonDockStyleTop != null) this.buttonDockStyleTop.Tooltip = StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiDockStyleTop"));
                if (this.buttonDockStyleLeft != null) this.buttonDockStyleLeft.Tooltip = StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiDockStyleLeft"));
                if (this.buttonDockStyleBottom != null) this.buttonDockStyleBottom.Tooltip = StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiDockStyleBottom"));
                if (this.buttonDockStyleRight != null) this.buttonDockStyleRight.Tooltip = StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiDockStyleRight"));
			}
		}

        /// <summary>
        /// Lets code outside the toolbar apply Fill as if the button had been clicked. The sender
        /// is passed as null, which the handler does not read.
        /// </summary>
        public void InvokeDockStyleFill()
        {
            ButtonDockStyleFill_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// Applies None through the same path as a click on the None button, including the
        /// radio-group update of the buttons.
        /// </summary>
        public void InvokeDockStyleNone_Click()
        {
            ButtonDockStyleNone_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// Applies Top through the same path as a click on the Top button.
        /// </summary>
        public void InvokeDockStyleTop_Click()
        {
            ButtonDockStyleTop_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// Applies Left through the same path as a click on the Left button.
        /// </summary>
        public void InvokeDockStyleLeft_Click()
        {
            ButtonDockStyleLeft_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// Applies Bottom through the same path as a click on the Bottom button.
        /// </summary>
        public void InvokeDockStyleBottom_Click()
        {
            ButtonDockStyleBottom_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// Applies Right through the same path as a click on the Right button.
        /// </summary>
        public void InvokeDockStyleRight()
        {
            ButtonDockStyleRight_Click(null, EventArgs.Empty);
        }

        /// <summary>
        /// Convenience overload that searches the global toolbar list, because no designer is
        /// given.
        /// </summary>
        public static StiDockStyleToolbarService GetService()
        {
            return  GetService(null);
        }

        /// <summary>
        /// Returns null when no matching service is found on either path.
        /// </summary>
        public static StiDockStyleToolbarService GetService(StiDesignerControl designer)
        {
            if (designer == null)
            {
                // The match is on the exact runtime type, so a subclass of this service in the
                // global list is not found here.
                return StiDesignerOptions.Toolbars.
                    FirstOrDefault(c => c.GetType() == typeof(StiDockStyleToolbarService)) as StiDockStyleToolbarService;
            }

            // On the designer path, OfType also accepts subclasses, and the first one registered
            // wins.
            return designer.Services
                .GetServices(typeof(StiToolbarService))
                .OfType<StiDockStyleToolbarService>()
                .FirstOrDefault();
        }
        
        /// <summary>
        /// Refreshes all translated text on an already built toolbar: tooltips, the toolbar caption
        /// and each button's text. The base class is called first, before this class adds its own
        /// strings.
        /// </summary>
        public override void Localize()
        {
            base.Localize();

            LocalizeSuperToolTip();

            // The toolbar is null-checked here, since Localize can run on a service whose toolbar
            // was never created.
            if (this.ToolBar != null) this.ToolBar.Text = StiLocalization.Get("PropertyMain", "DockStyle");
            // Button text is built from the same localized hint string that the tooltips use, so
            // label and hint stay the same.
            if (this.buttonDockStyleFill != null) this.buttonDockStyleFill.Text = StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiDockStyleFill"));
            if (this.buttonDockStyleNone != null) this.buttonDockStyleNone.Text = StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiDockStyleNone"));
            if (this.buttonDockStyleTop != null) this.buttonDockStyleTop.Text = StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiDockStyleTop"));
            if (this.buttonDockStyleLeft != null) this.buttonDockStyleLeft.Text = StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiDockStyleLeft"));
            if (this.buttonDockStyleBottom != null) this.buttonDockStyleBottom.Text = StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiDockStyleBottom"));
            if (this.buttonDockStyleRight != null) this.buttonDockStyleRight.Text = StiHint.CreateHint(StiLocalization.Get("PropertyEnum", "StiDockStyleRight"));
        }

        /// <summary>
        /// The order matters. The base setup comes first, then CreateToolbar, because ToolBar is
        /// used right after it. The buttons are added in a fixed order, the toolbar is docked, and
        /// the hints are set. Only then does the class subscribe to refresh events.
        /// </summary>
        public override void Init(StiDesignerControl designer)
        {
            base.Init(designer);

            CreateToolbar();

            // Layout is held off while the buttons are added one by one, and resumed once the
            // toolbar is docked and the hints are set.
            ToolBar.SuspendLayout();

            this.ToolBar.Text = StiLocalization.Get("PropertyMain", "DockStyle");

            if (this.ShowDockStyleFill)
			{
                // Add receives the field by ref and assigns the new button to it, which is why the
                // Name can be set on the field on the next line.
                this.Add(ref this.buttonDockStyleFill, StiReportDesignImages.Editor.DockStyleFill(), StiLocalization.Get("PropertyEnum", "StiDockStyleFill"), new EventHandler(this.ButtonDockStyleFill_Click));
                this.buttonDockStyleFill.Name = "buttonDockStyleFill";
            }

            if (this.ShowDockStyleNone)
            {
                this.Add(ref this.buttonDockStyleNone, StiReportDesignImages.Editor.DockStyleNone(), StiLocalization.Get("PropertyEnum", "StiDockStyleNone"), new EventHandler(this.ButtonDockStyleNone_Click));
                this.buttonDockStyleNone.Name = "buttonDockStyleNone";
            }

            // The separator is added no matter which buttons are shown, so it is present even if
            // all the buttons on one side of it are hidden.
            this.AddToolButtonSeparator();

            if (this.ShowDockStyleTop)
			{
                this.Add(ref this.buttonDockStyleTop, StiReportDesignImages.Editor.DockStyleTop(), StiLocalization.Get("PropertyEnum", "StiDockStyleTop"), new EventHandler(this.ButtonDockStyleTop_Click));
                this.buttonDockStyleTop.Name = "buttonDockStyleTop";
            }

            if (this.ShowDockStyleLeft)
            {
                this.Add(ref this.buttonDockStyleLeft, StiReportDesignImages.Editor.DockStyleLeft(), StiLocalization.Get("PropertyEnum", "StiDockStyleLeft"), new EventHandler(this.ButtonDockStyleLeft_Click));
                this.buttonDockStyleLeft.Name = "buttonDockStyleLeft";
            }

            if (this.ShowDockStyleBottom)
            {
                this.Add(ref this.buttonDockStyleBottom, StiReportDesignImages.Editor.DockStyleBottom(), StiLocalization.Get("PropertyEnum", "StiDockStyleBottom"), new EventHandler(this.ButtonDockStyleBottom_Click));
                this.buttonDockStyleBottom.Name = "buttonDockStyleBottom";
            }

            if (this.ShowDockStyleRight)
			{
                this.Add(ref this.buttonDockStyleRight, StiReportDesignImages.Editor.DockStyleRight(), StiLocalization.Get("PropertyEnum", "StiDockStyleRight"), new EventHandler(this.ButtonDockStyleRight_Click));
                this.buttonDockStyleRight.Name = "buttonDockStyleRight";
            }

            // Docking happens after all the buttons exist, so the toolbar is placed with its final
            // set of items.
            AddToolbarToDockSite();

            // Called here as well as in Localize, so the buttons have hints from the moment they
            // are created.
            LocalizeSuperToolTip();

            this.ToolBar.ResumeLayout();

            // Subscribed last, so the first refresh sees a fully built toolbar with every button
            // field either assigned or deliberately null.
            designer.RefreshDesigner += Designer_RefreshDesigner;
        }

		/// <summary>
		/// After the base cleanup, the button fields are cleared. Every later access to them is
		/// null-guarded, so the handlers and Invoke methods skip the buttons instead of touching
		/// disposed ones.
		/// </summary>
		public override void Dispose()
        {
            base.Dispose();

            this.buttonDockStyleFill = null;
            this.buttonDockStyleNone = null;
            this.buttonDockStyleTop = null;
            this.buttonDockStyleLeft = null;
            this.buttonDockStyleBottom = null;
            this.buttonDockStyleRight = null;
        }
        #endregion
    }
}
