/*
 * Shows a placeholder for an empty data dictionary, offering a link that starts creation of a new
 * data source and, when drag and drop is allowed, a hint to drag one in instead. The owner must
 * call Localize to fill the texts, since the constructor sets only the visibility and the image.
 */
using Stimulsoft.Base;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Report.WpfDesign
{
	[DesignTimeVisible(false)]
    public partial class StiNoDataControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Dictionary panel service that the link click delegates to; it is set once in the
        /// constructor.
        /// </summary>
        StiWpfDictionaryPanelService service;
        #endregion

        #region Constructor
        public StiNoDataControl(StiWpfDictionaryPanelService service)
        {
            this.InitializeComponent();
            this.service = service;

            // With drag and drop disabled, both the "or" separator and the drag hint are
            // collapsed, so only the click-here line remains.
            if (!StiOptions.Designer.AllowUseDragDrop)
            {
                panelOr.Visibility = Visibility.Collapsed;
                label2.Visibility = Visibility.Collapsed;
            }

            StiControlsWpfImages.InitImage(StiControlsWpfImages.Guid.NewData(), this.imageNoData, StiScaleImageMode.Default, false);
        }
        #endregion

        #region Methods
        public void Localize()
        {
            this.emptyDataHyperlink.Content = StiLocalization.Get("FormDictionaryDesigner", "ClickHere");
            this.label1.Text = StiLocalization.Get("FormDictionaryDesigner", "CreateNewDataSource");
            // The "or" separator reuses the filter-mode caption "Or", lowercased with the
            // invariant culture so it reads as a joining word.
            this.labelOr.Text = StiLocalization.Get("PropertyEnum", "StiFilterModeOr").ToLowerInvariant();
            this.label2.Text = StiLocalization.Get("FormDictionaryDesigner", "DragNewDataSource");
        }
        #endregion

        #region EventHandlers
        private void OnClickHereClick(object sender, RoutedEventArgs e)
        {
            // Marked handled so the click does not bubble further up before the service opens the
            // new-data-source flow.
            e.Handled = true;
            this.service.InvokeDataSourceNew();
        }
        #endregion
    }
}
