using System;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// An item of a request-from-user variable whose values are ranges of byte arrays.
    /// </summary>
    public class StiByteArrayRangeDialogInfoItem : StiDialogInfoItem
    {
        #region Properties
        internal override Type KeyType => typeof(byte[]);
        #endregion
    }
}
