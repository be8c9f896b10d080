using System;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Stimulsoft.Controls.Tests
{
    public class ExcelGridTests
    {
        private static (Form, StiExcelGrid, DataTable) ShowGrid()
        {
            var table = new DataTable();
            table.Columns.Add("Key", typeof(string));
            table.Columns.Add("Expression", typeof(bool));
            table.Rows.Add("1", false);

            var form = new Form { Size = new Size(400, 300) };
            var grid = new StiExcelGrid { Dock = DockStyle.Fill, EmptyKeys = new[] { "Key" } };
            form.Controls.Add(grid);
            form.Show();
            grid.DataSource = table;
            return (form, grid, table);
        }

        [Fact]
        public void GridKeepsAnEmptyRowToTypeIntoAndSwitchesItsBoolCells()
        {
            var (form, grid, table) = ShowGrid();
            using (form)
            {
                var column = grid.AddBoolColumn("Key", "Key", 100, grid.GetAlignment(typeof(bool)));
                column.TextEditColumnName = "Expression";
                grid.AddCheckBoxColumn("Expression", "Expression", 60, DataGridViewContentAlignment.MiddleCenter);
                grid.AddNewEmptyRowsUpTo(2);
                Assert.Equal(2, table.Rows.Count);

                // A key typed into the last empty row brings a new empty row after it.
                grid.Rows[1].Cells["Key"].Value = "True";
                Application.DoEvents();
                Assert.Equal(3, table.Rows.Count);
                Assert.Equal(DBNull.Value, table.Rows[2]["Key"]);

                // A bool cell is a check box that a click switches, unless its row is an expression.
                grid.CurrentCell = grid.Rows[0].Cells["Key"];
                Assert.Null(grid.CurrentCell.EditType);
                var click = typeof(DataGridView).GetMethod("OnCellMouseClick", BindingFlags.Instance | BindingFlags.NonPublic);
                click.Invoke(grid, new object[] { new DataGridViewCellMouseEventArgs(0, 0, 5, 5, new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0)) });
                Assert.Equal(bool.TrueString, table.Rows[0]["Key"]);
                grid.Rows[0].Cells["Expression"].Value = true;
                Assert.NotNull(grid.Rows[0].Cells["Key"].EditType);
                form.Close();
            }
        }

        [Fact]
        public void DateCellIsPickedInItsFormatUnlessItsRowIsAnExpression()
        {
            var (form, grid, table) = ShowGrid();
            using (form)
            {
                table.Rows.Add("Today.AddDays(1)", true);
                var column = grid.AddDateTimeColumn("Key", "Key", 100, DataGridViewContentAlignment.MiddleLeft);
                column.TextEditColumnName = "Expression";
                column.PickerFormat = DateTimePickerFormat.Custom;
                column.CustomFormat = "yyyy-MM-dd";
                grid.AddCheckBoxColumn("Expression", "Expression", 60, DataGridViewContentAlignment.MiddleCenter);

                grid.CurrentCell = grid.Rows[0].Cells["Key"];
                Assert.True(grid.BeginEdit(false));
                var picker = Assert.IsType<StiExcelDateTimeColumn.EditingControl>(grid.EditingControl);
                picker.Value = new DateTime(2020, 5, 6);
                Assert.True(grid.EndEdit());
                Assert.Equal("2020-05-06", table.Rows[0]["Key"]);

                grid.CurrentCell = grid.Rows[1].Cells["Key"];
                Assert.True(grid.BeginEdit(false));
                Assert.Equal("Today.AddDays(1)", Assert.IsAssignableFrom<TextBox>(grid.EditingControl).Text);
                grid.EndEdit();
                form.Close();
            }
        }
    }
}
