using System;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// An item of a request-from-user variable whose values are ranges of strings.
    /// </summary>
    public class StiStringRangeDialogInfoItem : StiDialogInfoItem
    {
        #region Properties
        public string From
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

        public string To
        {
            get
            {
                return ToKey<string>(KeyObjectTo);
            }
            set
            {
                KeyObjectTo = value;
            }
        }

        internal override Type KeyType => typeof(string);
        #endregion
    }
}
