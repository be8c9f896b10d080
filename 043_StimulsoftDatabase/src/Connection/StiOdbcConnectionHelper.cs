/*
 * Static entry points that show StiOdbcConnectionStringForm modally to create or edit a connection
 * string. The private constructor keeps the class from being instantiated.
 */
#region Imports

using System.Data.SqlClient;
using System.Windows.Forms;

#endregion

namespace Stimulsoft.Database.Connection
{
    public class StiOdbcConnectionHelper
    {
        private StiOdbcConnectionHelper()
        {
        }

        public static string NewConnectionString()
        {
            // Starts from an empty string, which is also what a cancelled dialog returns.
            return EditConnectionString(string.Empty);
        }

        public static string EditConnectionString(string connectionString)
        {
            using (var dataConnectionDialog = new StiOdbcConnectionStringForm())
            {
                dataConnectionDialog.ConnectionString = connectionString;
                if (dataConnectionDialog.ShowDialog() == DialogResult.OK)
                    return dataConnectionDialog.ConnectionString;
                return connectionString;
            }
        }
    }
}
