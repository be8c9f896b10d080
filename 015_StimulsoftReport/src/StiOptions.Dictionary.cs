#region Using directives
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Dictionary;
#endregion

namespace Stimulsoft.Report
{
    public static partial class StiOptions
    {
        /// <summary>
        /// Options of the report dictionary.
        /// </summary>
        public static partial class Dictionary
        {
            /// <summary>
            /// Gets or sets when registered data is synchronized into the dictionary without being
            /// asked for (StiDictionary.DoAutoSynchronize).
            /// </summary>
            [DefaultValue(StiAutoSynchronizeMode.IfDictionaryEmpty)]
            [StiSerializable]
            public static StiAutoSynchronizeMode AutoSynchronize { get; set; } = StiAutoSynchronizeMode.IfDictionaryEmpty;

            /// <summary>
            /// The application's keys for the data.world sign-in (an outside service, not reached here: none ships,
            /// so they stay empty).
            /// </summary>
            public static class DataWorld
            {
                public static string ClientId { get; set; } = string.Empty;

                public static string ClientSecret { get; set; } = string.Empty;
            }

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

                /// <summary>
                /// Gets or sets a value which lets the dictionary show the properties of a business object's types.
                /// </summary>
                [DefaultValue(true)]
                [StiSerializable]
                public static bool AllowUseProperties { get; set; } = true;

                /// <summary>
                /// Gets or sets a value which lets the dictionary show the public fields of a business object's types.
                /// </summary>
                [DefaultValue(true)]
                [StiSerializable]
                public static bool AllowUseFields { get; set; } = true;

                /// <summary>
                /// Gets or sets which members of a business object's types the dictionary shows.
                /// </summary>
                [StiSerializable]
                public static StiPropertiesProcessingType PropertiesProcessingType { get; set; } = StiPropertiesProcessingType.AllBrowsable;
            }
            #endregion

            #region Properties
            /// <summary>
            /// Gets or sets a value which shows only the alias of a total, not its name.
            /// </summary>
            [DefaultValue(false)]
            [StiSerializable]
            public static bool ShowOnlyAliasForTotal { get; set; }

            /// <summary>
            /// Gets or sets a value which connects a data source that names no table to the first table of its
            /// connection's data (the report server turns it off).
            /// </summary>
            [DefaultValue(true)]
            [StiSerializable]
            public static bool AllowConnectToFirstTableForEmptyDataSource { get; set; } = true;

            /// <summary>
            /// Gets or sets a value which shows only the alias of a page on its tab, not its name.
            /// </summary>
            [DefaultValue(false)]
            [StiSerializable]
            public static bool ShowOnlyAliasForPages { get; set; }

            /// <summary>
            /// Gets or sets the time in seconds that the query builder's commands wait for the server.
            /// </summary>
            [DefaultValue(30)]
            [StiSerializable]
            public static int QueryBuilderConnectTimeout { get; set; } = 30;
            #endregion
        }
    }
}
