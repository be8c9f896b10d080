using Stimulsoft.Base.Meters;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Controls.Menu;
using System.Drawing.Design;
using System.Windows.Forms;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Surface;
using Stimulsoft.Report.Surface.Editor;
using Stimulsoft.Base.Services;

namespace Stimulsoft.Report.Design.Dashboard.Menu
{
    /// <summary>
    /// Provides functionality to build a context menu for selecting visible columns in a dashboard table element.
    /// </summary>
    public class StiSelectColumnsMenu
    {
        #region Methods
        /// <summary>
        /// Builds the context menu items for column visibility based on the provided dashboard element.
        /// </summary>
        /// <param name="element">
        /// The dashboard element from which to extract columns and their visibility.
        /// </param>
        public virtual void CreateItems(IStiElement element)
        {
            // Menu colours follow the element's dashboard style, so a dark dashboard gets a dark
            // menu.
            this.Menu.IsDarkMode = StiDashboardStyleHelper.IsDarkStyle(element);
            // Items are cleared first so repeated calls rebuild the list instead of appending
            // duplicates.
            this.Menu.Items.Clear();

            var tableElement = element as IStiTableElement;
            var meters = tableElement.FetchAllMeters();

            foreach (var meter in meters)
            {
                var column = meter as IStiTableColumn;
                bool isVisible = StiTableColumnVisibilityHelper.GetVisible(column, element.Report);

                // Columns not visible per the helper get no item at all; only visible ones can be
                // toggled here.
                if (isVisible)
                {
                    // The item is checked when the column is shown in the designer as well, and
                    // unchecked when it is shown only in the dashboard.
                    var item = new StiContextMenuItem
                    {
                        Text = StiLabelHelper.GetLabel(meter),
                        Checked = isVisible && column.Visibility != StiTableColumnVisibility.VisibleInDashboard,
                        CheckOnClick = true,
                        Tag = meter
                    };
                    // Clicking swaps the column between dashboard-only and dashboard-and-designer
                    // visibility; any other value becomes dashboard-and-designer.
                    item.Click += (sender, e) =>
                    {
                        var senderItem = sender as StiContextMenuItem;
                        // The column comes from the item's Tag, so each handler acts on the meter
                        // it was built for.
                        var tableColumn = (senderItem.Tag as IStiTableColumn);

                        if (tableColumn.Visibility == StiTableColumnVisibility.VisibleInDashboardAndDesigner)
                            tableColumn.Visibility = StiTableColumnVisibility.VisibleInDashboard;
                        else
                            tableColumn.Visibility = StiTableColumnVisibility.VisibleInDashboardAndDesigner;

                        // Both the designer refresh and the builder redraw run so the table
                        // repaints with the new column set.
                        Element.Report.Designer?.Refresh();
                        (Element.Report.Designer as StiDesignerControl)?.Builder.Redraw();
                    };
                    this.Menu.Items.Add(item);
                }
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets the dashboard table element associated with the current dashboard element.
        /// </summary>
        public IStiTableElement TableElement
        {
            get
            {
                return this.Element as IStiTableElement;
            }
        }

        /// <summary>
        /// Gets the dashboard element from which column visibility information is retrieved.
        /// </summary>
        protected IStiElement Element { get; }

        /// <summary>
        /// Gets the control associated with the dashboard, used for rendering or interaction purposes.
        /// </summary>
        protected Control Control { get; }

        /// <summary>
        /// Gets the context menu used for displaying column selection options.
        /// </summary>
        protected StiContextMenu Menu { get; }
        #endregion

        /// <summary>
        /// Initializes a new instance of the dashboard column selection menu with the specified context menu and dashboard element.
        /// </summary>
        /// <param name="expressionMenu">The context menu to be used for displaying column selection options.</param>
        /// <param name="control">The control from which the context menu will be shown.</param>
        /// <param name="element">The dashboard element containing the columns to be selected or hidden.</param>
        public StiSelectColumnsMenu(StiContextMenu expressionMenu, Control control, IStiElement element)
        {
            Menu = expressionMenu;
            Element = element;
            Control = control;
        }
    }
}
