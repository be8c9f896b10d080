using System;

namespace Stimulsoft.Report.Design.DataTransformation
{
    /// <summary>
    /// The kinds of rules that the data transformation editor does not offer (an element that keeps no filters,
    /// sorts or actions opens the editor without them).
    /// </summary>
    [Flags]
    public enum StiDataTransformationRestrictions
    {
        None = 0,

        Filters = 1,

        Sorts = 2,

        Actions = 4
    }
}
