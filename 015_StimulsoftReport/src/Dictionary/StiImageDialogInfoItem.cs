using System;
using System.Drawing;

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// An item of a request-from-user variable whose values are images.
    /// </summary>
    public class StiImageDialogInfoItem : StiDialogInfoItem
    {
        #region Properties
        public Image Key
        {
            get
            {
                return KeyObject as Image;
            }
            set
            {
                KeyObject = value;
            }
        }

        internal override Type KeyType => typeof(Image);
        #endregion
    }
}
