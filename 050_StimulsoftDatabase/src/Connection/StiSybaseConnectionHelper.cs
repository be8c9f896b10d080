/*
 * Shows the Sybase connection editor as a modal dialog and returns its string on OK. The given
 * string is not passed to the editor, and on cancel it is returned unchanged, so a cancelled
 * NewConnectionString yields null.
 */
#region using
using Stimulsoft.Base;
using Stimulsoft.Report.Dictionary;
using System.Windows.Forms;
#endregion using


namespace Stimulsoft.Database.Connection
{
    public sealed class StiSybaseConnectionHelper
    {
        public static string NewConnectionString()
        {
            return EditConnectionString(null);
        }

        public static string EditConnectionString(string connectionString)
        {
            using (SybaseConnectionEditor editor = new SybaseConnectionEditor())
            {
                if (editor.ShowDialog() == DialogResult.OK)
                {
                    return editor.ConnectionString;
                }
            }
            return connectionString;
        }

        private StiSybaseConnectionHelper() {}
    }
}
