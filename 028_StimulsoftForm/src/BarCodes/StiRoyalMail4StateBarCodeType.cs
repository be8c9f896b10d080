using ReportBarCodes = Stimulsoft.Report.BarCodes;

namespace Stimulsoft.Form.BarCodes
{
    /// <summary>
    /// The RoyalMail4State bar code, encoded and drawn by the report engine's type of that name.
    /// </summary>
    internal sealed class StiRoyalMail4StateBarCodeType : StiBarCodeTypeService
    {
        private protected override ReportBarCodes.StiBarCodeTypeService EngineType { get; } = new ReportBarCodes.StiRoyalMail4StateBarCodeType();
    }
}
