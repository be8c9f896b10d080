/*
 * Common base for data-relation comparisons; it fixes ObjectType to DataRelation and leaves each
 * concrete check to subclasses.
 */
namespace Stimulsoft.Report.Compare
{
    public abstract class StiDataRelationCompare : StiCompare
    {
        #region Properties
        public override StiCompareObjectType ObjectType
        {
            get
            {
                return StiCompareObjectType.DataRelation;
            }
        }
        #endregion

        protected StiDataRelationCompare()
			: base()
        {
            
        }
    }
}
