using ReportBarCodes = Stimulsoft.Report.BarCodes;

namespace Stimulsoft.Form.BarCodes
{
    /// <summary>
    /// The Interleaved2of5 bar code, encoded and drawn by the report engine's type of that name.
    /// </summary>
    internal sealed class StiInterleaved2of5BarCodeType : StiBarCodeTypeService
    {
        private protected override ReportBarCodes.StiBarCodeTypeService EngineType { get; } = new ReportBarCodes.StiInterleaved2of5BarCodeType();
    }
}
