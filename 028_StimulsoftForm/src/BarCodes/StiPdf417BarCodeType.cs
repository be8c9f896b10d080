using ReportBarCodes = Stimulsoft.Report.BarCodes;

namespace Stimulsoft.Form.BarCodes
{
    /// <summary>
    /// The Pdf417 bar code, encoded and drawn by the report engine's type of that name.
    /// </summary>
    internal sealed class StiPdf417BarCodeType : StiBarCodeTypeService
    {
        private protected override ReportBarCodes.StiBarCodeTypeService EngineType { get; } = new ReportBarCodes.StiPdf417BarCodeType();
    }
}
