using ReportBarCodes = Stimulsoft.Report.BarCodes;

namespace Stimulsoft.Form.BarCodes
{
    /// <summary>
    /// The Code128c bar code, encoded and drawn by the report engine's type of that name.
    /// </summary>
    internal sealed class StiCode128cBarCodeType : StiBarCodeTypeService
    {
        private protected override ReportBarCodes.StiBarCodeTypeService EngineType { get; } = new ReportBarCodes.StiCode128cBarCodeType();
    }
}
