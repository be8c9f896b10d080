/*
 * Models a data table as a checkable tree row whose children are its relations followed by its
 * columns. The base class keeps the check state; when IsChecked is set, it copies the value to
 * every child and raises each child's change event. Unlike the array-based sibling items, it
 * tolerates a null Items list. The sealed StiTableItem fills a List so children can be appended,
 * and applies one initial check state to the row and every child.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.Images;

namespace ObtaFen.Dictionary
{
    public abstract class StiTableItemBase : INotifyPropertyChanged
    {
        #region IStiPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        public void InvokePropertyChanged()
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.IsChecked)));
        }
        #endregion

        #region Properties
        public abstract string Name
        {
            get;
        }

        public Image Image
        {
            get
            {
                return StiControlsWpfImages.Dictionary.DataTable().ToImage();
            }
        }

        public List<StiSystemDataColumnItemBase> Items { get; set; }
        private bool isChecked;

        public bool IsChecked
        {
            get
            {
                return this.isChecked;
            }
            set
            {
                this.isChecked = value;

                // The subclass constructor sets IsChecked before creating Items, so this guard
                // keeps that first call from failing.
                if (this.Items == null) return;

                foreach (var p in this.Items)
                {
                    p.IsChecked = value;
                    p.InvokePropertyChanged();
                }
            }
        }
        #endregion
    }
}

namespace ObtaFen.Dictionary
{
    public sealed class StiTableItem : StiTableItemBase
    {
        #region Fields
        public readonly DataTable table;
        #endregion

        #region Properties
        public override string Name
        {
            get
            {
                return this.table.TableName;
            }
        }
        #endregion

        #region Constructors
        public StiTableItem(DataTable table, List<DataRelation> relations, bool isCheckedAll)
        {
            this.table = table;
            // Runs while Items is still null, so only the row's own flag is set; the children get
            // the same state one by one below.
            this.IsChecked = isCheckedAll;
            this.Items = new List<StiSystemDataColumnItemBase>();

            if (relations != null)
            {
                // Only relations whose child table is this table are listed, so a relation shows
                // under its child side; a null list means no relation rows.
                foreach (var r in relations.Where(r => r.ChildTable == table))
                {
                    // Relation rows are added before columns, so they always sit at the top of the
                    // list, and they start checked as isCheckedAll says.
                    var relationItem = new StiSystemDataRelationItem(r);
                    relationItem.IsChecked = isCheckedAll;
                    this.Items.Add(relationItem);
                }
            }

            foreach (DataColumn p in table.Columns)
            {
                var itemBase = new StiSystemDataColumnItem(p, table.PrimaryKey.Contains(p));
                itemBase.IsChecked = isCheckedAll;

                this.Items.Add(itemBase);
            }
        }
        #endregion
    }
}
