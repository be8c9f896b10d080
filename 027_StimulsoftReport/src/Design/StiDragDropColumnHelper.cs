/*
 * Answers designer questions about whatever component is being dragged on the page view: whether
 * it carries a data column, variable, data band or dashboard element, and which dictionary item it
 * points to. Every getter reads designer.PageView.DraggingComponent afresh, and every Is...
 * predicate is a null check on the matching getter, so predicates and getters agree. Column paths
 * come from the component's text or expression with surrounding braces removed, then are resolved
 * against designer.Report.Dictionary. Nothing is cached, so each call reflects the drag state at
 * that moment.
 */
#region Using

using Stimulsoft.Base;
using Stimulsoft.Data;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;

#endregion Using

namespace Stimulsoft.Report.Design
{
    public static class StiDragDropColumnHelper
    {
        #region Methods
        /// <summary>
        /// True for a text, image or checkbox column, a data band, or a dashboard table element;
        /// the checks short-circuit left to right.
        /// </summary>
        public static bool IsDataColumnOrDataBandOrTableElementDragged(StiDesignerControl designer)
        {
            return
                IsDataColumnDragged(designer) ||
                IsDataBandDragged(designer) ||
                IsTableElementDragged(designer);
        }

        public static bool IsDataColumnOrTableElementDragged(StiDesignerControl designer)
        {
            return
                IsDataColumnDragged(designer) ||
                IsTableElementDragged(designer);
        }

        public static bool IsDataColumnOrVariableOrTableElementDragged(StiDesignerControl designer)
        {
            return
                IsDataColumnDragged(designer) ||
                IsTableElementDragged(designer) ||
                IsVariableDragged(designer);
        }

        /// <summary>
        /// Only text-bearing components are considered; their path is looked up as a business
        /// object instead of a data column.
        /// </summary>
        public static bool IsBusinessObjectDragged(StiDesignerControl designer)
        {
            var dragColumnName = GetDraggedTextColumnPath(designer);

            if (dragColumnName == null) return false;

            return StiDataColumn.GetBusinessObjectFromDataColumn(designer.Report.Dictionary, dragColumnName) != null;
        }

        public static bool IsDataColumnOrDataBandDragged(StiDesignerControl designer)
        {
            return
                IsDataColumnDragged(designer) ||
                IsDataBandDragged(designer);
        }

        /// <summary>
        /// The order of the three checks does not change the result; when more than one kind
        /// resolves, GetDraggedDataColumn decides which column is returned.
        /// </summary>
        public static bool IsDataColumnDragged(StiDesignerControl designer)
        {
            return
                IsCommonTextDragged(designer) ||
                IsImageColumnDragged(designer) ||
                IsBoolColumnDragged(designer);
        }

        public static bool IsDataColumnOrVariableDragged(StiDesignerControl designer)
        {
            return
                IsDataColumnDragged(designer) ||
                IsVariableDragged(designer);
        }

        private static bool IsCommonTextDragged(StiDesignerControl designer)
        {
            return GetDraggedTextColumn(designer) != null;
        }

        private static bool IsImageColumnDragged(StiDesignerControl designer)
        {
            return GetDraggedImageDataColumn(designer) != null;
        }

        private static bool IsBoolColumnDragged(StiDesignerControl designer)
        {
            return GetDraggedBoolDataColumn(designer) != null;
        }

        public static bool IsDataBandDragged(StiDesignerControl designer)
        {
            return GetDraggedDataBand(designer) != null;
        }

        public static bool IsTableElementDragged(StiDesignerControl designer)
        {
            return GetDraggedTableElement(designer) != null;
        }

        public static bool IsCardsElementDragged(StiDesignerControl designer)
        {
            return GetDraggedCardsElement(designer) != null;
        }

        public static bool IsImageElementDragged(StiDesignerControl designer)
        {
            return GetDraggedImageElement(designer) != null;
        }

        public static bool IsVariableDragged(StiDesignerControl designer)
        {
            return GetDraggedVariable(designer) != null;
        }

        /// <summary>
        /// Resolves the data source in falling priority: a dragged column's own source, then a data
        /// band's source, then a table element's first meter. Returns null when none of these
        /// yields one.
        /// </summary>
        public static StiDataSource GetDraggedDataSource(StiDesignerControl designer)
        {
            var column = GetDraggedDataColumn(designer);
            if (column != null) return column.DataSource;

            var band = GetDraggedDataBand(designer);
            if (band != null)
            {
                if (band.DataSource != null) return band.DataSource;
                // The band may hold only a name when its source object is not set; the name is
                // then looked up in the report's data sources.
                if (!string.IsNullOrEmpty(band.DataSourceName)) return designer.Report.DataSources[band.DataSourceName];
            }

            var table = GetDraggedTableElement(designer);

            if (table != null)
            {
                // Only the first meter identifies the table's source, so a table with no meters
                // yields null.
                var meters = table.GetMeters();

                if (meters.Count > 0)
                {
                    var expression = StiExpressionHelper.RemoveFunction(meters[0].Expression);

                    // One leading "[" and one trailing "]" are removed independently, so
                    // "[Orders.Name]" becomes "Orders.Name" before the dictionary lookup.
                    if (expression.StartsWith("[")) expression = expression.Substring(1);
                    if (expression.EndsWith("]")) expression = expression.Substring(0, expression.Length - 1);

                    var tableDataSource = StiDataColumn.GetDataSourceFromDataColumn(designer.Report.Dictionary, expression);
                    if (tableDataSource != null) return tableDataSource;

                    // Fallback when the direct lookup fails: compare case-insensitively against
                    // "source.column" built from names with all spaces removed. For a source
                    // "Order Details" with column "Unit Price" the candidate is
                    // "orderdetails.unitprice", which matches "OrderDetails.UnitPrice" but not
                    // "Order Details.Unit Price", because spaces stay in the expression. The first
                    // match in dictionary order wins.
                    expression = expression.ToLowerInvariant();

                    foreach (StiDataSource dataSource in designer.Report.Dictionary.DataSources)
                    {
                        var dataSourceName = dataSource.Name.Replace(" ", "").ToLowerInvariant();
                        foreach (StiDataColumn column2 in dataSource.Columns)
                        {
                            var columnName = column2.Name.Replace(" ", "").ToLowerInvariant();
                            if (dataSourceName + "." + columnName == expression) return dataSource;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Image columns take priority over checkbox columns, which take priority over text; the
        /// text lookup is the fallback and may itself return null.
        /// </summary>
        public static StiDataColumn GetDraggedDataColumn(StiDesignerControl designer)
        {
            if (IsImageColumnDragged(designer))
                return GetDraggedImageDataColumn(designer);

            if (IsBoolColumnDragged(designer))
                return GetDraggedBoolDataColumn(designer);

            return GetDraggedTextColumn(designer);
        }

        /// <summary>
        /// Same priority as GetDraggedDataColumn; the image and checkbox branches are taken only
        /// when their path resolves to a column, while the text path is returned even if it names
        /// no column.
        /// </summary>
        public static string GetDraggedDataColumnPath(StiDesignerControl designer)
        {
            if (IsImageColumnDragged(designer))
                return GetDraggedImageDataColumnPath(designer);

            if (IsBoolColumnDragged(designer))
                return GetDraggedBoolDataColumnPath(designer);

            return GetDraggedTextColumnPath(designer);
        }

        /// <summary>
        /// A data column wins over a variable; both are returned as IStiAppDataCell so callers can
        /// handle either one the same way.
        /// </summary>
        public static IStiAppDataCell GetDraggedDataColumnOrVariable(StiDesignerControl designer)
        {
            StiDataColumn column = GetDraggedDataColumn(designer);
            if (column != null) return column;
            return GetDraggedVariable(designer);
        }

        public static StiDataColumn GetDraggedTextColumn(StiDesignerControl designer)
        {
            string dragColumnName = GetDraggedTextColumnPath(designer);
            if (dragColumnName == null) return null;

            return StiDataColumn.GetDataColumnFromColumnName(designer.Report.Dictionary, dragColumnName, true);
        }

        /// <summary>
        /// Each component check overwrites text, so for a component matching more than one type the
        /// last match wins. The date picker and number box branches do not use their expression
        /// directly: they resolve it to a column through the current dashboard page and rebuild
        /// "Source.Column" with the corrected source name. Blank results give null; otherwise
        /// braces are stripped, e.g. "{Orders.Name}" becomes "Orders.Name".
        /// </summary>
        public static string GetDraggedTextColumnPath(StiDesignerControl designer)
        {
            string text = null;

            var textElement = designer.PageView.DraggingComponent as IStiTextElement;
            if (textElement != null)
                text = textElement.GetSimpleText()?.Trim();

            var stiText = designer.PageView.DraggingComponent as StiText;
            if (stiText != null)
                text = stiText.Text?.Value.Trim();

            var comboBoxElement = designer.PageView.DraggingComponent as IStiComboBoxElement;
            if (comboBoxElement != null)
                text = comboBoxElement.GetKeyMeter()?.Expression?.Trim();

            var calendarElement = designer.PageView.DraggingComponent as IStiDatePickerElement;
            if (calendarElement != null)
            {
                var expression = calendarElement.GetValueMeter()?.Expression?.Trim();
                // The page cast gives null for a page that is not a dashboard, and the result is
                // used only if it is a StiDataColumn.
                var column = StiDataExpressionHelper.GetDataColumnFromExpression(designer.PageView.GetCurrentPageView().Page as IStiDashboard, expression) as StiDataColumn;
                if (column != null)
                    text = StiNameValidator.CorrectName(column.DataSource.Name, designer.Report, false) + "." + column.Name;
            }

            var numberEditorElement = designer.PageView.DraggingComponent as IStiNumberBoxElement;
            if (numberEditorElement != null)
            {
                var expression = numberEditorElement.GetValueMeter()?.Expression?.Trim();
                var column = StiDataExpressionHelper.GetDataColumnFromExpression(designer.PageView.GetCurrentPageView().Page as IStiDashboard, expression) as StiDataColumn;
                if (column != null)
                    text = StiNameValidator.CorrectName(column.DataSource.Name, designer.Report, false) + "." + column.Name;
            }

            if (string.IsNullOrWhiteSpace(text)) return null;

            return ExtractExpression(text);
        }

        private static StiDataColumn GetDraggedImageDataColumn(StiDesignerControl designer)
        {
            var columnName = GetDraggedImageDataColumnPath(designer);
            if (string.IsNullOrWhiteSpace(columnName)) return null;
            return StiDataColumn.GetDataColumnFromColumnName(designer.Report.Dictionary, columnName, true);
        }

        /// <summary>
        /// An image dashboard element is read through its hyperlink; if that gives no column name,
        /// a report StiImage's DataColumn property is used instead. A null or blank result means no
        /// image column to the callers.
        /// </summary>
        private static string GetDraggedImageDataColumnPath(StiDesignerControl designer)
        {
            var imageButton = designer.PageView.DraggingComponent as IStiImageElement;
            var dataColumnName = StiHyperlinkProcessor.GetDataColumnNameFromHyperlink(imageButton?.ImageHyperlink);

            if (string.IsNullOrWhiteSpace(dataColumnName))
            {
                var image = designer.PageView.DraggingComponent as StiImage;
                dataColumnName = image?.DataColumn?.Trim();
            }

            return dataColumnName;
        }

        private static StiDataColumn GetDraggedBoolDataColumn(StiDesignerControl designer)
        {
            var columnName = GetDraggedBoolDataColumnPath(designer);
            if (string.IsNullOrWhiteSpace(columnName)) return null;

            return StiDataColumn.GetDataColumnFromColumnName(designer.Report.Dictionary, columnName, true);
        }

        /// <summary>
        /// For a component that is not a checkbox the expression is null, and ExtractExpression
        /// passes that null through.
        /// </summary>
        private static string GetDraggedBoolDataColumnPath(StiDesignerControl designer)
        {
            var checkbox = designer.PageView.DraggingComponent as StiCheckBox;
            var expression = checkbox?.Checked.Value?.Trim();

            return ExtractExpression(expression);
        }

        /// <summary>
        /// Reads the same component kinds as GetDraggedTextColumnPath but in another order, with
        /// StiText checked last so it wins. The combo box, date picker and number box expressions
        /// are taken as they are, untrimmed and not resolved to columns.
        /// </summary>
        public static StiVariable GetDraggedVariable(StiDesignerControl designer)
        {
            string text = null;

            var textElement = designer.PageView.DraggingComponent as IStiTextElement;
            if (textElement != null)
                text = textElement.GetSimpleText()?.Trim();

            var comboBoxElement = designer.PageView.DraggingComponent as IStiComboBoxElement;
            if (comboBoxElement != null)
                text = comboBoxElement.GetKeyMeter()?.Expression;

            var calendarElement = designer.PageView.DraggingComponent as IStiDatePickerElement;
            if (calendarElement != null)
                text = calendarElement.GetValueMeter()?.Expression;

            var numberEditorElement = designer.PageView.DraggingComponent as IStiNumberBoxElement;
            if (numberEditorElement != null)
                text = numberEditorElement.GetValueMeter()?.Expression;

            var textComponent = designer.PageView.DraggingComponent as StiText;
            if (textComponent != null)
                text = textComponent.Text?.Value.Trim();

            if (string.IsNullOrWhiteSpace(text)) return null;

            // Braces are stripped first, then square brackets, so "{[Region]}" becomes "Region"
            // before the lookup among the dictionary's variables.
            text = ExtractExpression(text);
            text = ExtractVariableName(text);

            return designer.Report.Dictionary.Variables[text];
        }

        public static IStiTableElement GetDraggedTableElement(StiDesignerControl designer)
        {
            return designer.PageView.DraggingComponent as IStiTableElement;
        }

        public static IStiCardsElement GetDraggedCardsElement(StiDesignerControl designer)
        {
            return designer.PageView.DraggingComponent as IStiCardsElement;
        }

        public static IStiImageElement GetDraggedImageElement(StiDesignerControl designer)
        {
            return designer.PageView.DraggingComponent as IStiImageElement;
        }

        public static StiDataBand GetDraggedDataBand(StiDesignerControl designer)
        {
            return designer.PageView.DraggingComponent as StiDataBand;
        }

        /// <summary>
        /// Removes at most one leading "[" and one trailing "]", each checked on its own, so an
        /// unbalanced "[Region" still becomes "Region"; null passes through.
        /// </summary>
        private static string ExtractVariableName(string variableName)
        {
            if (variableName == null) return null;
            if (variableName.StartsWith("[")) variableName = variableName.Substring(1);
            if (variableName.EndsWith("]")) variableName = variableName.Substring(0, variableName.Length - 1);

            return variableName;
        }

        /// <summary>
        /// Same rule for curly braces: "{Orders.Name}" becomes "Orders.Name", "Orders.Name" is
        /// returned unchanged and null stays null.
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
