/*
 * Groups what a list-button parameter needs: the report variable, its dialog settings, the list
 * type and the control that shows it.
 */
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Win.Parameters.List;

namespace Stimulsoft.Report.Win.Parameters
{
    public class StiButtonListInfo
    {
        #region Properties
        public StiVariable Variable { get; set; }

        public StiDialogInfo Info { get; set; }

        public StiListType Type { get; set; }

        public IStiListButtonXControl Control { get; set; }
        #endregion
    }
}
