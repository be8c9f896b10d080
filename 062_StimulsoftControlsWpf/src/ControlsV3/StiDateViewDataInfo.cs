/*
 * Pairs one DataColumn with an array of that column's values. It reads the caption, title, name
 * and type from the column and classifies the type as numeric or string.
 */
using System;
using System.Data;

namespace Stimulsoft.Controls.Wpf.ControlsV3
{
    public class StiDateViewDataInfo
    {
        #region Fields
        /// <summary>
        /// Nothing in this class reassigns it after the constructor, and every getter dereferences
        /// it.
        /// </summary>
        private DataColumn Column;
        public object[] Data;
        #endregion

        #region Methods
        /// <summary>
        /// Returns the part after the last dot. For example, "Orders.Customer.Name" gives "Name",
        /// "Total" stays "Total", and a name ending in a dot such as "A." gives an empty string.
        /// </summary>
        public string GetCaption()
        {
            string caption = Column.ColumnName;

            if (string.IsNullOrEmpty(caption))
                return string.Empty;

            int dotIndex = caption.LastIndexOf(".");
            if (dotIndex == -1)
                return caption;

            return caption.Substring(dotIndex + 1);
        }

        public string GetTitle()
        {
            return Column.ColumnName;
        }

        public string GetColumn()
        {
            return Column.ColumnName;
        }

        public Type GetDataType()
        {
            return Column.DataType;
        }

        /// <summary>
        /// Only the nine listed types count as numeric. For example, Byte, SByte and nullable
        /// wrappers return false.
        /// </summary>
        public bool IsNumericDataType()
        {
            var type = GetDataType();
            if (type == typeof(Int16) ||
                type == typeof(Int32) ||
                type == typeof(Int64) ||
                type == typeof(UInt16) ||
                type == typeof(UInt32) ||
                type == typeof(UInt64) ||
                type == typeof(Double) ||
                type == typeof(Decimal) ||
                type == typeof(Single))
                return true;

            return false;
        }

        public bool IsStringDataType()
        {
            var type = GetDataType();
            return type == typeof(String);
        }

        public Base.Drawing.StiTextHorAlignment GetTextAlignment()
        {
            // The alignment is fixed to Left, whatever the column type.
            return Base.Drawing.StiTextHorAlignment.Left;
        }
        #endregion

        #region Ctor
        public StiDateViewDataInfo(DataColumn column, object[] data)
        {
            this.Column = column;
            this.Data = data;
        }
        #endregion
    }

}
