/*
 * Looks at the component being dragged in the WPF report designer, held in the static
 * StiWpfDesignerDragDrop.DraggingComponent, and resolves it to a dictionary data column, variable,
 * data band, table element, image element or data source. Each Is...Dragged predicate is a null
 * check over the matching Get...Dragged lookup, and the combined predicates OR those checks
 * together, stopping at the first true one. Column and variable lookups read the component's text,
 * key or value expression, strip one outer brace and bracket pair, and look the name up in the
 * report dictionary. Nothing is cached, so every call reads the shared dragged component again.
 */
using Stimulsoft.Base;
using ObtaFen.Designer;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Wpf.Designer;

namespace ObtaFen.Helpers
{
    public static class StiDragDropColumnHelper
    {        
        /// <summary>
        /// True when the dragged item resolves to a column of any kind, is a data band, or is a
        /// table element; later checks are skipped once one succeeds.
        /// </summary>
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

        /// <summary>
        /// A column counts when any of three routes finds one: a text-like expression, an image
        /// hyperlink or data column, or a checkbox Checked expression.
        /// </summary>
        public static bool IsDataColumnDragged(IStiWpfDesignerControl designer)
        {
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
            return GetDraggedTableElement(designer) != null;
        }

        public static bool IsImageElementDragged(IStiWpfDesignerControl designer)
        {
            return GetDraggedImageElement(designer) != null;
        }

        public static bool IsVariableDragged(IStiWpfDesignerControl designer)
        {
            return GetDraggedVariable(designer) != null;
        }

        /// <summary>
        /// Tries three routes in order and returns the first hit. These are the dragged column's
        /// own data source, then the data band's source, then the source named by the first meter
        /// of a dragged table element. Returns null when none of them applies.
        /// </summary>
        public static StiDataSource GetDraggedDataSource(IStiWpfDesignerControl designer)
        {
            var column = GetDraggedDataColumn(designer);
            if (column != null)
                return column.DataSource;

            var band = GetDraggedDataBand(designer);
            if (band != null)
            {
                if (band.DataSource != null)
                    return band.DataSource;
                // A band with no source reference falls back to a lookup by name in the report's
                // data sources; with an empty name the method moves on to the table element route.
                if(!string.IsNullOrEmpty(band.DataSourceName))
                    return designer.Report.DataSources[band.DataSourceName];
            }

            var element = GetDraggedTableElement(designer);
            if (element != null)
            {
                // Only the first meter is used; a table element with no meters ends in null.
                var meters = element.GetMeters();
                if (meters.Count > 0)
                {
                    // After the function wrapper is removed, one leading [ and one trailing ] are
                    // cut, so [Orders.Amount] becomes Orders.Amount for the exact lookup.
                    var dataColumnName = StiExpressionHelper.RemoveFunction(meters[0].Expression);
                    if (dataColumnName.StartsWith("[")) dataColumnName = dataColumnName.Substring(1);
                    if (dataColumnName.EndsWith("]")) dataColumnName = dataColumnName.Substring(0, dataColumnName.Length - 1);

                    var dataSource = StiDataColumn.GetDataSourceFromDataColumn(designer.Report.Dictionary, dataColumnName);
                    if (dataSource != null)
                        return dataSource;

                    //try convert
                    dataColumnName = dataColumnName.ToLowerInvariant();

                    // Fallback when the exact lookup fails. Spaces are dropped and case ignored on
                    // the dictionary side only, so source "Sales Data" with column "Unit Price"
                    // matches salesdata.unitprice. An expression that itself contains spaces, such
                    // as "Sales Data.Unit Price", never matches here.
                    foreach (StiDataSource source in designer.Report.Dictionary.DataSources)
                    {
                        var sourceName = source.Name.Replace(" ", "").ToLowerInvariant();

                        foreach (StiDataColumn column2 in source.Columns)
                        {
                            var column2Name = column2.Name.Replace(" ", "").ToLowerInvariant();

                            if (sourceName + "." + column2Name == dataColumnName)
                                return source;
                        }
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Checks the image route, then the checkbox route, then the text-like route, and returns
        /// the first column found. When a check succeeds its lookup runs a second time to produce
        /// the result; the text route returns null if nothing matches.
        /// </summary>
        public static StiDataColumn GetDraggedDataColumn(IStiWpfDesignerControl designer)
        {
            if (IsImageColumnDragged(designer))
                return GetDraggedImageDataColumn(designer);
            else
            {
                if (IsBoolColumnDragged(designer))
                    return GetDraggedBoolDataColumn(designer);
                else
                    return GetDraggedTextColumn(designer);
            }
        }

        /// <summary>
        /// Columns take precedence, so an expression that names both a column and a variable
        /// resolves to the column.
        /// </summary>
        public static IStiAppDataCell GetDraggedDataColumnOrVariable(IStiWpfDesignerControl designer)
        {
            var column = GetDraggedDataColumn(designer);
            if (column != null)
                return column;

            return GetDraggedVariable(designer);
        }

        /// <summary>
        /// Each type test overwrites the name from earlier ones, so if the dragged object passes
        /// several tests the last one wins. Combo boxes give their key meter expression, while date
        /// pickers and number boxes give their value meter expression.
        /// </summary>
        private static StiDataColumn GetDraggedTextColumn(IStiWpfDesignerControl designer)
        {
            var dataColumnName = default(string);

            if (StiWpfDesignerDragDrop.DraggingComponent is IStiTextElement)
                dataColumnName = ((IStiTextElement)StiWpfDesignerDragDrop.DraggingComponent).GetSimpleText()?.Trim();

            if (StiWpfDesignerDragDrop.DraggingComponent is StiText)
                dataColumnName = ((StiText)StiWpfDesignerDragDrop.DraggingComponent).Text?.Value.Trim();

            if (StiWpfDesignerDragDrop.DraggingComponent is IStiComboBoxElement)
                dataColumnName = ((IStiComboBoxElement)StiWpfDesignerDragDrop.DraggingComponent).GetKeyMeter()?.Expression?.Trim();

            if (StiWpfDesignerDragDrop.DraggingComponent is IStiDatePickerElement)
                dataColumnName = ((IStiDatePickerElement)StiWpfDesignerDragDrop.DraggingComponent).GetValueMeter()?.Expression?.Trim();

            if (StiWpfDesignerDragDrop.DraggingComponent is IStiNumberBoxElement)
                dataColumnName = ((IStiNumberBoxElement)StiWpfDesignerDragDrop.DraggingComponent).GetValueMeter()?.Expression?.Trim();

            // A missing or whitespace-only name stops here, before any dictionary lookup.
            if (string.IsNullOrWhiteSpace(dataColumnName))
                return null;

            // Removes one outer brace pair, so {Orders.Name} becomes Orders.Name before the
            // dictionary lookup.
            dataColumnName = ExtractExpression(dataColumnName);
            return StiDataColumn.GetDataColumnFromColumnName(designer.Report.Dictionary, dataColumnName, true);
        }

        /// <summary>
        /// Prefers the column named in an image element's hyperlink, then an StiImage's DataColumn.
        /// Unlike the text route no braces are stripped, and when neither source gives a name the
        /// lookup receives null.
        /// </summary>
        private static StiDataColumn GetDraggedImageDataColumn(IStiWpfDesignerControl designer)
        {
            var dataColumnName = default(string);
            dataColumnName = StiHyperlinkProcessor.GetDataColumnNameFromHyperlink((StiWpfDesignerDragDrop.DraggingComponent as IStiImageElement)?.ImageHyperlink);

            if (string.IsNullOrWhiteSpace(dataColumnName))
                dataColumnName = (StiWpfDesignerDragDrop.DraggingComponent as StiImage)?.DataColumn?.Trim();

            return StiDataColumn.GetDataColumnFromColumnName(designer.Report.Dictionary, dataColumnName, true);
        }

        /// <summary>
        /// Only an StiCheckBox qualifies; a Checked expression of {Products.Discontinued} is
        /// unwrapped to Products.Discontinued. Any other component gives a null name, which goes to
        /// the lookup as is.
        /// </summary>
        private static StiDataColumn GetDraggedBoolDataColumn(IStiWpfDesignerControl designer)
        {
            var checkBox = StiWpfDesignerDragDrop.DraggingComponent as StiCheckBox;
            var dataColumnName = checkBox?.Checked.Value?.Trim();
            dataColumnName = ExtractExpression(dataColumnName);

            return StiDataColumn.GetDataColumnFromColumnName(designer.Report.Dictionary, dataColumnName, true);
        }

        /// <summary>
        /// Probes the same component kinds as the text column route but in a different order, so
        /// StiText is tested last and wins. Combo box, date picker and number box expressions are
        /// not trimmed here. The name is unwrapped from braces and then from brackets, so {[Year]}
        /// becomes Year, and is looked up by name in the dictionary variables.
        /// </summary>
        public static StiVariable GetDraggedVariable(IStiWpfDesignerControl designer)
        {
            var variablesName = default(string);

            if (StiWpfDesignerDragDrop.DraggingComponent is IStiTextElement)
                variablesName = ((IStiTextElement)StiWpfDesignerDragDrop.DraggingComponent).GetSimpleText()?.Trim();

            if (StiWpfDesignerDragDrop.DraggingComponent is IStiComboBoxElement)
                variablesName = ((IStiComboBoxElement)StiWpfDesignerDragDrop.DraggingComponent).GetKeyMeter()?.Expression;

            if (StiWpfDesignerDragDrop.DraggingComponent is IStiDatePickerElement)
                variablesName = ((IStiDatePickerElement)StiWpfDesignerDragDrop.DraggingComponent).GetValueMeter()?.Expression;

            if (StiWpfDesignerDragDrop.DraggingComponent is IStiNumberBoxElement)
                variablesName = ((IStiNumberBoxElement)StiWpfDesignerDragDrop.DraggingComponent).GetValueMeter()?.Expression;

            if (StiWpfDesignerDragDrop.DraggingComponent is StiText)
                variablesName = ((StiText)StiWpfDesignerDragDrop.DraggingComponent).Text?.Value.Trim();

            if (string.IsNullOrWhiteSpace(variablesName))
                return null;

            variablesName = ExtractExpression(variablesName);
            variablesName = ExtractVariableName(variablesName);
            return designer.Report.Dictionary.Variables[variablesName];
        }

        /// <summary>
        /// A plain type test on the dragged object that does not use designer; the image element
        /// and data band getters below work the same way.
        /// </summary>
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
        /// Cuts at most one leading [ and one trailing ], each independently, so "[Year" becomes
        /// "Year". A name without brackets passes through and null stays null.
        /// </summary>
        private static string ExtractVariableName(string variableName)
        {
            if (variableName == null)
                return null;

            if (variableName.StartsWith("[")) 
                variableName = variableName.Substring(1);

            if (variableName.EndsWith("]")) 
                variableName = variableName.Substring(0, variableName.Length - 1);

            return variableName;
        }
        /// <summary>
        /// Cuts at most one leading { and one trailing }, each independently, so {{A}} becomes {A};
        /// null passes through.
        /// </summary>
        private static string ExtractExpression(string dataColumnName)
        {
            if (dataColumnName == null)
                return null;

            if (dataColumnName.StartsWith("{"))
                dataColumnName = dataColumnName.Substring(1);

            if (dataColumnName.EndsWith("}"))
                dataColumnName = dataColumnName.Substring(0, dataColumnName.Length - 1);

            return dataColumnName;
        }
    }
}
