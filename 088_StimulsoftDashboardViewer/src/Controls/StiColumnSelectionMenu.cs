/*
 * Fills a context menu with one checkable item per column of a table element's grid, in on-screen
 * order, and toggles a column's visibility when its item is clicked. The table control is found
 * once in the constructor by unwrapping the holder control. CreateItems clears and rebuilds the
 * items each time it is called.
 */
using Stimulsoft.Controls.Menu;
using Stimulsoft.Dashboard.Viewer.Controls.Table;
using Stimulsoft.Dashboard.Viewer.Elements;
using Stimulsoft.Dashboard.Viewer.Elements.Table;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using System.Linq;
using System.Windows.Forms;

namespace Stimulsoft.Dashboard.Viewer.Controls
{
    public class StiColumnSelectionMenu
    {
        protected IStiElement Element { get; }

        protected Control Control { get; }

        protected StiTableElementControl TableElementControl { get; }

        protected StiTableViewControl TableViewControl => this.TableElementControl.Child as StiTableViewControl;

        protected StiContextMenu Menu { get; }

        public StiColumnSelectionMenu(StiContextMenu expressionMenu, Control control, IStiElement element)
        {
            this.Menu = expressionMenu;
            this.Element = element;
            this.Control = control;
            // Null when the control is not a holder or its child is not a table element control.
            this.TableElementControl = (control as StiHolderElementControl)?.Child as StiTableElementControl;
        }

        public virtual void CreateItems(IStiElement element)
        {
            this.Menu.IsDarkMode = StiDashboardStyleHelper.IsDarkStyle(element);
            this.Menu.Items.Clear();

            // Sorted by DisplayIndex so the menu follows the column order the user sees, not the
            // order of the collection.
            foreach (var column in this.TableViewControl.Columns.Cast<DataGridViewColumn>().ToList().OrderBy(c => c.DisplayIndex))
            {
                var item = new StiContextMenuItem { Text = column.Name, Checked = column.Visible, Tag = column };
                item.Click += (sender, args) =>
                {
                    StiContextMenuItem menuItem = sender as StiContextMenuItem;
                    // The check mark and the column visibility are flipped separately, and then
                    // the table control is notified of the change.
                    menuItem.Checked = !menuItem.Checked;

                    DataGridViewColumn c = menuItem.Tag as DataGridViewColumn;
                    c.Visible = !c.Visible;

                    this.TableElementControl?.HandleColumnVisibilityChanges();
                };

                this.Menu.Items.Add(item);
            }
        }
    }
}
