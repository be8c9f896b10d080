using ReportBarCodes = Stimulsoft.Report.BarCodes;

namespace Stimulsoft.Form.BarCodes
{
    /// <summary>
    /// The EAN128b bar code, encoded and drawn by the report engine's type of that name.
    /// </summary>
    internal sealed class StiEAN128bBarCodeType : StiBarCodeTypeService
    {
        private protected override ReportBarCodes.StiBarCodeTypeService EngineType { get; } = new ReportBarCodes.StiEAN128bBarCodeType();
    }
}
