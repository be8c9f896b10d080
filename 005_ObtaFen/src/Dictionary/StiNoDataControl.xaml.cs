using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report;
using ObtaFen.Panels;

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// The dictionary panel's hint for an empty dictionary: a link that starts a new data source.
    /// The panel view makes it in its XAML and hands it the panel's service.
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiNoDataControl : UserControl
    {
        #region Fields
        private StiCloudDictionaryPanelService service;
        #endregion

        #region Constructor
        public StiNoDataControl()
        {
            this.InitializeComponent();

            if (!StiOptions.Designer.AllowUseDragDrop)
            {
                panelOr.Visibility = Visibility.Collapsed;
                label2.Visibility = Visibility.Collapsed;
            }

            StiControlsWpfImages.InitImage(StiControlsWpfImages.Guid.NewData(), this.imageNoData, StiScaleImageMode.Default, false);
        }
        #endregion

        #region Methods
        public void SetService(StiCloudDictionaryPanelService service)
        {
            this.service = service;
        }

        public void Localize()
        {
            this.emptyDataHyperlink.Content = StiLocalization.Get("FormDictionaryDesigner", "ClickHere");
            this.label1.Text = StiLocalization.Get("FormDictionaryDesigner", "CreateNewDataSource");
            this.labelOr.Text = StiLocalization.Get("PropertyEnum", "StiFilterModeOr").ToLowerInvariant();
            this.label2.Text = StiLocalization.Get("FormDictionaryDesigner", "DragNewDataSource");
        }
        #endregion

        #region EventHandlers
        private async void OnClickHereClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (this.service != null)
                await this.service.InvokeDataSourceNewAsync();
        }
        #endregion
    }
}
