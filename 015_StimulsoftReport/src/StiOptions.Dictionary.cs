#region Using directives
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
#endregion

namespace Stimulsoft.Report
{
    public static partial class StiOptions
    {
        /// <summary>
        /// Options of the report dictionary.
        /// </summary>
        public static class Dictionary
        {
            #region BusinessObjects
            /// <summary>
            /// Options of the business objects.
            /// </summary>
            public static class BusinessObjects
            {
                /// <summary>
                /// Gets or sets a value which lets JSON objects (JToken) be used as business
                /// objects.
                /// </summary>
                [DefaultValue(true)]
                [StiSerializable]
                public static bool AllowUseJsonObjects { get; set; } = true;
            }
            #endregion

            #region Properties
            /// <summary>
            /// Gets or sets a value which shows only the alias of a total, not its name.
            /// </summary>
            [DefaultValue(false)]
            [StiSerializable]
            public static bool ShowOnlyAliasForTotal { get; set; }
            #endregion
        }
    }
}
