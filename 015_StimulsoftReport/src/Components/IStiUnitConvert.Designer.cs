using Stimulsoft.Report.Units;

namespace Stimulsoft.Report.Components
{
	/// <summary>
	/// Summary description for StiIUnitConvert.
	/// </summary>
    public interface IStiUnitConvert
    {
        #region Methods
        void Convert(StiUnit oldUnit, StiUnit newUnit, bool isReportSnapshot = false);
        #endregion
    }
}
