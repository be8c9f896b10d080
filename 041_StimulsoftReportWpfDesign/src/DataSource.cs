/*
 * Builds the parent rows that group column items in a selection tree. StiQuerieItem wraps a report
 * dictionary data source, while StiTableItem and StiWcfTableItem wrap a table read from a
 * DataTable or from a PriviVelBuildHelper.TableInfo. Each constructor creates one column item per
 * source column, in source order, and keeps them in Items. Setting IsChecked on a parent copies
 * the flag to every child and raises each child's change notification. The parent's own
 * notification is left to the caller's InvokePropertyChanged.
 */
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.WpfDesign.WCFService;

namespace Stimulsoft.Report.WpfDesign
{
    public sealed class StiQuerieItem : System.ComponentModel.INotifyPropertyChanged
    {
        #region Fields
        public readonly StiDataSource dataSource;
        private bool isChecked;
        #endregion

        #region Methods
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public void InvokePropertyChanged()
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("IsChecked"));
        }
        #endregion

        #region Properties
        public string Name
        {
            get
            {
                return this.dataSource.Name;
            }
        }

        public System.Windows.Controls.Image Image
        {
            get
            {
                // SQL sources get the query icon; every other kind of data source gets the generic
                // data-source icon.
                if (this.dataSource is StiSqlSource)
                {
                    return Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.Query());
                }

                return Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.DataSource());
            }
        }

        /// <summary>
        /// Filled once by the constructor, so for this class it is set before IsChecked can be
        /// used.
        /// </summary>
        public StiDataColumnItem[] Items { get; private set; }

        public bool IsChecked
        {
            get
            {
                return this.isChecked;
            }
            set
            {
                // Cascade: each column takes the new value and raises its own notification so
                // bound child check boxes update; the parent itself raises nothing here.
                this.isChecked = value;
                foreach (StiDataColumnItem item in this.Items)
                {
                    item.IsChecked = value;
                    item.InvokePropertyChanged();
                }
            }
        }
        #endregion
        public StiQuerieItem(StiDataSource dataSource)
        {
            this.dataSource = dataSource;
            // Example: a source with three columns yields Items of length 3, where Items[i] wraps
            // columns[i]; a source with no columns yields an empty array and checking does nothing
            // to children.
            StiDataColumnsCollection columns = dataSource.Columns;
            var count = columns.Count;
            this.Items = new StiDataColumnItem[count];

            for (int index = 0; index < count; index++)
            {
                StiDataColumn column = columns[index];
                this.Items[index] = new StiDataColumnItem(column);
            }
        }
    }

    public abstract class StiTableItemBase : System.ComponentModel.INotifyPropertyChanged
    {
        #region Fields
        private bool isChecked;
        #endregion

        #region Methods
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        public void InvokePropertyChanged()
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("IsChecked"));
        }
        #endregion

        #region Properties
        public abstract string Name { get; }

        public System.Windows.Controls.Image Image
        {
            get
            {
                return Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.DataTable());
            }
        }

        /// <summary>
        /// Public setter; it stays null until a constructor assigns it, which the IsChecked setter
        /// allows for.
        /// </summary>
        public StiSystemDataColumnItemBase[] Items { get; set; }

        public bool IsChecked
        {
            get
            {
                return this.isChecked;
            }
            set
            {
                this.isChecked = value;
                // This null check lets a constructor set IsChecked before Items exists.
                if (this.Items != null)
                {
                    foreach (StiSystemDataColumnItemBase item in this.Items)
                    {
                        item.IsChecked = value;
                        item.InvokePropertyChanged();
                    }
                }
            }
        }
        #endregion
    }

    public sealed class StiTableItem : StiTableItemBase
    {
        #region Fields
        public readonly System.Data.DataTable table;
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

        /// <summary>
        /// isCheckedAll gives the table row and every column row the same starting state.
        /// </summary>
        public StiTableItem(System.Data.DataTable table, bool isCheckedAll)
        {
            this.table = table;

            System.Data.DataColumnCollection columns = table.Columns;
            int index = 0;
            var count = columns.Count;
            // Runs while Items is still null, so the base setter only stores the flag; the columns
            // get it through their initializers below.
            this.IsChecked = isCheckedAll;
            this.Items = new StiSystemDataColumnItemBase[count];

            for (; index < count; index++)
            {
                System.Data.DataColumn column = columns[index];
                // Column rows start with the shared flag through the initializer, so no change
                // notification is raised for them here.
                this.Items[index] = new StiSystemDataColumnItem(column) { IsChecked = isCheckedAll };
            }
        }
    }

    public sealed class StiWcfTableItem : StiTableItemBase
    {
        #region Fields
        public readonly string tableName;
        private readonly System.Collections.Generic.List<PriviVelBuildHelper.TableInfoField> fieldHelper;
        #endregion

        #region Properties
        public override string Name
        {
            get
            {
                return this.tableName;
            }
        }
        #endregion

        /// <summary>
        /// Unlike StiTableItem, rows built here start unchecked. The list from tbl.fieldHelper is
        /// kept by reference, and each field becomes one column item in list order.
        /// </summary>
        public StiWcfTableItem(PriviVelBuildHelper.TableInfo tbl)
        {
            this.tableName = tbl.tableName;
            this.fieldHelper = tbl.fieldHelper;

            int index = 0;
            var count = this.fieldHelper.Count;
            this.Items = new StiSystemDataColumnItemBase[count];

            for (; index < count; index++)
            {
                PriviVelBuildHelper.TableInfoField fi = this.fieldHelper[index];
                this.Items[index] = new StiWcfSystemDataColumnItem(fi);
            }
        }
    }
}
