using ReportBarCodes = Stimulsoft.Report.BarCodes;

namespace Stimulsoft.Form.BarCodes
{
    /// <summary>
    /// The DataMatrix bar code, encoded and drawn by the report engine's type of that name.
    /// </summary>
    internal sealed class StiDataMatrixBarCodeType : StiBarCodeTypeService
    {
        private protected override ReportBarCodes.StiBarCodeTypeService EngineType { get; } = new ReportBarCodes.StiDataMatrixBarCodeType();
    }
}
