/*
 * Builds the rows of the WPF property grid for one or more selected objects. The constructor asks
 * GetProperties for the descriptors of each object, or only the event-typed ones, and keeps only
 * the names that every object exposes with the same property type. Each kept descriptor set goes
 * to CollectProperties, which walks an ordered chain of value-type, declared-type, name and
 * editor-attribute tests and adds one matching StiProperty subclass, or nothing for a hidden
 * property. The rows are then grouped into category items, or sorted by name and placed under a
 * single "Misc" category or straight into Items. Border, brush, series-label and trend-line rows
 * recurse by building a nested, uncategorized collection from the property values themselves.
 */
#region Stimulsoft.Report.WpfDesign.StiPropertyCollection
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.WpfDesign.Dictionary;
using Stimulsoft.Report.WpfDesign.Chart;
using Stimulsoft.Report.Helpers;

namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Represents a collection of properties.
    /// </summary>
    public class StiPropertyCollection : StiCompositeItem
    {
        #region Fields
        /// <summary>
        /// Shared by every instance; it is used only to fill the data-column picker tree from a
        /// report's dictionary, when a hierarchical band supplies no flat column list of its own.
        /// </summary>
        private static StiWpfDataBuilderEx dataBuilder = new StiWpfDataBuilderEx();
        #endregion

        #region Methods.Helpers
        /// <summary>
        /// Matches on a prefix of the EditorAttribute type name with invariant culture, so a name
        /// that starts with this full type name matches, whatever follows it. A descriptor without
        /// an EditorAttribute yields false. The other Is...Editor helpers below follow the same
        /// pattern with a different prefix.
        /// </summary>
        private bool IsDataColumnEditor(PropertyDescriptor descriptor)
        {
            var editorAttr = (descriptor.Attributes[typeof(EditorAttribute)]) as EditorAttribute;
            return editorAttr != null && editorAttr.EditorTypeName.StartsWith("Stimulsoft.Report.Components.Design.StiDataColumnEditor", StringComparison.InvariantCulture);
        }

        /// <summary>
        /// Prefix test for the clone editor. CollectProperties uses it only when the owner
        /// implements IStiClone.
        /// </summary>
        private bool IsCloneEditor(PropertyDescriptor descriptor)
        {
            var editorAttr = (descriptor.Attributes[typeof(EditorAttribute)]) as EditorAttribute;
            return editorAttr != null && editorAttr.EditorTypeName.StartsWith("Stimulsoft.Report.Components.Design.StiCloneEditor", StringComparison.InvariantCulture);
        }

        /// <summary>
        /// Prefix test for the sub-report editor. It is applied only to StiSubReport owners.
        /// </summary>
        private bool IsSubReportEditor(PropertyDescriptor descriptor)
        {
            var editorAttr = (descriptor.Attributes[typeof(EditorAttribute)]) as EditorAttribute;
            return editorAttr != null && editorAttr.EditorTypeName.StartsWith("Stimulsoft.Report.Components.Design.StiSubReportEditor", StringComparison.InvariantCulture);
        }

        /// <summary>
        /// Prefix test for the data-source editor. It pairs with the IStiDataSource or
        /// StiChartCommon owner test.
        /// </summary>
        private bool IsDataSourceEditor(PropertyDescriptor descriptor)
        {
            var editorAttr = (descriptor.Attributes[typeof(EditorAttribute)]) as EditorAttribute;
            return editorAttr != null && editorAttr.EditorTypeName.StartsWith("Stimulsoft.Report.Components.Design.StiDataSourceEditor", StringComparison.InvariantCulture);
        }

        /// <summary>
        /// Prefix test for the data-relation editor.
        /// </summary>
        private bool IsDataRelationEditor(PropertyDescriptor descriptor)
        {
            var editorAttr = (descriptor.Attributes[typeof(EditorAttribute)]) as EditorAttribute;
            return editorAttr != null && editorAttr.EditorTypeName.StartsWith("Stimulsoft.Report.Components.Design.StiDataRelationEditor", StringComparison.InvariantCulture);
        }

        /// <summary>
        /// Prefix test for the master-component editor.
        /// </summary>
        private bool IsMasterComponentEditor(PropertyDescriptor descriptor)
        {
            var editorAttr = (descriptor.Attributes[typeof(EditorAttribute)]) as EditorAttribute;
            return editorAttr != null && editorAttr.EditorTypeName.StartsWith("Stimulsoft.Report.Components.Design.StiMasterComponentEditor", StringComparison.InvariantCulture);
        }

        /// <summary>
        /// Prefix test for the filters collection editor.
        /// </summary>
        private bool IsFiltersEditor(PropertyDescriptor descriptor)
        {
            var editorAttr = (descriptor.Attributes[typeof(EditorAttribute)]) as EditorAttribute;
            return editorAttr != null && editorAttr.EditorTypeName.StartsWith("Stimulsoft.Report.Components.Design.StiFiltersCollectionEditor", StringComparison.InvariantCulture);
        }

        /// <summary>
        /// Prefix test for the sort editor.
        /// </summary>
        private bool IsSortEditor(PropertyDescriptor descriptor)
        {
            var editorAttr = (descriptor.Attributes[typeof(EditorAttribute)]) as EditorAttribute;
            return editorAttr != null && editorAttr.EditorTypeName.StartsWith("Stimulsoft.Report.Components.Design.StiSortEditor", StringComparison.InvariantCulture);
        }

        /// <summary>
        /// Prefix test for the render-to editor. It is checked only for StiComponent owners.
        /// </summary>
        private bool IsRenderToEditor(PropertyDescriptor descriptor)
        {
            var editorAttr = (descriptor.Attributes[typeof(EditorAttribute)]) as EditorAttribute;
            return editorAttr != null && editorAttr.EditorTypeName.StartsWith("Stimulsoft.Report.Components.Design.StiRenderToEditor", StringComparison.InvariantCulture);
        }

        /// <summary>
        /// Unlike most helpers here, the prefix lies in the Report.Print.Design namespace, not
        /// Report.Components.Design.
        /// </summary>
        private bool IsPrinterNameEditor(PropertyDescriptor descriptor)
        {
            var editorAttr = (descriptor.Attributes[typeof(EditorAttribute)]) as EditorAttribute;
            return editorAttr != null && editorAttr.EditorTypeName.StartsWith("Stimulsoft.Report.Print.Design.StiPrinterNameEditor", StringComparison.InvariantCulture);
        }

        /// <summary>
        /// The simple-text prefix. CollectProperties tests it ahead of the generic StiExpression
        /// branch, so an expression-valued property that carries this editor gets a simple-text
        /// row.
        /// </summary>
        private bool IsSimpleTextEditorExpressionEditor(PropertyDescriptor descriptor)
        {
            var editorAttr = (descriptor.Attributes[typeof(EditorAttribute)]) as EditorAttribute;
            return editorAttr != null && editorAttr.EditorTypeName.StartsWith("Stimulsoft.Report.Components.Design.StiSimpleTextEditor", StringComparison.InvariantCulture);
        }

        /// <summary>
        /// Reads attributes through reflection on the first selected object's CLR property, not
        /// through the descriptor, so only the first object decides. If no public property of that
        /// name is found, propertyInfo is null and the result is false. The match is exact string
        /// equality with the assembly-qualified name of StiExpressionColorConverter, so a converter
        /// name written in any other form does not match.
        /// </summary>
        private bool IsExpressionColor(object[] valuesObjects, List<PropertyDescriptor> descriptors)
        {
            var propertyInfo = valuesObjects[0].GetType().GetProperty(descriptors[0].Name);
            var typeConverter = (propertyInfo?.GetCustomAttributes(typeof(TypeConverterAttribute), true).FirstOrDefault(x => x is TypeConverterAttribute)) as TypeConverterAttribute;
            if (typeConverter is not null 
                && typeConverter.ConverterTypeName == typeof(Stimulsoft.Base.Drawing.Design.StiExpressionColorConverter).AssemblyQualifiedName)
                return true;

            return false;
        }

        /// <summary>
        /// The style-editor prefix lies in the Report.Design namespace. It is checked only for
        /// StiComponent owners.
        /// </summary>
        private bool IsStyleEditor(PropertyDescriptor descriptor)
        {
            var editorAttr = (descriptor.Attributes[typeof(EditorAttribute)]) as EditorAttribute;
            return editorAttr != null && editorAttr.EditorTypeName.StartsWith("Stimulsoft.Report.Design.StiStyleEditor", StringComparison.InvariantCulture);
        }

        /// <summary>
        /// Only the presence of StiWpfCustomEditorAttribute counts here. The attribute's Type is
        /// read later, when the editor is created.
        /// </summary>
        private bool IsCustomEditor(PropertyDescriptor descriptor)
        {
            return (descriptor.Attributes[typeof(StiWpfCustomEditorAttribute)]) is StiWpfCustomEditorAttribute;
        }
        #endregion

        #region Methods
        /// <summary>
        /// values are the selected objects, and descriptors is the parallel list GetProperties
        /// built for one property name: descriptors[i] belongs to values[i], and all of them share
        /// one property type. Only the first object and the first descriptor drive the choice of
        /// row. The first branch whose test passes adds the single row, so the order of the
        /// branches is significant: boolean and name-specific rows come before generic ones,
        /// ExpressionColor before Color, specific enums before the enum fallback, and the plain
        /// StiProperty comes last.
        /// </summary>
        private void CollectProperties(object[] values, List<PropertyDescriptor> descriptors, List<StiProperty> propertyCollection)
        {
            // The owning object of the first selection. The owner-type tests below (StiText,
            // StiReport, StiComponent and so on) look at this object.
            object value = values[0];
            // Holds the current property value of each selected object, in selection order. The
            // nested collections for border, brush, series labels and trend lines are built from
            // this array.
            var dataValues = new object[values.Length];
            var i = 0;
            foreach (var descriptor in descriptors)
            {
                dataValues[i] = descriptor.GetValue(values[i]);
                i++;
            }

            // A null value fails every "is" test, so a property whose first value is null falls
            // through to the name-based and declared-type branches, or to the plain StiProperty.
            object dataValue = dataValues[0];

            #region Hide properties

            // hideProperties maps an exact runtime type to the property names to hide. Type
            // equality is used, so an entry for a base class does not hide the property on a
            // subclass. When the first object's type has an entry that lists this name, the method
            // returns without adding a row; when the type matches but the name is not listed, the
            // loop stops early and the dispatch goes on.
            if (StiPropertyGrid.hideProperties.Count > 0)
            {
                var type = value.GetType();
                var keysArray = StiPropertyGrid.hideProperties.Keys;
                foreach (Type key in keysArray)
                {
                    if (key == type)
                    {
                        var hideArray = StiPropertyGrid.hideProperties[key];
                        if (!hideArray.Any(propName => propName == descriptors[0].Name))
                            break;

                        return;
                    }
                }
            }

            #endregion

            #region Boolean

            // Tested before every other branch, so any property whose current value is a bool gets
            // the boolean row, whatever its name or editor attribute.
            if (dataValue is bool)
            {
                var sqp = new StiBooleanProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(sqp);
            }
            #endregion

            #region Nullable FontIcons

            else if (descriptors[0].PropertyType == typeof(StiFontIcons?))
            {
                // Matched on the declared type, not on the value, so a nullable icon property
                // still gets this row when its value is null.
                StiFontIconsProperty sqp = new StiFontIconsProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(sqp);
            }

            #endregion

            #region Text

            else if (value is StiText && descriptors[0].Name == "Text")
            {
                // Only the Text property of StiText owners. Other owners' Text properties fall
                // through to the rich-text branch or to later branches.
                StiTextProperty tsp = new StiTextProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(tsp);
            }

            #endregion

            #region Chart type

            else if (descriptors[0].Name == "ChartType" && dataValue is StiArea)
            {
                // A property named ChartType gets this picker only when its value is an StiArea;
                // the name alone is not enough.
                var ssp = new StiChartTypeProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(ssp);
            }

            #endregion

            #region Style

            else if (dataValue is StiChartStyle)
            {
                // Any property holding a chart style object gets the chart-style row, whatever its
                // name.
                var ssp = new StiChartStyleProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(ssp);
            }

            #endregion

            #region StiCultureProperty

            else if (value is StiReport && descriptors[0].Name == "Culture")
            {
                // The culture picker applies only to the report's own Culture property.
                var ssp = new StiCultureProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(ssp);
            }

            #endregion

            #region StiCustomProperty

            else if (IsCustomEditor(descriptors[0]))
            {
                // The editor type comes from the attribute and is created with the first selected
                // object as its only constructor argument. The result is cast with "as", so an
                // object that is not a StiWpfCustomEditor reaches StiCustomProperty as null. This
                // branch comes early, so the custom editor overrides every branch that follows,
                // including expressions, enums and colors.
                var attr = (descriptors[0].Attributes[typeof(StiWpfCustomEditorAttribute)]) as StiWpfCustomEditorAttribute;
                var customEditor = Base.StiActivator.CreateObject(attr.Type, new object[] { value }) as StiWpfCustomEditor;
                var ssp = new StiCustomProperty(values, descriptors, customEditor);
                ssp.PropertyGrid = PropertyGrid;
                propertyCollection.Add(ssp);
            }

            #endregion

            #region Condition

            else if (descriptors[0].Name == "Condition" && dataValue is StiGroupConditionExpression)
            {
                // Needs both the name Condition and a group-condition expression value; other
                // Condition properties fall through to the later branches.
                var ssp = new StiGroupConditionProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(ssp);
            }

            #endregion

            #region DrillDownPage

            else if (descriptors[0].Name == "DrillDownPage")
            {
                // Matched on the name alone, for any owner type and any value.
                StiDrilldownPageProperty ssp = new StiDrilldownPageProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(ssp);
            }

            #endregion

            #region ReferencedAssemblies

            else if (descriptors[0].Name == "ReferencedAssemblies" && dataValue is string[])
            {
                // The value must be a string array. A null value fails the test and falls through.
                StiReferencedAssembliesProperty ssp = new StiReferencedAssembliesProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(ssp);
            }

            #endregion

            #region ArrayList

            else if (dataValue is StiArrayList)
            {
                // Any StiArrayList value gets the list row, whatever the property name.
                StiArrayListProperty ssp = new StiArrayListProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(ssp);
            }

            #endregion

            #region PreviewSettings

            else if (descriptors[0].Name == "PreviewSettings")
            {
                // Matched on the name PreviewSettings alone, for any owner type.
                StiPreviewSettingsProperty ssp = new StiPreviewSettingsProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(ssp);
            }

            #endregion

            #region GlobalizationStrings

            else if (descriptors[0].Name == "GlobalizationStrings")
            {
                // Matched on the name GlobalizationStrings alone, for any owner type.
                StiGlobalizationStringsProperty ssp = new StiGlobalizationStringsProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(ssp);
            }

            #endregion

            #region RichText

            else if (descriptors[0].Name == "Text" && (value is StiRichText || value is StiRichTextBoxControl))
            {
                // The rich-text editor for Text on rich-text components and rich-text box
                // controls. Plain StiText owners were already taken by the Text branch above.
                var ssp = new StiRichTextProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(ssp);
            }

            #endregion

            #region Report.RefreshTime

            else if (descriptors[0].Name == "RefreshTime" && value is StiReport)
            {
                // RefreshTime gets its own row only on the report object.
                var srtp = new StiRefreshTimeProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(srtp);
            }

            #endregion

            #region StiStyle

            else if (value is StiComponent && IsStyleEditor(descriptors[0]))
            {
                // Requires both a component owner and the style-editor attribute.
                var srtp = new StiStyleProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(srtp);
            }
            #endregion

            #region StiRenderToEditor

            else if (value is StiComponent && IsRenderToEditor(descriptors[0]))
            {
                // Requires both a component owner and the render-to editor attribute.
                StiRenderToProperty sstp = new StiRenderToProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(sstp);
            }

            #endregion

            #region StiShapeType

            else if (dataValue is StiShapeTypeService)
            {
                // Selected by the value's type, so every shape-type service value gets the shape
                // picker.
                StiShapeTypeProperty sstp = new StiShapeTypeProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(sstp);
            }
            #endregion

            #region StiCapStyle

            else if (dataValue is StiCapStyle)
            {
                // Any line-cap style value gets the cap row, whatever the property name.
                StiCapProperty scp = new StiCapProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(scp);
            }
            #endregion

            #region DataSource
            else if ((value is IStiDataSource || value is StiChartCommon) && IsDataSourceEditor(descriptors[0]))
            {
                // The owner must hold a data source, or be chart-common, and the descriptor must
                // carry the data-source editor. The same StiChartCommon alternative appears in the
                // relation, master, filter and sort branches, so for chart-common owners the
                // editor attribute alone decides which of these rows applies.
                StiDataSourceProperty sdsp = new StiDataSourceProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(sdsp);
            }
            #endregion

            #region DataRelation

            else if ((value is IStiDataRelation || value is StiChartCommon) && IsDataRelationEditor(descriptors[0]))
            {
                // Same pattern as the data-source branch, using the data-relation editor
                // attribute.
                StiDataRelationProperty sdrp = new StiDataRelationProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(sdrp);
            }

            #endregion

            #region MasterComponent

            else if ((value is IStiMasterComponent || value is StiChartCommon) && IsMasterComponentEditor(descriptors[0]))
            {

                // Same pattern, using the master-component editor attribute.
                StiMasterComponentProperty smcp = new StiMasterComponentProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(smcp);
            }
            #endregion

            #region Filter

            else if ((value is IStiFilter || value is StiChartCommon) && IsFiltersEditor(descriptors[0]))
            {
                // Same pattern, using the filters collection editor attribute.
                StiFiltersProperty sfp = new StiFiltersProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(sfp);
            }

            #endregion

            #region Interaction

            else if (descriptors[0].Name == "Interaction")
            {
                // Interaction on axes and series opens as nested sub-properties. On any other
                // owner it gets the dedicated interaction editor.
                if (values[0] is StiAxis || values[0] is StiSeries)
                {
                    var sap = new StiExpandableProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                    propertyCollection.Add(sap);
                }
                else
                {
                    StiInteractionProperty sap = new StiInteractionProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                    propertyCollection.Add(sap);
                }
            }

            #endregion

            #region Sort

            else if ((value is IStiSort || value is StiChartCommon) && IsSortEditor(descriptors[0]))
            {
                // Same pattern as the data-source branch, using the sort editor attribute.
                StiSortProperty ssp = new StiSortProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(ssp);
            }
            #endregion

            #region Components.Image

            else if (value is StiImage && (descriptors[0].Name == "Image" || descriptors[0].Name == "ImageData" ||
                    descriptors[0].Name == "DataColumn" || descriptors[0].Name == "ImageURL" ||
                    descriptors[0].Name == "File"))
            {
                // All five image-source properties of an StiImage share one expression-style row,
                // ahead of the Image declared-type and DataColumn branches further down.
                StiImageExpressionProperty siep = new StiImageExpressionProperty(values, descriptors)
                {
                    PropertyGrid = PropertyGrid
                };
                propertyCollection.Add(siep);
            }
            #endregion

            #region SimpleTextExpression

            else if (IsSimpleTextEditorExpressionEditor(descriptors[0]))
            {
                // Placed before the StiExpression branch, so the editor attribute wins over the
                // value's type.
                StiSimpleTextProperty sep = new StiSimpleTextProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(sep);
            }

            #endregion

            #region Expression

            else if (dataValue is StiExpression)
            {
                // Generic expression row for any StiExpression value not caught above, such as
                // text, simple-text or group-condition expressions.
                StiExpressionProperty sep = new StiExpressionProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(sep);
            }
            #endregion

            #region Event

            else if (dataValue is StiEvent)
            {
                // Event values get the event row. In the event-only grid these are the descriptors
                // GetEventPropertiesFromComponents supplies.
                StiEventProperty sep = new StiEventProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(sep);
            }

            #endregion

            #region EngineVersion

            else if (dataValue is StiEngineVersion)
            {
                // Any engine-version value gets this row.
                StiEngineVersionProperty sep = new StiEngineVersionProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(sep);
            }

            #endregion

            #region StylesCollection

            else if (dataValue is StiStylesCollection)
            {
                // Any styles collection value gets the styles collection row.
                StiStylesCollectionProperty sep = new StiStylesCollectionProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(sep);
            }

            #endregion

            #region Clone

            else if (value is IStiClone && IsCloneEditor(descriptors[0]))
            {
                // Requires an IStiClone owner and the clone editor attribute.
                StiCloneProperty sep = new StiCloneProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(sep);
            }
            #endregion

            #region SubReport

            else if (value is StiSubReport && IsSubReportEditor(descriptors[0]))
            {
                // Requires an StiSubReport owner and the sub-report editor attribute.
                StiSubReportProperty sep = new StiSubReportProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(sep);
            }
            #endregion

            #region Headers & Footers

            else if (value is StiHierarchicalBand && (descriptors[0].Name == "Headers" || descriptors[0].Name == "Footers"))
            {
                // Headers and Footers get the dedicated row only on hierarchical bands.
                StiHeadersFootersProperty sep = new StiHeadersFootersProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(sep);
            }
            #endregion

            #region BarCode

            else if (dataValue is StiBarCodeTypeService)
            {
                // Any bar-code type service value gets the bar-code row.
                StiBarCodeProperty sep = new StiBarCodeProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(sep);
            }

            #endregion

            #region Format

            else if (dataValue is StiFormatService)
            {
                // Any text-format service value gets the format row.
                StiTextFormatProperty sep = new StiTextFormatProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(sep);
            }
            #endregion

            #region Border

            else if (dataValue is StiBorder)
            {
                // The border row gets children: a nested, uncategorized, non-top-level collection
                // built from the border values of all selected objects, so its sub-properties come
                // sorted by name straight in Items. The nested CollectProperties treats each
                // border as the owner, so the recursion follows the object nesting.
                StiBorderProperty sep = new StiBorderProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                var pc = new StiPropertyCollection(dataValues, false, false, false, PropertyGrid);
                sep.Items = pc.Items;
                propertyCollection.Add(sep);
            }
            #endregion

            #region StiConditionsCollection

            else if (dataValue is StiConditionsCollection)
            {
                // Any conditions collection value gets the conditions row.
                StiConditionsProperty sep = new StiConditionsProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(sep);
            }

            #endregion

            #region StiStyleConditionsCollection

            else if (dataValue is StiStyleConditionsCollection)
            {
                // Any style-conditions collection value gets the style-conditions row.
                StiStyleConditionsProperty sep = new StiStyleConditionsProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(sep);
            }

            #endregion

            #region ExpressionColor

            else if (dataValue is Color && IsExpressionColor(values, descriptors))
            {
                // Needs a Color value plus the expression-color converter found by reflection. It
                // sits before the generic Color branch, which tests only the declared type.
                var expressionColor = new StiExpressionColorProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(expressionColor);
            }

            #endregion

            #region StiBrush

            else if (dataValue is StiBrush)
            {
                // Same nesting as the border branch: the brush row's children are the sorted
                // sub-properties of every selected brush.
                StiBrushProperty sep = new StiBrushProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                var pc = new StiPropertyCollection(dataValues, false, false, false, PropertyGrid);
                sep.Items = pc.Items;
                propertyCollection.Add(sep);
            }
            #endregion

            #region SeriesLabels

            else if (dataValue is StiSeriesLabels)
            {
                // Series labels expand into the sorted sub-properties of every selected labels
                // object.
                var sep = new StiSeriesLabelsProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                var pc = new StiPropertyCollection(dataValues, false, false, false, PropertyGrid);
                sep.Items = pc.Items;
                propertyCollection.Add(sep);
            }

            #endregion

            #region StiTrendLine

            else if (dataValue is StiTrendLine)
            {
                // Trend lines expand the same way, from the trend-line values of all selected
                // objects.
                var trendLinesProp = new StiTrendLinesProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                var collection = new StiPropertyCollection(dataValues, false, false, false, PropertyGrid);
                trendLinesProp.Items = collection.Items;
                propertyCollection.Add(trendLinesProp);
            }

            #endregion

            #region StyleColors

            else if (descriptors[0].PropertyType == typeof(Color[]))
            {
                // Matched on the declared Color[] type, so a null array still gets this row.
                StiStyleColorsProperty sep = new StiStyleColorsProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(sep);
            }

            #endregion

            #region Font

            else if (descriptors[0].PropertyType == typeof(Font))
            {
                // Matched on the declared Font type.
                StiFontProperty sep = new StiFontProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(sep);
            }

            #endregion

            #region SizeD

            else if (descriptors[0].PropertyType == typeof(SizeD))
            {
                // Matched on the declared SizeD type.
                StiSizeDProperty tsp = new StiSizeDProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(tsp);
            }

            #endregion

            #region PointF

            else if (descriptors[0].PropertyType == typeof(PointF))
            {
                // Matched on the declared PointF type.
                StiPointFProperty spp = new StiPointFProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(spp);
            }

            #endregion

            #region StiBorderSides

            else if (dataValue is StiBorderSides)
            {
                // Border-sides values get their own row, ahead of the enum fallback.
                StiBorderSidesProperty sqp = new StiBorderSidesProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(sqp);
            }
            #endregion

            #region StiRestrictions

            else if (dataValue is StiRestrictions)
            {
                // Restrictions values get their own row, ahead of the enum fallback.
                StiRestrictionsProperty sqp = new StiRestrictionsProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(sqp);
            }

            #endregion

            #region StiShiftMode

            else if (dataValue is StiShiftMode)
            {
                // Shift-mode values get their own row, ahead of the enum fallback.
                StiShiftModeProperty tsp = new StiShiftModeProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(tsp);
            }

            #endregion

            #region StiAnchorMode

            else if (dataValue is StiAnchorMode)
            {
                // Anchor-mode values get their own row, ahead of the enum fallback.
                var amp = new StiAnchorModeProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(amp);
            }

            #endregion

            #region PenStyle

            else if (dataValue is Base.Drawing.StiPenStyle)
            {
                // Pen-style values get their own row, ahead of the enum fallback.
                StiPenStyleProperty tsp = new StiPenStyleProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(tsp);
            }

            #endregion

            #region Type

            else if (dataValue is Type)
            {
                // Any property whose current value is a System.Type gets the type picker.
                var tsp = new StiTypeProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(tsp);
            }

            #endregion

            #region StiDataParameter Type

            else if (value is StiDataParameter && descriptors[0].Name == "Type")
            {
                // Because the Type-value branch comes first, this row is reached only when the
                // parameter's Type value is not a System.Type instance, null included.
                var sdptp = new StiDataParameterTypeProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(sdptp);
            }

            #endregion

            #region StiTextHorAlignment

            else if (dataValue is StiTextHorAlignment)
            {
                // Text horizontal alignment values get their own row.
                StiTextHorAlignmentProperty tsp = new StiTextHorAlignmentProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(tsp);
            }

            #endregion

            #region StiWatermark

            else if (value is StiPage && descriptors[0].Name == "Watermark")
            {
                // Watermark gets its dedicated row only on pages.
                StiWatermarkProperty tsp = new StiWatermarkProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(tsp);
            }

            #endregion

            #region StiHorAlignment

            else if (dataValue is StiHorAlignment)
            {
                // Horizontal alignment values get their own row.
                StiHorAlignmentProperty tsp = new StiHorAlignmentProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(tsp);
            }

            #endregion

            #region StiVertAlignment

            else if (dataValue is StiVertAlignment)
            {
                // Vertical alignment values get their own row.
                StiVertAlignmentProperty tsp = new StiVertAlignmentProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(tsp);
            }

            #endregion

            #region StiDockStyle

            else if (dataValue is StiDockStyle)
            {
                // Dock-style values get their own row.
                StiDockStyleProperty tsp = new StiDockStyleProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(tsp);
            }

            #endregion

            #region StiMargins

            else if (dataValue is StiMargins)
            {
                // Margins values get their own row.
                StiMarginsProperty tsp = new StiMarginsProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(tsp);
            }

            #endregion

            #region DataColumn

            else if (((value is StiComponent || value is Base.Design.StiDataBindingsCollection) && IsDataColumnEditor(descriptors[0]))
                || ((descriptors[0].Name == "ValueDataColumn"
                     || descriptors[0].Name == "ArgumentDataColumn"
                     || descriptors[0].Name == "ValueDataColumnEnd"
                     || descriptors[0].Name == "AutoSeriesKeyDataColumn"
                     || descriptors[0].Name == "AutoSeriesColorDataColumn"
                     || descriptors[0].Name == "AutoSeriesTitleDataColumn"
                     || descriptors[0].Name == "WeightDataColumn"
                     || descriptors[0].Name == "ValueDataColumnOpen"
                     || descriptors[0].Name == "ValueDataColumnClose"
                     || descriptors[0].Name == "ValueDataColumnHigh"
                     || descriptors[0].Name == "ValueDataColumnLow")
                    && value is StiSeries)

                || ((descriptors[0].Name == "HyperlinkDataColumn"
                     || descriptors[0].Name == "TagDataColumn"
                     || descriptors[0].Name == "ToolTipDataColumn")
                    && value is StiSeriesInteraction))
            {
                // The owner is cast to each kind the DataColumn test allows; the non-null casts
                // decide where the picker's columns come from. A hierarchical band is also an
                // StiComponent, so widgetValue is set for bands as well.
                var widgetValue = value as StiComponent;
                var dataBindingsValue = value as Base.Design.StiDataBindingsCollection;
                var seriesParentValue = value as IStiSeriesParent;
                var interactionValue = value as StiSeriesInteraction;
                var hiBand = value as StiHierarchicalBand;

                // The report is resolved only for components and data-binding collections. The
                // bindings' Control is cast directly, so it must be an StiComponent. For series
                // and interaction owners the report stays null here and is reached through their
                // parents further down.
                StiReport report = null;
                if (widgetValue != null)
                    report = widgetValue.Report;
                else if (dataBindingsValue != null)
                    report = ((StiComponent)dataBindingsValue.Control).Report;

                // The row is added before its tree is filled. The tree is built and wired below,
                // on the same object.
                var property = new StiDataColumnProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(property);

                // Each data-column row gets its own picker tree, borderless so that it sits inside
                // the row's popup.
                property.TreeView = new Stimulsoft.Controls.Wpf.ControlsV3.StiTreeView() { BorderThickness = new System.Windows.Thickness(0) };
                // A double-click on the first item clears the text; for band lists that item is
                // the None node. A column node writes either its bare name, for hierarchical bands
                // whose list is flat, or its full path from GetColumnPathFromNode. For example, a
                // band source with columns A and B gives the items [None, A, B], and a
                // double-click on B sets Text to "B". Any other node leaves the text as it was,
                // but every double-click closes the popup.
                property.TreeView.MouseDoubleClick += (treeView, e) =>
                {
                    var currentNode = property.TreeView.SelectedItem as Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem;
                    if (currentNode != null && currentNode == property.TreeView.Items[0])
                    {
                        property.Text = string.Empty;
                    }
                    else if (currentNode != null && currentNode.Tag is StiDataColumn)
                    {
                        if (hiBand != null)
                            property.Text = ((StiDataColumn)currentNode.Tag).Name;
                        else
                            property.Text = StiWpfDataBuilderEx.GetColumnPathFromNode(currentNode, true);
                    }
                    property.IsOpen = false;
                };

                // Fixed picker size, independent of the number of columns.
                property.TreeView.MinWidth = 400;
                property.TreeView.Height = 400;

                // A hierarchical band with a data source gets a flat list: a None node first, then
                // each of its columns except calculated ones, each node carrying its StiDataColumn
                // in Tag so that the double-click handler can read the name.
                if (hiBand != null && !hiBand.IsDataSourceEmpty)
                {
                    var noneNode = new Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem();
                    noneNode.Header = StiWpfDataBuilderEx.GetNodeContent(StiLocalization.Get("MainMenu", "menuViewQuickInfoNone"), Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.Close());
                    property.TreeView.Items.Add(noneNode);

                    foreach (StiDataColumn dataColumn in hiBand.DataSource.Columns)
                    {
                        if (!(dataColumn is StiCalcDataColumn))
                        {
                            var node = new Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem();
                            node.Header = StiWpfDataBuilderEx.GetNodeContent(dataColumn.Name, StiWpfDataBuilderEx.GetDataColumnScaleImageFromType(dataColumn.Type));
                            node.Tag = dataColumn;
                            property.TreeView.Items.Add(node);
                        }
                    }
                }
                else if (hiBand != null && !hiBand.IsBusinessObjectEmpty)
                {
                    var noneNode = new Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem();
                    noneNode.Header = StiWpfDataBuilderEx.GetNodeContent(StiLocalization.Get("MainMenu", "menuViewQuickInfoNone"), Stimulsoft.Controls.Wpf.Images.StiControlsWpfImages.Dictionary.Close());
                    property.TreeView.Items.Add(noneNode);

                    foreach (StiDataColumn dataColumn in hiBand.BusinessObject.Columns)
                    {
                        if (!(dataColumn is StiCalcDataColumn))
                        {
                            var node = new Stimulsoft.Controls.Wpf.ControlsV3.StiTreeViewItem();

                            node.Header = StiWpfDataBuilderEx.GetNodeContent(dataColumn.Name, StiWpfDataBuilderEx.GetDataColumnScaleImageFromType(dataColumn.Type));
                            node.Tag = dataColumn;

                            property.TreeView.Items.Add(node);
                        }
                    }
                }
                else
                {
                    // Otherwise the shared builder fills the full dictionary tree from the report
                    // of the first owner kind that matched: component, then data bindings, then
                    // series parent, then series interaction.
                    if (widgetValue != null)
                    {
                        dataBuilder.BuildTreeView(report, property.TreeView, null);
                    }
                    else if (dataBindingsValue != null)
                    {
                        dataBuilder.BuildTreeView(((StiComponent)dataBindingsValue.Control).Report, property.TreeView, null);
                    }
                    else if (seriesParentValue != null)
                    {
                        dataBuilder.BuildTreeView(seriesParentValue.Parent.Report, property.TreeView, null);
                    }
                    else if (interactionValue != null)
                    {
                        dataBuilder.BuildTreeView(interactionValue.ParentComponent.Report, property.TreeView, null);
                    }
                }
            }
            #endregion

            #region Stimulsoft.Components.PrinterName

            else if (IsPrinterNameEditor(descriptors[0]))
            {
                // Printer-name properties are detected by their editor attribute and get the
                // printer-name row.
                var control = new StiPrinterNameEditorProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(control);
            }
            #endregion

            #region Stimulsoft.Components.Image

            else if (descriptors[0].PropertyType == typeof(Image))
            {
                // Matched on the declared Image type. StiImage's own image properties were already
                // taken by the expression row above.
                var image = new StiImageProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(image);
            }
            #endregion

            #region Stimulsoft.Components.Color

            else if (descriptors[0].PropertyType == typeof(Color))
            {
                // Any declared Color property not claimed by the expression-color branch gets the
                // plain color row.
                var control = new StiColorProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(control);
            }
            #endregion

            #region Stimulsoft.Components.Enum

            else if (descriptors[0].PropertyType.BaseType == typeof(Enum))
            {
                // Catches any enum whose type has not matched an earlier specific branch. A
                // nullable enum's declared type has ValueType as its base type, so it does not
                // match here.
                var control = new StiEnumProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(control);
            }
            #endregion

            #region Expandable

            else if (StiExpandableProperty.IsExpandable(descriptors[0], value) && !(dataValue is Size) && !(dataValue is Rectangle) && !(dataValue is Point))
            {
                // Size, Rectangle and Point values are kept out of the expandable row and go on to
                // the branches below, ending at the plain StiProperty unless the ComponentStyle
                // test applies.
                var ecp = new StiExpandableProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(ecp);
            }

            #endregion

            #region ComponentStyle

            else if (value is StiComponent && descriptors[0].Name == "ComponentStyle")
            {
                // Reached only when the expandable test above did not claim the ComponentStyle
                // property of a component.
                var scp = new StiComponentStyleProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(scp);
            }
            #endregion

            #region Text & numbers
            else
            {
                // Fallback for everything else, such as strings and numbers, shown as an ordinary
                // editable row.
                var control = new StiProperty(values, descriptors) { PropertyGrid = PropertyGrid };
                propertyCollection.Add(control);
            }
            #endregion
        }

        /// <summary>
        /// Returns only the event-typed properties of one object: the designer options must allow
        /// the name for the object's runtime type, StiTypeFinder must match the property type to
        /// StiEvent, and the property must lack StiEventHideAttribute. Each survivor is wrapped in
        /// a new StiPropertyDescriptor with the flag set to true, keeping the order TypeDescriptor
        /// returned.
        /// </summary>
        private static PropertyDescriptorCollection GetEventPropertiesFromComponents(object component)
        {
            var properties = TypeDescriptor.GetProperties(component);
            var newProperties = new PropertyDescriptorCollection(null);

            foreach (PropertyDescriptor property in properties)
            {
                if (StiOptions.Designer.Properties.IsAllowed(component.GetType(), property.Name) && Base.StiTypeFinder.FindType(property.PropertyType, typeof(StiEvent)))
                {
                    var attribute = (property.Attributes[typeof(StiEventHideAttribute)]) as StiEventHideAttribute;
                    if (attribute == null)
                    {
                        newProperties.Add(new StiPropertyDescriptor(property, true));
                    }
                }
            }

            return newProperties;
        }

        /// <summary>
        /// Finds the properties that all selected objects share with an identical property type.
        /// Each object gets a name-to-descriptor table; for a duplicate name, the later descriptor
        /// wins. A name is then kept only if every table holds it with the first object's type, and
        /// the list it maps to holds one descriptor per object, in selection order. Example: A has
        /// Width:double and Text:string, B has Width:double and Text:StiExpression, so only Width
        /// is kept, with [A.Width, B.Width].
        /// </summary>
        private Dictionary<string, List<PropertyDescriptor>> GetProperties(object[] values, bool isEvent, out PropertyDescriptorCollection propertyDescriptors)
        {
            // values must hold at least one object, because hashes[0] is read below. The out
            // parameter is overwritten on each pass, so the caller receives the descriptors of the
            // last object.
            propertyDescriptors = null;
            var hashes = new List<Hashtable>();

            foreach (object val in values)
            {
                if (isEvent)
                    propertyDescriptors = GetEventPropertiesFromComponents(val);
                else
                    propertyDescriptors = Base.StiPropertiesGetter.GetPropertiesFromComponent(val, new object[] { val }, System.Windows.Forms.PropertySort.CategorizedAlphabetical, Base.StiGuiMode.Wpf);

                var hash = new Hashtable();
                foreach (PropertyDescriptor pd in propertyDescriptors)
                {
                    hash[pd.Name] = pd;
                }
                hashes.Add(hash);
            }

            var result = new Dictionary<string, List<PropertyDescriptor>>();
            // Hashtable key order is unspecified, so the dictionary is in no meaningful order. The
            // categorized path walks the out descriptor collection instead, and the flat path
            // sorts its rows by name.
            foreach (string propName in hashes[0].Keys)
            {
                var pdList = new List<PropertyDescriptor>();
                Type type = ((PropertyDescriptor)hashes[0][propName]).PropertyType;
                foreach (Hashtable hash in hashes)
                {
                    var pd = hash[propName] as PropertyDescriptor;
                    if (pd == null || pd.PropertyType != type)
                    {
                        // A single missing or mismatched descriptor discards the whole name, so a
                        // property appears only when it can be shown for all selected objects at
                        // once.
                        pdList.Clear();
                        break;
                    }
                    pdList.Add(pd);
                }

                if (pdList.Count != 0)
                {
                    result.Add(propName, pdList);
                }
            }

            return result;
        }
        #endregion

        #region Sorting
        /// <summary>
        /// Orders rows by their Name with culture-sensitive string comparison, not by the localized
        /// label. Only the uncategorized paths use it.
        /// </summary>
        private class StiPropertyComparer : IComparer<StiProperty>
        {
            public int Compare(StiProperty prop1, StiProperty prop2)
            {
                return prop1.Name.CompareTo(prop2.Name);
            }
        }
        #endregion

        #region Constructors
        /// <summary>
        /// Leaves Items empty and PropertyGrid unset.
        /// </summary>
        public StiPropertyCollection()
        {
        }

        /// <summary>
        /// Categorized, non-event, non-top-level collection with no property grid attached.
        /// </summary>
        public StiPropertyCollection(object[] values)
            : this(values, true, false, false)
        {
        }

        public StiPropertyCollection(object[] values, bool withCategories, bool isEvent, bool topLevel)
            : this(values, withCategories, isEvent, topLevel, null)
        {
        }

        /// <summary>
        /// propertyGrid is stored first because CollectProperties copies it into each row it
        /// creates, including rows in nested collections.
        /// </summary>
        public StiPropertyCollection(object[] values, bool withCategories, bool isEvent, bool topLevel, StiPropertyGrid propertyGrid)
        {
            PropertyGrid = propertyGrid;

            // A selection mixing runtime types is always shown flat. Category grouping is turned
            // off as soon as one object's type differs from the first object's type. When the
            // first value is null, the check is skipped.
            if (values[0] != null)
            {
                Type tempType = values[0].GetType();

                foreach (object val in values)
                {
                    if (val.GetType() != tempType)
                    {
                        withCategories = false;
                        break;
                    }
                }
            }

            if (withCategories)
            {
                // The rows follow the order of the out descriptor collection, the last object's
                // descriptors, which for non-event grids come sorted categorized-alphabetically.
                // Only names found in the shared dictionary produce rows.
                Dictionary<string, List<PropertyDescriptor>> propertiesPdList = GetProperties(values, isEvent, out var propertiesDescriptors);
                var propertyCategories = new Dictionary<string, StiCategoryProperty>();

                var propertyCollection = new List<StiProperty>();

                foreach (PropertyDescriptor property in propertiesDescriptors)
                {
                    if (propertiesPdList.ContainsKey(property.Name))
                    {
                        var propertyList = propertiesPdList[property.Name];
                        // CollectProperties may add no row, when the property is hidden, so the
                        // number of rows can be smaller than the number of shared names.
                        if (propertyList != null)
                        {
                            CollectProperties(values, propertyList, propertyCollection);
                        }
                    }
                }

                // Category items are created on first use and appended to Items in the order their
                // first row appears. They are keyed by the raw category name and labelled with the
                // localized one.
                foreach (StiProperty prop in propertyCollection)
                {
                    StiCategoryProperty cat;
                    if (propertyCategories.ContainsKey(prop.Category))
                        cat = propertyCategories[prop.Category];
                    else
                    {
                        cat = new StiCategoryProperty(prop.Category, prop.LocalizedCategory);
                        propertyCategories[prop.Category] = cat;
                        Items.Add(cat);
                    }
                    cat.Items.Add(prop);
                }
            }

            else
            {
                // In the flat path the out descriptors are not used; every shared name produces at
                // most one row.
                Dictionary<string, List<PropertyDescriptor>> propertiesPdList = GetProperties(values, isEvent, out var propertiesDescriptors);

                var propertyCollection = new List<StiProperty>();

                foreach (string propertyName in propertiesPdList.Keys)
                {
                    var propertyList = propertiesPdList[propertyName];
                    CollectProperties(values, propertyList, propertyCollection);
                }

                // The top-level flat view puts all rows, sorted by name, under one localized
                // "Misc" category item.
                if (topLevel)
                {
                    var cat = new StiCategoryProperty("Misc", StiLocalization.Get("PropertyCategory", "MiscCategory"));
                    Items.Add(cat);
                    propertyCollection.Sort(new StiPropertyComparer());

                    foreach (StiProperty prop in propertyCollection)
                    {
                        cat.Items.Add(prop);
                    }
                }
                else
                {
                    // The non-top-level flat view, used by nested collections such as borders and
                    // brushes, adds the sorted rows straight into Items with no category item.
                    propertyCollection.Sort(new StiPropertyComparer());

                    foreach (StiProperty prop in propertyCollection)
                    {
                        Items.Add(prop);
                    }
                }
            }
        }
        #endregion
    }
}
#endregion
