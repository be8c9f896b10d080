using ReportBarCodes = Stimulsoft.Report.BarCodes;

namespace Stimulsoft.Form.BarCodes
{
    /// <summary>
    /// The Code128b bar code, encoded and drawn by the report engine's type of that name.
    /// </summary>
    internal sealed class StiCode128bBarCodeType : StiBarCodeTypeService
    {
        private protected override ReportBarCodes.StiBarCodeTypeService EngineType { get; } = new ReportBarCodes.StiCode128bBarCodeType();
    }
}
