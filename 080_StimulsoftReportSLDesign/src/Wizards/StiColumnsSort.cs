using System.Collections.Generic;
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.SLDesign.Wizards
{
    /// <summary>
    /// The sort of a component as sort rows (StiSortZoneControl: a column of the business object and its order), a
    /// row a sorted column and an empty row for the next; Sort reads and writes the engine's sort ("ASC"/"DESC" and the
    /// column, a pair a row).
    /// </summary>
    public class StiColumnsSort : UserControl
    {
        #region Fields
        internal readonly ListBox listBoxSorts = new ListBox();
        #endregion

        #region Properties
        public StiBusinessObject BusinessObject { get; set; }

        public string[] Sort
        {
            get
            {
                var sort = new List<string>();
                foreach (StiSortZoneControl zone in listBoxSorts.Items)
                {
                    var column = zone.TreeViewControl.SelectedItem?.Tag as string;
                    if (column == null) continue;
                    sort.Add(zone.comboBoxOrder.SelectedIndex == 1 ? "DESC" : "ASC");
                    sort.Add(column);
                }
                return sort.ToArray();
            }
            set
            {
                listBoxSorts.Items.Clear();
                var sort = value ?? new string[0];
                for (int index = 0; index + 1 < sort.Length; index += 2)
                    AddZone(sort[index + 1], sort[index] == "DESC");
                AddZone(null, false);
            }
        }
        #endregion

        #region Methods
        private void AddZone(string column, bool descending)
        {
            var zone = new StiSortZoneControl { Lock = true };
            zone.comboBoxOrder.Items.Add(StiLocalization.Get("FormBand", "Ascending"));
            zone.comboBoxOrder.Items.Add(StiLocalization.Get("FormBand", "Descending"));
            zone.comboBoxOrder.SelectedIndex = descending ? 1 : 0;

            var tree = zone.TreeViewControl;
            tree.Items.Add(new StiTreeViewItem { Header = "[" + StiLocalization.Get("FormBand", "NoSort") + "]" });
            if (BusinessObject != null)
                foreach (StiDataColumn dataColumn in BusinessObject.Columns)
                    tree.Items.Add(new StiTreeViewItem { Header = dataColumn.Name, Tag = dataColumn.Name });

            foreach (StiTreeViewItem item in tree.Items)
                if (item.Tag as string == column) tree.SelectedItem = item;
            zone.buttonColumn.Content = column ?? tree.SelectedItem?.Header;
            zone.Lock = false;

            zone.ColumnChanged += (sender, e) =>
            {
                if (listBoxSorts.Items.IndexOf(zone) == listBoxSorts.Items.Count - 1 && zone.TreeViewControl.SelectedItem?.Tag != null)
                    AddZone(null, false);
            };
            listBoxSorts.Items.Add(zone);
        }
        #endregion

        public StiColumnsSort()
        {
            Content = listBoxSorts;
        }
    }
}
