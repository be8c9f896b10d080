#region Using directives
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
#endregion

namespace Stimulsoft.Report
{
    public static partial class StiOptions
    {
        /// <summary>
        /// Options of the report designer.
        /// </summary>
        public static class Designer
        {
            /// <summary>
            /// Gets or sets which expressions of dashboard elements the designer checks.
            /// </summary>
            [DefaultValue(StiDashboardExpressionCheckMode.Expressions)]
            [StiSerializable]
            public static StiDashboardExpressionCheckMode CheckDashboardExpressions { get; set; } = StiDashboardExpressionCheckMode.Expressions;

            /// <summary>
            /// Gets or sets a value which sorts the items of the dictionary by their aliases
            /// instead of their names.
            /// </summary>
            [DefaultValue(false)]
            [StiSerializable]
            public static bool SortDictionaryByAliases { get; set; }
        }
    }
}
