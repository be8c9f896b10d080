using System;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// An item of a request-from-user variable whose values are decimal numbers.
    /// </summary>
    public class StiDecimalDialogInfoItem : StiDialogInfoItem
    {
        #region Properties
        public decimal Key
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

        internal override Type KeyType => typeof(decimal);
        #endregion
    }
}
