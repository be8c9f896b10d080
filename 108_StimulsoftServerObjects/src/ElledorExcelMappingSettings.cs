/*
 * Settings bag for Excel mapping: the format flag, removal of empty rows and columns, selected row
 * and column spans, header rows, column order and table index. DefaultValue marks false and 0 as
 * defaults, and the list properties start as null.
 */
using Stimulsoft.Base;
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    public class StiExcelMappingSettings : StiObject
    {
        #region Properties

        [DefaultValue(false)]
        public Boolean IsNewExcelFormat { get; set; }

        [DefaultValue(false)]
        public Boolean IsRemoveEmptyColumns { get; set; }

        [DefaultValue(false)]
        public Boolean IsRemoveEmptyRows { get; set; }

        public List<IntSpan> SelectedColumnIndexes { get; set; }

        public List<IntSpan> SelectedRowIndexes { get; set; }

        public List<Int32> RowsHeaders { get; set; }

        public List<StiColumnOrderInfo> ColumnsWithOrder { get; set; }

        [DefaultValue(0)]
        public Int32 TableIndex { get; set; }

        #endregion
    }
}
