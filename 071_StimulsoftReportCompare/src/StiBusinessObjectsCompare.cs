/*
 * Common base for business-object comparisons; it fixes ObjectType to BusinessObject and leaves
 * each concrete check to subclasses.
 */
namespace Stimulsoft.Report.Compare
{
    public abstract class StiBusinessObjectsCompare : StiCompare
    {
        #region Properties
        public override StiCompareObjectType ObjectType
        {
            get
            {
                return StiCompareObjectType.BusinessObject;
            }
        }
        #endregion
   
        protected StiBusinessObjectsCompare()
			: base()
        {
            
        }
    }
}
