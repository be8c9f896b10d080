using System;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// An item of a request-from-user variable whose key is an expression ("{…}"), evaluated against the
    /// report when the items are parsed.
    /// </summary>
    public class StiExpressionDialogInfoItem : StiDialogInfoItem
    {
        #region Properties
        internal override Type KeyType => typeof(string);
        #endregion
    }
}
