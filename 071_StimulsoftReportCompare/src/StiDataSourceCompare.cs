/*
 * Common base for data-source comparisons; it fixes ObjectType to DataSource and leaves each
 * concrete check to subclasses.
 */
namespace Stimulsoft.Report.Compare
{
    public abstract class StiDataSourceCompare : StiCompare
    {
        #region Properties
        public override StiCompareObjectType ObjectType
        {
            get
            {
                return StiCompareObjectType.DataSource;
            }
        }
        #endregion

        protected StiDataSourceCompare()
			: base()
        {
        }
    }
}
