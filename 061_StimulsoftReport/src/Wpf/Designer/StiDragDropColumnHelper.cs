/*
 * Works out which data column, variable, data source, data band or table element the component
 * held in StiWpfDesignerDragDrop.DraggingComponent stands for, so designer drop targets can decide
 * how to react. Each Is... predicate is a null check on a Get... lookup. Each lookup casts the
 * dragged component to a few report and dashboard types and reads a name from its text, key meter,
 * value meter, image hyperlink, data column or checked expression. One outer brace pair is
 * stripped from that name, plus one bracket pair for variables, and the result is resolved against
 * the designer's report dictionary. Results reflect whatever the static property holds at call
 * time; StartDragDrop sets it for the length of a drag and clears it afterwards.
 */
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Base.Services;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Wpf.Designer
{
    public static class StiDragDropColumnHelper
    {
        #region Methods
        public static bool IsDataColumnOrDataBandOrTableElementDragged(IStiWpfDesignerControl designer)
        {
            return IsDataColumnDragged(designer) || IsDataBandDragged(designer) || IsTableElementDragged(designer);
        }

        public static bool IsDataColumnOrTableElementDragged(IStiWpfDesignerControl designer)
        {
            return IsDataColumnDragged(designer) || IsTableElementDragged(designer);
        }

        public static bool IsDataColumnOrVariableOrTableElementDragged(IStiWpfDesignerControl designer)
        {
            return IsDataColumnDragged(designer) || IsTableElementDragged(designer) || IsVariableDragged(designer);
        }

        public static bool IsDataColumnOrDataBandDragged(IStiWpfDesignerControl designer)
        {
            return IsDataColumnDragged(designer) || IsDataBandDragged(designer);
        }

        public static bool IsDataColumnDragged(IStiWpfDesignerControl designer)
        {
            // Any of three typed lookups resolving counts as a dragged column. Each lookup
            // recomputes from scratch, so a test followed by a fetch does the dictionary work
            // twice.
            return IsCommonTextDragged(designer) || IsImageColumnDragged(designer) || IsBoolColumnDragged(designer);
        }

        public static bool IsDataColumnOrVariableDragged(IStiWpfDesignerControl designer)
        {
            return IsDataColumnDragged(designer) || IsVariableDragged(designer);
        }
        
        private static bool IsCommonTextDragged(IStiWpfDesignerControl designer)
        {
            return GetDraggedTextColumn(designer) != null;
        }

        private static bool IsImageColumnDragged(IStiWpfDesignerControl designer)
        {
            return GetDraggedImageDataColumn(designer) != null;
        }

        private static bool IsBoolColumnDragged(IStiWpfDesignerControl designer)
        {
            return GetDraggedBoolDataColumn(designer) != null;
        }

        public static bool IsDataBandDragged(IStiWpfDesignerControl designer)
        {
            return GetDraggedDataBand(designer) != null;
        }

        public static bool IsTableElementDragged(IStiWpfDesignerControl designer)
        {
            // Only the runtime type of the dragged component is checked here; no dictionary lookup
            // is done.
            return StiWpfDesignerDragDrop.DraggingComponent as IStiTableElement != null;
        }

        public static bool IsImageElementDragged(IStiWpfDesignerControl designer)
        {
            return StiWpfDesignerDragDrop.DraggingComponent as IStiImageElement != null;
        }

        public static bool IsVariableDragged(IStiWpfDesignerControl designer)
        {
            return GetDraggedVariable(designer) != null;
        }

        /// <summary>
        /// Tries sources in priority order: a resolved column's own data source, then a dragged
        /// band's source, then the expression of a dragged table element's first meter.
        /// </summary>
        public static StiDataSource GetDraggedDataSource(IStiWpfDesignerControl designer)
        {
            var column = GetDraggedDataColumn(designer);
            if (column != null) return column.DataSource;

            var dataBand = GetDraggedDataBand(designer);
            if (dataBand != null)
            {
                // A band's DataSource object takes precedence, and the DataSourceName lookup in
                // the report's DataSources is the fallback. A band with neither falls through to
                // the table-element check below.
                if (dataBand.DataSource != null) return dataBand.DataSource;
                else if (!string.IsNullOrEmpty(dataBand.DataSourceName))
                    return designer.Report.DataSources[dataBand.DataSourceName];
            }

            var tableElement = GetDraggedTableElement(designer);
            if (tableElement != null)
            {
                var meters = tableElement.GetMeters();
                // Only the first meter is examined; a table element with no meters yields null.
                if (meters.Count > 0)
                {
                    var expression = StiExpressionHelper.RemoveFunction(meters[0].Expression);

                    // After RemoveFunction, one leading '[' and one trailing ']' are removed
                    // independently, e.g. "[Orders.Name]" becomes "Orders.Name".
                    if (expression.StartsWith("[")) expression = expression.Substring(1);
                    if (expression.EndsWith("]")) expression = expression.Substring(0, expression.Length - 1);                    

                    // The dictionary's own column-path resolution is tried first; the manual scan
                    // below runs only when it finds nothing.
                    var dataSourceFromDataColumn = StiDataColumn.GetDataSourceFromDataColumn(designer.Report.Dictionary, expression);
                    if (dataSourceFromDataColumn != null) return dataSourceFromDataColumn;

                    // The fallback compares lowercase names with spaces removed from the
                    // dictionary names only. Data source "Order Details" with column "Unit Price"
                    // matches the expression "orderdetails.unitprice", but not "Order Details.Unit
                    // Price". The first match in dictionary order wins.
                    expression = expression.ToLowerInvariant();
                    foreach (StiDataSource dataSource in designer.Report.Dictionary.DataSources)
                    {
                        var dsName = dataSource.Name.Replace(" ", "").ToLowerInvariant();
                        foreach (StiDataColumn column2 in dataSource.Columns)
                        {
                            var colname = column2.Name.Replace(" ", "").ToLowerInvariant();
                            if (dsName + "." + colname == expression) return dataSource;
                        }
                    }
                }
            }

            return null;
        }

        public static StiDataColumn GetDraggedDataColumn(IStiWpfDesignerControl designer)
        {
            // Image and bool columns are checked before text, so a component that resolved under
            // several lookups returns the earlier one.
            if (IsImageColumnDragged(designer)) return GetDraggedImageDataColumn(designer);
            if (IsBoolColumnDragged(designer)) return GetDraggedBoolDataColumn(designer);

            return GetDraggedTextColumn(designer);
        }

        public static IStiAppDataCell GetDraggedDataColumnOrVariable(IStiWpfDesignerControl designer)
        {
            // A column takes precedence over a variable when the dragged text resolves to both.
            var column = GetDraggedDataColumn(designer);
            if (column != null) return column;

            return GetDraggedVariable(designer);
        }

        private static StiDataColumn GetDraggedTextColumn(IStiWpfDesignerControl designer)
        {
            // Each successful cast overwrites column in turn, so if a component matched several of
            // these types the last assignment wins.
            string column = null;
            var textElement = StiWpfDesignerDragDrop.DraggingComponent as IStiTextElement;
            if (textElement != null) column = textElement.GetSimpleText()?.Trim();

            var text = StiWpfDesignerDragDrop.DraggingComponent as StiText;
            if (text != null) column = text.Text?.Value.Trim();

            var comboBoxElement = StiWpfDesignerDragDrop.DraggingComponent as IStiComboBoxElement;
            if (comboBoxElement != null) column = comboBoxElement.GetKeyMeter()?.Expression?.Trim();

            var datePickerElement = StiWpfDesignerDragDrop.DraggingComponent as IStiDatePickerElement;
            if (datePickerElement != null) column = datePickerElement.GetValueMeter()?.Expression?.Trim();

            // Blank or unmatched components return null before any dictionary access.
            if (string.IsNullOrWhiteSpace(column)) return null;
            // One outer brace pair is removed, e.g. "{Customers.Name}" becomes "Customers.Name".
            column = ExtractExpression(column);

            return StiDataColumn.GetDataColumnFromColumnName(designer.Report.Dictionary, column, true);
        }

        private static StiDataColumn GetDraggedImageDataColumn(IStiWpfDesignerControl designer)
        {
            var imageElement = StiWpfDesignerDragDrop.DraggingComponent as IStiImageElement;
            // The image element's hyperlink is tried first; a classic StiImage's DataColumn is
            // used only when the hyperlink yields no name.
            var dataColumnName = StiHyperlinkProcessor.GetDataColumnNameFromHyperlink(imageElement?.ImageHyperlink);

            if (string.IsNullOrWhiteSpace(dataColumnName))
            {
                var image = StiWpfDesignerDragDrop.DraggingComponent as StiImage;
                dataColumnName = image?.DataColumn?.Trim();
            }

            return StiDataColumn.GetDataColumnFromColumnName(designer.Report.Dictionary, dataColumnName, true);
        }

        private static StiDataColumn GetDraggedBoolDataColumn(IStiWpfDesignerControl designer)
        {
            var checkBox = StiWpfDesignerDragDrop.DraggingComponent as StiCheckBox;
            var column = checkBox?.Checked.Value?.Trim();

            // The checked expression loses its outer braces, e.g. "{Products.Active}" becomes
            // "Products.Active".
            column = ExtractExpression(column);

            return StiDataColumn.GetDataColumnFromColumnName(designer.Report.Dictionary, column, true);
        }

        public static StiVariable GetDraggedVariable(IStiWpfDesignerControl designer)
        {
            // Uses the same sources as the text-column lookup, but StiText is checked last here,
            // and combo-box and date-picker expressions are not trimmed.
            string variableName = null;
            var textElement = StiWpfDesignerDragDrop.DraggingComponent as IStiTextElement;
            if (textElement != null) variableName = textElement.GetSimpleText()?.Trim();

            var comboBoxElement = StiWpfDesignerDragDrop.DraggingComponent as IStiComboBoxElement;
            if (comboBoxElement != null) variableName = comboBoxElement.GetKeyMeter()?.Expression;

            var datePickerElement = StiWpfDesignerDragDrop.DraggingComponent as IStiDatePickerElement;
            if (datePickerElement != null) variableName = datePickerElement.GetValueMeter()?.Expression;

            var text = StiWpfDesignerDragDrop.DraggingComponent as StiText;
            if (text != null) variableName = text.Text?.Value.Trim();

            if (string.IsNullOrWhiteSpace(variableName)) return null;
            // Braces are stripped first, then brackets, so "{Category}" and "[Category]" both
            // become "Category" before the Variables lookup.
            variableName = ExtractExpression(variableName);
            variableName = ExtractVariableName(variableName);

            return designer.Report.Dictionary.Variables[variableName];
        }

        public static IStiTableElement GetDraggedTableElement(IStiWpfDesignerControl designer)
        {
            return StiWpfDesignerDragDrop.DraggingComponent as IStiTableElement;
        }

        public static IStiImageElement GetDraggedImageElement(IStiWpfDesignerControl designer)
        {
            return StiWpfDesignerDragDrop.DraggingComponent as IStiImageElement;
        }

        public static StiDataBand GetDraggedDataBand(IStiWpfDesignerControl designer)
        {
            return StiWpfDesignerDragDrop.DraggingComponent as StiDataBand;
        }  
        
        /// <summary>
        /// Removes one leading '[' and one trailing ']' independently, so an unbalanced "[Name"
        /// still becomes "Name".
        /// </summary>
        private static string ExtractVariableName(string variableName)
        {
            if (variableName == null) return null;

            if (variableName.StartsWith("[")) variableName = variableName.Substring(1);
            if (variableName.EndsWith("]")) variableName = variableName.Substring(0, variableName.Length - 1);

            return variableName;
        }

        /// <summary>
        /// Removes one leading '{' and one trailing '}' independently; inner braces stay, e.g.
        /// "{a}{b}" becomes "a}{b".
        /// </summary>
        private static string ExtractExpression(string dataColumnName)
        {
            if (dataColumnName == null) return null;

            if (dataColumnName.StartsWith("{")) dataColumnName = dataColumnName.Substring(1);
            if (dataColumnName.EndsWith("}")) dataColumnName = dataColumnName.Substring(0, dataColumnName.Length - 1);

            return dataColumnName;
        }
        #endregion
    }
}
