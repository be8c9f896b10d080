/*
 * Represents a dictionary data source as a parent tree row over one StiDataColumnItem per column.
 * The constructor copies the columns into Items in source order. Setting IsChecked pushes the same
 * value to every child and raises each child's change event, so checking the parent checks all its
 * columns. Image shows a query icon for SQL sources and a generic data-source icon otherwise.
 */
using System.ComponentModel;
using System.Windows.Controls;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Dictionary;

namespace ObtaFen.Dictionary
{
    public sealed class StiQuerieItem : INotifyPropertyChanged
    {
        #region IStiPropertyChanged
        public event PropertyChangedEventHandler PropertyChanged;

        public void InvokePropertyChanged()
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(this.IsChecked)));
        }
        #endregion

        #region Fields
        public readonly StiDataSource dataSource;
        #endregion

        #region Properties
        public string Name
        {
            get
            {
                return this.dataSource.Name;
            }
        }

        public Image Image
        {
            get
            {
                // StiSqlSource and any type derived from it get the query icon; every other source
                // falls through to the data-source icon.
                if (this.dataSource is StiSqlSource)
                    return StiControlsWpfImages.Dictionary.Query().ToImage();

                return StiControlsWpfImages.Dictionary.DataSource(default(StiImageSize)).ToImage();
            }
        }

        public StiDataColumnItem[] Items { get; private set; }
        private bool isChecked;

        public bool IsChecked
        {
            get
            {
                return this.isChecked;
            }
            set
            {
                // Only the children are notified here; the parent's own change event needs a
                // separate InvokePropertyChanged call.
                this.isChecked = value;

                foreach (var p in this.Items)
                {
                    p.IsChecked = value;
                    p.InvokePropertyChanged();
                }
            }
        }
        #endregion

        #region Constructors
        public StiQuerieItem(StiDataSource dataSource)
        {
            this.dataSource = dataSource;
            var columns = dataSource.Columns;

            int index = 0;
            int count = columns.Count;
            this.Items = new StiDataColumnItem[count];

            while (index < count)
            {
                var column = columns[index];
                this.Items[index] = new StiDataColumnItem(column);

                index++;
            }
        }
        #endregion
    }
}
