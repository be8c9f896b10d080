namespace Stimulsoft.Base.Helpers
{
    /// <summary>
    /// The kinds of the data types of data columns (numeric columns are summed by the dashboards'
    /// elements, the others counted).
    /// </summary>
    public static class StiAppDataColumnExt
    {
        #region Methods
        /// <summary>
        /// True for the number types, integer or not.
        /// </summary>
        public static bool IsNumericType(this IStiAppDataColumn column)
        {
            return column?.GetDataType().IsNumericOrIntegerType() == true;
        }

        /// <summary>
        /// The data type of a cell: that of a data column or variable, else object.
        /// </summary>
        public static System.Type ToDataType(this IStiAppDataCell cell)
        {
            return (cell as IStiAppDataColumn)?.GetDataType() ?? (cell as IStiAppVariable)?.GetCellType() ?? typeof(object);
        }

        public static bool IsDateType(this IStiAppDataColumn column)
        {
            return column?.GetDataType().IsDateType() == true;
        }

        public static bool IsTimeType(this IStiAppDataColumn column)
        {
            return column?.GetDataType().IsTimeType() == true;
        }
        #endregion
    }
}
