using System.Windows.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using ObtaFen.Tools;

namespace Stimulsoft.Report.WpfDesign.Wizards
{
    /// <summary>
    /// The window the designer opens when a data source is dropped on the page as a data band: the columns are checked
    /// and ordered, then placed as texts (images, check boxes) in the data band with a header and footer band if asked,
    /// or as a table that the caller puts in the band's place (Table, PlacementCompanent); the placing is ObtaFen's
    /// StiDataBandPlacementWizardWindowBase, shared with the V2 designer's window.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiDataBandPlacementWizardWindow : StiDataBandPlacementWizardWindowBase
    {
        #region Fields
        private readonly StiColumnsSelection columnsSelection;
        private readonly StiColumnsOrder columnsOrder;
        #endregion

        #region Properties
        public StiPlacementCompanentWizard PlacementCompanent => Table != null ? StiPlacementCompanentWizard.Table : StiPlacementCompanentWizard.DataBand;

        protected override ItemCollection OrderedColumns => columnsOrder.OrderedColumns.Items;
        #endregion

        #region Handlers
        private void columnsSelection_AfterChecked(object sender, System.Windows.RoutedEventArgs e)
        {
            columnsOrder.SelectedColumns = columnsSelection.Columns;
        }
        #endregion

        #region Methods
        protected override StiDataColumn GetColumnFromPath(string path, StiDictionary dictionary)
        {
            return StiDataBuilder.GetColumnFromPath(path, dictionary);
        }
        #endregion

        public StiDataBandPlacementWizardWindow(StiDataBand dataBand)
            : this(dataBand, new StiColumnsSelection(), new StiColumnsOrder())
        {
        }

        private StiDataBandPlacementWizardWindow(StiDataBand dataBand, StiColumnsSelection columnsSelection, StiColumnsOrder columnsOrder)
            : base(dataBand, columnsSelection, columnsOrder)
        {
            this.columnsSelection = columnsSelection;
            this.columnsOrder = columnsOrder;

            columnsSelection.SelectedBusinessObject = dataBand.BusinessObject;
            columnsSelection.SelectedDataSource = dataBand.DataSource;
            columnsSelection.AfterChecked += columnsSelection_AfterChecked;
        }
    }
}
