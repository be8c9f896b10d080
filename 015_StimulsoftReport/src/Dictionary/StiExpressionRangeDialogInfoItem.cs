using System;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// An item of a range request-from-user variable whose ends are expressions ("{…}"), evaluated against
    /// the report when the items are parsed.
    /// </summary>
    public class StiExpressionRangeDialogInfoItem : StiDialogInfoItem
    {
        #region Properties
        internal override Type KeyType => typeof(string);
        #endregion
    }
}
