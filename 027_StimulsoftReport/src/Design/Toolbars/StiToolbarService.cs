/*
 * Builds a docked toolbar for the report designer and fills it with buttons. Subclasses create the
 * Bar with CreateToolbar, add items through the protected Add helpers, then call
 * AddToolbarToDockSite to place it in one of the designer's dock sites. A separator is not an item
 * of its own: AddSeparator sets a flag that the next created item turns into BeginGroup, and each
 * Add helper clears it. Buttons registered from outside with AddToolButton are only queued, and
 * they become real items when AddToolbarToDockSite runs CreateToolButtons, so ToolBar must exist
 * by then.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.PropertyGrid;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Stimulsoft.Report.Design.Toolbars
{
    [StiServiceCategoryBitmap(typeof(StiDesignerInitService), @"Stimulsoft.Report.Design.ImagesLight.Designer.ToolbarService.png", null, @"Stimulsoft.Report.Design.ImagesDark.Designer.ToolbarService.png")]
    [StiServiceBitmap(typeof(StiToolbarService), @"Stimulsoft.Report.Design.ImagesLight.Designer.ToolbarService.png", null, @"Stimulsoft.Report.Design.ImagesDark.Designer.ToolbarService.png")]
    public abstract class StiToolbarService : StiDesignerInitService
    {
        #region Properties
        public abstract int Position { get; }

        /// <summary>
        /// Sealed so every toolbar service is listed under the same localized MainMenu entry.
        /// </summary>
        public sealed override string ServiceCategory
        {
            get
            {
                return StiLocalization.Get("MainMenu", "menuViewToolbars");
            }
        }

        /// <summary>
        /// Returns the base type instead of the concrete one, so every subclass reports one shared
        /// service type.
        /// </summary>
        public sealed override Type ServiceType
        {
            get
            {
                return typeof(StiToolbarService);
            }
        }

        /// <summary>
        /// Copied into Bar.DockLine by CreateToolbar.
        /// </summary>
        [Browsable(false)]
        [StiCategory("Parameters")]
        public virtual int DefaultDockLine => 1;

        /// <summary>
        /// Only one of three conditions that AddToolbarToDockSite combines to set ToolBar.Visible.
        /// </summary>
        [Browsable(false)]
        [StiCategory("Parameters")]
        public virtual bool DefaultVisible => true;

        /// <summary>
        /// Selects the dock site in AddToolbarToDockSite; any value other than Top, Bottom, Left or
        /// Right leaves the bar in no site.
        /// </summary>
        [Browsable(false)]
        [StiCategory("Parameters")]
        public virtual DockStyle DefaultDock => DockStyle.Top;

        /// <summary>
        /// Read as BeginGroup by the next item created, then reset by every Add variant and by
        /// AddColorItem.
        /// </summary>
        protected bool AddSeparatorToNextItem { get; set; }

        /// <summary>
        /// Null until CreateToolbar runs; every Add helper that targets the bar dereferences it.
        /// </summary>
        public Bar ToolBar { get; set; }

        /// <summary>
        /// Created on the first AddToolButton call and left null when nothing is queued.
        /// </summary>
        protected List<StiToolButtonInfo> ToolButtons { get; set; }
        #endregion

        #region Methods
        public static StiService[] GetToolbarServices(StiDesignerControl designer)
        {
            return designer.Services.GetServices(typeof(StiToolbarService)).ToArray();
        }

        protected void AddToolButtonSeparator()
        {
            AddSeparator();
        }

        /// <summary>
        /// Passes a null list and index -1, so the image check fails and the button gets no image.
        /// </summary>
        protected void Add(ref ButtonItem button, string hint, EventHandler handler)
        {
            Add(ref button, (ImageList)null, -1, hint, handler);
        }

        /// <summary>
        /// CreateButtonItem reads the separator flag before it is cleared, so this order must stay.
        /// The hint text is set after the button is added to the bar.
        /// </summary>
        protected void Add(ref ButtonItem button, Image image, string hint, EventHandler handler)
        {
            button = CreateButtonItem(image);
            button.Click += handler;
            AddSeparatorToNextItem = false;
            ToolBar.Items.Add(button);
            button.Text = StiHint.CreateHint(hint);
        }

        /// <summary>
        /// Puts the button into the parent's SubItems instead of the bar, but it still uses and
        /// clears the separator flag.
        /// </summary>
        protected void AddSub(ref ButtonItem button, ButtonItem parentButton, Image image, string hint, EventHandler handler, MouseEventHandler mouseEventHandler)
        {
            button = CreateButtonItem(image);
            button.Click += handler;
            button.MouseMove += mouseEventHandler;
            AddSeparatorToNextItem = false;
            parentButton.SubItems.Add(button);
            button.Text = StiHint.CreateHint(hint);
        }

        /// <summary>
        /// Works like the appending overload, but inserts at buttonIndex.
        /// </summary>
        protected void Add(ref ButtonItem button, Image image, string hint, EventHandler handler, int buttonIndex)
        {
            button = CreateButtonItem(image);
            button.Click += handler;
            AddSeparatorToNextItem = false;
            ToolBar.Items.Insert(buttonIndex, button);
            button.Text = StiHint.CreateHint(hint);
        }

        /// <summary>
        /// Builds its item directly instead of through CreateButtonItem, so it reads the separator
        /// flag itself and never calls the virtual factory.
        /// </summary>
        protected void AddColorItem(ref ColorPickerDropDown button, Image image, string hint, EventHandler selectedColorChangedHandler)
        {
            var colorButton = new StiColorPickerDropDownX
            {
                Image = image,
                BeginGroup = AddSeparatorToNextItem,
                AutoExpandOnClick = true,
                SelectedColorImageRectangle = new Rectangle(StiScaleUI.I1, StiScaleUI.I14, StiScaleUI.XXI(15), StiScaleUI.I3)
            };
            colorButton.Localize();
            button = colorButton;
            button.SelectedColorChanged += selectedColorChangedHandler;
            AddSeparatorToNextItem = false;
            ToolBar.Items.Add(button);
            button.Text = StiHint.CreateHint(hint);
        }

        protected void Add(ref ButtonItem button, ImageList imageList, int imageIndex, string hint, EventHandler handler)
        {
            // The image is used only for a valid index: with 5 images, index 5 fails Count > index
            // and index -1 fails >= 0, and both give an imageless button.
            if ((imageList != null) && (imageList.Images.Count > imageIndex) && imageIndex >= 0)
                Add(ref button, imageList.Images[imageIndex], hint, handler);
            else
                Add(ref button, (Image)null, hint, handler);
        }

        protected void Add(ref ButtonItem button, ImageList imageList, int imageIndex, string hint, EventHandler handler, int buttonIndex)
        {
            if ((imageList != null) && (imageList.Images.Count > imageIndex) && imageIndex >= 0)
                Add(ref button, imageList.Images[imageIndex], hint, handler, buttonIndex);
            else
                Add(ref button, (Image)null, hint, handler, buttonIndex);
        }

        /// <summary>
        /// Queues the button with empty text.
        /// </summary>
        public void AddToolButton(ImageList imageList, int imageIndex, EventHandler eventHandler)
        {
            AddToolButton(imageList, imageIndex, string.Empty, eventHandler);
        }

        /// <summary>
        /// Only sets a flag, so repeated calls give one group break, and a call with no later item
        /// has no visible effect.
        /// </summary>
        public void AddSeparator()
        {
            AddSeparatorToNextItem = true;
        }

        public void AddToolButton(string text, EventHandler eventHandler)
        {
            AddToolButton(null, -1, text, eventHandler);
        }

        public void AddToolButton(ImageList imageList, int imageIndex, string text, EventHandler eventHandler)
        {
            AddToolButton(imageList, imageIndex, text, eventHandler, -1);
        }

        /// <summary>
        /// Only records the request. A buttonIndex of -1 makes CreateToolButtons append the button,
        /// and any other value inserts it at that index.
        /// </summary>
        public void AddToolButton(ImageList imageList, int imageIndex, string text, EventHandler eventHandler, int buttonIndex)
        {
            if (this is StiToolboxToolbarService)
                throw new Exception("You can't add Tool Button to StiToolboxToolbarService!");

            if (this.ToolButtons == null) this.ToolButtons = new List<StiToolButtonInfo>();

            this.ToolButtons.Add(new StiToolButtonInfo(imageList, imageIndex, text, eventHandler, buttonIndex));
        }

        /// <summary>
        /// Runs once from AddToolbarToDockSite, after the subclass has added its own items, so
        /// appended buttons follow them.
        /// </summary>
        protected void CreateToolButtons()
        {
            if ((this.ToolButtons != null) && (this.ToolButtons.Count > 0))
            {
                ButtonItem tempButton;

                foreach (StiToolButtonInfo item in this.ToolButtons)
                {
                    // A queued entry whose text is "-" becomes a group break for the next entry,
                    // so AddToolButton("-", handler) adds a separator and its handler is never
                    // attached.
                    if (item.Text == "-")
                        AddToolButtonSeparator();
                    else if (item.ButtonIndex == -1)
                    {
                        tempButton = null;
                        Add(ref tempButton, item.ImageList, item.ImageIndex, item.Text, item.EventHandler);
                        // Replaces the hint-formatted text set by Add with the raw text.
                        tempButton.Text = item.Text;
                    }
                    else
                    {
                        tempButton = null;
                        Add(ref tempButton, item.ImageList, item.ImageIndex, item.Text, item.EventHandler, item.ButtonIndex);
                        tempButton.Text = item.Text;
                    }
                }
            }
        }

        /// <summary>
        /// Swallows any exception from Dispose so that teardown always goes on.
        /// </summary>
        protected void DisposeComponent(Component component)
        {
            try
            {
                if (component != null)
                    component.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// The bar takes its caption from ServiceName and its Name from the full type name of the
        /// concrete service.
        /// </summary>
        protected virtual void CreateToolbar()
        {
            ToolBar = new Bar
            {
                AccessibleRole = System.Windows.Forms.AccessibleRole.ToolBar,
                GrabHandleStyle = eGrabHandleStyle.Small,
                PaddingTop = 2,
                PaddingRight = 2,
                PaddingBottom = 2,
                ItemSpacing = 1,
                Text = this.ServiceName,
                CanHide = true,
                CanCustomize = false,
                Name = this.GetType().ToString(),
                DockLine = this.DefaultDockLine
            };
        }

        /// <summary>
        /// Virtual so subclasses can supply another item type. The separator flag is read here, not
        /// cleared.
        /// </summary>
        protected virtual ButtonItem CreateButtonItem(Image image)
        {
            return new StiButtonItemX
            {
                Image = image,
                BeginGroup = AddSeparatorToNextItem
            };
        }

        /// <summary>
        /// Returns true when there is no designer or the service is none of the listed types.
        /// Otherwise it returns the designer's matching ShowToolbar setting, and the first type
        /// check that matches decides.
        /// </summary>
        protected virtual bool GetDesignerToolbarVisibility()
        {
            if (this.Designer == null) return true;

            if (this is StiBordersToolbarService) return Designer.ShowToolbarBorders;
            if (this is StiDockStyleToolbarService) return Designer.ShowToolbarDockStyle;
            if (this is StiFormattingToolbarService) return Designer.ShowToolbarFormatting;
            if (this is StiLayoutToolbarService) return Designer.ShowToolbarLayout;
            if (this is StiStandardToolbarService) return Designer.ShowToolbarStandard;
            if (this is StiStatusBarService) return Designer.ShowToolbarStatusBar;
            if (this is StiStyleToolbarService) return Designer.ShowToolbarStyle;
            if (this is StiTextFormatToolbarService) return Designer.ShowToolbarTextFormat;
            if (this is StiToolsToolbarService) return Designer.ShowToolbarTools;

            return true;
        }

        /// <summary>
        /// Creates the queued buttons before the bar is shown and placed. The bar is visible only
        /// when DefaultVisible, ServiceEnabled and the designer setting are all true.
        /// </summary>
        protected void AddToolbarToDockSite()
        {
            CreateToolButtons();

            ToolBar.Visible = DefaultVisible
                && ServiceEnabled
                && GetDesignerToolbarVisibility();

            if (this.DefaultDock == DockStyle.Top) 
                this.Designer.DockSiteTopBars.Controls.Add(this.ToolBar);
            if (this.DefaultDock == DockStyle.Bottom) 
                this.Designer.DockSiteBottomBars.Controls.Add(this.ToolBar);
            if (this.DefaultDock == DockStyle.Left)
            {
                // Side sites need a vertical bar, so the orientation is set before the bar is
                // added.
                ToolBar.DockOrientation = eOrientation.Vertical;
                this.Designer.DockSiteLeftBars.Controls.Add(this.ToolBar);
            }
            if (this.DefaultDock == DockStyle.Right)
            {
                ToolBar.DockOrientation = eOrientation.Vertical;
                this.Designer.DockSiteRightBars.Controls.Add(this.ToolBar);
            }
        }

        /// <summary>
        /// Returns false for a null report or page, or as soon as any selected component, or the
        /// page itself when selected, lacks a property with that exact name. With nothing selected
        /// the loop never runs, and the result is true.
        /// </summary>
        protected bool CheckPropertyEnabled(StiReport report, string propName)
        {
            if (report == null) return false;
            StiPage page = report.GetCurrentPage();
            if (page == null) return false;

            StiComponentsCollection comps = page.GetSelectedComponents();
            if (page.IsSelected) comps.Add(page);

            foreach (StiComponent comp in comps)
            {
                PropertyDescriptorCollection props = StiPropertiesGetter.GetPropertiesFromComponent(comp, null, PropertySort.Categorized);
                if (props.Find(propName, false) == null) return false;
            }

            return true;
        }

        /// <summary>
        /// Sizes the tooltip from measured text. The body is measured against a width of 260, and
        /// the footer is hidden.
        /// </summary>
        protected void SetSuperToolTip(BaseItem item, string header, string localizeName, Graphics g)
        {
            string body = StiLocalization.Get("HelpDesigner", localizeName);

            SuperTooltipInfo info = new SuperTooltipInfo(header, null, body, null, null, this.Designer.CurrentTooltipColor);
            info.FooterVisible = false;

            SizeF headerTextSize = this.Designer.SuperToolTip.MeasureHeaderText(g, header);
            SizeF bodyTextSize = this.Designer.SuperToolTip.MeasureBodyText(g, body, 260);

            // The wider text sets the width, padded with 15 for the header or 25 for the body. For
            // example, a header of 100.2 against a body of 80 gives Math.Round(100.7) + 15 = 116.
            int customWidth = (headerTextSize.Width > bodyTextSize.Width) ?
                (int)Math.Round(headerTextSize.Width + 0.5) + 15 : (int)Math.Round(bodyTextSize.Width + 0.5) + 25;

            // The height is the rounded sum of both text heights plus 15.
            info.CustomSize = new Size(customWidth, (int)Math.Round(bodyTextSize.Height + headerTextSize.Height) + 15);

            this.Designer.SuperToolTip.SetSuperTooltip(item, info);
        }

        /// <summary>
        /// The base service is disposed first, then the bar. ToolBar is then set to null, so a
        /// second call only hands null to DisposeComponent.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            DisposeComponent(ToolBar);
            ToolBar = null;
        }
        #endregion
    }
}
