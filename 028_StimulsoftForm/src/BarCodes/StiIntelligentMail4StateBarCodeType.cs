using ReportBarCodes = Stimulsoft.Report.BarCodes;

namespace Stimulsoft.Form.BarCodes
{
    /// <summary>
    /// The IntelligentMail4State bar code, encoded and drawn by the report engine's type of that name.
    /// </summary>
    internal sealed class StiIntelligentMail4StateBarCodeType : StiBarCodeTypeService
    {
        private protected override ReportBarCodes.StiBarCodeTypeService EngineType { get; } = new ReportBarCodes.StiIntelligentMail4StateBarCodeType();
    }
}
