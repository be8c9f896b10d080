#region Using
using System;
using Stimulsoft.Report.Dictionary;
#endregion Using

namespace Stimulsoft.Report.Publish
{
    /// <summary>
    /// The publish settings of one variable of the report.
    /// </summary>
    public class StiReportParameter
    {
        #region Properties
        public Type Type { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public StiVariableInitBy InitBy { get; set; }

        /// <summary>
        /// The value as the variable stores it (text or expression).
        /// </summary>
        public string Value { get; set; }

        public object ValueObject { get; set; }

        public bool RequestFromUser { get; set; }

        public StiParameterUsageType Usage { get; set; } = StiParameterUsageType.Report;
        #endregion
    }
}
