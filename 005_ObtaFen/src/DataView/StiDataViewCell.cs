/*
 * A cell control for a data grid that shows one item of a shared data-info object, picked by its
 * row index. The cell keeps the data-info, row and column it was built with. GetObj returns its
 * item, and GetCaption comes from the data-info. IsSelected and IsChecked are dependency
 * properties, so styles and bindings can react when they change.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace ObtaFen.DataView
{
    public class StiDataViewCell : ContentControl
    {
        private StiDataView.StiDataInfo dataInfo;
        private int rowIndex;
        private int columnIndex;

        /// <summary>
        /// The row index does two jobs: odd rows (1, 3, 5…) get an opaque near-white background
        /// while even rows keep the default, and GetObj uses the same index to look up the item.
        /// </summary>
        public StiDataViewCell(StiDataView.StiDataInfo dataInfo, int columnIndex, int rowIndex)
        {
            this.dataInfo = dataInfo;

            if (rowIndex % 2 != 0) Background = new SolidColorBrush(Color.FromArgb((byte)255, (byte)250, (byte)250, (byte)250));
            this.columnIndex = columnIndex;
            this.rowIndex = rowIndex;
        }

        public int ColumnIndex
        {
            get
            {
                return this.columnIndex;
            }
        }

        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(StiDataViewCell));
        public bool IsSelected
        {
            get
            {
                return (bool)GetValue(IsSelectedProperty);
            }
            set
            {
                SetValue(IsSelectedProperty, value);
            }
        }

        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(StiDataViewCell));
        public bool IsChecked
        {
            get
            {
                return (bool)GetValue(IsCheckedProperty);
            }
            set
            {
                SetValue(IsCheckedProperty, value);
            }
        }

        public string GetCaption()
        {
            return this.dataInfo.GetCaption();
        }

        public object GetObj()
        {
            // This reads whatever is at rowIndex in the data-info's Data when called, so the index
            // must still be in range at that time.
            return this.dataInfo.Data[rowIndex];
        }

        public bool EqualsObj(object obj)
        {
            object thisObj = GetObj();
            // A null item never counts as equal, even when obj is also null.
            if (thisObj == null) return false;
            return thisObj.Equals(obj);
        }
    }
}
