/*
 * Models a database view as a checkable tree row over its columns. The base class exposes the
 * child array through a read-only Items property backed by an internal field, so only code in the
 * same assembly can fill it. Setting IsChecked copies the value to each child and raises each
 * child's change event. The sealed StiViewItem names the row after its DataTable and fills the
 * array in order with one column row per DataTable column, flagging primary-key columns.
 */
using Stimulsoft.Controls.Wpf.Images;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Controls;

namespace ObtaFen.Dictionary
{
    public abstract class StiViewItemBase : INotifyPropertyChanged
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
                return StiControlsWpfImages.Dictionary.DataView().ToImage();
            }
        }

        /// <summary>
        /// Must be assigned before IsChecked is set, because the setter reads its Length without a
        /// null check; StiViewItem assigns it in its constructor.
        /// </summary>
        internal StiSystemDataColumnItemBase[] items;

        public StiSystemDataColumnItemBase[] Items
        {
            get
            {
                return this.items;
            }
        }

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

                for (int index = 0, count = this.items.Length; index < count; index++)
                {
                    var p = this.items[index];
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
    public sealed class StiViewItem : StiViewItemBase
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
        public StiViewItem(DataTable table)
        {
            this.table = table;
            var columns = table.Columns;

            int index = 0;
            int count = columns.Count;
            this.items = new StiSystemDataColumnItemBase[count];

            while (index < count)
            {
                var column = columns[index];
                // A column found in the table's PrimaryKey array is shown with the primary-key
                // icon instead of its type icon.
                this.items[index] = new StiSystemDataColumnItem(column, table.PrimaryKey.Contains(column));

                index++;
            }
        }
        #endregion
    }
}
