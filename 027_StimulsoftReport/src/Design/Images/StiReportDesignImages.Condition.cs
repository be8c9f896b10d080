/*
 * Returns the Bottom image of the Condition group by looking up the key "Condition.Bottom" at the
 * requested size, with caching allowed by default.
 */
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Design.Images
{
    public static partial class StiReportDesignImages
    {
        #region Class Condition
        public static partial class Condition
        {
            public static Image Bottom(StiImageSize size = StiImageSize.Small, bool allowCache = true)
            {
                return StiReportDesignImages.GetImage("Condition.Bottom", size, allowCache);
            }
        }
        #endregion
    }
}
