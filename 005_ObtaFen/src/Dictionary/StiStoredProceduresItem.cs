/*
 * Models a stored procedure's result table as a checkable tree row whose children are the table's
 * columns. The abstract base owns the check state: setting IsChecked copies the value to every
 * child in Items and raises each child's change event. The sealed subclass names the row after the
 * DataTable. It fills Items with one StiSystemDataColumnItem per column, in column order, marking
 * those in the table's primary key.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Controls;
using Stimulsoft.Controls.Wpf.Images;

namespace ObtaFen.Dictionary
{
    public abstract class StiStoredProceduresItemBase : INotifyPropertyChanged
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
                return StiControlsWpfImages.Dictionary.StoredProcedure().ToImage();
            }
        }

        /// <summary>
        /// Items must be assigned before IsChecked is set, because the setter reads Items.Length
        /// with no null guard.
        /// </summary>
        public StiSystemDataColumnItemBase[] Items { get; set; }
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

                for (int index = 0, count = this.Items.Length; index < count; index++)
                {
                    var p = this.Items[index];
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
    public sealed class StiStoredProceduresItem : StiStoredProceduresItemBase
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
        public StiStoredProceduresItem(DataTable table)
        {
            this.table = table;
            var columns = table.Columns;

            int index = 0;
            int count = columns.Count;
            this.Items = new StiSystemDataColumnItemBase[count];

            while (index < count)
            {
                var column = columns[index];
                // Contains tests whether the column is in the table's PrimaryKey array, so only
                // key columns get the key icon; a table with no key gives false for every column.
                this.Items[index] = new StiSystemDataColumnItem(column, table.PrimaryKey.Contains(column));

                index++;
            }
        }
        #endregion
    }
}
