/*
 * Common base for report-level comparisons; it fixes ObjectType to Report and leaves each concrete
 * check to subclasses.
 */
namespace Stimulsoft.Report.Compare
{
    public abstract class StiReportCompare : StiCompare
    {
        #region Properties
        public override StiCompareObjectType ObjectType
        {
            get
            {
                return StiCompareObjectType.Report;
            }
        }
        #endregion

        protected StiReportCompare()
			: base()
        {
        }
    }
}
