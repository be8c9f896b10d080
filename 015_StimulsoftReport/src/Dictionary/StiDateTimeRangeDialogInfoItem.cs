using System;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// An item of a request-from-user variable whose values are ranges of dates and times.
    /// </summary>
    public class StiDateTimeRangeDialogInfoItem : StiDialogInfoItem
    {
        #region Properties
        public DateTime From
        {
            get
            {
                return ToKey<DateTime>(KeyObject);
            }
            set
            {
                KeyObject = value;
            }
        }

        public DateTime To
        {
            get
            {
                return ToKey<DateTime>(KeyObjectTo);
            }
            set
            {
                KeyObjectTo = value;
            }
        }

        internal override Type KeyType => typeof(DateTime);
        #endregion
    }
}
