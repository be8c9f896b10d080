/*
 * Reads the change records of one build straight from a MySQL table through the modifications
 * connection string and turns each row into a StiDeveloperBuildModification. Each one's Product is
 * a flags value assembled from per-product integer columns. The outer class only hands out a
 * TableClass through Table, and FetchAll opens and closes its own connection on each call, so
 * calls share no connection state. Rows that fail conversion, or whose description or build is
 * blank, are dropped without error.
 */
using System;
using System.Collections.Generic;
using System.Data;

using System.Linq;
using Devart.Data.MySql;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
    internal class StiDeveloperBuildModifications
    {
        #region Static

        private static TableClass table;

        /// <summary>
        /// Created on the first read of Table and reused by every later read.
        /// </summary>
        public static TableClass Table => table ?? (table = new TableClass());

        #endregion

        #region Methods
        internal class TableClass
        {
            #region Methods

            /// <summary>
            /// The version string is compared with the build column, and matches come back newest
            /// id first; an unknown build gives an empty list, not null.
            /// </summary>
            public List<StiDeveloperBuildModification> FetchAll(string version)
            {
                var result = new List<StiDeveloperBuildModification>();
                // The null filters on type, build and time matter because those three columns are
                // cast directly below, and a DBNull there would throw and lose the row.
                string Query = "select id, description, type, time, build, isFxFlex, isFxJava, isFxPhp, isFxJS, isNet, isWeb, isWpf, isWinRt, isUltimate, " +
                    "isServer, isDbsWin, isDbsWeb, isDbsJs from sti_changes where type is not null and build is not null and time is not null " + 
                    "and build = @build order by id desc";

                using (var connection = new MySqlConnection(StiServerConfig.Storage.ModificationsConnectionString))
                using (var adapter = new MySqlDataAdapter(Query, connection))
                {
                    adapter.SelectCommand.Parameters.AddWithValue("@build", version);
                    connection.Open();
                    var table = new DataTable();
                    // All matching rows are loaded into memory, so the loop below works on the
                    // disconnected DataTable after the connection is closed.
                    adapter.Fill(table);
                    connection.Close();

                    foreach (DataRow row in table.Rows)
                    {
                        // Any cast failure for a row, such as an unexpected column type, lands in
                        // the empty catch and skips only that row; the remaining rows are still
                        // read.
                        try
                        {
                            var product = default(StiDeveloperBuildModificationProduct);

                            // The DataRow name lookup falls back to a case-insensitive match,
                            // which is how "Id" and "isFxJs" find the selected id and isFxJS
                            // columns.
                            int id = (int)row["Id"];
                            string description = row["description"] as string;
                            var time = (DateTime)row["time"];
                            var type = (short)row["type"];
                            string build = row["build"] as string;

                            // Convert.ChangeType turns whatever numeric or boolean type the
                            // provider returns for a flag column into int; a DBNull here throws
                            // and the row is skipped.
                            var isNet = (int)Convert.ChangeType(row["isNet"], typeof(int));
                            var isWeb = (int)Convert.ChangeType(row["isWeb"], typeof(int));
                            var isWpf = (int)Convert.ChangeType(row["isWpf"], typeof(int));
                            var isWinRt = (int)Convert.ChangeType(row["isWinRt"], typeof(int));
                            var isFxJs = (int)Convert.ChangeType(row["isFxJs"], typeof(int));
                            var isFxJava = (int)Convert.ChangeType(row["isFxJava"], typeof(int));
                            var isFxPhp = (int)Convert.ChangeType(row["isFxPhp"], typeof(int));
                            var isFxFlex = (int)Convert.ChangeType(row["isFxFlex"], typeof(int));

                            var isUltimate = (int)Convert.ChangeType(row["isUltimate"], typeof(int));
                            var isServer = (int)Convert.ChangeType(row["isServer"], typeof(int));
                            var isDbsWin = (int)Convert.ChangeType(row["isDbsWin"], typeof(int));
                            var isDbsWeb = (int)Convert.ChangeType(row["isDbsWeb"], typeof(int));
                            var isDbsJs = (int)Convert.ChangeType(row["isDbsJs"], typeof(int));

                            // A flag is set only when its column is exactly 1, so a row with
                            // isNet=1, isWpf=1 and every other column 0 yields Net | Wpf; a value
                            // such as 2 sets nothing.
                            if (isNet == 1) product |= StiDeveloperBuildModificationProduct.Net;
                            if (isWeb == 1) product |= StiDeveloperBuildModificationProduct.Web;
                            if (isWpf == 1) product |= StiDeveloperBuildModificationProduct.Wpf;
                            if (isWinRt == 1) product |= StiDeveloperBuildModificationProduct.WinRt;
                            if (isFxJs == 1) product |= StiDeveloperBuildModificationProduct.FxJs;
                            if (isFxJava == 1) product |= StiDeveloperBuildModificationProduct.FxJava;
                            if (isFxPhp == 1) product |= StiDeveloperBuildModificationProduct.FxPhp;
                            if (isFxFlex == 1) product |= StiDeveloperBuildModificationProduct.FxFlex;

                            if (isUltimate == 1) product |= StiDeveloperBuildModificationProduct.Ultimate;
                            if (isServer == 1) product |= StiDeveloperBuildModificationProduct.Server;
                            if (isDbsWin == 1) product |= StiDeveloperBuildModificationProduct.DbsWin;
                            if (isDbsWeb == 1) product |= StiDeveloperBuildModificationProduct.DbsWeb;
                            if (isDbsJs == 1) product |= StiDeveloperBuildModificationProduct.DbsJs;

                            // Descriptions containing "??" are rejected along with blank ones,
                            // even though the row has already been fully parsed.
                            if (string.IsNullOrWhiteSpace(description) || description.Contains("??"))
                                continue;

                            if (string.IsNullOrWhiteSpace(build))
                                continue;
                            
                            result.Add(new StiDeveloperBuildModification
                            {
                                Id = id,
                                Description = description,
                                Created = time,
                                Version = build,
                                Type = (StiDeveloperBuildModificationType)type,
                                Product = product
                            });
                        }
                        catch
                        {
                        }
                    }
                }

                return result;
            }
            #endregion
        }
        #endregion
    }
}
