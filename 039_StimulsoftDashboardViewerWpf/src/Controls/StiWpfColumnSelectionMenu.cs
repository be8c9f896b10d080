/*
 * Builds a column chooser: one checkable menu item per table column under an action menu item,
 * where each click toggles that column's visibility. CreateItems rebuilds the items from the table
 * view's columns. The click handler flips the check mark, the drawing column's Visible flag and
 * the column model's Visibility, then refreshes the table view's visible state and size.
 */
using Stimulsoft.Base;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Dashboard.Viewer.Wpf.Elements.Table;
using Stimulsoft.Dashboard.Viewer.Wpf.ThemeControls;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Controls
{
    public class StiWpfColumnSelectionMenu
    {
        #region Methods
        public virtual void CreateItems(IStiElement element)
        {
            // Clearing first lets repeated calls rebuild the list without duplicate entries.
            this.ActionButton.Items.Clear();
    
            foreach (var drawingColumn in this.TableViewControl.AllDrawingColumns)
            {
                // StaysOpenOnClick keeps the menu open across several toggles; Tag carries the
                // drawing column that the click handler reads back.
                var menuItem = new ThemeControls.StiDbsMenuItem
                {
                    Header = StiLabelHelper.GetLabel(drawingColumn.Column),

                    StaysOpenOnClick = true,
                    IsChecked = drawingColumn.Visible,
                    Tag = drawingColumn
                };

                menuItem.Click += (sender, args) =>
                {
                    var item = sender as ThemeControls.StiDbsMenuItem;

                    // The check mark and Visible are each flipped from their own current value, so
                    // they stay in step only because CreateItems started them equal.
                    item.IsChecked = !item.IsChecked;

                    var column = item.Tag as StiWpfColumnDrawing;
                    column.Visible = !column.Visible;
                    column.Column.Visibility = column.Visible ? StiTableColumnVisibility.True : StiTableColumnVisibility.False;
                    // The flag is true only while the two refresh calls below run, then it is
                    // reset.
                    column.ChangeVisibleState = true;
                    TableViewControl.UpdateVisibleState();
                    TableViewControl.InvokeSizeChanged();
                    column.ChangeVisibleState = false;
                };

                this.ActionButton.Items.Add(menuItem);
            }
        }
        #endregion

        #region Properties
        private StiActionMenuItem ActionButton { get; }

        protected StiWpfTableElementControl TableElementControl { get; }

        protected ThemeControls.StiWpfTableViewControl TableViewControl => this.TableElementControl.Child as ThemeControls.StiWpfTableViewControl;
        #endregion

        public StiWpfColumnSelectionMenu(StiActionMenuItem actionButton, StiWpfTableElementControl tableElementControl)
        {
            this.ActionButton = actionButton;
            this.TableElementControl = tableElementControl;
        }
    }
}
