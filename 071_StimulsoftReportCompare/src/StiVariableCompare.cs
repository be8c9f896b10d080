/*
 * Base for comparison rules on variables: it fixes ObjectType to Variable, so the engine passes
 * these rules pairs of matched variables.
 */
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Compare
{
    #region StiVariableCompare
    public abstract class StiVariableCompare : StiCompare
    {
        #region Methods.Override
        public override StiCompareObjectType ObjectType
        {
            get
            {
                return StiCompareObjectType.Variable;
            }
        }
        #endregion
    }
    #endregion
}
