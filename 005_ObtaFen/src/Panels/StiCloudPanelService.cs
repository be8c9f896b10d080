/*
 * Base for designer side panels. Init wraps the panel in a docking item tagged with the service,
 * and adds it to the designer's panel tab control only when IsEnabled is true. The other methods
 * then select, show, hide or relabel that item.
 */
using ObtaFen.Services;
using Stimulsoft.Report.Wpf;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.Panels
{
    public abstract class StiCloudPanelService : StiCloudDesignerInitService
    {
        #region Properties

        public bool IsActive => Designer.ActivePanelService == this;

        public abstract string ServiceName { get; }

        public abstract Image Logo { get; }

        /// <summary>
        /// Null before Init and after Dispose. Show and Hide dereference it without a check, while
        /// Localize guards against null.
        /// </summary>
        protected internal StiDockingPanelItemV2 DockingItem;

        public abstract bool IsEnabled { get; }

        #endregion

        #region Methods

        public void SelectPanel()
        {
            Designer.tabControlPanels.SelectedItem = DockingItem;
        }

        public virtual void Activate() { }

        public void Show()
        {
            DockingItem.Visibility = Visibility.Visible;
        }

        public void Hide()
        {
            DockingItem.Visibility = Visibility.Collapsed;
        }

        public override void Localize()
        {
            base.Localize();

            if (DockingItem != null)
            {
                DockingItem.HeaderText = ServiceName;
            }
        }

        public override void Init(StiDesignerControl designer)
        {
            base.Init(designer);

            DockingItem = new StiDockingPanelItemV2
            {
                Tag = this,
                HeaderIcon = Logo,
                HeaderText = ServiceName
            };

            // A disabled panel still gets its item built. Show makes that item Visible, but it
            // never appears because it was not added to the tab control.
            if (IsEnabled)
            {
                designer.tabControlPanels.Items.Add(DockingItem);
            }
        }

        public override void Dispose()
        {
            base.Dispose();
            DockingItem = null;
        }

        #endregion
    }
}
