/*
 * Base for designer panels hosted in the DotNetBar docking system. Init wraps each panel in a
 * PanelDockContainer and a DockContainerItem, then adds that item as a tab to a Bar on the side
 * chosen by the subclass's DockStyle. Bars are shared per side through the designer's DockBarLeft,
 * DockBarRight, DockBarTop and DockBarBottom properties. The first panel on a side creates and
 * registers the bar, and later panels reuse it. Localize and RefreshThemeColors act on the objects
 * Init created, so they do nothing to the docking UI until Init has run; Dispose only drops the
 * references.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Services;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design;

namespace Stimulsoft.Report.Design.Panels
{
    [StiServiceBitmap(typeof(StiPanelService), "Stimulsoft.Report.Design.ImagesLight.Designer.PanelService.png", null, "Stimulsoft.Report.Design.ImagesDark.Designer.PanelService.png")]
    [StiServiceCategoryBitmap(typeof(StiPanelService), "Stimulsoft.Report.Design.ImagesLight.Designer.PanelService.png", null, "Stimulsoft.Report.Design.ImagesDark.Designer.PanelService.png")]
    public abstract class StiPanelService : StiDesignerInitService, IStiVisualThemeControl
    {
        /// <summary>
        /// Init maps Left, Right, Top and Bottom to a dock site and to the designer's shared bar
        /// for that side.
        /// </summary>
        public abstract DockStyle DockStyle { get; }

        /// <summary>
        /// The null checks let this run before Init or after Dispose. The bar may be shared with
        /// other panels on the same side, so its new back color applies to all of them.
        /// </summary>
        public virtual void RefreshThemeColors()
        {
		    this.DockingContainer?.Invalidate();
            if (this.DockingBar != null)
		    {
		        this.DockingBar.BackColor = StiUX.Background;
		        this.DockingBar.Refresh();
		    }
        }

        #region Properties
        /// <summary>
        /// Sealed so that every panel service reports the same localized category.
        /// </summary>
        public sealed override string ServiceCategory
        {
            get
            {
                return StiLocalization.Get("Services", "categoryPanels");
            }
        }

        /// <summary>
        /// Sealed so that every subclass registers under the base type, which is the type
        /// GetPanelServices queries.
        /// </summary>
        public sealed override Type ServiceType
        {
            get
            {
                return typeof(StiPanelService);
            }
        }

        public PanelDockContainer DockingContainer
        {
            get;
            set;
        }

        public DockContainerItem DockingItem
        {
            get;
            set;
        }

        public Bar DockingBar
        {
            get;
            set;
        }

        public virtual eShortcut Shortcut
        {
            get
            {
                return eShortcut.None;
            }
        }

        /// <summary>
        /// Applied to the shared bar at the end of Init, so the last panel initialized on a side
        /// decides that bar's auto-hide state.
        /// </summary>
        protected virtual bool AutoHide
        {
            get
            {
                return false;
            }
        }
        /// <summary>
        /// 300 by 500 before scaling through StiScale2.
        /// </summary>
        protected virtual Size DefaultFloatingSize
        {
            get
            {
                return new Size(StiScale2.XXI(300), StiScale2.YYI(500));
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns null rather than an empty array when the designer or its service collection is
        /// null.
        /// </summary>
        public static StiService[] GetPanelServices(StiDesignerControl designer)
        {
            return designer?.Services?.GetServices(typeof(StiPanelService)).ToArray();
        }

        public virtual void IconSetChanged()
        {
        }

        /// <summary>
        /// Copies the localized ServiceName onto the tab item and container so they follow a
        /// language change. Both are still null before Init.
        /// </summary>
        public override void Localize()
        {
            base.Localize();
            if (this.DockingItem != null) this.DockingItem.Text = this.ServiceName;
            if (this.DockingContainer != null) this.DockingContainer.Text = this.ServiceName;
        }

        public override void Init(StiDesignerControl designer)
        {
            base.Init(designer);

            this.DockingContainer = new PanelDockContainer { Text = this.ServiceName};
            // Name uses the full type name, giving each panel type its own item name.
            this.DockingItem = new DockContainerItem
            {
                Control = this.DockingContainer,
                DefaultFloatingSize = this.DefaultFloatingSize,
                Width = StiScale2.XXI(300),
                Height = StiScale2.YYI(300),
                Text = this.ServiceName,
                Name = GetType().ToString()
            };

            DockSite dockSite = null;
            // Picks the dock site and any bar the designer already holds for this side. The bar is
            // null when no panel has docked there yet.
            switch (DockStyle)
            {
                case DockStyle.Left:
                    dockSite = Designer.DotNetBarManager.LeftDockSite;
                    DockingBar = Designer.DockBarLeft;
                    break;

                case DockStyle.Right:
                    dockSite = Designer.DotNetBarManager.RightDockSite;
                    DockingBar = Designer.DockBarRight;
                    break;

                case DockStyle.Top:
                    dockSite = Designer.DotNetBarManager.TopDockSite;
                    DockingBar = Designer.DockBarTop;
                    break;

                case DockStyle.Bottom:
                    dockSite = Designer.DotNetBarManager.BottomDockSite;
                    DockingBar = Designer.DockBarBottom;
                    break;
            }

            // First panel on this side: create the bar, register and dock it, then store it on the
            // designer so later panels on the same side reuse it instead of creating another.
            if (DockingBar == null)
            {
                // The name is built from the side, for example "DockBarRight".
                DockingBar = new Bar
                {
                    BackColor = StiUX.Background,
                    Width = StiScale2.XXI(300),
                    Height = StiScale2.YYI(300),
                    Name = "DockBar" + DockStyle,
                    LayoutType = eLayoutType.DockContainer,
                    Stretch = true,
                    CanHide = true,
                    CanCustomize = false,
                    CloseSingleTab = true,
                    AutoHideAnimationTime = 0,
                    AutoSyncBarCaption = true,
                    GrabHandleStyle = eGrabHandleStyle.Caption
                };
                Designer.DotNetBarManager.Bars.Add(DockingBar);
                dockSite.GetDocumentUIManager().Dock(DockingBar);

                switch (DockStyle)
                {
                    case DockStyle.Left:
                        Designer.DockBarLeft = DockingBar;
                        break;

                    case DockStyle.Right:
                        Designer.DockBarRight = DockingBar;
                        break;

                    case DockStyle.Top:
                        Designer.DockBarTop = DockingBar;
                        break;

                    case DockStyle.Bottom:
                        Designer.DockBarBottom = DockingBar;
                        break;
                }
            }
            // Each panel becomes one tab in the shared bar. The bar is docked again and its layout
            // recalculated so the new tab is laid out.
            DockingBar.Items.Add(this.DockingItem);
            dockSite.GetDocumentUIManager().Dock(DockingBar);
            DockingBar.RecalcLayout();
            DockingBar.AutoHide = this.AutoHide;
        }

        /// <summary>
        /// Disposal exceptions are swallowed so a failure on one component does not abort the
        /// caller's remaining cleanup.
        /// </summary>
        protected void DisposeComponent(System.ComponentModel.Component component)
        {
            try
            {
                component?.Dispose();
            }
            catch
            {
            }
        }

        /// <summary>
        /// This method clears the references without disposing or removing the container, item or
        /// bar itself; the bar may still be in use by other panels on its side.
        /// </summary>
        public override void Dispose()
        {
            base.Dispose();

            this.DockingContainer = null;
            this.DockingBar = null;
            this.DockingItem = null;
        }
        #endregion
    }
}
