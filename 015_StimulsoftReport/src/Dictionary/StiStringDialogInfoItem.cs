using System;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// An item of a request-from-user variable whose values are strings.
    /// </summary>
    public class StiStringDialogInfoItem : StiDialogInfoItem
    {
        #region Properties
        public string Key
        {
            get
            {
                return ToKey<string>(KeyObject);
            }
            set
            {
                KeyObject = value;
            }
        }

        internal override Type KeyType => typeof(string);
        #endregion
    }
}
