namespace Stimulsoft.Report.Export
{
    /// <summary>
    /// The options of the export to XML.
    /// </summary>
    public class StiXmlExportSettings : StiDataExportSettings
    {
        public StiXmlExportSettings()
            : base(StiDataType.Xml)
        {
        }
    }
}
