using ReportBarCodes = Stimulsoft.Report.BarCodes;

namespace Stimulsoft.Form.BarCodes
{
    /// <summary>
    /// The AustraliaPost4State bar code, encoded and drawn by the report engine's type of that name.
    /// </summary>
    internal sealed class StiAustraliaPost4StateBarCodeType : StiBarCodeTypeService
    {
        private protected override ReportBarCodes.StiBarCodeTypeService EngineType { get; } = new ReportBarCodes.StiAustraliaPost4StateBarCodeType();
    }
}
