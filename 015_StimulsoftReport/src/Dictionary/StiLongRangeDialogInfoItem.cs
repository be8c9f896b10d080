using System;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// An item of a request-from-user variable whose values are ranges of integer numbers.
    /// </summary>
    public class StiLongRangeDialogInfoItem : StiDialogInfoItem
    {
        #region Properties
        public long From
        {
            get
            {
                return ToKey<long>(KeyObject);
            }
            set
            {
                KeyObject = value;
            }
        }

        public long To
        {
            get
            {
                return ToKey<long>(KeyObjectTo);
            }
            set
            {
                KeyObjectTo = value;
            }
        }

        internal override Type KeyType => typeof(long);
        #endregion
    }
}
