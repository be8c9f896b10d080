using System;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// An item of a request-from-user variable whose values are characters.
    /// </summary>
    public class StiCharDialogInfoItem : StiDialogInfoItem
    {
        #region Properties
        public char Key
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

        internal override Type KeyType => typeof(char);
        #endregion
    }
}
