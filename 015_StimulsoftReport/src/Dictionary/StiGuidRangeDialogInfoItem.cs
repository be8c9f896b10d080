using System;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// An item of a request-from-user variable whose values are ranges of GUIDs.
    /// </summary>
    public class StiGuidRangeDialogInfoItem : StiDialogInfoItem
    {
        #region Properties
        public Guid From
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

        public Guid To
        {
            get
            {
                return ToKey<Guid>(KeyObjectTo);
            }
            set
            {
                KeyObjectTo = value;
            }
        }

        internal override Type KeyType => typeof(Guid);
        #endregion
    }
}
