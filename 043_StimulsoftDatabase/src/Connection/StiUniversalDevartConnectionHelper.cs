/*
 * Opens a modal connection editor seeded with the given string and returns the edited string on
 * OK, or the original otherwise. NewConnectionString starts from an empty string, so cancelling a
 * new connection returns empty rather than null.
 */
namespace Stimulsoft.Database.Connection
{
    public class StiUniversalDevartConnectionHelper
    {
        public static string NewConnectionString()
        {
            return EditConnectionString(string.Empty);
        }

        public static string EditConnectionString(string connectionString)
        {
            using (var conn = new Stimulsoft.Report.Dictionary.DotConnectUniversalConnectionEditor(connectionString))
            {
                if (conn.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    return conn.GetConnectionString();
                }
                else
                {
                    return connectionString;
                }
            }
        }

        private StiUniversalDevartConnectionHelper()
        {
        }
    }
}
