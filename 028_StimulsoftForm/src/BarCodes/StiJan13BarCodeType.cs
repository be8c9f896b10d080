using ReportBarCodes = Stimulsoft.Report.BarCodes;

namespace Stimulsoft.Form.BarCodes
{
    /// <summary>
    /// The Jan13 bar code, encoded and drawn by the report engine's type of that name.
    /// </summary>
    internal sealed class StiJan13BarCodeType : StiBarCodeTypeService
    {
        private protected override ReportBarCodes.StiBarCodeTypeService EngineType { get; } = new ReportBarCodes.StiJan13BarCodeType();
    }
}
