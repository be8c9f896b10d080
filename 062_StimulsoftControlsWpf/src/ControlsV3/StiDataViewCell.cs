/*
 * A templated cell for a data view. It reads its value from a column's data array at a fixed row
 * index and exposes styling flags as dependency properties. The constructor stores the data info,
 * column index and row index once and marks odd rows for alternating colors. GetCaption, GetObj
 * and EqualsObj all read through the data info, so they need a cell built with the three-argument
 * constructor.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public class StiDataViewCell : ContentControl, IStiWpfV3Control
    {
        #region Properties
        /// <summary>
        /// This is set only in the constructor and stays fixed for the life of the cell.
        /// </summary>
        public int ColumnIndex { get; private set; }

        /// <summary>
        /// These three flags are dependency properties so that the theme template can bind to them
        /// and restyle the cell when they change.
        /// </summary>
        public bool IsAlternativeColor
        {
            get { return (bool)base.GetValue(IsAlternativeColorProperty); }
            set { base.SetValue(IsAlternativeColorProperty, value); }
        }
        public bool IsSelected
        {
            get { return (bool)base.GetValue(IsSelectedProperty); }
            set { base.SetValue(IsSelectedProperty, value); }
        }
        public bool IsChecked
        {
            get { return (bool)base.GetValue(IsCheckedProperty); }
            set { base.SetValue(IsCheckedProperty, value); }
        }
        #endregion

        #region Fields
        /// <summary>
        /// This holds one column and its values. Cells of the same row index read different entries
        /// depending on the Data array they share.
        /// </summary>
        private StiDateViewDataInfo dataInfo;
        private int rowIndex;
        #endregion

        #region Methods
        public string GetCaption()
        {
            return dataInfo.GetCaption();
        }

        public object GetObj()
        {
            // The row index must lie within Data, or the array access throws
            // IndexOutOfRangeException.
            return dataInfo.Data[rowIndex];
        }

        public bool EqualsObj(object obj)
        {
            var info = GetObj();
            // A null cell value never matches, so EqualsObj(null) on an empty cell returns false.
            if (info == null)
            {
                return false;
            }
            return info.Equals(obj);
        }
        #endregion

        #region DependencyProperty
        public static readonly DependencyProperty IsAlternativeColorProperty = DependencyProperty.Register("IsAlternativeColor", typeof(bool), typeof(StiDataViewCell));

        public static readonly DependencyProperty IsSelectedProperty = DependencyProperty.Register("IsSelected", typeof(bool), typeof(StiDataViewCell));

        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool), typeof(StiDataViewCell));
        #endregion

        #region IStiWpfV3Control
        public StiWpfV3ControlID GetV3ID()
        {
            return StiWpfV3ControlID.StiDataViewCell;
        }
        #endregion

        #region Ctor
        public StiDataViewCell() : this(null, 0, 0)
        {
        }

        public StiDataViewCell(StiDateViewDataInfo dataInfo, int columnIndex, int rowIndex)
        {
            StiWpfV3ThemeHelper.LoadControlTheme(this);
            this.dataInfo = dataInfo;
            // Row 3 gives 3 % 2 = 1 and is striped, while row 0 is not. A negative index such as
            // -1 gives -1, which is also non-zero.
            if (rowIndex % 2 != 0)
                this.IsAlternativeColor = true;
            this.ColumnIndex = columnIndex;
            this.rowIndex = rowIndex;
        }
        #endregion
    }
}
