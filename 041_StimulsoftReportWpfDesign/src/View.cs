/*
 * Builds check-box tree rows for database views, each holding one column item per view column,
 * read either from a DataTable or from a PriviVelBuildHelper.TableInfo. Subclasses fill the
 * internal items array in their constructors, and the base class exposes it read-only as Items.
 * The base class also supplies the data-view icon and passes IsChecked down to every column item,
 * raising each one's change notification.
 */
using Stimulsoft.Report.WpfDesign.WCFService;

namespace Stimulsoft.Report.WpfDesign
{
    public abstract class StiViewItemBase : System.ComponentModel.INotifyPropertyChanged
    {
        #region Fields
        /// <summary>
        /// Written by the subclass constructors; outside this assembly it can only be read, through
        /// Items.
        /// </summary>
        internal StiSystemDataColumnItemBase[] items;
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
                return Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.DataView());
            }
        }

        public StiSystemDataColumnItemBase[] Items
        {
            get
            {
                return this.items;
            }
        }

        public bool IsChecked
        {
            get
            {
                return this.isChecked;
            }
            set
            {
                // Stores the flag, then gives it to each column and raises that column's
                // notification; the view row's own notification is left to InvokePropertyChanged.
                this.isChecked = value;
                foreach (StiSystemDataColumnItemBase item in this.items)
                {
                    item.IsChecked = value;
                    item.InvokePropertyChanged();
                }
            }
        }
        #endregion
    }

    public sealed class StiViewItem : StiViewItemBase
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
        /// Column items start unchecked and keep the DataTable's column order, so items[i] wraps
        /// columns[i].
        /// </summary>
        public StiViewItem(System.Data.DataTable table)
        {
            this.table = table;

            System.Data.DataColumnCollection columns = table.Columns;
            int index = 0;
            var count = columns.Count;
            this.items = new StiSystemDataColumnItemBase[count];

            for (; index < count; index++)
            {
                System.Data.DataColumn column = columns[index];
                this.items[index] = new StiSystemDataColumnItem(column);
            }
        }
    }

    public sealed class StiWcfViewItem : StiViewItemBase
    {
        #region Fields
        public readonly PriviVelBuildHelper.TableInfo helper;
        #endregion

        #region Properties
        public override string Name
        {
            get
            {
                return this.helper.tableName;
            }
        }
        #endregion
        /// <summary>
        /// Each entry of helper.fieldHelper becomes one unchecked column item, in list order, whose
        /// name and type are copied when it is built.
        /// </summary>
        public StiWcfViewItem(PriviVelBuildHelper.TableInfo helper)
        {
            this.helper = helper;

            int index = 0;
            var count = helper.fieldHelper.Count;
            this.items = new StiSystemDataColumnItemBase[count];

            for (; index < count; index++)
            {
                PriviVelBuildHelper.TableInfoField fi = helper.fieldHelper[index];
                this.items[index] = new StiWcfSystemDataColumnItem(fi);
            }
        }
    }
}
