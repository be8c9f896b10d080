using ReportBarCodes = Stimulsoft.Report.BarCodes;

namespace Stimulsoft.Form.BarCodes
{
    /// <summary>
    /// The Code93 bar code, encoded and drawn by the report engine's type of that name.
    /// </summary>
    internal sealed class StiCode93BarCodeType : StiBarCodeTypeService
    {
        private protected override ReportBarCodes.StiBarCodeTypeService EngineType { get; } = new ReportBarCodes.StiCode93BarCodeType();
    }
}
