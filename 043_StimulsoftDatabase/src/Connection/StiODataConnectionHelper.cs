/*
 * Shows ODataConnectionEditor as a modal dialog to create or edit a connection string. It returns
 * the edited string when the user confirms with OK and returns the input unchanged otherwise.
 */
using System.Data.SqlClient;
using System.Windows.Forms;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Database.Connection
{
    public static class StiODataConnectionHelper
    {
        #region Methods.Static
        /// <summary>
        /// Starts the editor from null, so a cancelled dialog returns null.
        /// </summary>
        public static string NewConnectionString()
        {
            return EditConnectionString(null);
        }

        public static string EditConnectionString(string connectionString)
        {
            using (var editor = new ODataConnectionEditor())
            {
                editor.ConnectionString = connectionString;
                if (editor.ShowDialog() == DialogResult.OK)
                    return editor.ConnectionString;
            }
            return connectionString;
        }
        #endregion
    }
}
