using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Database
{
    /// <summary>
    /// Opens the query builder for the designer's SQL data source editor, which finds this class by
    /// its name in Stimulsoft.Database.dll and calls RunQueryBuilder by reflection.
    /// </summary>
    public class StiQueryBuilderActivator
    {
        #region Methods
        /// <summary>
        /// The dialect and metadata provider for a connection that the data adapter gave none for,
        /// chosen by the connection's class (MySQL and MariaDB through MySql.Data or MySqlConnector).
        /// </summary>
        public static void GetProviders(IDbConnection connection, out BaseSyntaxProvider syntaxProvider, out BaseMetadataProvider metadataProvider)
        {
            var connectionType = connection.GetType().FullName ?? string.Empty;
            if (connectionType.StartsWith("System.Data.SqlClient.", StringComparison.Ordinal))
            {
                syntaxProvider = new MSSQLSyntaxProvider();
                metadataProvider = new MSSQLMetadataProvider(connection);
            }
            else if (connectionType.StartsWith("Npgsql.", StringComparison.Ordinal))
            {
                syntaxProvider = new PostgreSQLSyntaxProvider();
                metadataProvider = new PostgreSQLMetadataProvider(connection);
            }
            else if (connectionType.StartsWith("MySql.Data.", StringComparison.Ordinal) || connectionType.StartsWith("MySqlConnector.", StringComparison.Ordinal))
            {
                syntaxProvider = new MySQLSyntaxProvider();
                metadataProvider = new MySQLMetadataProvider(connection);
            }
            else if (connectionType.StartsWith("Microsoft.Data.Sqlite.", StringComparison.Ordinal) || connectionType.StartsWith("System.Data.SQLite.", StringComparison.Ordinal))
            {
                syntaxProvider = new SQL92SyntaxProvider();
                metadataProvider = new SQLiteMetadataProvider(connection);
            }
            else
            {
                throw new NotSupportedException(string.Format("The query builder has no metadata provider for {0}.", connectionType));
            }
        }

        /// <summary>
        /// Opens the query builder on the connection with the SQL text and returns the text built,
        /// or null when the builder is closed without OK. saveQuery hears of each Save with the text
        /// as its sender.
        /// </summary>
        public static string RunQueryBuilder(IDbConnection connection, string sql, EventHandler saveQuery, object designer,
            object syntaxProvider, object metadataProvider)
        {
            BaseSyntaxProvider defaultSyntaxProvider = null;
            BaseMetadataProvider defaultMetadataProvider = null;
            if (!(syntaxProvider is BaseSyntaxProvider) || !(metadataProvider is BaseMetadataProvider))
                GetProviders(connection, out defaultSyntaxProvider, out defaultMetadataProvider);

            using (var form = new StiQueryBuilderForm(saveQuery))
            {
                var queryBuilder = form.QueryBuilder;
                queryBuilder.SyntaxProvider = syntaxProvider as BaseSyntaxProvider ?? defaultSyntaxProvider;
                queryBuilder.MetadataProvider = metadataProvider as BaseMetadataProvider ?? defaultMetadataProvider;
                queryBuilder.RefreshMetadata();
                queryBuilder.SyncSQL = sql ?? string.Empty;
                // ShowDialog (under Mono) disables every open form, the boxes of the tables just read among them: they are
                // forms inside the builder (TopLevel false), enabled again once it shows.
                form.Shown += (sender, e) => { foreach (var box in Application.OpenForms.OfType<DataSourceControl>().ToList()) box.Enabled = true; };

                var owner = designer as IWin32Window;
                var result = owner != null ? form.ShowDialog(owner) : form.ShowDialog();
                return result == DialogResult.OK ? queryBuilder.SQL : null;
            }
        }
        #endregion
    }
}
