/*
 * Contract for a range control that exposes its current value.
 */
#region Using directives

using System;

#endregion

namespace Stimulsoft.Report.Win.Parameters.Range
{
    public interface IStiRangeItemControl
    {
        object Value
        {
            get;
        }
    }
}
