using ReportBarCodes = Stimulsoft.Report.BarCodes;

namespace Stimulsoft.Form.BarCodes
{
    /// <summary>
    /// The GS1_128 bar code, encoded and drawn by the report engine's type of that name.
    /// </summary>
    internal sealed class StiGS1_128BarCodeType : StiBarCodeTypeService
    {
        private protected override ReportBarCodes.StiBarCodeTypeService EngineType { get; } = new ReportBarCodes.StiGS1_128BarCodeType();
    }
}
