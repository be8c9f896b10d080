using System.Collections.Generic;
using Stimulsoft.Controls.SL;
using System.Windows.Controls;

namespace Stimulsoft.Report.SLDesign.Wizards
{
    /// <summary>
    /// The chosen columns in the order they are placed: a row a column path (its name as the row's text). Setting
    /// SelectedColumns keeps the rows that stay chosen in their order and adds the new ones after them.
    /// </summary>
    public class StiColumnsOrder : UserControl
    {
        #region Fields
        internal readonly StiTreeView tvColumnsOrder = new StiTreeView();
        #endregion

        #region Properties
        public StiTreeView OrderedColumns => tvColumnsOrder;

        public List<string> SelectedColumns
        {
            get
            {
                var columns = new List<string>();
                foreach (StiTreeViewItem item in tvColumnsOrder.Items)
                    columns.Add(item.Tag as string);
                return columns;
            }
            set
            {
                var columns = value ?? new List<string>();
                for (int index = tvColumnsOrder.Items.Count - 1; index >= 0; index--)
                    if (!columns.Contains(((StiTreeViewItem)tvColumnsOrder.Items[index]).Tag as string))
                        tvColumnsOrder.Items.RemoveAt(index);

                var present = SelectedColumns;
                foreach (var column in columns)
                    if (!present.Contains(column))
                        tvColumnsOrder.Items.Add(new StiTreeViewItem { Header = column.Substring(column.LastIndexOf('.') + 1), Tag = column });
            }
        }
        #endregion

        public StiColumnsOrder()
        {
            Content = tvColumnsOrder;
        }
    }
}
