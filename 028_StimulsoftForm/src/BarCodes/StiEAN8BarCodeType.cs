using ReportBarCodes = Stimulsoft.Report.BarCodes;

namespace Stimulsoft.Form.BarCodes
{
    /// <summary>
    /// The EAN8 bar code, encoded and drawn by the report engine's type of that name.
    /// </summary>
    internal sealed class StiEAN8BarCodeType : StiBarCodeTypeService
    {
        private protected override ReportBarCodes.StiBarCodeTypeService EngineType { get; } = new ReportBarCodes.StiEAN8BarCodeType();
    }
}
