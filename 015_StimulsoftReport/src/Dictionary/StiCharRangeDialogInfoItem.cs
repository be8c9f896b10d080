using System;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// An item of a request-from-user variable whose values are ranges of characters.
    /// </summary>
    public class StiCharRangeDialogInfoItem : StiDialogInfoItem
    {
        #region Properties
        public char From
        {
            get
            {
                return ToKey<char>(KeyObject);
            }
            set
            {
                KeyObject = value;
            }
        }

        public char To
        {
            get
            {
                return ToKey<char>(KeyObjectTo);
            }
            set
            {
                KeyObjectTo = value;
            }
        }

        internal override Type KeyType => typeof(char);
        #endregion
    }
}
