/*
 * Lets the user build or edit a connection string in a SybaseConnectionEditor dialog. If the
 * dialog closes with OK, the editor's string is returned; otherwise the caller gets back the
 * string it passed in.
 */
using System.Windows.Forms;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Database.Connection
{
    public sealed class StiSybaseConnectionHelper
    {
        #region Methods
        public static string NewConnectionString()
        {
            return EditConnectionString(null);
        }
        
        /// <summary>
        /// The editor is not given connectionString, so the dialog does not start from it.
        /// Cancelling returns the input unchanged, which is null for NewConnectionString.
        /// </summary>
        public static string EditConnectionString(string connectionString)
        {
            using (var editor = new SybaseConnectionEditor())
            {
                if (editor.ShowDialog() == DialogResult.OK) return editor.ConnectionString;
            }

            return connectionString;
        }
        #endregion
        #region Constructors
        private StiSybaseConnectionHelper()
        { }
        #endregion
    }
}
