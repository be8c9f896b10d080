namespace Stimulsoft.Report.PropertyGrid
{
    public partial interface IStiPropertiesHelper
    {
        #region Infographics
        StiPropertyObject InfographicsTitle();
        StiPropertyObject InfographicsStretch();
        StiPropertyObject InfographicsShowValue();
        StiPropertyObject InfographicsShowLegend();
        StiPropertyObject InfographicsSeriesIdent();
        StiPropertyObject InfographicsSwitchChartDimensionsMeassures();
        StiPropertyObject InfographicsChartDimensions();
        StiPropertyObject InfographicsChartMeasures();
        StiPropertyObject InfographicsChartWeight();
        StiPropertyObject InfographicsTableDimensions();
        StiPropertyObject InfographicsTableMeasures();
        StiPropertyObject InfographicsMapID();
        StiPropertyObject InfographicsMapType();
        StiPropertyObject InfographicsMapDataColumnKeyDimension();
        StiPropertyObject InfographicsMapDataColumnNameDimension();
        StiPropertyObject InfographicsMapDataColumnValueDimension();
        StiPropertyObject InfographicsMapDataColumnGroupDimension();
        StiPropertyObject InfographicsMapDataColumnColorDimension();
        #endregion
    }
}
