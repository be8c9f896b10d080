/*
 * Shows the Oracle connection editor modally, seeded with the given string, and returns its string
 * only when it closes with OK; any other result returns the input unchanged. NewConnectionString
 * starts from an empty string, and the private constructor leaves only the static methods usable.
 */
using System.Windows.Forms;
using Stimulsoft.Controls;

namespace Stimulsoft.Database.Connection
{
    public class StiOracleConnectionHelper
    {
        public static string NewConnectionString()
        {
            return StiOracleConnectionHelper.EditConnectionString(string.Empty);
        }

        public static string EditConnectionString(string connectionString)
        {
            using (var oracleConnectionEditor = new OracleConnectionEditor(connectionString))
            {
                if (oracleConnectionEditor.ShowDialog() == DialogResult.OK)
                {
                    return oracleConnectionEditor.GetConnectionString();
                }

                return connectionString;
            }
        }

        private StiOracleConnectionHelper()
        {
        }
    }
}
