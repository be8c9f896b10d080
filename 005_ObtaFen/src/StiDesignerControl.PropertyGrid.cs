using System.Windows;
using System.Windows.Controls;
using ObtaFen.Panels;

namespace ObtaFen
{
    /// <summary>
    /// The designer control's properties panel: the panel service that holds the property grid (its shell,
    /// `PropertyGridV2Shell`), made with the other panels and fed with the selection on `SelectedObjectsChanged`.
    /// </summary>
    public partial class StiDesignerControl
    {
        #region Properties.PropertyGrid
        /// <summary>The properties panel (a tab of the panels' tab control) with the property grid.</summary>
        public StiCloudPropertiesPanelService PropertiesPanelService { get; private set; }

        /// <summary>Whether the designer offers the properties panel.</summary>
        public bool ShowPanelProperties { get; set; } = true;
        #endregion

        #region Methods.PropertyGrid
        /// <summary>Makes the properties panel and puts its tab among the panels (called once, from the constructor).</summary>
        partial void InitPropertyGrid()
        {
            this.PropertiesPanelService = new StiCloudPropertiesPanelService();
            this.PropertiesPanelService.Init(this);
            this.tabControlPanels.SelectionChanged += TabControlPanels_SelectionChanged;
        }

        /// <summary>The panel whose tab is selected (its tab's Tag) becomes the active panel and is activated.</summary>
        private void TabControlPanels_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (e.OriginalSource != this.tabControlPanels || !((this.tabControlPanels.SelectedItem as FrameworkElement)?.Tag is Panels.StiCloudPanelService panel)) return;
            this.ActivePanelService = panel;
            panel.Activate();
        }
        #endregion
    }
}
