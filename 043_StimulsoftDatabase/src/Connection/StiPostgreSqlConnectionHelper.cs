/*
 * Shows the PostgreSQL connection form modally with its ConnectionString property preset, and
 * returns that property after OK or the input unchanged otherwise. NewConnectionString passes an
 * empty string, and the using block disposes the form once the result is read.
 */
using System.Windows.Forms;
using Stimulsoft.Controls;

namespace Stimulsoft.Database.Connection
{
    public class StiPostgreSqlConnectionHelper
    {
        public static string NewConnectionString()
        {
            return StiPostgreSqlConnectionHelper.EditConnectionString(string.Empty);
        }

        public static string EditConnectionString(string connectionString)
        {
            using (var postgreSqlConnectionEditor = new StiPostgreSqlConnectionStringForm() { ConnectionString = connectionString })
            {
                if (postgreSqlConnectionEditor.ShowDialog() == DialogResult.OK)
                {
                    return postgreSqlConnectionEditor.ConnectionString;
                }

                return connectionString;
            }
        }

        private StiPostgreSqlConnectionHelper()
        {
        }
    }
}
