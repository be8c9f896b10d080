using System;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// An item of a request-from-user variable whose values are floating-point numbers.
    /// </summary>
    public class StiDoubleDialogInfoItem : StiDialogInfoItem
    {
        #region Properties
        public double Key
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

        internal override Type KeyType => typeof(double);
        #endregion
    }
}
