using System;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// An item of a request-from-user variable whose values are times of day.
    /// </summary>
    public class StiTimeOnlyDialogInfoItem : StiDialogInfoItem
    {
        #region Properties
        internal override Type KeyType => typeof(TimeOnly);
        #endregion
    }
}
