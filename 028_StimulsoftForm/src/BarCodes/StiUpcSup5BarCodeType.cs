using ReportBarCodes = Stimulsoft.Report.BarCodes;

namespace Stimulsoft.Form.BarCodes
{
    /// <summary>
    /// The UpcSup5 bar code, encoded and drawn by the report engine's type of that name.
    /// </summary>
    internal sealed class StiUpcSup5BarCodeType : StiBarCodeTypeService
    {
        private protected override ReportBarCodes.StiBarCodeTypeService EngineType { get; } = new ReportBarCodes.StiUpcSup5BarCodeType();
    }
}
