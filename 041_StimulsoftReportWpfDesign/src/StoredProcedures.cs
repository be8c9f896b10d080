/*
 * Builds check-box tree rows for stored procedures, each holding one column item per result
 * column. The columns come either from a DataTable or from the fieldHelper list of a
 * PriviVelBuildHelper.TableInfo. The base class supplies the stored-procedure icon and an
 * IsChecked that copies its value to every column item and raises each one's change notification.
 * The row's own notification comes only from InvokePropertyChanged.
 */
using Stimulsoft.Report.WpfDesign.WCFService;

namespace Stimulsoft.Report.WpfDesign
{
    public abstract class StiStoredProceduresItemBase : System.ComponentModel.INotifyPropertyChanged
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
                return Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.ToImage(Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.StoredProcedure());
            }
        }

        /// <summary>
        /// Both subclasses fill this in their constructors, and the IsChecked setter relies on it
        /// being set.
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
                // Stores the flag, then gives it to each column and raises that column's
                // notification so its bound check box refreshes.
                this.isChecked = value;
                foreach (StiSystemDataColumnItemBase item in this.Items)
                {
                    item.IsChecked = value;
                    item.InvokePropertyChanged();
                }
            }
        }
        #endregion
    }

    public sealed class StiStoredProceduresItem : StiStoredProceduresItemBase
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
        /// Example: a result table with two columns gives Items[0] and Items[1] wrapping columns[0]
        /// and columns[1], both starting unchecked.
        /// </summary>
        public StiStoredProceduresItem(System.Data.DataTable table)
        {
            this.table = table;

            System.Data.DataColumnCollection columns = table.Columns;
            int index = 0;
            var count = columns.Count;
            this.Items = new StiSystemDataColumnItemBase[count];

            for (; index < count; index++)
            {
                System.Data.DataColumn column = columns[index];
                this.Items[index] = new StiSystemDataColumnItem(column);
            }
        }
    }

    public sealed class StiWcfStoredProceduresItem : StiStoredProceduresItemBase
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
        /// The helper is kept whole and Name reads tableName from it on each call; each entry of
        /// fieldHelper becomes one unchecked column item, in list order.
        /// </summary>
        public StiWcfStoredProceduresItem(PriviVelBuildHelper.TableInfo helper)
        {
            this.helper = helper;

            int index = 0;
            var count = helper.fieldHelper.Count;
            this.Items = new StiSystemDataColumnItemBase[count];

            for (; index < count; index++)
            {
                PriviVelBuildHelper.TableInfoField fi = helper.fieldHelper[index];
                this.Items[index] = new StiWcfSystemDataColumnItem(fi);
            }
        }
    }
}
