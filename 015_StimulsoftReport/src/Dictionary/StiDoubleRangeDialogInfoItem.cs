using System;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// An item of a request-from-user variable whose values are ranges of floating-point numbers.
    /// </summary>
    public class StiDoubleRangeDialogInfoItem : StiDialogInfoItem
    {
        #region Properties
        public double From
        {
            get
            {
                return ToKey<double>(KeyObject);
            }
            set
            {
                KeyObject = value;
            }
        }

        public double To
        {
            get
            {
                return ToKey<double>(KeyObjectTo);
            }
            set
            {
                KeyObjectTo = value;
            }
        }

        internal override Type KeyType => typeof(double);
        #endregion
    }
}
