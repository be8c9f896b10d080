/*
 * Applies property values that arrive as strings, encoded strings or decoded JSON (ArrayList and
 * Hashtable trees) to report components, pages, bands, data sources and conditions. Most setters
 * find the target property by name through reflection and do nothing when the object's type lacks
 * it, so one setter can serve several component types; a few cast the target directly and throw on
 * any other type. Encoded text is first passed through StiEncodingHelper.DecodeString, and JSON
 * text through JSON.Decode. Sort, filter and condition setters share helpers: GetSortArray and
 * GetColumnPathArray flatten sort entries into one string list, and FilterFromObject builds
 * filters that highlight conditions also reuse.
 */
namespace Stimulsoft.Report.MvcMobile
{
    #region using declaration

    using System;
    using System.Collections;
    using System.Drawing;
    using System.Reflection;
    using System.Windows.Forms;

    using Stimulsoft.Base.Drawing;
    using Stimulsoft.Report;
    using Stimulsoft.Report.BarCodes;
    using Stimulsoft.Report.Components;
    using Stimulsoft.Report.Components.ShapeTypes;
    using Stimulsoft.Report.Dictionary;
    using Stimulsoft.Report.Helpers;
    using Stimulsoft.Report.Units;
    #endregion

    internal partial class StiReportEdit
    {
        #region Methods
        /// <summary>
        /// Replaces the bar code's symbology with a new type instance chosen by its display name;
        /// for example "EAN-13" assigns a new StiEAN13BarCodeType. The checks are independent ifs,
        /// not an else chain, but the names are all distinct, so at most one matches. An unknown
        /// name leaves BarCodeType unchanged. Nothing is copied from the previous type object to
        /// the new one.
        /// </summary>
        public static void SetBarCodeTypeProperty(object component, object propValue)
        {
            // The direct cast throws InvalidCastException for any component that is not a
            // StiBarCode.
            var barCode = (StiBarCode)component;

            // A non-string value gives null here, so no name matches and the bar code keeps its
            // current type.
            var propertyName = propValue as string;
            if (propValue as string == "Australia Post 4-state")
            {
                barCode.BarCodeType = new StiAustraliaPost4StateBarCodeType();
            }
            if (propertyName == "Code11")
            {
                barCode.BarCodeType = new StiCode11BarCodeType();
            }
            if (propertyName == "Code128a")
            {
                barCode.BarCodeType = new StiCode128aBarCodeType();
            }
            if (propertyName == "Code128b")
            {
                barCode.BarCodeType = new StiCode128bBarCodeType();
            }
            if (propertyName == "Code128c")
            {
                barCode.BarCodeType = new StiCode128cBarCodeType();
            }
            if (propertyName == "Code128 Auto")
            {
                barCode.BarCodeType = new StiCode128AutoBarCodeType();
            }
            if (propertyName == "Code39")
            {
                barCode.BarCodeType = new StiCode39BarCodeType();
            }
            if (propertyName == "Code39 Extended")
            {
                barCode.BarCodeType = new StiCode39ExtBarCodeType();
            }
            if (propertyName == "Code93")
            {
                barCode.BarCodeType = new StiCode93BarCodeType();
            }
            if (propertyName == "Code93 Extended")
            {
                barCode.BarCodeType = new StiCode93ExtBarCodeType();
            }
            if (propertyName == "Codabar")
            {
                barCode.BarCodeType = new StiCodabarBarCodeType();
            }
            if (propertyName == "DataMatrix")
            {
                barCode.BarCodeType = new StiDataMatrixBarCodeType();
            }
            if (propertyName == "EAN-128a")
            {
                barCode.BarCodeType = new StiEAN128aBarCodeType();
            }
            if (propertyName == "EAN-128b")
            {
                barCode.BarCodeType = new StiEAN128bBarCodeType();
            }
            if (propertyName == "EAN-128c")
            {
                barCode.BarCodeType = new StiEAN128cBarCodeType();
            }
            if (propertyName == "EAN-128 Auto")
            {
                barCode.BarCodeType = new StiEAN128AutoBarCodeType();
            }
            if (propertyName == "EAN-13")
            {
                barCode.BarCodeType = new StiEAN13BarCodeType();
            }
            if (propertyName == "EAN-8")
            {
                barCode.BarCodeType = new StiEAN8BarCodeType();
            }
            if (propertyName == "GS1-128")
            {
                barCode.BarCodeType = new StiGS1_128BarCodeType();
            }
            if (propertyName == "FIM")
            {
                barCode.BarCodeType = new StiFIMBarCodeType();
            }
            if (propertyName == "ISBN-10")
            {
                barCode.BarCodeType = new StiIsbn10BarCodeType();
            }
            if (propertyName == "ISBN-13")
            {
                barCode.BarCodeType = new StiIsbn13BarCodeType();
            }
            if (propertyName == "ITF-14")
            {
                barCode.BarCodeType = new StiITF14BarCodeType();
            }
            if (propertyName == "JAN-13")
            {
                barCode.BarCodeType = new StiJan13BarCodeType();
            }
            if (propertyName == "JAN-8")
            {
                barCode.BarCodeType = new StiJan8BarCodeType();
            }
            if (propertyName == "Msi")
            {
                barCode.BarCodeType = new StiMsiBarCodeType();
            }
            if (propertyName == "Pdf417")
            {
                barCode.BarCodeType = new StiPdf417BarCodeType();
            }
            if (propertyName == "Pharmacode")
            {
                barCode.BarCodeType = new StiPharmacodeBarCodeType();
            }
            if (propertyName == "Plessey")
            {
                barCode.BarCodeType = new StiPlesseyBarCodeType();
            }
            if (propertyName == "Postnet")
            {
                barCode.BarCodeType = new StiPostnetBarCodeType();
            }
            if (propertyName == "QR Code")
            {
                barCode.BarCodeType = new StiQRCodeBarCodeType();
            }
            // The mapping is by display string only; this name selects StiDutchKIXBarCodeType.
            if (propertyName == "Royal TPG Post KIX 4-State")
            {
                barCode.BarCodeType = new StiDutchKIXBarCodeType();
            }
            if (propertyName == "Royal Mail 4-state")
            {
                barCode.BarCodeType = new StiRoyalMail4StateBarCodeType();
            }
            if (propertyName == "UPC-A")
            {
                barCode.BarCodeType = new StiUpcABarCodeType();
            }
            if (propertyName == "UPC-E")
            {
                barCode.BarCodeType = new StiUpcEBarCodeType();
            }
            if (propertyName == "UPC-Supp2")
            {
                barCode.BarCodeType = new StiUpcSup2BarCodeType();
            }
            if (propertyName == "UPC-Supp5")
            {
                barCode.BarCodeType = new StiUpcSup5BarCodeType();
            }
            // Both "2of5" names map to their own classes, interleaved and standard, so the exact
            // wording selects the symbology.
            if (propertyName == "2of5 Interleaved")
            {
                barCode.BarCodeType = new StiInterleaved2of5BarCodeType();
            }
            if (propertyName == "2of5 Standard")
            {
                barCode.BarCodeType = new StiStandard2of5BarCodeType();
            }
        }

        /// <summary>
        /// Expects four numbers joined by '!' in the order left, top, right, bottom; "1!2!1!2" sets
        /// left 1, top 2, right 1 and bottom 2. Extra parts are ignored. With fewer than four
        /// parts, the margins before the missing index are set and then IndexOutOfRangeException is
        /// thrown. The target must be a StiPage.
        /// </summary>
        public static void SetMarginsProperty(object component, object propertyValue)
        {
            var page = (StiPage)component;
            var data = ((string)propertyValue).Split('!');
            page.Margins.Left = StrToDouble(data[0]);
            page.Margins.Top = StrToDouble(data[1]);
            page.Margins.Right = StrToDouble(data[2]);
            page.Margins.Bottom = StrToDouble(data[3]);
        }

        /// <summary>
        /// Decodes the text, turns every "\n" into "\r\n", wraps the result in a StiExpression and
        /// assigns it to a Text property found by reflection. The line-break replacement runs after
        /// decoding, so breaks carried inside the encoded payload are converted as well. Components
        /// without a Text property are left unchanged.
        /// </summary>
        public static void SetTextProperty(object component, object propertyValue)
        {
            propertyValue = StiEncodingHelper.DecodeString(propertyValue as string).Replace("\n", "\r\n");
            var value = new StiExpression(propertyValue as string);
            var info = component.GetType().GetProperty("Text");
            if (info != null)
            {
                info.SetValue(component, value, null);
            }
        }

        /// <summary>
        /// Treats decoded text that is not a server hyperlink as HTML, converts it to RTF and
        /// stores it in RtfText. A server hyperlink instead clears RtfText and stores the string as
        /// a Text expression, so the component keeps the link as an expression rather than embedded
        /// RTF. If the component has no RtfText property, nothing is set, even when it has Text.
        /// </summary>
        public static void SetRichTextProperty(object component, object propValue)
        {
            var richTextString = StiEncodingHelper.DecodeString(propValue as string);
            var info = component.GetType().GetProperty("RtfText");
            if (info != null)
            {
                if (!StiHyperlinkProcessor.IsServerHyperlink(richTextString))
                {
                    var converter = new HtmlToRtfConverter();
                    var rtfText = converter.ConvertHtmlToRtf(richTextString);
                    info.SetValue(component, rtfText, null);
                }
                else
                {
                    // RtfText is emptied first so earlier embedded content does not remain next to
                    // the new Text expression.
                    info.SetValue(component, string.Empty, null);
                    var value = new StiExpression(richTextString);
                    var info2 = component.GetType().GetProperty("Text");
                    if (info2 != null)
                    {
                        info2.SetValue(component, value, null);
                    }
                }
            }
        }

        /// <summary>
        /// Decodes the value and stores it as a new StiDataUrlExpression in DataUrl; the cast
        /// requires a StiRichText.
        /// </summary>
        public static void SetRichTextDataUrlProperty(object component, string propertyValue)
        {
            var component2 = (StiRichText)component;
            var richTextString = StiEncodingHelper.DecodeString(propertyValue);
            var value = new StiDataUrlExpression { Value = richTextString };
            component2.DataUrl = value;
        }

        /// <summary>
        /// Expects the value to be a Hashtable that describes the format; StiTextFormatHelper turns
        /// it into the format service object that is assigned. A value of any other type makes the
        /// cast throw.
        /// </summary>
        public static void SetTextFormatProperty(object component, object propertyValue)
        {
            var info = component.GetType().GetProperty("TextFormat");
            if (info != null)
            {
                info.SetValue(component, StiTextFormatHelper.GetFormatService((Hashtable)propertyValue), null);
            }
        }

        /// <summary>
        /// Decodes the value and wraps it in a StiGroupConditionExpression; only StiGroupHeaderBand
        /// targets are accepted by the cast.
        /// </summary>
        public static void SetConditionProperty(object component, object propValue)
        {
            var conditionString = StiEncodingHelper.DecodeString(propValue as string);
            var component2 = (StiGroupHeaderBand)component;
            var condition = new StiGroupConditionExpression(conditionString);
            component2.Condition = condition;
        }

        /// <summary>
        /// The placeholder "[Not Assigned]" maps to an empty name. When the new name differs from
        /// the current one, the sort is cleared before the name is set, because sort entries are
        /// built from the old source's columns and relations. Setting the same name keeps the
        /// existing sort. If the component has no DataSourceName property, neither the sort nor the
        /// name is touched.
        /// </summary>
        public static void SetDataSourceProperty(object component, object propValue)
        {
            var value = propValue as string == "[Not Assigned]" ? string.Empty : propValue as string;
            var info = component.GetType().GetProperty("DataSourceName");
            if (info != null)
            {
                if ((string)info.GetValue(component, null) != value)
                {
                    // A string argument cannot convert to ArrayList, so this calls the object
                    // overload, where an empty string produces an empty Sort array.
                    SetSortDataProperty(component, string.Empty);
                }
                info.SetValue(component, value, null);
            }
        }

        public static void SetDataRelationProperty(object component, object propValue)
        {
            // Unlike the data source setter, the placeholder maps to null here rather than to an
            // empty string.
            var value = propValue as string == "[Not Assigned]" ? null : propValue as string;
            var info = component.GetType().GetProperty("DataRelationName");
            if (info != null)
            {
                info.SetValue(component, value, null);
            }
        }

        /// <summary>
        /// Resolves the name to a component of the same report; "[Not Assigned]" stores null.
        /// Whatever GetComponentByName returns for an unknown name is stored as is.
        /// </summary>
        public static void SetMasterComponentProperty(object component, object propertyValue)
        {
            var dataBand = (StiComponent)component;
            var value = propertyValue as string == "[Not Assigned]"
                            ? null
                            : dataBand.Report.GetComponentByName(propertyValue as string);
            var info = component.GetType().GetProperty("MasterComponent");
            if (info != null)
            {
                info.SetValue(component, value, null);
            }
        }

        /// <summary>
        /// Splits the full name on dots and reverses the parts before the lookup; "A.B" becomes
        /// ["B", "A"]. The stored value is the found object's Guid, or an empty string when the
        /// placeholder is given or no business object is found. The split also runs for the
        /// placeholder, but its result is not used in that case.
        /// </summary>
        public static void SetBusinessObjectProperty(object component, object propertyValue)
        {
            var dataBand = (StiComponent)component;
            var businessObjNames = new ArrayList();
            businessObjNames.AddRange(((string)propertyValue).Split('.'));
            businessObjNames.Reverse();
            var businessObject = (string)propertyValue == "[Not Assigned]"
                                     ? null
                                     : StiDictionaryHelper.GetBusinessObjectByFullName(dataBand.Report, businessObjNames);
            var info = component.GetType().GetProperty("BusinessObjectGuid");
            if (info != null)
            {
                info.SetValue(component, businessObject != null ? businessObject.Guid : string.Empty, null);
            }
        }

        /// <summary>
        /// Takes sort entries that are already decoded, each a Hashtable with "direction" and
        /// "column". Every entry is appended to one flat list by GetSortArray, and that list
        /// replaces Sort as a string array. An empty list clears the sort.
        /// </summary>
        public static void SetSortDataProperty(object object_, ArrayList sortArray)
        {
            var sort = new System.Collections.Generic.List<string>();
            for (int i = 0; i < sortArray.Count; i++)
            {
                var currentSort = (Hashtable)sortArray[i];
                sort = GetSortArray(object_, currentSort, sort);
            }

            PropertyInfo info = object_.GetType().GetProperty("Sort");

            if (info != null)
            {
                info.SetValue(object_, sort.ToArray(), null);
            }
        }


        /// <summary>
        /// A null or empty value yields an empty Sort array, which clears sorting. Otherwise the
        /// value is decoded, parsed as a JSON array of entry objects and flattened in order,
        /// exactly as in the ArrayList overload.
        /// </summary>
        public static void SetSortDataProperty(object object_, object propertyValue)
        {
            var sort = new System.Collections.Generic.List<string>();
            if (!string.IsNullOrEmpty(propertyValue as string))
            {
                var jsonSortString = StiEncodingHelper.DecodeString(propertyValue as string);
                var sortArray = (ArrayList)JSON.Decode(jsonSortString);
                for (int i = 0; i < sortArray.Count; i++)
                {
                    var currentSort = (Hashtable)sortArray[i];
                    sort = GetSortArray(object_, currentSort, sort);
                }
            }

            PropertyInfo info = object_.GetType().GetProperty("Sort");

            if (info != null)
            {
                info.SetValue(object_, sort.ToArray(), null);
            }

        }

        /// <summary>
        /// Finds the data source the sort applies to. For a StiVirtualSource it is looked up in the
        /// dictionary by NameInSource; for anything else it is read from a DataSource property.
        /// Without a data source the entry adds nothing. Otherwise the direction is appended,
        /// followed by the column: a column in braces is an expression and is added whole, while a
        /// dotted column is expanded through relations. For example, a direction d with column
        /// "Name" appends d and then "Name".
        /// </summary>
        private static System.Collections.Generic.List<string> GetSortArray(object object_, Hashtable sort, System.Collections.Generic.List<string> result)
        {
            var dataSource = default(StiDataSource);
            if (object_ is StiVirtualSource)
                dataSource =
                    ((StiVirtualSource)object_).Dictionary.DataSources[((StiDataStoreSource)object_).NameInSource];
            else
            {
                var info = object_.GetType().GetProperty("DataSource");
                if (info != null)
                {
                    dataSource = (StiDataSource)info.GetValue(object_, null);
                }
            }
            if (dataSource != null)
            {
                result.Add((string)sort["direction"]);
                var column = (string) sort["column"];
                if (column.StartsWith("{") && column.EndsWith("}"))
                    result.Add(column);
                else
                {
                    var columnPath = column.Split('.');
                    result = GetColumnPathArray(dataSource, columnPath, result);
                }
            }
            return result;
        }

        /// <summary>
        /// Walks a dotted path from the data source. Every segment except the last is matched by
        /// Name against the current parent relations; a match appends the relation's NameInSource
        /// and moves on to the relations of its parent source. An unmatched segment is dropped and
        /// the walk continues with the same relations. The last segment is always appended. For
        /// example, ["R", "Col"] appends R's NameInSource and then "Col" when R is found, and only
        /// "Col" otherwise.
        /// </summary>
        private static System.Collections.Generic.List<string> GetColumnPathArray(StiDataSource dataSource, string[] columnPath,
            System.Collections.Generic.List<string> result)
        {
            if (columnPath.Length == 1)
                result.Add(columnPath[0]);
            else
            {
                var relations = dataSource.GetParentRelations();
                for (int i = 0; i < columnPath.Length - 1; i++)
                {
                    var relation = GetChildRelation(relations, columnPath[i]);
                    if (relation != null)
                    {
                        result.Add(relation.NameInSource);
                        relations = relation.ParentSource.GetParentRelations();
                    }
                }
                result.Add(columnPath[columnPath.Length - 1]);
            }
            return result;
        }

        /// <summary>
        /// Linear search that returns the first relation whose Name equals the given name
        /// (case-sensitive) or null if none does.
        /// </summary>
        private static StiDataRelation GetChildRelation(StiDataRelationsCollection relations, string relationName)
        {
            foreach (StiDataRelation relation in relations)
                if (relation.Name == relationName)
                    return relation;
            return null;
        }

        /// <summary>
        /// Builds a new collection from decoded filter objects in their given order and replaces
        /// Filters with it; an empty list clears all filters.
        /// </summary>
        public static void SetFilterDataProperty(object component, ArrayList filters)
        {
            var filtersCollection = new StiFiltersCollection();
            for (int i = 0; i < filters.Count; i++)
            {
                var currentFilter = (Hashtable)filters[i];
                filtersCollection.Add(FilterFromObject(currentFilter));
            }
            var info = component.GetType().GetProperty("Filters");
            if (info != null)
            {
                info.SetValue(component, filtersCollection, null);
            }
        }

        /// <summary>
        /// Decodes the value, parses it as a JSON array of filter objects and replaces Filters with
        /// a new collection built from it.
        /// </summary>
        public static void SetFilterDataProperty(object component, object propertyValue)
        {
            var filtersArray = (ArrayList)JSON.Decode(StiEncodingHelper.DecodeString(propertyValue as string));
            var filtersCollection = new StiFiltersCollection();
            if (!string.IsNullOrEmpty(propertyValue as string))
            {
                for (int i = 0; i < filtersArray.Count; i++)
                {
                    var currentFilter = (Hashtable)filtersArray[i];
                    filtersCollection.Add(FilterFromObject(currentFilter));
                }
            }
            var info = component.GetType().GetProperty("Filters");
            if (info != null)
            {
                info.SetValue(component, filtersCollection, null);
            }
        }

        /// <summary>
        /// Sets Item to Value only when "fieldIs" is exactly "Value"; any other string, or a
        /// missing key, selects Expression. The data type and condition must be exact enum member
        /// names or Enum.Parse throws. Columns, values and expressions are copied as raw strings,
        /// and a missing key gives null.
        /// </summary>
        private static StiFilter FilterFromObject(Hashtable filterObject)
        {
            return new StiFilter
            {
                Item = (string)filterObject["fieldIs"] == "Value" ? StiFilterItem.Value : StiFilterItem.Expression,

                DataType = StrToFilterDataType((string)filterObject["dataType"]),

                Column = (string)filterObject["column"],

                Condition = StrToFilterCondition((string)filterObject["condition"]),

                Value1 = (string)filterObject["value1"],

                Value2 = (string)filterObject["value2"],

                Expression = (string)filterObject["expression"]
            };
        }

        /// <summary>
        /// Enum.Parse is case-sensitive and throws ArgumentException for an unknown name and
        /// ArgumentNullException for null.
        /// </summary>
        private static StiFilterDataType StrToFilterDataType(string dataType)
        {
            return (StiFilterDataType)Enum.Parse(typeof(StiFilterDataType), dataType);
        }

        private static StiFilterCondition StrToFilterCondition(string condition)
        {
            return (StiFilterCondition)Enum.Parse(typeof(StiFilterCondition), condition);
        }

        /// <summary>
        /// Passes the value on without conversion, so it must already have the property's type or
        /// reflection throws ArgumentException.
        /// </summary>
        public static void SetFilterOnProperty(object component, object propertyValue)
        {
            var info = component.GetType().GetProperty("FilterOn");
            if (info != null)
            {
                info.SetValue(component, propertyValue, null);
            }
        }

        /// <summary>
        /// Only the exact string "And" selects And; any other value, including null, selects Or.
        /// </summary>
        public static void SetFilterModeProperty(object component, object propertyValue)
        {
            var info = component.GetType().GetProperty("FilterMode");
            if (info != null)
            {
                info.SetValue(component, (propertyValue as string == "And") ? StiFilterMode.And : StiFilterMode.Or, null);
            }
        }

        /// <summary>
        /// Builds a flag value by substring search, so "IncreasingSize, DecreasingSize" sets both
        /// flags. Each check adds its flag at most once, and an empty string gives no flags. "All"
        /// anywhere in the string replaces the sum with all three flags. A null value throws
        /// NullReferenceException at the first IndexOf.
        /// </summary>
        public static void SetShiftModeProperty(object component, object propValue)
        {
            var component2 = (StiComponent)component;
            var shiftModeString = propValue as string;
            var value = 0;
            if (shiftModeString.IndexOf("IncreasingSize") >= 0) value += (int)StiShiftMode.IncreasingSize;
            if (shiftModeString.IndexOf("DecreasingSize") >= 0) value += (int)StiShiftMode.DecreasingSize;
            if (shiftModeString.IndexOf("OnlyInWidthOfComponent") >= 0) value += (int)StiShiftMode.OnlyInWidthOfComponent;
            if (shiftModeString.IndexOf("All") >= 0) value = (int)StiShiftMode.IncreasingSize + (int)StiShiftMode.DecreasingSize + (int)StiShiftMode.OnlyInWidthOfComponent;

            component2.ShiftMode = (StiShiftMode)value;
        }

        /// <summary>
        /// Combines flags the same way: "AllowMove, AllowSelect" sets those two. Unlike the
        /// shift-mode setter, "All" selects StiRestrictions.All only when it is the whole string.
        /// </summary>
        public static void SetRestrictionsProperty(object component, object propValue)
        {
            var component2 = (StiComponent)component;
            var restrictionsString = propValue as string;
            var value = 0;
            if (restrictionsString.IndexOf("AllowMove") >= 0) value += (int)StiRestrictions.AllowMove;
            if (restrictionsString.IndexOf("AllowResize") >= 0) value += (int)StiRestrictions.AllowResize;
            if (restrictionsString.IndexOf("AllowSelect") >= 0) value += (int)StiRestrictions.AllowSelect;
            if (restrictionsString.IndexOf("AllowChange") >= 0) value += (int)StiRestrictions.AllowChange;
            if (restrictionsString.IndexOf("AllowDelete") >= 0) value += (int)StiRestrictions.AllowDelete;
            if (restrictionsString == "All")
                value = (int) StiRestrictions.All;

            component2.Restrictions = (StiRestrictions)value;
        }

        /// <summary>
        /// An empty string yields an empty collection, which clears all conditions. Otherwise each
        /// decoded object is dispatched on "ConditionType" and added in its given order. Unknown
        /// types are skipped, and so is a highlight condition for which CreateHighlightCondition
        /// returns null.
        /// </summary>
        public static void SetConditionsProperty(object component, object propertyValue)
        {
            var conditions = new StiConditionsCollection();
            if (propertyValue as string != string.Empty)
            {
                // The decoded JSON must be an array whose elements are all Hashtables; foreach
                // casts each element and throws on any other type.
                foreach (Hashtable conditionObject in JSON.Decode(StiEncodingHelper.DecodeString(propertyValue as string)) as ArrayList)
                {
                    var conditionType = (string)conditionObject["ConditionType"];

                    if (conditionType == "StiDataBarCondition")
                        conditions.Add(CreateDataBarCondition(conditionObject));

                    else if (conditionType == "StiIconSetCondition")
                        conditions.Add(CreateIconSetCondition(conditionObject));

                    else if (conditionType == "StiColorScaleCondition")
                        conditions.Add(CreateColorScaleCondition(conditionObject));

                    else if (conditionType == "StiHighlightCondition")
                    {
                        StiBaseCondition condition = CreateHighlightCondition(conditionObject);
                        if (condition != null)
                            conditions.Add(condition);
                    }
                }
            }

            var info = component.GetType().GetProperty("Conditions");
            if (info != null)
            {
                info.SetValue(component, conditions, null);
            }
        }

        /// <summary>
        /// The "Filters" entry is itself an encoded JSON string inside the object and is decoded
        /// separately. Two or more filters produce a StiMultiCondition that holds all of them;
        /// exactly one produces a StiCondition with that filter's fields copied onto it; none gives
        /// null, which the caller drops. The boolean keys must be present and hold bools, or the
        /// unboxing casts throw.
        /// </summary>
        public static StiBaseCondition CreateHighlightCondition(Hashtable conditionObject)
        {
            var filtersArray = JSON.Decode(StiEncodingHelper.DecodeString((string)conditionObject["Filters"])) as ArrayList;
            if (filtersArray.Count > 1)
            {
                var condition = new StiMultiCondition();
                // filtersArray is an ArrayList, so the overload for decoded filters is chosen; it
                // assigns through the multi-condition's Filters property.
                SetFilterDataProperty(condition, filtersArray);

                // FilterMode is optional; when it is absent, the condition keeps its current mode.
                if (conditionObject["FilterMode"] != null)
                    SetFilterModeProperty(condition, (string)conditionObject["FilterMode"]);

                condition.TextColor = StrToColor((string)conditionObject["TextColor"]);
                condition.BackColor = StrToColor((string)conditionObject["BackColor"]);
                condition.Font = StrToFont((string)conditionObject["Font"]);
                condition.Enabled = (bool)conditionObject["Enabled"];
                condition.CanAssignExpression = (bool)conditionObject["CanAssignExpression"];
                condition.AssignExpression = StiEncodingHelper.DecodeString((string)conditionObject["AssignExpression"]);
                condition.BorderSides = StrBordersToConditionBorderSidesObject((string)conditionObject["BorderSides"]);
                condition.Permissions = StrPermissionsToConditionPermissionsObject((string)conditionObject["Permissions"]);
                condition.Style = (string)conditionObject["Style"];
                condition.BreakIfTrue = (bool)conditionObject["BreakIfTrue"];
                return condition;
            }
            else if (filtersArray.Count == 1)
            {
                var condition = new StiCondition();
                // The single filter is parsed with the same rules as data filters, then its fields
                // are copied one by one onto the condition.
                var filter = FilterFromObject((Hashtable)filtersArray[0]);
                condition.Item = filter.Item;
                condition.DataType = filter.DataType;
                condition.Column = filter.Column;
                condition.Condition = filter.Condition;
                condition.Value1 = filter.Value1;
                condition.Value2 = filter.Value2;
                condition.Expression = filter.Expression;
                condition.BreakIfTrue = (bool)conditionObject["BreakIfTrue"];
                condition.TextColor = StrToColor((string)conditionObject["TextColor"]);
                condition.BackColor = StrToColor((string)conditionObject["BackColor"]);
                condition.Font = StrToFont((string)conditionObject["Font"]);
                condition.Enabled = (bool)conditionObject["Enabled"];
                condition.CanAssignExpression = (bool)conditionObject["CanAssignExpression"];
                condition.AssignExpression = StiEncodingHelper.DecodeString((string)conditionObject["AssignExpression"]);
                condition.BorderSides = StrBordersToConditionBorderSidesObject((string)conditionObject["BorderSides"]);
                condition.Permissions = StrPermissionsToConditionPermissionsObject((string)conditionObject["Permissions"]);
                condition.Style = (string)conditionObject["Style"];
                return condition;
            }

            return null;
        }

        /// <summary>
        /// Every key is required. The enum names must match exactly, and the minimum and maximum
        /// are parsed with StrToDouble and then narrowed to float. The values are passed to the
        /// StiDataBarCondition constructor in the order of its parameters.
        /// </summary>
        public static StiBaseCondition CreateDataBarCondition(Hashtable conditionObject)
        {
            return new StiDataBarCondition(
                    (string)conditionObject["Column"],
                    (Components.StiBrushType)Enum.Parse(typeof(Components.StiBrushType), (string)conditionObject["BrushType"]),
                    StrToColor((string)conditionObject["PositiveColor"]),
                    StrToColor((string)conditionObject["NegativeColor"]),
                    (bool)conditionObject["ShowBorder"],
                    StrToColor((string)conditionObject["PositiveBorderColor"]),
                    StrToColor((string)conditionObject["NegativeBorderColor"]),
                    (StiDataBarDirection)Enum.Parse(typeof(StiDataBarDirection), (string)conditionObject["Direction"]),
                    (StiMinimumType)Enum.Parse(typeof(StiMinimumType), (string)conditionObject["MinimumType"]),
                    (float)StrToDouble((string)conditionObject["MinimumValue"]),
                    (StiMaximumType)Enum.Parse(typeof(StiMaximumType), (string)conditionObject["MaximumType"]),
                    (float)StrToDouble((string)conditionObject["MaximumValue"]));
        }

        /// <summary>
        /// Built the same way as the data bar condition, with an added mid point; MidType and
        /// MidValue are required together with the minimum and maximum.
        /// </summary>
        public static StiBaseCondition CreateColorScaleCondition(Hashtable conditionObject)
        {
            return new StiColorScaleCondition(
                (string)conditionObject["Column"],
                (StiColorScaleType)Enum.Parse(typeof(StiColorScaleType), (string)conditionObject["ScaleType"]),
                StrToColor((string)conditionObject["MinimumColor"]),
                StrToColor((string)conditionObject["MidColor"]),
                StrToColor((string)conditionObject["MaximumColor"]),
                (StiMinimumType)Enum.Parse(typeof(StiMinimumType), (string)conditionObject["MinimumType"]),
                (float)StrToDouble((string)conditionObject["MinimumValue"]),
                (StiMidType)Enum.Parse(typeof(StiMidType), (string)conditionObject["MidType"]),
                (float)StrToDouble((string)conditionObject["MidValue"]),
                (StiMaximumType)Enum.Parse(typeof(StiMaximumType), (string)conditionObject["MaximumType"]),
                (float)StrToDouble((string)conditionObject["MaximumValue"]));
        }

        /// <summary>
        /// Проверяет имя переменной
        /// </summary>
        private static string GetCorrectName(string value)
        {
            string returnString = string.Empty;

            // Empty input returns empty at once. A null value is not equal to "" and throws at the
            // StartsWith call below.
            if (value == "") return "";

            // A value wrapped in braces is unwrapped and split on dots; each segment goes through
            // StiNameValidator.CorrectName, and the parts are joined again and rewrapped. "{A.B}"
            // becomes "{" + CorrectName("A") + "." + CorrectName("B") + "}". Any other value is
            // returned unchanged.
            if (value.StartsWith("{") && value.EndsWith("}"))
            {
                value = value.Substring(1, value.Length - 2);
                var strs = value.Split('.');
                foreach (var t in strs)
                {
                    // A dot goes before every segment after the first, so the original dotted
                    // structure is kept.
                    if (returnString != "") returnString += ".";
                    returnString += StiNameValidator.CorrectName(t);
                }
                return "{" + returnString + "}";
            }
            else
            {
                return value;
            }
        }
        #endregion
    }
}
