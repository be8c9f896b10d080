/*
 * Copies the rows behind an ASP.NET data source view into a new, detached DataTable. The view is
 * tested against the Access, SQL, Object and XML view types, and a matching view is selected with
 * empty arguments. Only a DataView result is converted. The schema of its underlying table is
 * cloned when the first row is seen, the clone is named after the view, and each row is then
 * copied column by column.
 */
#region Using directives

using System;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

#endregion

namespace Stimulsoft.Report.Web
{
	internal sealed class StiDataSourceViewToDataTable
    {
        public static System.Data.DataTable Convert(DataSourceView view)
        {
            try
            {
                System.Data.DataTable resultTable = null;
                                
                // Stays null when the view matches none of the four types below, so the DataView
                // test fails and null is returned.
                System.Collections.IEnumerable source = null;

                System.Web.UI.WebControls.AccessDataSourceView accessView = view as System.Web.UI.WebControls.AccessDataSourceView;
                if (accessView != null)
                {
                    source = accessView.Select(DataSourceSelectArguments.Empty);
                }

                System.Web.UI.WebControls.SqlDataSourceView sqlView = view as System.Web.UI.WebControls.SqlDataSourceView;
                if (sqlView != null)
                {
                    source = sqlView.Select(DataSourceSelectArguments.Empty);
                }

                System.Web.UI.WebControls.ObjectDataSourceView objectView = view as System.Web.UI.WebControls.ObjectDataSourceView;
                if (objectView != null)
                {
                    source = objectView.Select(DataSourceSelectArguments.Empty);
                }

                System.Web.UI.WebControls.XmlDataSourceView xmlView = view as System.Web.UI.WebControls.XmlDataSourceView;
                if (xmlView != null)
                {
                    source = xmlView.Select(DataSourceSelectArguments.Empty);
                }

                bool firstTime = true;

                // A null source, or any selection result that is not a DataView, ends the
                // conversion with null.
                if (!(source is System.Data.DataView))
                {
                    return null;
                }

                foreach (System.Data.DataRowView drv in (System.Data.DataView)source)
                {
                    // The schema is taken from the first row's table, so a DataView with no rows
                    // never enters this block and the method returns null rather than an empty
                    // table.
                    if (firstTime)
                    {
                        if (drv.DataView == null)
                        {
                            return null;
                        }

                        if (drv.DataView.Table == null)
                        {
                            return null;
                        }

                        // Clone copies the columns but no rows, so the new table is independent of
                        // the view's own table.
                        resultTable = drv.DataView.Table.Clone();

                        resultTable.TableName = view.Name;
                        resultTable.Rows.Clear();
                        firstTime = false;
                    }

                    System.Data.DataRow newRow = resultTable.NewRow();

                    foreach (System.Data.DataColumn column in resultTable.Columns)
                    {
                        // A column whose value cannot be read from the row view or assigned to the
                        // new row is skipped. It keeps its default value instead of failing the
                        // whole copy.
                        try
                        {
                            newRow[column.ColumnName] = drv[column.ColumnName];
                        }
                        catch
                        {
                        }
                    }

                    resultTable.Rows.Add(newRow);
                }

                return resultTable;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
