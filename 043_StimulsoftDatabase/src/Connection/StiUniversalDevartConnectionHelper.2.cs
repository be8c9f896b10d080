/*
 * Shows a DotConnectUniversalConnectionEditor filled from the given connection string. On OK it
 * returns the edited string; otherwise it returns the original.
 */
using System.Windows.Forms;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Database.Connection
{
    public class StiUniversalDevartConnectionHelper
    {
        #region Methods
        /// <summary>
        /// Starts from an empty string, so cancelling a new connection returns string.Empty rather
        /// than null.
        /// </summary>
        public static string NewConnectionString()
        {
            return EditConnectionString(string.Empty);
        }
        
        public static string EditConnectionString(string connectionString)
        {
            // The using block disposes the dialog on both paths, including the early returns.
            using (var editor = new DotConnectUniversalConnectionEditor(connectionString))
            {
                if (editor.ShowDialog() == DialogResult.OK) return editor.GetConnectionString();
                else return connectionString;
            }
        }
        #endregion
        #region Constructors
        private StiUniversalDevartConnectionHelper()
        { }
        #endregion
    }
}
