/*
 * Opens a modal Oracle connection editor seeded with the given string. Returns the editor's string
 * if the dialog closes with OK, otherwise the original string. The using block disposes the form
 * on either path.
 */
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Database.Connection;
using Stimulsoft.Database;

namespace Stimulsoft.Database.Connection
{
    public class StiOracleConnectionHelper
    {
        public static string NewConnectionString()
        {
            // New strings start from an empty string rather than null.
            return EditConnectionString(string.Empty);
        }

        public static string EditConnectionString(string connectionString)
        {
            using (var form = new OracleConnectionEditor(connectionString))
            {
                if (form.ShowDialog() == DialogResult.OK)
                {
                    return form.GetConnectionString();
                }
                return connectionString;
            }
        }

        private StiOracleConnectionHelper()
        {
        } 
    }
}
