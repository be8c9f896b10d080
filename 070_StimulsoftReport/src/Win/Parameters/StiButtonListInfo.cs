/*
 * Groups, for one list parameter, the report variable, its dialog settings, the list kind and the
 * button control that shows the list, so they can be passed around as one object.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Print;
using Stimulsoft.Report.Win.Parameters.List;

namespace Stimulsoft.Report.Win.Parameters
{
    public class StiButtonListInfo
    {
        public StiVariable Variable { get; set; }

        public StiDialogInfo Info { get; set; }

        public StiListType Type { get; set; }

        public IStiListButtonXControl Control { get; set; }
    }
}
