/*
 * Base for comparison rules on styles: it fixes ObjectType to Style, so the engine feeds these
 * rules paired styles.
 */
using Stimulsoft.Report.Helper;
namespace Stimulsoft.Report.Compare
{
    #region StiStyleCompare
    public abstract class StiStyleCompare : StiCompare
    {
        #region Methods.Override
        public override StiCompareObjectType ObjectType
        {
            get
            {
                return StiCompareObjectType.Style;
            }
        }
        #endregion
    }
    #endregion
}
