/*
 * Shared base for designer toolbar services: it creates a StiToolBar, provides helpers that add
 * buttons, color buttons and separators to it, and docks the finished toolbar in the designer.
 * Subclasses call CreateToolbar first, then the Add helpers, then AddToolbarToDockSite. That last
 * step appends tool buttons registered earlier through AddToolButton, sets visibility from the
 * defaults, the service's enabled flag and the designer's own toolbar setting, and places the
 * toolbar in a tray or the bottom panel. All these services report StiWpfToolbarService as their
 * ServiceType, so the designer's service list returns them as one group.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using System;
using System.Collections;
using System.ComponentModel;
using System.Resources;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Report.WpfDesign
{
	/// <summary>
	/// Describes the class which allows toolbar hide and toolbar show.
	/// </summary>
	[StiServiceBitmap(typeof(StiWpfToolbarService), "Stimulsoft.Report.WpfDesign.ImagesLight.Designer.ToolbarService.png", null, "Stimulsoft.Report.WpfDesign.ImagesDark.Designer.ToolbarService.png")]
	[StiServiceCategoryBitmap(typeof(StiWpfDesignerInitService), "Stimulsoft.Report.WpfDesign.ImagesLight.Designer.ToolbarService.png", null, "Stimulsoft.Report.WpfDesign.ImagesDark.Designer.ToolbarService.png")]
	public abstract class StiWpfToolbarService : StiWpfDesignerInitService
	{
		#region Fields
		/// <summary>
		/// Null until CreateToolbar runs and again after Dispose; every Add helper writes into it,
		/// so all of them need CreateToolbar to have run first.
		/// </summary>
		public StiToolBar ToolBar;
		/// <summary>
		/// Created on first use by AddToolButton; it holds StiWpfToolButtonInfo entries that
		/// CreateToolButtons turns into buttons when the toolbar is docked.
		/// </summary>
		protected ArrayList ToolButtons;
		/// <summary>
		/// Culture name last applied by a subclass's Localize, used there to skip repeated
		/// localization.
		/// </summary>
		protected string loadedCultureName;
		#endregion

		#region Methods
		/// <summary>
		/// Gets a category of services.
		/// </summary>
		public sealed override string ServiceCategory
		{
			get
			{
				return StiLocalization.Get("MainMenu", "menuViewToolbars");
			}
		}

		/// <summary>
		/// Sealed so every toolbar service registers under this one base type, which is the type
		/// GetToolbarServices and the subclass lookups query.
		/// </summary>
		public sealed override Type ServiceType
		{
			get
			{
				return typeof(StiWpfToolbarService);
			}
		}

		/// <summary>
		/// Gets a position of toolbar.
		/// </summary>
		public abstract int Position { get; }

		/// <summary>
		/// Gets a default dock line of toolbar.
		/// </summary>
		[Browsable(false)]
		[StiCategoryAttribute("Parameters")]
		public virtual int DefaultDockLine
		{
			get
			{
				return 1;
			}
		}

		/// <summary>
		/// Gets a default visible.
		/// </summary>
		[Browsable(false)]
		[StiCategoryAttribute("Parameters")]
		public virtual bool DefaultVisible
		{
			get
			{
				return true;
			}
		}
		
        /// <summary>
		/// Gets a toolbar dock default.
		/// </summary>
		[Browsable(false)]
		[StiCategoryAttribute("Parameters")]
		public virtual Dock DefaultDock
		{
			get
			{
				return Dock.Top;
			}
		}

		/// <summary>
		/// Returns the services for this toolbar.
		/// </summary>
		public static StiService[] GetToolbarServices(StiWpfDesignerControl designer)
		{
			return designer.Services.GetServices(typeof(StiWpfToolbarService)).ToArray();
		}



		#region Methods.Protected
		protected void AddToolButtonSeparator()
		{
			this.AddSeparator();
		}

		/// <summary>
		/// Passes a null image to the image overload, which still hands it to ToImage. None of the
		/// Add overloads apply the hint argument; tooltips are set separately, for example by the
		/// style toolbar's LocalizeSuperToolTip.
		/// </summary>
		protected void Add(ref StiButton3 button, string hint, RoutedEventHandler handler)
		{
			this.Add(ref button, null, hint, handler);
        }

        /// <summary>
        /// Each Add overload builds a control 26 units wide and returns it through the ref
        /// parameter so the caller's field keeps it. It attaches the click handler only when one is
        /// given, then appends the control to ToolBar. This toggle variant leaves the content empty
        /// when no image is passed.
        /// </summary>
        protected void Add(ref StiToggleButton4 button, StiScaleImage scaleImge, string hint, RoutedEventHandler handler)
        {
            button = new StiToggleButton4 { Width = 26 };
            if (scaleImge != null) button.Content = StiControlsWpfImages.ToImage(scaleImge);
            if (handler != null) button.Click += handler;
            this.ToolBar.Items.Add(button);
        }

        protected void Add(ref StiButton3 button, StiScaleImage scaleImage, string hint, RoutedEventHandler handler)
		{
			button = new StiButton3 { Width = 26 };
			button.Content = StiControlsWpfImages.ToImage(scaleImage);
			if (handler != null) button.Click += handler;

            this.ToolBar.Items.Add(button);
        }

        protected void Add(ref StiButton3 button, string hint, RoutedEventHandler handler, Viewbox image)
        {
            button = new StiButton3 { Width = 26 };
            button.Content = image;
            if (handler != null) button.Click += handler;
            this.ToolBar.Items.Add(button);
        }

        /// <summary>
        /// The image is shown as the button's Icon rather than its Content, and the handler reacts
        /// to SelectedColorChanged instead of Click.
        /// </summary>
        protected void AddColorItem(ref StiColorButtonWithIcon button, StiScaleImage scaleImage, string hint, RoutedEventHandler selectedColorChangedHandler)
		{
			button = new StiColorButtonWithIcon { Icon = StiControlsWpfImages.ToImage(scaleImage) };
			button.SelectedColorChanged += selectedColorChangedHandler;

			this.ToolBar.Items.Add(button);
        }

		/// <summary>
		/// Adds the tool button.
		/// </summary>
		/// <param name="scaleImage">The tool button image.</param>
		/// <param name="eventHandler">An event handler of the tool button. </param>
		public void AddToolButton(StiScaleImage scaleImage, RoutedEventHandler eventHandler)
		{
			this.AddToolButton(scaleImage, string.Empty, eventHandler);
		}

		/// <summary>
		/// Adds a tool separator.
		/// </summary>
		public void AddSeparator()
		{
            this.ToolBar.Items.Add(new StiMenuItemSeparator());
		}

		/// <summary>
		/// Adds a tool button.
		/// </summary>
		public void AddToolButton(StiScaleImage scaleImage, string text, RoutedEventHandler eventHandler)
		{
			// The toolbox toolbar refuses extra buttons by throwing.
			if (this is StiWpfToolboxToolbarService) throw new Exception("You can't add Tool Button to StiWpfToolboxToolbarService!");

			if (this.ToolButtons == null)
			{
				this.ToolButtons = new ArrayList();
			}

			// Buttons are only recorded here and appear later, when CreateToolButtons runs as part
			// of AddToolbarToDockSite.
			this.ToolButtons.Add(new StiWpfToolButtonInfo(scaleImage, text, eventHandler));
		}

		/// <summary>
		/// Creates registered tool buttons.
		/// </summary>
		protected void CreateToolButtons()
		{
			if (this.ToolButtons != null && this.ToolButtons.Count > 0)
			{
				foreach (StiWpfToolButtonInfo buttonInfo in this.ToolButtons)
				{
					// An entry whose text is "-" becomes a separator instead of a button, for
					// example AddToolButton(null, "-", null).
					if (buttonInfo.Text == "-")
					{
						this.AddToolButtonSeparator();
					}
					else
					{
						StiButton3 button = null;
						this.Add(ref button, buttonInfo.ScaleImage, buttonInfo.Text, buttonInfo.EventHandler);
						// A non-empty text replaces the image set by Add, so the button shows its
						// text, not its icon.
						if (!string.IsNullOrEmpty(buttonInfo.Text)) button.Content = buttonInfo.Text;
					}
				}
			}
		}

        /// <summary>
        /// Disposes the component and swallows any exception it throws; a null component is
        /// ignored.
        /// </summary>
        protected void DisposeComponent(Component component)
        {
            if (component != null)
            {
                try
                {
                    component.Dispose();
                }
                catch
                {
                }
            }
        }
        #endregion
        #endregion

        #region Methods.Abstract		


		/// <summary>
		/// Creates a toolbar.
		/// </summary>
		protected void CreateToolbar()
        {
            // Band comes from DefaultDockLine, so a subclass override picks the tray row the
            // toolbar starts on; the style toolbar, for example, uses 0.
            this.ToolBar = new StiToolBar
            {
                Margin = new Thickness(0, 2, 0, 0),
                BorderThickness = new Thickness(1),
                MinWidth = 32,
                MinHeight = 32,
                Band = this.DefaultDockLine,
            };
        }

		/// <summary>
		/// Gets a visibility of toolbar using a local settings of the service.
		/// </summary>
		protected virtual bool GetDesignerToolbarVisibility()
		{
			// Without a designer the toolbar counts as visible. Otherwise each known toolbar type
			// maps to its own designer Show flag, and the checks run in this order. Because "is"
			// also matches subclasses, the first check that matches wins, and any other type is
			// visible.
			if (this.Designer == null)
				return true;

            if (this is StiWpfBordersToolbarService)
                return this.Designer.ShowToolbarBorders;

            if (this is StiWpfFormattingToolbarService)
                return this.Designer.ShowToolbarFormatting;

            if (this is StiWpfLayoutToolbarService)
                return this.Designer.ShowToolbarLayout;

            if (this is StiWpfStandardToolbarService)
                return this.Designer.ShowToolbarStandard;

            if (this is StiWpfStatusBarService)
                return this.Designer.ShowToolbarStatusBar;

			if (this is StiWpfStyleToolbarService)
				return this.Designer.ShowToolbarStyle;

            return true;
        }

        /// <summary>
        /// Adds a toolbar into the dock site.
        /// </summary>
        protected void AddToolbarToDockSite()
        {
            // Registered buttons are appended after any controls the subclass added before this
            // call.
            this.CreateToolButtons();

            if (!(this is StiWpfStatusBarService))
            {
                this.AddCustomizeItem();
            }

            // The toolbar is visible only when all three conditions hold: default visibility, an
            // enabled service and the designer setting. Otherwise it is Collapsed and takes no
            // layout space.
            this.ToolBar.Visibility = this.DefaultVisible && this.ServiceEnabled && this.GetDesignerToolbarVisibility() ? Visibility.Visible : Visibility.Collapsed;

            // The status bar and zoom toolbars go to the bottom dock panel instead of a tray, and
            // only when IsStatusBarPresent is false; otherwise this method does not place them
            // anywhere.
            if ((this is StiWpfStatusBarService) || (this is StiWpfZoomToolbarService))
            {
                if (!Designer.IsStatusBarPresent)
                    Designer.dockPanelBottom.Children.Add(this.ToolBar);
            }
            else
            {
                // The toolbar joins the tray that matches DefaultDock, which is Top unless a
                // subclass overrides it.
                if (this.DefaultDock == Dock.Top) Designer.toolBarTrayTop.ToolBars.Add(this.ToolBar);
                if (this.DefaultDock == Dock.Bottom) Designer.toolBarTrayBottom.ToolBars.Add(this.ToolBar);
                if (this.DefaultDock == Dock.Left) Designer.toolBarTrayLeft.ToolBars.Add(this.ToolBar);
                if (this.DefaultDock == Dock.Right) Designer.toolBarTrayRight.ToolBars.Add(this.ToolBar);
            }
        }

        protected void AddCustomizeItem()
        {
            return;
        }

		/// <summary>
		/// Clears ToolBar after base disposal, so the Add helpers need a new CreateToolbar call
		/// before the service can be used again.
		/// </summary>
		public override void Dispose()
		{
            base.Dispose();

			this.ToolBar = null;
		}

        #endregion

    }
}
