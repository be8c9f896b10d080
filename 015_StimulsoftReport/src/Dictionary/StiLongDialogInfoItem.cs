using System;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// An item of a request-from-user variable whose values are integer numbers.
    /// </summary>
    public class StiLongDialogInfoItem : StiDialogInfoItem
    {
        #region Properties
        public long Key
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

        internal override Type KeyType => typeof(long);
        #endregion
    }
}
