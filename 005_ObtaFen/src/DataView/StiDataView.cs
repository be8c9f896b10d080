using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.DataView
{
    /// <summary>
    /// The rows of a table in a grid (the view data window shows a data source so): a header of the column
    /// captions and a cell per value, odd rows shaded by the cell.
    /// </summary>
    public class StiDataView : UserControl
    {
        /// <summary>
        /// One column: its caption and its values, row by row.
        /// </summary>
        public class StiDataInfo
        {
            private readonly string caption;

            public StiDataInfo(string caption, List<object> data)
            {
                this.caption = caption;
                this.Data = data;
            }

            public List<object> Data { get; }

            public string GetCaption() => this.caption;
        }

        public void SetData(DataTable table)
        {
            var grid = new Grid();
            this.Content = new ScrollViewer { Content = grid, HorizontalScrollBarVisibility = ScrollBarVisibility.Auto, VerticalScrollBarVisibility = ScrollBarVisibility.Auto };
            if (table == null) return;

            for (var row = 0; row <= table.Rows.Count; row++)
                grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });

            for (var col = 0; col < table.Columns.Count; col++)
            {
                var column = table.Columns[col];
                var info = new StiDataInfo(column.Caption, table.Rows.Cast<DataRow>().Select(r => r[column]).ToList());
                grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

                var header = new StiDataViewToggleButton { Content = info.GetCaption(), Padding = new Thickness(4, 2, 4, 2) };
                Grid.SetColumn(header, col);
                grid.Children.Add(header);

                for (var row = 0; row < info.Data.Count; row++)
                {
                    var cell = new StiDataViewCell(info, col, row) { Padding = new Thickness(4, 1, 4, 1) };
                    var value = cell.GetObj();
                    cell.Content = value == DBNull.Value ? null : value?.ToString();
                    Grid.SetColumn(cell, col);
                    Grid.SetRow(cell, row + 1);
                    grid.Children.Add(cell);
                }
            }
        }
    }
}
