using System;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// An item of a request-from-user variable whose values are time spans.
    /// </summary>
    public class StiTimeSpanDialogInfoItem : StiDialogInfoItem
    {
        #region Properties
        public TimeSpan Key
        {
            get
            {
                return ToKey<TimeSpan>(KeyObject);
            }
            set
            {
                KeyObject = value;
            }
        }

        internal override Type KeyType => typeof(TimeSpan);
        #endregion
    }
}
