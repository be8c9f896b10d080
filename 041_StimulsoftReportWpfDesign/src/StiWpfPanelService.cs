/*
 * Serves as the base for designer panels. Each subclass gets a docking tab in the designer's panel
 * tab control; the tab header shows an icon chosen by the panel's runtime type, followed by the
 * panel's ServiceName. All panels report one category and one service type, which lets
 * GetPanelServices find every registered subclass. Init creates and adds the tab, Localize
 * rebuilds its header, and Dispose clears the tab reference and the shared ActiveService.
 */
using System;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary.Design;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Plans;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.WpfDesign.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using DockingTabItem = Stimulsoft.Controls.Wpf.ControlsV3.DockingTabItem;

namespace Stimulsoft.Report.WpfDesign
{
    [StiServiceCategoryBitmap(typeof(StiWpfPanelService), "Stimulsoft.Report.WpfDesign.ImagesLight.Editor.Panels.png", null, "Stimulsoft.Report.WpfDesign.ImagesDark.Editor.Panels.png", null)]
    [StiServiceBitmap(typeof(StiWpfPanelService), "Stimulsoft.Report.WpfDesign.ImagesLight.Editor.Panels.png", null, "Stimulsoft.Report.WpfDesign.ImagesDark.Editor.Panels.png", null)]
    public abstract class StiWpfPanelService : StiWpfDesignerInitService
    {
        #region Fields
        /// <summary>
        /// Stays null before Init and after Dispose; Localize checks for this.
        /// </summary>
        public TabItem DockingItem;
        /// <summary>
        /// Subclasses cache the culture they last localized for here, so they can skip repeated
        /// work.
        /// </summary>
        protected string loadedCultureName;
        #endregion

        #region Methods.Announced
        /// <summary>
        /// Sealed, so every panel reports the same localized category.
        /// </summary>
        public sealed override string ServiceCategory
        {
            get
            {
                return StiLocalization.Get("Services", "categoryPanels");
            }
        }

        /// <summary>
        /// Every subclass reports this base type, so a single lookup by it returns all panels.
        /// </summary>
        public sealed override Type ServiceType
        {
            get
            {
                return typeof(StiWpfPanelService);
            }
        }
        #endregion

        #region Methods
        public static StiWpfPanelService[] GetPanelServices(StiWpfDesignerControl designer)
        {
            // OfType keeps only entries that really are panels and casts them, so the result never
            // holds other service kinds.
            return designer.Services.GetServices(typeof(StiWpfPanelService)).ToArray().OfType<StiWpfPanelService>().ToArray();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Key.None means a panel has no hot key unless a subclass overrides this.
        /// </summary>
        public virtual Key HotKey
        {
            get
            {
                return Key.None;
            }
        }

        #endregion

        #region Methods.StiService
        public virtual void Activate()
        {

        }

        public override void Localize()
        {
            base.Localize();

            if (DockingItem == null)
                return;

            DockingItem.Header = GetDockingTitle();
        }

        /// <summary>
        /// Static, so all panels share one value; disposing any panel resets it to null.
        /// </summary>
        internal static StiWpfPanelService ActiveService = null;

        /// <summary>
        /// Builds a fresh header each call. A panel that is none of the three types checked gets an
        /// image with no picture set.
        /// </summary>
        protected StackPanel GetDockingTitle()
        {
            var stack = new StackPanel { Orientation = System.Windows.Controls.Orientation.Horizontal };
            var title = new TextBlock
            {
                Margin = new Thickness(4, 0, 0, 0),
                VerticalAlignment = System.Windows.VerticalAlignment.Center,
                Text = ServiceName
            };

            var image = new Image { VerticalAlignment = System.Windows.VerticalAlignment.Center };

            if (this is StiWpfDictionaryPanelService)
                StiControlsWpfImages.InitImage(StiDesignerWpfImages.Actions.Dictionary(), image);
            else if (this is StiWpfPropertiesPanelService)
                StiControlsWpfImages.InitImage(StiDesignerWpfImages.Actions.Properties(), image);
            else if (this is StiWpfReportTreePanelService)
                StiControlsWpfImages.InitImage(StiDesignerWpfImages.Actions.ReportTree(), image);

            stack.Children.Add(image);
            stack.Children.Add(title);

            return stack;
        }

        public override void Init(StiWpfDesignerControl designer)
        {
            base.Init(designer);

            // Tag points back to the panel, so code holding the tab can reach its service.
            DockingItem = new DockingTabItem
            {
                Tag = this,
                Header = GetDockingTitle(),
            };

            // Uses Designer, which base.Init has just set.
            Designer.tabControlPanels.Items.Add(DockingItem);
        }

        protected void DisposeComponent(System.ComponentModel.Component component)
        {
            // A null component is skipped, and any exception from Dispose is swallowed, so
            // disposing several components continues past one that fails.
            try
            {
                if (component != null)
                    component.Dispose();
            }
            catch
            {
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            this.DockingItem = null;
            // ActiveService is cleared whether or not this panel was the active one.
            StiWpfPanelService.ActiveService = null;
        }
        #endregion
    }

}
