#region Using directives
using System;
#endregion

namespace Stimulsoft.Report
{
    public static partial class StiOptions
    {
        public static partial class Dictionary
        {
            #region Aliases
            /// <summary>
            /// Whether the designer's dictionary and editors show only the alias of each kind of item
            /// (else the name, with the alias where it differs).
            /// </summary>
            public static bool ShowOnlyAliasForDatabase { get; set; }

            public static bool ShowOnlyAliasForDataSource { get; set; }

            public static bool ShowOnlyAliasForDataRelation { get; set; }

            public static bool ShowOnlyAliasForDataColumn { get; set; }

            public static bool ShowOnlyAliasForBusinessObject { get; set; }

            public static bool ShowOnlyAliasForVariable { get; set; }

            public static bool ShowOnlyAliasForResource { get; set; }

            public static bool ShowOnlyAliasForComponents { get; set; }
            #endregion

            /// <summary>
            /// Gets or sets whether registered data gets an alias that differs from its name.
            /// </summary>
            public static bool NotIdenticalNameAndAliasAtRegistrationOfNewData { get; set; }

            /// <summary>
            /// Gets or sets whether retrieved date and time columns take nullable types.
            /// </summary>
            public static bool UseNullableDateTime { get; set; }

            /// <summary>
            /// Gets or sets whether retrieved time span columns take nullable types.
            /// </summary>
            public static bool UseNullableTimeSpan { get; set; }

            /// <summary>
            /// Which data adapters the designer offers.
            /// </summary>
            public static class DataAdapters
            {
                public static bool ShowUserAdapterService { get; set; } = true;
            }

            /// <summary>
            /// Which kinds of connections the designer offers.
            /// </summary>
            public static class Databases
            {
                /// <summary>
                /// Gets or sets whether QuickBooks Online is offered; it is not reached here, so it is not.
                /// </summary>
                public static bool ShowQuickBooksDatabase { get; set; }

                /// <summary>
                /// Gets or sets whether data.world is offered; it is not reached here, so it is not.
                /// </summary>
                public static bool ShowDataWorldDatabase { get; set; }
            }
        }
    }
}
