using System;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// An item of a request-from-user variable whose values are booleans.
    /// </summary>
    public class StiBoolDialogInfoItem : StiDialogInfoItem
    {
        #region Properties
        public bool Key
        {
            get
            {
                return ToKey<bool>(KeyObject);
            }
            set
            {
                KeyObject = value;
            }
        }

        internal override Type KeyType => typeof(bool);
        #endregion
    }
}
