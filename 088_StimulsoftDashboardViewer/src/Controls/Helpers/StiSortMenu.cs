using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Controls.Menu;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Viewer.Controls.Helpers
{
    /// <summary>
    /// The sort menu of an element in the viewer: an item for each meter of the element, "none" and the two
    /// directions. The chosen rules are the element's user sorts; the viewer then shows the element again.
    /// </summary>
    public class StiSortMenu
    {
        #region Methods
        public void CreateItems(IStiElement element)
        {
            Menu.IsDarkMode = Stimulsoft.Report.Dashboard.Styles.StiDashboardStyleHelper.IsDarkStyle(element);
            Menu.Items.Clear();

            foreach (var meter in element.GetMeters().Where(m => m != null))
            {
                var item = new StiContextMenuItem
                {
                    Text = Loc.GetMain("SortBy") + " " + meter.Label,
                    Checked = Sort != null && Sort.Any(r => r.Key == meter.Key)
                };
                item.Click += (sender, args) => SetSort(new List<StiDataSortRule> { new StiDataSortRule(meter.Key, GetSortDirection()) });
                Menu.Items.Add(item);
            }

            var itemNone = new StiContextMenuItem { Text = Loc.GetEnum("StiSeriesSortTypeNone"), Checked = Sort == null || Sort.Count == 0 };
            itemNone.Click += (sender, args) => SetSort(new List<StiDataSortRule>());
            Menu.Items.Add(itemNone);

            if (Sort == null || Sort.Count == 0)
                return;

            Menu.Items.Add(new StiSeparatorContextMenuItem());
            AddDirectionItem("StiSeriesSortDirectionAscending", StiDataSortDirection.Ascending);
            AddDirectionItem("StiSeriesSortDirectionDescending", StiDataSortDirection.Descending);
        }

        private void AddDirectionItem(string key, StiDataSortDirection direction)
        {
            var item = new StiContextMenuItem { Text = Loc.GetEnum(key), Checked = Sort.First().Direction == direction };
            item.Click += (sender, args) =>
            {
                Sort.First().Direction = direction;
                SetSort(Sort);
            };
            Menu.Items.Add(item);
        }

        private void SetSort(List<StiDataSortRule> sort)
        {
            Menu.Close();
            Sort = sort;
            StiDashboardViewerHelper.FindViewer(Control)?.RefreshViewer();
        }

        /// <summary>
        /// Ascending without a sort; else the direction of the first rule (kept when another meter is chosen).
        /// </summary>
        private StiDataSortDirection GetSortDirection()
        {
            return Sort == null || Sort.Count == 0 ? StiDataSortDirection.Ascending : Sort.First().Direction;
        }
        #endregion

        #region Properties
        protected IStiElement Element { get; }

        protected Control Control { get; }

        protected StiContextMenu Menu { get; }

        protected List<StiDataSortRule> Sort
        {
            get => (Element as IStiUserSorts)?.UserSorts;
            set
            {
                if (Element is IStiUserSorts userSorts)
                    userSorts.UserSorts = value;
            }
        }
        #endregion

        public StiSortMenu(StiContextMenu menu, Control control, IStiElement element)
        {
            Menu = menu;
            Control = control;
            Element = element;
        }
    }
}
