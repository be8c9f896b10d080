/*
 * Holds one static, settable reference to an unplaced-elements form, which is null until assigned.
 */
using Stimulsoft.Report.Surface.Editor;

namespace Stimulsoft.Report.Design.Dashboard.Helper
{
    public static class StiUnplacedElementsHelper
    {
        #region Properties

        public static IStiUnplacedElementsForm ElementsForm { get; set; }

        #endregion
    }
}
