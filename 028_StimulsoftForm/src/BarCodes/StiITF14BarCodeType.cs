using ReportBarCodes = Stimulsoft.Report.BarCodes;

namespace Stimulsoft.Form.BarCodes
{
    /// <summary>
    /// The ITF14 bar code, encoded and drawn by the report engine's type of that name.
    /// </summary>
    internal sealed class StiITF14BarCodeType : StiBarCodeTypeService
    {
        private protected override ReportBarCodes.StiBarCodeTypeService EngineType { get; } = new ReportBarCodes.StiITF14BarCodeType();
    }
}
