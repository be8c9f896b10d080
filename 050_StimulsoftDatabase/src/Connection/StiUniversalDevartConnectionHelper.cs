/*
 * Opens the Devart universal connection editor with the given string and returns the editor's
 * result when the dialog closes with OK; otherwise the input comes back unchanged.
 * NewConnectionString starts from an empty string, so cancelling a new connection returns empty
 * rather than null, and the private constructor prevents instances.
 */
using System.Data.Common;
using System.Windows.Forms;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Database;

namespace Stimulsoft.Database.Connection
{
    #region StiDevartConnectionHelper
    public class StiUniversalDevartConnectionHelper
    {
        public static string NewConnectionString()
        {
            return EditConnectionString(string.Empty);
        }

        public static string EditConnectionString(string connectionString)
        {
            using (DotConnectUniversalConnectionEditor editor = new DotConnectUniversalConnectionEditor(connectionString))
            {
                if (editor.ShowDialog() == DialogResult.OK)
                {
                    return editor.GetConnectionString();
                }
                else
                {
                    return connectionString;
                }
            }
        }

        private StiUniversalDevartConnectionHelper() {}
    }
    #endregion
}
