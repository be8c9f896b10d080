/*
 * Opens a modal connection editor and returns the string it built when the user confirms with OK;
 * otherwise the string passed in is returned, so cancelling NewConnectionString gives null.
 */
namespace Stimulsoft.Database.Connection
{
    public sealed class StiSybaseAdsConnectionHelper
    {
        public static string NewConnectionString()
        {
            return EditConnectionString(null);
        }

        public static string EditConnectionString(string connectionString)
        {
            // The incoming string is not handed to the editor; it is returned only when the dialog
            // ends without OK.
            using (var conn = new Stimulsoft.Report.Dictionary.SybaseAdsConnectionEditor())
            {
                if (conn.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    return conn.ConnectionString;
                }
            }

            return connectionString;
        }

        private StiSybaseAdsConnectionHelper()
        {
        }
    }
}
