using System;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// An item of a request-from-user variable whose values are ranges of decimal numbers.
    /// </summary>
    public class StiDecimalRangeDialogInfoItem : StiDialogInfoItem
    {
        #region Properties
        public decimal From
        {
            get
            {
                return ToKey<decimal>(KeyObject);
            }
            set
            {
                KeyObject = value;
            }
        }

        public decimal To
        {
            get
            {
                return ToKey<decimal>(KeyObjectTo);
            }
            set
            {
                KeyObjectTo = value;
            }
        }

        internal override Type KeyType => typeof(decimal);
        #endregion
    }
}
