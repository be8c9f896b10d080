using ReportBarCodes = Stimulsoft.Report.BarCodes;

namespace Stimulsoft.Form.BarCodes
{
    /// <summary>
    /// The Code11 bar code, encoded and drawn by the report engine's type of that name.
    /// </summary>
    internal sealed class StiCode11BarCodeType : StiBarCodeTypeService
    {
        private protected override ReportBarCodes.StiBarCodeTypeService EngineType { get; } = new ReportBarCodes.StiCode11BarCodeType();
    }
}
