#region Using directives

using System;

#endregion

namespace Stimulsoft.Report.Win.RequestFromUser.Range
{
    /// <summary>
    /// Contract for one end of a range input.
    /// </summary>
    public interface IStiRangeItemControl
    {
        object Value
        {
            get;
        }
    }
}
