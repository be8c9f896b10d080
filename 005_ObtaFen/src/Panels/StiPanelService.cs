/*
 * Base for designer panels that each own one docking item in the designer's panel tab control.
 * Init must run first: it creates the item, tagged with this service and headed by Logo and
 * ServiceName, and adds it to the tabs only when IsEnabled. Show, Hide and SelectPanel then act on
 * that item, Localize and DoScaling refresh its header, and Dispose drops it.
 */
using System.Windows.Controls;

namespace ObtaFen.Panels
{
    public abstract class StiPanelService : StiDesignerInitService
    {
        #region Fields
        protected internal Stimulsoft.Controls.Wpf.ControlsV3.StiDockingPanelItem DockingItem;
        #endregion

        #region Properties
        public abstract Image Logo { get; }

        /// <summary>
        /// The object cast forces a reference comparison, so this is true only for this exact
        /// instance.
        /// </summary>
        public bool IsActive => (object)Designer.ActivePanelService == this;

        public abstract bool IsEnabled { get; }
        #endregion

        #region Methods
        public void SelectPanel()
        {
            Designer.tabControlPanels.SelectedItem = DockingItem;
        }

        public virtual void Activate()
        {
        }

        public void Show()
        {
            DockingItem.Visibility = System.Windows.Visibility.Visible;
        }

        public void Hide()
        {
            DockingItem.Visibility = System.Windows.Visibility.Collapsed;
        }        

        public override void Localize()
        {
            base.Localize();
            // No item exists before Init or after Dispose, so there is nothing to relabel.
            if (DockingItem == null) return;

            DockingItem.HeaderText = ServiceName;
        }

        public override void Init(StiDesignerControl designer)
        {
            base.Init(designer);
            DockingItem = new Stimulsoft.Controls.Wpf.ControlsV3.StiDockingPanelItem
            {
                Tag = this,
                HeaderIcon = Logo,
                HeaderText = ServiceName
            };
            // A disabled panel still gets an item, but it is never placed in the tabs.
            if (IsEnabled) designer.tabControlPanels.Items.Add(DockingItem);
        }

        public virtual void DoScaling()
        {
            // Logo is read again and replaces the header icon.
            if (DockingItem != null) DockingItem.HeaderIcon = Logo;
        }

        public override void Dispose()
        {
            base.Dispose();
            DockingItem = null;
        }
        #endregion
    }
}
