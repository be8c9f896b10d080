using System;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// An item of a request-from-user variable whose values are ranges of time spans.
    /// </summary>
    public class StiTimeSpanRangeDialogInfoItem : StiDialogInfoItem
    {
        #region Properties
        public TimeSpan From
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

        public TimeSpan To
        {
            get
            {
                return ToKey<TimeSpan>(KeyObjectTo);
            }
            set
            {
                KeyObjectTo = value;
            }
        }

        internal override Type KeyType => typeof(TimeSpan);
        #endregion
    }
}
