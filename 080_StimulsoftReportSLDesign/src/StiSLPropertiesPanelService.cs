using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.SLDesign.Helpers;
using Stimulsoft.Report.SLDesign.PropertyGrid;

namespace Stimulsoft.Report.SLDesign
{
    /// <summary>
    /// The designer's properties panel: a property grid of the selection (the selected component, else the current
    /// page) in the panels' tab.
    /// </summary>
    public sealed class StiSLPropertiesPanelService : StiSLPanelService
    {
        #region Fields
        private static StiSLPropertiesPanelService current;
        private readonly StiPropertyGrid propertyGrid = new StiPropertyGrid();
        #endregion

        #region Properties
        public override string ServiceName => StiLocalization.Get("Panels", "Properties");
        #endregion

        #region Methods
        /// <summary>
        /// The panel service joined to a designer (by Init), or null while none is.
        /// </summary>
        public static StiSLPropertiesPanelService GetService()
        {
            return current;
        }

        public override Image GetImageHeader()
        {
            return new Image { Width = 16, Height = 16, Source = StiImageSourceHelper.GetImageSource("/Stimulsoft.Report.SLDesign;component/Images/", "Properties.png") };
        }

        public override void UpdateEnabledState()
        {
            propertyGrid.IsEnabled = Designer?.Report != null;
        }

        private void OnSelectedObjectsChanged(object sender, System.EventArgs e)
        {
            var selected = Designer.SelectedComponentsOnPage;
            propertyGrid.SelectedObject = selected.Count > 0 ? selected[0] : (object)Designer.Report?.GetCurrentPage();
            UpdateEnabledState();
        }

        public override void Init(StiSLDesignerControl desControl)
        {
            base.Init(desControl);
            propertyGrid.DesignerControl = desControl;
            DockingItem.Content = new ScrollViewer { Content = propertyGrid };
            desControl.SelectedObjectsChanged += OnSelectedObjectsChanged;
            current = this;
        }

        public override void Dispose()
        {
            if (Designer != null) Designer.SelectedObjectsChanged -= OnSelectedObjectsChanged;
            if (current == this) current = null;
            base.Dispose();
        }
        #endregion
    }
}
