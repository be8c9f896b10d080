/*
 * Converts values that arrive as strings, encoded strings or decoded JSON collections into
 * property values on report components. Each public setter either casts the component to a
 * concrete report type or looks up a property by name through reflection, which does nothing when
 * the property is absent. Encoded text is first passed through StiEncodingHelper.DecodeString.
 * Sort and filter setters turn lists of Hashtables into a flat string array or an
 * StiFiltersCollection through private helpers. All methods are static and share no state, but
 * changing the data source also clears the component's sort.
 */
#region Using directives

using System;
using System.Collections;
using System.Data;
using System.Linq;
using System.Reflection;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Export;
using Stimulsoft.Base.Services;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System.Collections.Generic;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.Helpers;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;

#endregion

namespace Stimulsoft.Report.MobileDesign
{
    internal partial class StiReportEdit
    {
        #region Methods.Properties
        /// <summary>
        /// Maps a shape type class name to a new instance of that shape type. Matching is exact and
        /// case-sensitive, and each test is independent. An unknown name or a non-string value
        /// leaves the current ShapeType unchanged. The cast throws InvalidCastException when the
        /// component is not an StiShape.
        /// </summary>
        public static void SetShapeTypeProperty(object component, object propValue_)
        {
            var shape = (StiShape)component;

            string value = propValue_ as string;
            if (propValue_ as string == "StiArrowShapeType") shape.ShapeType = new StiArrowShapeType();
            if (value == "StiDiagonalDownLineShapeType") shape.ShapeType = new StiDiagonalDownLineShapeType();
            if (value == "StiDiagonalUpLineShapeType") shape.ShapeType = new StiDiagonalUpLineShapeType();
            if (value == "StiHorizontalLineShapeType") shape.ShapeType = new StiHorizontalLineShapeType();
            if (value == "StiLeftAndRightLineShapeType") shape.ShapeType = new StiLeftAndRightLineShapeType();
            if (value == "StiOvalShapeType") shape.ShapeType = new StiOvalShapeType();
            if (value == "StiRectangleShapeType") shape.ShapeType = new StiRectangleShapeType();
            if (value == "StiRoundedRectangleShapeType") shape.ShapeType = new StiRoundedRectangleShapeType();
            if (value == "StiTopAndBottomLineShapeType") shape.ShapeType = new StiTopAndBottomLineShapeType();
            if (value == "StiTriangleShapeType") shape.ShapeType = new StiTriangleShapeType();
            if (value == "StiVerticalLineShapeType") shape.ShapeType = new StiVerticalLineShapeType();
            if (value == "StiComplexArrowShapeType") shape.ShapeType = new StiComplexArrowShapeType();
            if (value == "StiBentArrowShapeType") shape.ShapeType = new StiBentArrowShapeType();
            if (value == "StiChevronShapeType") shape.ShapeType = new StiChevronShapeType();
            if (value == "StiDivisionShapeType") shape.ShapeType = new StiDivisionShapeType();
            if (value == "StiEqualShapeType") shape.ShapeType = new StiEqualShapeType();
            if (value == "StiFlowchartCardShapeType") shape.ShapeType = new StiFlowchartCardShapeType();
            if (value == "StiFlowchartCollateShapeType") shape.ShapeType = new StiFlowchartCollateShapeType();
            if (value == "StiFlowchartDecisionShapeType") shape.ShapeType = new StiFlowchartDecisionShapeType();
            if (value == "StiFlowchartManualInputShapeType") shape.ShapeType = new StiFlowchartManualInputShapeType();
            if (value == "StiFlowchartOffPageConnectorShapeType") shape.ShapeType = new StiFlowchartOffPageConnectorShapeType();
            if (value == "StiFlowchartPreparationShapeType") shape.ShapeType = new StiFlowchartPreparationShapeType();
            if (value == "StiFlowchartSortShapeType") shape.ShapeType = new StiFlowchartSortShapeType();
            if (value == "StiFrameShapeType") shape.ShapeType = new StiFrameShapeType();
            if (value == "StiMinusShapeType") shape.ShapeType = new StiMinusShapeType();
            if (value == "StiMultiplyShapeType") shape.ShapeType = new StiMultiplyShapeType();
            if (value == "StiParallelogramShapeType") shape.ShapeType = new StiParallelogramShapeType();
            if (value == "StiPlusShapeType") shape.ShapeType = new StiPlusShapeType();
            if (value == "StiRegularPentagonShapeType") shape.ShapeType = new StiRegularPentagonShapeType();
            if (value == "StiTrapezoidShapeType") shape.ShapeType = new StiTrapezoidShapeType();
            if (value == "StiSnipSameSideCornerRectangleShapeType") shape.ShapeType = new StiSnipSameSideCornerRectangleShapeType();
            if (value == "StiSnipDiagonalSideCornerRectangleShapeType") shape.ShapeType = new StiSnipDiagonalSideCornerRectangleShapeType();
        }

        /// <summary>
        /// Maps a barcode display name to a new barcode type instance. The names are the labels
        /// shown to the user, not class names, for example "SSCC" gives StiSSCC18BarCodeType and
        /// "Royal TPG Post KIX 4-State" gives StiDutchKIXBarCodeType. A value with no match leaves
        /// BarCodeType as it was.
        /// </summary>
        public static void SetBarCodeTypeProperty(object component, object propValue)
        {
            var barcode = (StiBarCode)component;

            string value = propValue as string;
            if (propValue as string == "Australia Post 4-state") barcode.BarCodeType = new StiAustraliaPost4StateBarCodeType();
            if (value == "Code11") barcode.BarCodeType = new StiCode11BarCodeType();
            if (value == "Code128a") barcode.BarCodeType = new StiCode128aBarCodeType();
            if (value == "Code128b") barcode.BarCodeType = new StiCode128bBarCodeType();
            if (value == "Code128c") barcode.BarCodeType = new StiCode128cBarCodeType();
            if (value == "Code128 Auto") barcode.BarCodeType = new StiCode128AutoBarCodeType();
            if (value == "Code39") barcode.BarCodeType = new StiCode39BarCodeType();
            if (value == "Code39 Extended") barcode.BarCodeType = new StiCode39ExtBarCodeType();
            if (value == "Code93") barcode.BarCodeType = new StiCode93BarCodeType();
            if (value == "Code93 Extended") barcode.BarCodeType = new StiCode93ExtBarCodeType();
            if (value == "Codabar") barcode.BarCodeType = new StiCodabarBarCodeType();
            if (value == "DataMatrix") barcode.BarCodeType = new StiDataMatrixBarCodeType();
            if (value == "EAN-128a") barcode.BarCodeType = new StiEAN128aBarCodeType();
            if (value == "EAN-128b") barcode.BarCodeType = new StiEAN128bBarCodeType();
            if (value == "EAN-128c") barcode.BarCodeType = new StiEAN128cBarCodeType();
            if (value == "EAN-128 Auto") barcode.BarCodeType = new StiEAN128AutoBarCodeType();
            if (value == "EAN-13") barcode.BarCodeType = new StiEAN13BarCodeType();
            if (value == "EAN-8") barcode.BarCodeType = new StiEAN8BarCodeType();
            if (value == "GS1-128") barcode.BarCodeType = new StiGS1_128BarCodeType();
            if (value == "FIM") barcode.BarCodeType = new StiFIMBarCodeType();
            if (value == "ISBN-10") barcode.BarCodeType = new StiIsbn10BarCodeType();
            if (value == "ISBN-13") barcode.BarCodeType = new StiIsbn13BarCodeType();
            if (value == "ITF-14") barcode.BarCodeType = new StiITF14BarCodeType();
            if (value == "JAN-13") barcode.BarCodeType = new StiJan13BarCodeType();
            if (value == "JAN-8") barcode.BarCodeType = new StiJan8BarCodeType();
            if (value == "Maxicode") barcode.BarCodeType = new StiMaxicodeBarCodeType();
            if (value == "Msi") barcode.BarCodeType = new StiMsiBarCodeType();
            if (value == "Pdf417") barcode.BarCodeType = new StiPdf417BarCodeType();
            if (value == "Pharmacode") barcode.BarCodeType = new StiPharmacodeBarCodeType();
            if (value == "Plessey") barcode.BarCodeType = new StiPlesseyBarCodeType();
            if (value == "Postnet") barcode.BarCodeType = new StiPostnetBarCodeType();
            if (value == "QR Code") barcode.BarCodeType = new StiQRCodeBarCodeType();
            if (value == "Royal TPG Post KIX 4-State") barcode.BarCodeType = new StiDutchKIXBarCodeType();
            if (value == "Royal Mail 4-state") barcode.BarCodeType = new StiRoyalMail4StateBarCodeType();
            if (value == "SSCC") barcode.BarCodeType = new StiSSCC18BarCodeType();
            if (value == "UPC-A") barcode.BarCodeType = new StiUpcABarCodeType();
            if (value == "UPC-E") barcode.BarCodeType = new StiUpcEBarCodeType();
            if (value == "UPC-Supp2") barcode.BarCodeType = new StiUpcSup2BarCodeType();
            if (value == "UPC-Supp5") barcode.BarCodeType = new StiUpcSup5BarCodeType();
            if (value == "2of5 Interleaved") barcode.BarCodeType = new StiInterleaved2of5BarCodeType();
            if (value == "2of5 Standard") barcode.BarCodeType = new StiStandard2of5BarCodeType();
        }

        /// <summary>
        /// Expects four numbers joined by '!' in the order left, top, right, bottom. For example,
        /// "10!20!10!20" sets Left=10, Top=20, Right=10 and Bottom=20. A string with fewer than
        /// four parts throws IndexOutOfRangeException after the earlier margins have already been
        /// written.
        /// </summary>
        public static void SetMarginsProperty(object component, object propertyValue)
        {
            var page = (StiPage)component;

            string[] arrMargins = ((string)propertyValue).Split('!');
            page.Margins.Left = StrToDouble(arrMargins[0]);
            page.Margins.Top = StrToDouble(arrMargins[1]);
            page.Margins.Right = StrToDouble(arrMargins[2]);
            page.Margins.Bottom = StrToDouble(arrMargins[3]);
        }

        public static void SetTextProperty(object component, object propertyValue)
        {
            // The value arrives encoded and is decoded before any other step.
            propertyValue = StiEncodingHelper.DecodeString(propertyValue as string);
            // Bare line feeds become CRLF pairs, so "a\nb" is stored as "a\r\nb".
            propertyValue = ((string)propertyValue).Replace("\n", "\r\n");
            var text = new StiExpression(propertyValue as string);
            // The property is found by name, so any component with a Text property is accepted,
            // and components without one are silently skipped.
            var pi = component.GetType().GetProperty("Text");
            if (pi != null) pi.SetValue(component, text, null);
        }

        /// <summary>
        /// Stores decoded HTML either as converted RTF or, for a server hyperlink, as a plain Text
        /// expression. Nothing happens when the component has no RtfText property, even if it has a
        /// Text property.
        /// </summary>
        public static void SetRichTextProperty(object component, object propValue)
        {
            string htmlValue = StiEncodingHelper.DecodeString(propValue as string);

            var pi = component.GetType().GetProperty("RtfText");
            if (pi != null)
            {
                // Ordinary content is converted from HTML to RTF and stored in RtfText.
                if (!StiHyperlinkProcessor.IsServerHyperlink(htmlValue))
                {
                    HtmlToRtfConverter Converter = new HtmlToRtfConverter();
                    var convertedValue = Converter.ConvertHtmlToRtf(htmlValue);
                    pi.SetValue(component, convertedValue, null);
                }
                else
                {
                    // For a server hyperlink, RtfText is cleared and the decoded string becomes
                    // the Text expression instead, so the two properties are never both filled by
                    // this method.
                    pi.SetValue(component, string.Empty, null);
                    var text = new StiExpression(htmlValue);
                    var pi2 = component.GetType().GetProperty("Text");
                    if (pi2 != null) pi2.SetValue(component, text, null);
                }
            }
        }

        /// <summary>
        /// Decodes the value and wraps it in a new data URL expression on a rich text component.
        /// The cast requires an StiRichText.
        /// </summary>
        public static void SetRichTextDataUrlProperty(object component, string propertyValue)
        {
            var compRichText = (StiRichText)component;

            string value = StiEncodingHelper.DecodeString(propertyValue);

            var dataUrl = new StiDataUrlExpression { Value = value };
            compRichText.DataUrl = dataUrl;
        }

        public static void SetTextFormatProperty(object component, object propertyValue)
        {
            var pi = component.GetType().GetProperty("TextFormat");
            // The Hashtable describes the format, and StiTextFormatHelper builds the matching
            // format service from it. A value that is not a Hashtable throws InvalidCastException.
            if (pi != null) pi.SetValue(component, StiTextFormatHelper.GetFormatService((Hashtable)propertyValue), null);
        }

        /// <summary>
        /// Decodes the condition text and assigns it as a new group condition expression. The
        /// component must be an StiGroupHeaderBand.
        /// </summary>
        public static void SetConditionProperty(object component, object propValue)
        {
            string value = StiEncodingHelper.DecodeString(propValue as string);

            var band = (StiGroupHeaderBand)component;
            var condition = new StiGroupConditionExpression(value);
            band.Condition = condition;
        }
        #endregion

        #region Methods.Datastore
        /// <summary>
        /// Rebuilds a braced dotted name by passing each segment through
        /// StiNameValidator.CorrectName and rejoining the segments with '.'. For example, "{A.B}"
        /// becomes "{" + CorrectName("A") + "." + CorrectName("B") + "}". Values without both
        /// braces are returned unchanged, and an empty string returns an empty string.
        /// </summary>
        private static string GetCorrectName(string value)
        {
            string value_ = string.Empty;

            if (value == "") return "";

            if (value.StartsWith("{") && value.EndsWith("}"))
            {
                value = value.Substring(1, value.Length - 2);
                var arr = value.Split('.');
                for (int index = 0; index < arr.Length; index++)
                {
                    // The separator is added before every segment except the first, so no leading
                    // or trailing dot appears.
                    if (value_ != "") value_ += ".";
                    value_ += StiNameValidator.CorrectName(arr[index], false);
                }

                return "{" + value_ + "}";
            }

            return value;
        }

        public static void SetDataSourceProperty(object component, object propValue)
        {
            // The "[Not Assigned]" placeholder means no data source and is stored as an empty
            // string.
            string value = (propValue as string == "[Not Assigned]") ? string.Empty : propValue as string;

            var pi = component.GetType().GetProperty("DataSourceName");
            if (pi != null)
            {

                // Sort columns refer to the old source, so they are cleared whenever the name
                // changes. Passing string.Empty resolves to the object overload, which writes an
                // empty Sort array. The clear happens before the new name is set.
                if ((string)pi.GetValue(component, null) != value)
                    SetSortDataProperty(component, string.Empty);

                pi.SetValue(component, value, null);
            }
        }

        public static void SetDataRelationProperty(object component, object propValue)
        {
            // Unlike the data source setter, the placeholder here becomes null rather than an
            // empty string.
            string value = (propValue as string == "[Not Assigned]") ? null : propValue as string;

            var pi = component.GetType().GetProperty("DataRelationName");
            if (pi != null) pi.SetValue(component, value, null);
        }

        public static void SetMasterComponentProperty(object component, object propertyValue)
        {
            var comp = (StiComponent)component;
            // The master is resolved by name within the component's own report. The placeholder
            // clears the link, and an unknown name yields whatever GetComponentByName returns.
            var masterComponent = (propertyValue as string == "[Not Assigned]") ? null : comp.Report.GetComponentByName(propertyValue as string);

            var pi = component.GetType().GetProperty("MasterComponent");
            if (pi != null)
                pi.SetValue(component, masterComponent, null);
        }

        public static void SetBusinessObjectProperty(object component, object propertyValue)
        {
            var comp = (StiComponent)component;
            // The dotted full name is split and reversed before lookup, so "Root.Child.Item" is
            // passed as [Item, Child, Root].
            var list = new ArrayList();
            list.AddRange(((string)propertyValue).Split('.'));
            list.Reverse();
            var businessObject = ((string)propertyValue != "[Not Assigned]") ? StiDictionaryHelper.GetBusinessObjectByFullName(comp.Report, list) : null;

            var pi = component.GetType().GetProperty("BusinessObjectGuid");
            // Only the business object's Guid is stored. When the object is not found or
            // unassigned, the Guid becomes an empty string.
            if (pi != null) pi.SetValue(component, (businessObject != null) ? businessObject.Guid : string.Empty, null);
        }

        /// <summary>
        /// Each element must be a Hashtable with "direction" and "column" keys. All entries are
        /// flattened into one string list that replaces the Sort property.
        /// </summary>
        public static void SetSortDataProperty(object object_, ArrayList sortArray)
        {
            List<string> sortList = new List<string>();

            #region Sort
            for (int index = 0; index < sortArray.Count; index++)
            {
                var sort = (Hashtable)sortArray[index];

                #region Get sort array

                // GetSortArray appends to the same list and returns it, so entries accumulate in
                // input order.
                sortList = GetSortArray(object_, sort, sortList);

                #endregion
            }
            #endregion

            var pi = object_.GetType().GetProperty("Sort");
            if (pi != null) pi.SetValue(object_, sortList.ToArray(), null);
        }

        /// <summary>
        /// Takes the sort list as an encoded JSON string instead of an ArrayList. A null or empty
        /// string produces an empty Sort array, which is how SetDataSourceProperty clears sorting.
        /// </summary>
        public static void SetSortDataProperty(object object_, object propertyValue)
        {
            List<string> sortList = new List<string>();

            #region Sort
            if (!string.IsNullOrEmpty(propertyValue as string))
            {
                // The decoded JSON must be an array; the cast throws InvalidCastException
                // otherwise.
                ArrayList sortList_ = (ArrayList)JSON.Decode(StiEncodingHelper.DecodeString(propertyValue as string));
                for (int index = 0; index < sortList_.Count; index++)
                {
                    var sort = (Hashtable)sortList_[index];

                    #region Get sort array

                    sortList = GetSortArray(object_, sort, sortList);

                    #endregion
                }
            }
            #endregion

            var pi = object_.GetType().GetProperty("Sort");
            if (pi != null) pi.SetValue(object_, sortList.ToArray(), null);
        }

        /// <summary>
        /// Appends one sort entry to the list as the direction followed by the column path
        /// segments. The entry is skipped entirely when no data source or business object can be
        /// resolved.
        /// </summary>
        private static List<string> GetSortArray(object object_, Hashtable sort, List<string> result)
        {
            StiDataSource dataSource = null;

            StiBusinessObject businesObject = null;
            // For a virtual source, the underlying source is looked up in its dictionary by
            // NameInSource, not taken from a property.
            if (object_ is StiVirtualSource)
                dataSource = ((StiVirtualSource)object_).Dictionary.DataSources[((StiVirtualSource)object_).NameInSource];
            else
            {
                var pi = object_.GetType().GetProperty("DataSource");
                if (pi != null) dataSource = (StiDataSource)pi.GetValue(object_, null);

                // The BusinessObject property is consulted only when there is no data source, so
                // at most one of the two is non-null.
                if (dataSource == null)
                    businesObject = object_.GetType().GetProperty("BusinessObject").GetValue(object_, null) as StiBusinessObject;
            }

            if (dataSource != null || businesObject != null)
            {
                result.Add((string)sort["direction"]);

                string column = (string)sort["column"];

                // A braced column is an expression and is added as a single item without path
                // resolution.
                if (column.StartsWith("{") && column.EndsWith("}"))
                {
                    result.Add(column);
                }
                else
                {
                    string[] columnPath = column.Split('.');
                    object path = null;
                    if (dataSource != null) path = dataSource;
                    if (businesObject != null) path = businesObject;

                    // For example, direction "ASC" and column "Name" add "ASC" and "Name" to the
                    // list.
                    result = GetColumnPathArray(path, columnPath, result);
                }
            }

            return result;
        }

        /// <summary>
        /// Turns a dotted column path into list items. For a data source, every segment but the
        /// last is treated as a parent relation name. The last segment is always the column itself.
        /// </summary>
        private static List<string> GetColumnPathArray(object dataObject, string[] columnPath, List<string> result)
        {

            if (dataObject is StiDataSource)
            {
                StiDataSource dataSource = dataObject as StiDataSource;

                if (columnPath.Length == 1)
                {
                    result.Add(columnPath[0]);
                }
                else
                {
                    // Relations are searched level by level, starting from the source's own parent
                    // relations.
                    var relations = dataSource.GetParentRelations();

                    for (int index1 = 0; index1 < columnPath.Length - 1; index1++)
                    {
                        // Segments are matched against relation Name, but the stored value is
                        // NameInSource. If relation "RelA" has NameInSource "Rel_A", the path
                        // "RelA.Name" adds "Rel_A" and "Name".
                        var relation = GetChildRelation(relations, columnPath[index1]);

                        // A segment with no matching relation adds nothing and does not advance
                        // the relation level.
                        if (relation != null)
                        {
                            result.Add(relation.NameInSource);

                            // Moving to the parent source's relations lets the next segment match
                            // one level further up the chain.
                            relations = relation.ParentSource.GetParentRelations();
                        }
                    }

                    result.Add(columnPath[columnPath.Length - 1]);
                }
            }
            else if (dataObject is StiBusinessObject)
            {
                // Business object paths are added segment by segment without any lookup.
                result.AddRange(columnPath);
            }

            return result;
        }

        /// <summary>
        /// Returns the first relation whose Name equals the given name exactly, or null when none
        /// matches.
        /// </summary>
        private static StiDataRelation GetChildRelation(StiDataRelationsCollection relations, string relationName)
        {
            foreach (StiDataRelation rel in relations)
            {
                if (rel.Name == relationName)
                    return rel;
            }

            return null;
        }

        /// <summary>
        /// Builds a new filters collection from Hashtables in list order and replaces the Filters
        /// property, discarding any existing filters.
        /// </summary>
        public static void SetFilterDataProperty(object component, ArrayList filters)
        {
            var filtersList = new StiFiltersCollection();

            #region Filter
            for (int index = 0; index < filters.Count; index++)
            {
                var filter = (Hashtable)filters[index];

                filtersList.Add(FilterFromObject(filter));
            }
            #endregion

            var pi = component.GetType().GetProperty("Filters");
            if (pi != null) pi.SetValue(component, filtersList, null);
        }

        /// <summary>
        /// Takes the filter list as an encoded JSON string. A null or empty string results in an
        /// empty filters collection.
        /// </summary>
        public static void SetFilterDataProperty(object component, object propertyValue)
        {
            ArrayList filters_ = (ArrayList)JSON.Decode(StiEncodingHelper.DecodeString(propertyValue as string));
            var filters = new StiFiltersCollection();

            #region Filter
            if (!string.IsNullOrEmpty(propertyValue as string))
            {
                for (int index = 0; index < filters_.Count; index++)
                {
                    var filter = (Hashtable)filters_[index];

                    filters.Add(FilterFromObject(filter));
                }
            }
            #endregion

            var pi = component.GetType().GetProperty("Filters");
            if (pi != null) pi.SetValue(component, filters, null);
        }

        /// <summary>
        /// Reads the keys fieldIs, dataType, column, condition, value1, value2 and expression from
        /// one filter description.
        /// </summary>
        private static StiFilter FilterFromObject(Hashtable filterObject)
        {
            StiFilter filter = new StiFilter();

            // Only the exact string "Value" selects a value filter; any other fieldIs, including
            // null, selects an expression filter.
            filter.Item = ((string)filterObject["fieldIs"] == "Value") ? StiFilterItem.Value : StiFilterItem.Expression;
            filter.DataType = StrToFilterDataType((string)filterObject["dataType"]);
            filter.Column = (string)filterObject["column"];
            filter.Condition = StrToFilterCondition((string)filterObject["condition"]);
            filter.Value1 = (string)filterObject["value1"];
            filter.Value2 = (string)filterObject["value2"];
            // A non-empty expression is wrapped in braces, so "Orders.Total > 5" is stored as
            // "{Orders.Total > 5}". An empty string stays empty.
            filter.Expression = ((string)filterObject["expression"] != string.Empty) ? "{" + (string)filterObject["expression"] + "}" : string.Empty;

            return filter;
        }

        private static StiFilterDataType StrToFilterDataType(string dataType)
        {
            // Enum.Parse is case-sensitive here and throws ArgumentException for a name that is
            // not a member of StiFilterDataType.
            return (StiFilterDataType)Enum.Parse(typeof(StiFilterDataType), dataType);
        }

        private static StiFilterCondition StrToFilterCondition(string condition)
        {
            // Enum.Parse throws ArgumentException when the condition name is not an
            // StiFilterCondition member.
            return (StiFilterCondition)Enum.Parse(typeof(StiFilterCondition), condition);
        }

        public static void SetFilterOnProperty(object component, object propertyValue)
        {
            var pi = component.GetType().GetProperty("FilterOn");
            // The value is assigned without conversion, so it must already have the property's
            // type. Reflection throws ArgumentException otherwise.
            if (pi != null) pi.SetValue(component, propertyValue, null);
        }

        public static void SetFilterModeProperty(object component, object propertyValue)
        {
            var pi = component.GetType().GetProperty("FilterMode");
            // Only the exact string "And" selects And; any other value, including null, selects
            // Or.
            if (pi != null) pi.SetValue(component, propertyValue as string == "And" ? StiFilterMode.And : StiFilterMode.Or, null);
        }
        #endregion

    }
}
