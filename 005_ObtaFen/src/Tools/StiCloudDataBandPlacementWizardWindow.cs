using System.Windows.Controls;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using ObtaFen.Dictionary;
using ObtaFen.Wizards;

namespace ObtaFen.Tools
{
    /// <summary>
    /// The data band placement wizard of the V2 designer (in no part): its callers, the select tool, the tool service and
    /// the start screen, make it for a data band that got a data source, give it an owner and show it modally. The columns
    /// are checked and ordered (ObtaFen's StiColumnsSelection and StiColumnsOrder), then placed as
    /// StiDataBandPlacementWizardWindowBase places them, as 041's StiDataBandPlacementWizardWindow of the WPF designer does.
    /// </summary>
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiCloudDataBandPlacementWizardWindow : StiDataBandPlacementWizardWindowBase
    {
        #region Fields
        private readonly StiColumnsSelection columnsSelection;
        private readonly StiColumnsOrder columnsOrder;
        #endregion

        #region Properties
        /// <summary>What the wizard made of the columns: the band's components or a table.</summary>
        public StiPlacementCompanentWizard PlacementCompanent => Table != null ? StiPlacementCompanentWizard.Table : StiPlacementCompanentWizard.DataBand;

        protected override ItemCollection OrderedColumns => columnsOrder.OrderedColumns.Items;
        #endregion

        #region Methods
        protected override StiDataColumn GetColumnFromPath(string path, StiDictionary dictionary)
        {
            return StiWpfDataBuilderEx.GetColumnFromPath(path, dictionary);
        }
        #endregion

        /// <param name="designer">The designer the wizard is opened from (its callers give it an owner window of it).</param>
        /// <param name="dataBand">The band that got a data source: its columns are offered and placed.</param>
        public StiCloudDataBandPlacementWizardWindow(StiDesignerControl designer, StiDataBand dataBand)
            : this(dataBand, new StiColumnsSelection(), new StiColumnsOrder())
        {
        }

        private StiCloudDataBandPlacementWizardWindow(StiDataBand dataBand, StiColumnsSelection columnsSelection, StiColumnsOrder columnsOrder)
            : base(dataBand, columnsSelection, columnsOrder)
        {
            this.columnsSelection = columnsSelection;
            this.columnsOrder = columnsOrder;

            // The checked columns (all, once built) are listed in order, and again after each check.
            columnsSelection.AfterChecked += node => columnsOrder.SelectedColumns = columnsSelection.treeViewColumns;
            columnsSelection.SetDataSourceOrBusinessObject(dataBand.DataSource, dataBand.BusinessObject);
            columnsOrder.SelectedColumns = columnsSelection.treeViewColumns;
        }
    }
}
