#region Using directives
using System;
using Stimulsoft.Base.RecentFiles;
using Stimulsoft.Report.Events;
#endregion

namespace Stimulsoft.Report
{
    public static partial class StiOptions
    {
        /// <summary>
        /// The options that the WPF designer (Stimulsoft.Report.WpfDesign) reads.
        /// </summary>
        public static partial class Designer
        {
            /// <summary>
            /// Gets the styles that the designer offers in its style lists besides the report's own styles.
            /// </summary>
            public static StiStylesCollection Styles { get; } = new StiStylesCollection();

            /// <summary>
            /// Gets or sets how many rows the designer reads for a dashboard element's data; null reads all.
            /// </summary>
            public static int? MaxDataRowsOfDashboardElementInDesigner { get; set; } = 1000;

            /// <summary>
            /// Gets or sets whether the designer is laid out from right to left.
            /// </summary>
            public static bool IsRightToLeft { get; set; }

            /// <summary>
            /// Gets or sets whether the globalization editor shows its simple form.
            /// </summary>
            public static bool UseSimpleGlobalizationEditor { get; set; }

            /// <summary>
            /// The properties that the designer's property grid shows.
            /// </summary>
            public static class Properties
            {
                /// <summary>
                /// Gets the properties hidden from the grid, each as "TypeName.PropertyName".
                /// </summary>
                public static System.Collections.Generic.HashSet<string> Hidden { get; } = new System.Collections.Generic.HashSet<string>();

                public static bool IsAllowed(Type type, string propertyName) => !Hidden.Contains(type.Name + "." + propertyName);
            }

            /// <summary>
            /// The data source editor.
            /// </summary>
            public static class DataSourceEditor
            {
                /// <summary>
                /// Whether the query builder runs on the connection: those whose dialect and metadata it knows (SQL Server,
                /// PostgreSQL, MySQL, SQLite; Stimulsoft.Database's activator picks them by the connection).
                /// </summary>
                public static bool IsQueryBuilderSupported(Stimulsoft.Report.Dictionary.PriviVel database) =>
                    database?.GetType() == typeof(Stimulsoft.Report.Dictionary.StiSqlDatabase) || database is Stimulsoft.Report.Dictionary.StiPostgreSQLDatabase ||
                    database is Stimulsoft.Report.Dictionary.StiMySqlDatabase || database is Stimulsoft.Report.Dictionary.StiSQLiteDatabase;
            }

            /// <summary>
            /// The designer's help: a program may show its own help instead of the product's help pages.
            /// </summary>
            public static class CustomHelp
            {
                /// <summary>
                /// Gets or sets whether the designer's help command raises RunCustomHelp.
                /// </summary>
                public static bool ShowCustomHelp { get; set; }

                /// <summary>
                /// Occurs when the help is asked for and ShowCustomHelp is set; the sender is the designer.
                /// </summary>
                public static event EventHandler RunCustomHelp;

                public static void InvokeRunCustomHelp(object sender) => RunCustomHelp?.Invoke(sender, EventArgs.Empty);
            }
        }

        public static partial class Engine
        {
            public static partial class GlobalEvents
            {
                /// <summary>
                /// Occurs when the designer shows a recent file in its menus; a handler may hide it or change its names.
                /// </summary>
                public static event EventHandler<StiDisplayRecentFileObjectEventArgs> DisplayRecentFileInDesigner;

                public static StiDisplayRecentFileObjectEventArgs InvokeDisplayRecentFileInDesigner(object sender, StiRecentFile recentFile)
                {
                    var e = new StiDisplayRecentFileObjectEventArgs(recentFile);
                    DisplayRecentFileInDesigner?.Invoke(sender, e);
                    return e;
                }

                /// <summary>
                /// Raises SavingPageInDesigner; returns true when a handler saved the page itself.
                /// </summary>
                public static bool InvokeSavingPageInDesigner(object sender)
                {
                    var e = new StiSavingObjectEventArgs(true, StiSaveEventSource.MainMenu);
                    SavingPageInDesigner?.Invoke(sender, e);
                    return e.Processed;
                }
            }
        }
    }
}
