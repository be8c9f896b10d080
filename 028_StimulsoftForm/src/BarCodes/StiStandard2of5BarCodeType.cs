using ReportBarCodes = Stimulsoft.Report.BarCodes;

namespace Stimulsoft.Form.BarCodes
{
    /// <summary>
    /// The Standard2of5 bar code, encoded and drawn by the report engine's type of that name.
    /// </summary>
    internal sealed class StiStandard2of5BarCodeType : StiBarCodeTypeService
    {
        private protected override ReportBarCodes.StiBarCodeTypeService EngineType { get; } = new ReportBarCodes.StiStandard2of5BarCodeType();
    }
}
