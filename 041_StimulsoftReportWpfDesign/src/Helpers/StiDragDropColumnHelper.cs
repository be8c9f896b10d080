#if FRAMEWORK4
using System;
#endif
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Data.Engine;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Components;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report.Wpf.Designer;
using Stimulsoft.Report.WpfDesign.Designer;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Report.WpfDesign.Helpers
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


        public static StiDataSource GetDraggedDataSource(IStiWpfDesignerControl designer)
        {
            var dataColumn = GetDraggedDataColumn(designer);
            if (dataColumn != null)
            {
                return dataColumn.DataSource;
            }

            var dataBand = GetDraggedDataBand(designer);
            if (dataBand != null)
            {
                if (dataBand.DataSource != null)
                {
                    return dataBand.DataSource;
                }
                else if (!string.IsNullOrEmpty(dataBand.DataSourceName))
                {
                    return designer.Report.DataSources[dataBand.DataSourceName];
                }
            }

            var tableElement = GetDraggedTableElement(designer);
            if (tableElement != null)
            {
                var meters = tableElement.GetMeters();
                if (meters.Count > 0)
                {
                    var value = StiExpressionHelper.RemoveFunction(meters[0].Expression);
                    if (value.StartsWith("["))
                        value = value.Substring(1);
                    if (value.EndsWith("]"))
                        value = value.Substring(0, value.Length - 1);

                    var dataSource = StiDataColumn.GetDataSourceFromDataColumn(designer.Report.Dictionary, value);
                    if (dataSource != null)
                        return dataSource;

                    value = value.ToLowerInvariant();
                    foreach (StiDataSource ds in designer.Report.Dictionary.DataSources)
                    {
                        var dsName = ds.Name.Replace(" ", "").ToLowerInvariant();
                        foreach (StiDataColumn dc in ds.Columns)
                        {
                            var dcName = dc.Name.Replace(" ", "").ToLowerInvariant();
                            if (dsName + "." + dcName == value)
                                return ds;
                        }
                    }
                }
            }

            return null;
        }

        public static StiDataColumn GetDraggedDataColumn(IStiWpfDesignerControl designer)
        {
            if (IsImageColumnDragged(designer))
            {
                return GetDraggedImageDataColumn(designer);
            }
            else if (IsBoolColumnDragged(designer))
            {
                return GetDraggedBoolDataColumn(designer);
            }

            return GetDraggedTextColumn(designer);
        }

        public static IStiAppDataCell GetDraggedDataColumnOrVariable(IStiWpfDesignerControl designer)
        {
            var column = GetDraggedDataColumn(designer);
            if (column != null)
                return column;

            return GetDraggedVariable(designer);
        }

        private static StiDataColumn GetDraggedTextColumn(IStiWpfDesignerControl designer)
        {
            string dataColumnName = null;

            var textElement = StiWpfDesignerDragDrop.DraggingComponent as IStiTextElement;
            if (textElement != null)
            {
                dataColumnName = textElement.GetSimpleText()?.Trim();
            }

            var text = StiWpfDesignerDragDrop.DraggingComponent as StiText;
            if (text != null)
            {
                dataColumnName = text.Text?.Value.Trim();
            }

            var comboBoxElement = StiWpfDesignerDragDrop.DraggingComponent as IStiComboBoxElement;
            if (comboBoxElement != null)
            {
                dataColumnName = comboBoxElement.GetKeyMeter()?.Expression?.Trim();
            }

            var datePickerElement = StiWpfDesignerDragDrop.DraggingComponent as IStiDatePickerElement;
            if (datePickerElement != null)
            {
                dataColumnName = datePickerElement.GetValueMeter()?.Expression?.Trim();
            }

            if (string.IsNullOrWhiteSpace(dataColumnName))
                return null;

            dataColumnName = ExtractExpression(dataColumnName);

            return StiDataColumn.GetDataColumnFromColumnName(designer.Report.Dictionary, dataColumnName, true);
        }

        private static StiDataColumn GetDraggedImageDataColumn(IStiWpfDesignerControl designer)
        {
            var imageElement = StiWpfDesignerDragDrop.DraggingComponent as IStiImageElement; ;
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
            var dataColumnName = checkBox?.Checked.Value?.Trim();

            dataColumnName = ExtractExpression(dataColumnName);

            return StiDataColumn.GetDataColumnFromColumnName(designer.Report.Dictionary, dataColumnName, true);
        }

        public static StiVariable GetDraggedVariable(IStiWpfDesignerControl designer)
        {
            string variableName = null;

            var textElement = StiWpfDesignerDragDrop.DraggingComponent as IStiTextElement;
            if (textElement != null)
            {
                variableName = textElement.GetSimpleText()?.Trim();
            }

            var comboBoxElement = StiWpfDesignerDragDrop.DraggingComponent as IStiComboBoxElement;
            if (comboBoxElement != null)
            {
                variableName = comboBoxElement.GetKeyMeter()?.Expression;
            }

            var datePickerElement = StiWpfDesignerDragDrop.DraggingComponent as IStiDatePickerElement;
            if (datePickerElement != null)
            {
                variableName = datePickerElement.GetValueMeter()?.Expression;
            }

            var text = StiWpfDesignerDragDrop.DraggingComponent as StiText;
            if (text != null)
            {
                variableName = text.Text?.Value.Trim();
            }

            if (string.IsNullOrWhiteSpace(variableName))
                return null;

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
        #endregion
    }
}
