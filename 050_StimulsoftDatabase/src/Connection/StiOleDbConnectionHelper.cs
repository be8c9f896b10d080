/*
 * Passes an OLE DB connection string through a static edit step that saves the process working
 * directory first and restores it afterwards. Any exception message is shown in a message box, and
 * the input string is returned.
 */
using System;
using System.IO;
using System.Windows.Controls.Primitives;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Database.Connection
{
    public sealed class StiOleDbConnectionHelper
    {
        public static string NewConnectionString()
        {
            // Starts from null, and EditConnectionString returns its argument, so the result here
            // is null.
            return EditConnectionString(null);
        }

        public static string EditConnectionString(string connectionString)
        {
            string directory = Directory.GetCurrentDirectory();

            try
            {
                return connectionString;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
                return connectionString;
            }
            finally
            {
                // This runs after both the return and the catch path, so callers always get back
                // their original working directory.
                Directory.SetCurrentDirectory(directory);
            }
        }

        private StiOleDbConnectionHelper()
        {
        }
    }
}
