/*
 * Shows a PostgreSQL connection editor seeded with the given string and returns its edited string
 * only when the dialog result is true.
 */
using Stimulsoft.Controls.Wpf;

namespace Stimulsoft.Database.Connection
{
    public static class StiPostgreSqlConnectionHelper
    {
        #region Methods
        public static string NewConnectionString()
        {
            return EditConnectionString(string.Empty);
        }

        public static string EditConnectionString(string connectionString)
        {
            var window = new StiPostgreSqlConnectionStringEditor
            {
                ConnectionString = connectionString
            };

            // ShowDialog yields a nullable bool. Both null and false count as cancel, and the
            // input string is returned.
            if (!window.ShowDialog().GetValueOrDefault())
                return connectionString;

            return window.ConnectionString;
        }
        #endregion
    }
}
