using System;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// An item of a request-from-user variable whose values are dates and times.
    /// </summary>
    public class StiDateTimeDialogInfoItem : StiDialogInfoItem
    {
        #region Properties
        public DateTime Key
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

        internal override Type KeyType => typeof(DateTime);
        #endregion
    }
}
