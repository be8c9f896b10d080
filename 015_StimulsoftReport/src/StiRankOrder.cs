/*
 * Rank orders: Asc (0, the default) or Desc.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public enum StiRankOrder
    {
        Asc,

        Desc
    }
}
