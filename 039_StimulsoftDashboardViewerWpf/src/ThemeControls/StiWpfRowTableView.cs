/*
 * One table row in the WPF dashboard viewer: a horizontal panel with one cell control per drawing
 * column, positioned by a render translation rather than by layout. The row holds the raw values
 * (Objs) that its cells read by column index, and it passes selection on to every cell.
 * ResizeCells reapplies column widths from the table control when its resize stamp changes.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Components.Table;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Dashboard.Interactions;

namespace Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls
{
    [System.ComponentModel.ToolboxItem(false)]
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiWpfRowTableView : StackPanel
    {
        #region Properties
        public StiWpfTableViewControl TableControl { get; private set; }
        public int RowIndex { get; private set; }
        public object[] Objs { get; private set; }
        public bool IsSelected { get; set; }
        #endregion

        public StiWpfRowTableView(StiWpfTableViewControl tableControl, object[] objs, int rowIndex, int resizeGuid)
        {
            this.TableControl = tableControl;
            this.RowIndex = rowIndex;
            this.Objs = objs;
            this.resizeGuid = resizeGuid;

            // Rows are a fixed 28 units tall and are shifted down by Height × rowIndex, e.g. row 3
            // is drawn 84 units lower.
            this.Height = 28;
            this.Orientation = Orientation.Horizontal;
            this.RenderTransform = new TranslateTransform(0, Height * rowIndex);

            FillColumns();
        }

        public void SelectRow()
        {
            // Every child is cast to a cell, and each one is redrawn because IsSelected is a plain
            // property.
            foreach (StiWpfCellTableView cell in Children)
            {
                cell.IsSelected = true;
                cell.InvalidateVisual();
            }
        }

        public void UnselectRow()
        {
            foreach (StiWpfCellTableView cell in Children)
            {
                cell.IsSelected = false;
                cell.InvalidateVisual();
            }
        }

        /// <summary>
        /// A cell counts as clickable only when its column's on-click interaction shows a
        /// dashboard, drills down or opens a hyperlink. It never counts when there is no data
        /// table, or when the row is -1 and a column index is given.
        /// </summary>
        bool IsOverClickableCell(StiWpfColumnDrawing column, int columnIndex, int rowIndex)
        {
            if (this.TableControl.DataTable == null || (rowIndex == -1 && columnIndex > -1)) return false;

            var colDrawing = TableControl.GridColumnToTableColumn[column] as StiTableColumn;
            var interaction = TableControl.GetInteraction(colDrawing);
            if (interaction == null) return false;

            if (interaction.OnClick == StiInteractionOnClick.ShowDashboard || interaction.OnClick == StiInteractionOnClick.DrillDown 
                || interaction.OnClick == StiInteractionOnClick.OpenHyperlink)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #region Methods
        /// <summary>
        /// Creates one cell per drawing column, including hidden ones. Hidden cells are collapsed
        /// rather than skipped, so child positions stay aligned with the ColumnsWidth indexes that
        /// ResizeCells uses.
        /// </summary>
        void FillColumns()
        {
            Children.Clear();
            int columnIndex = 0;

            // All cells of the row share one brush; even rows use CellBackColor and odd rows use
            // the alternating color.
            var backcolor = RowIndex % 2 == 0 ? TableControl.TableStyle.CellBackColor : TableControl.TableStyle.AlternatingCellBackColor;
            var backgroundBrush = new SolidColorBrush(backcolor.ToWpfColor());

            for (int i = 0; i < TableControl.DrawingColumns.Count; i++)
            {
                StiWpfColumnDrawing column = TableControl.DrawingColumns[i];
                var ctrl = new StiWpfCellTableView(TableControl.Element, column, this, column.GlobalColumnIndex)
                {
                    Background = backgroundBrush,
                    Width = TableControl.ColumnsWidth[columnIndex],
                    Cursor = IsOverClickableCell(column, i, RowIndex) ? Cursors.Hand : Cursors.Arrow,
                    Visibility = column.Visible ? Visibility.Visible : Visibility.Collapsed
                };

                Children.Add(ctrl);
                columnIndex++;
            }
        }

        /// <summary>
        /// Stamp of the last width update that was applied, starting with the value passed to the
        /// constructor.
        /// </summary>
        int resizeGuid;
        /// <summary>
        /// Updates cells with new width if they changed since last update
        /// </summary>
        /// <param name="resizeGuid">guid of last update</param>
        public void ResizeCells(int resizeGuid)
        {
            // A matching stamp means the widths were already applied, so the loop is skipped.
            if (this.resizeGuid == resizeGuid) return;
            this.resizeGuid = resizeGuid;

            for (int i = 0; i < Children.Count; i++)
            {
                var width = TableControl.ColumnsWidth[i];
                var cell = (StiWpfCellTableView)Children[i];
                // Only cells whose width actually changed are resized and redrawn.
                if (cell.Width != width)
                {
                    cell.Width = width;
                    cell.InvalidateVisual();
                }
            }
        }
        #endregion
    }
}
