using System;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// An item of a request-from-user variable whose values are GUIDs.
    /// </summary>
    public class StiGuidDialogInfoItem : StiDialogInfoItem
    {
        #region Properties
        public Guid Key
        {
            get
            {
                return ToKey<Guid>(KeyObject);
            }
            set
            {
                KeyObject = value;
            }
        }

        internal override Type KeyType => typeof(Guid);
        #endregion
    }
}
