using ReportBarCodes = Stimulsoft.Report.BarCodes;

namespace Stimulsoft.Form.BarCodes
{
    /// <summary>
    /// The SSCC18 bar code, encoded and drawn by the report engine's type of that name.
    /// </summary>
    internal sealed class StiSSCC18BarCodeType : StiBarCodeTypeService
    {
        private protected override ReportBarCodes.StiBarCodeTypeService EngineType { get; } = new ReportBarCodes.StiSSCC18BarCodeType();
    }
}
