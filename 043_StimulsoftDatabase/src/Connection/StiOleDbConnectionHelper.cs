/*
 * Opens the OLE DB Data Link dialog, created through COM from its class id, to create or edit a
 * connection string. An empty or whitespace string starts the new-connection prompt, and any other
 * string is loaded into an ADODB connection and offered for editing. Cancelling or an error
 * returns the input unchanged, and the working directory is restored on every path.
 */
using System;
using System.Windows.Forms;
using ADODB;
using Stimulsoft.Controls;
using System.IO;

namespace Stimulsoft.Database.Connection
{
    /// <summary>
    /// StiOleDbConnectionHelper's methods rely on the DataLinks COM object,
    /// which is created dynamically from its CLSID.
    /// </summary>
    public sealed class StiOleDbConnectionHelper
    {
        public static string NewConnectionString()
        {
            return EditConnectionString(null);
        }

        public static string EditConnectionString(string connectionString)
        {
            var current = Directory.GetCurrentDirectory();
            try
            {
                var type = Type.GetTypeFromCLSID(new Guid("2206CDB2-19C1-11D1-89E0-00C04FD7A829"));
                var dataLinks = Activator.CreateInstance(type) as MSDASC.DataLinks;

                _Connection connection = null;
                if (connectionString == null || connectionString.Trim().Length == 0)
                {                    
                    connection = dataLinks.PromptNew() as _Connection;
                    // A null result from PromptNew counts as cancel and returns an empty string.
                    if (connection == null)
                    {
                        return string.Empty;
                    }

                    return connection.ConnectionString.ToString();
                }

                connection = new ConnectionClass()
                {
                    ConnectionString = connectionString
                };

                object conn = connection;
                // PromptEdit edits the object passed by ref; false keeps the original string.
                if (dataLinks.PromptEdit(ref conn))
                {
                    return connection.ConnectionString;
                }

                return connectionString;
            }
            catch (Exception e)
            {
                // The message is shown to the user, and the original string is returned; it is
                // null when the call came from NewConnectionString.
                StiMessageBox.Show(e.Message);
                return connectionString;
            }
            finally
            {
                System.IO.Directory.SetCurrentDirectory(current);
            }
        }

        private StiOleDbConnectionHelper()
        {
        }
    }
}
