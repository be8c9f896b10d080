/*
 * Common base for component comparisons; it fixes ObjectType to Component and leaves each concrete
 * check to subclasses.
 */
namespace Stimulsoft.Report.Compare
{
    //Для компонентов.
    public abstract class StiComponentCompare : StiCompare
    {
        #region Properties
        public override StiCompareObjectType ObjectType
        {
            get
            {
                return StiCompareObjectType.Component;
            }
        }
        #endregion

        protected StiComponentCompare()
			: base()
        {
        }
    }
}
