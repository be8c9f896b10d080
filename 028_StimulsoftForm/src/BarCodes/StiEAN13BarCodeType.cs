using ReportBarCodes = Stimulsoft.Report.BarCodes;

namespace Stimulsoft.Form.BarCodes
{
    /// <summary>
    /// The EAN13 bar code, encoded and drawn by the report engine's type of that name.
    /// </summary>
    internal sealed class StiEAN13BarCodeType : StiBarCodeTypeService
    {
        private protected override ReportBarCodes.StiBarCodeTypeService EngineType { get; } = new ReportBarCodes.StiEAN13BarCodeType();
    }
}
