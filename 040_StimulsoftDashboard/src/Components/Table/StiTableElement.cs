/*
 * Models a dashboard table as an ordered list of table columns (meters), along with filter, sort,
 * transform and conditional-format rule lists, cell appearance groups, a title, a shadow, a corner
 * radius and a click interaction. Clone copies each list item by item, then rewrites the column
 * keys held inside every cloned table condition so the copy's conditions use the keys of the
 * copied columns. SaveToJsonObject and LoadFromJsonObject mirror each other name by name. Loading
 * also accepts flat font and color names and routes them into the Cells groups. The meter methods
 * build, insert, remove and convert columns, and each one turns numeric data into a measure column
 * and everything else into a dimension column. Font and fore color at element level forward to
 * Cells, which the constructor creates and links back to this element.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Annotations;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Dashboard.Components.Design;
using Stimulsoft.Dashboard.Components.Helpers;
using Stimulsoft.Dashboard.Components.Table.Design;
using Stimulsoft.Dashboard.Export;
using Stimulsoft.Dashboard.Helpers;
using Stimulsoft.Dashboard.Interactions;
using Stimulsoft.Dashboard.Interactions.Design;
using Stimulsoft.Dashboard.Visualizers;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Design;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Painters;
using System.CodeDom;
using System.Drawing.Design;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace Stimulsoft.Dashboard.Components.Table
{
    // The painter, designer, visualizer and export tool are named by assembly-qualified type
    // strings rather than by type references. Renaming or moving any of those types means updating
    // these strings by hand, because the compiler does not check them.
    [StiServiceBitmap(typeof(StiElement), "Stimulsoft.Dashboard.Images.Toolbox.StiTable.png")]
    [StiExportTool("Stimulsoft.Dashboard.Export.Tools.StiTableElementExportTool, Stimulsoft.Dashboard.Export, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    
    [StiGdiPainter("Stimulsoft.Dashboard.Drawing.Painters.StiTableElementGdiPainter, Stimulsoft.Dashboard.Drawing, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiWpfPainter("Stimulsoft.Dashboard.Drawing.Wpf.Painters.StiTableElementWpfPainter, Stimulsoft.Dashboard.Drawing.Wpf, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]

    [StiDesigner("Stimulsoft.Dashboard.Design.Designers.StiTableElementDesigner, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiWpfDesigner("Stimulsoft.Dashboard.WpfDesign.Designers.StiTableElementWpfDesigner, Stimulsoft.Dashboard.WpfDesign, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]

    [StiGdiVisualizer("Stimulsoft.Dashboard.Viewer.Visualizers.StiTableElementVisualizer, Stimulsoft.Dashboard.Viewer, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiWpfVisualizer("Stimulsoft.Dashboard.Viewer.Wpf.Visualizers.StiTableElementWpfVisualizer, Stimulsoft.Dashboard.Viewer.Wpf, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiContextTool(typeof(IStiComponentDesigner))]
    [StiContextTool(typeof(IStiTitleElement))]
    public class StiTableElement :
        StiElement,
        IStiFont,
        IStiForeColor,
        IStiTableElement,
        IStiDataTransformationElement,
        IStiGroupElement,
        IStiConvertibleElement,
        IStiSimpleShadow,
        IStiCornerRadius,
        IStiTitleElement,
        IStiElementLayout, 
        IStiGlobalizationProvider,
        IStiElementInteraction,
        IStiSkipOwnFilter
    {
        #region override
        // Starts from the base clone and then replaces every list and nested object on the copy
        // with clones. Every list is rebuilt with ToList, so after this method the copy and the
        // source share no list instance, and adding or removing a column or rule on one element
        // leaves the other untouched.
        public override object Clone(bool cloneProperties)
        {
            var element = base.Clone(cloneProperties) as StiTableElement;

            // Columns are cloned before the key map is built, because the map pairs each source
            // column with its clone by position: index 0 with index 0, index 1 with index 1, and
            // so on.
            element.Columns = Columns.Select(c => c.Clone() as StiTableColumn).ToList();
            element.UserFilters = UserFilters.Select(c => c.Clone() as StiDataFilterRule).ToList();
            element.UserSorts = UserSorts.Select(c => c.Clone() as StiDataSortRule).ToList();
            element.TransformActions = TransformActions.Select(c => c.Clone() as StiDataActionRule).ToList();
            element.TransformFilters = TransformFilters.Select(c => c.Clone() as StiDataFilterRule).ToList();
            element.TransformSorts = TransformSorts.Select(c => c.Clone() as StiDataSortRule).ToList();
            element.DataFilters = DataFilters.Select(c => c.Clone() as StiDataFilterRule).ToList();
            // Only an interaction that implements ICloneable and clones to a
            // StiDashboardInteraction is copied; in every other case the as-casts leave the copy
            // with null here.
            element.DashboardInteraction = (DashboardInteraction as ICloneable)?.Clone() as StiDashboardInteraction;
            // TableConditions is typed by interface, so each item is cast to the concrete
            // condition class to reach its Clone method.
            element.TableConditions = this.TableConditions.Select(c => (c as StiTableElementCondition).Clone() as IStiTableElementCondition).ToList();

            // Maps each source column key to the key of the column cloned from it. For example, if
            // the source column at index 0 has key k1 and its clone has key k9, the entry is k1 ->
            // k9. If cloning keeps the key, the entry maps a key to itself and the rewrite below
            // changes nothing.
            var metersMap = new Dictionary<string, string>();

            for (int index = 0; index < Columns.Count; index++)
            {
                string oldKey = Columns[index].Key;
                string newKey = element.Columns[index].Key;
                metersMap[oldKey] = newKey;
            }


            // Rewrites both key arrays of each cloned condition in place through the map. A key
            // with no entry in the map is left as it is.
            foreach (var condition in element.TableConditions)
            {
                for (int index = 0; index < condition.KeyDataFieldMeters.Length; index++)
                {
                    if (metersMap.TryGetValue(condition.KeyDataFieldMeters[index], out var newKey))
                    {
                        condition.KeyDataFieldMeters[index] = newKey;
                    }
                }

                for (int index = 0; index < condition.KeyDestinationMeters.Length; index++)
                {
                    if (metersMap.TryGetValue(condition.KeyDestinationMeters[index], out var newKey))
                    {
                        condition.KeyDestinationMeters[index] = newKey;
                    }
                }
            }

            // Assigning through the Cells setter links the cloned cells to the cloned element, so
            // cell groups on the copy do not point back at this element.
            element.Cells = (Cells.Clone()) as StiTableCells;

            // The null-conditional clones let a null title, shadow or corner radius stay null on
            // the copy.
            element.Title = (Title as StiTitle)?.Clone() as StiTitle;
            element.Shadow = (StiSimpleShadow)Shadow?.Clone();
            element.CornerRadius = CornerRadius?.Clone() as StiCornerRadius;

            return element;
        }

        // Writes the base properties first, then each rule list as a nested object, then optional
        // objects only when they are set, and then the scalar values. Every name written here must
        // match a case label in LoadFromJsonObject; a name that the loader does not handle is
        // skipped on load with no error.
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyJObject("Columns", StiJsonReportObjectHelper.Serialize.JObjectCollection(Columns, mode));
            jObject.AddPropertyJObject("UserFilters", StiJsonReportObjectHelper.Serialize.JObjectCollection(UserFilters, mode));
            jObject.AddPropertyJObject("UserSorts", StiJsonReportObjectHelper.Serialize.JObjectCollection(UserSorts, mode));
            jObject.AddPropertyJObject("TransformActions", StiJsonReportObjectHelper.Serialize.JObjectCollection(TransformActions, mode));
            jObject.AddPropertyJObject("TransformFilters", StiJsonReportObjectHelper.Serialize.JObjectCollection(TransformFilters, mode));
            jObject.AddPropertyJObject("TransformSorts", StiJsonReportObjectHelper.Serialize.JObjectCollection(TransformSorts, mode));
            jObject.AddPropertyJObject("DataFilters", StiJsonReportObjectHelper.Serialize.JObjectCollection(DataFilters, mode));

            if (Title != null)
                jObject.AddPropertyJObject(nameof(Title), (Title as StiTitle).SaveToJsonObject(mode));

            if (Layout != null)
                jObject.AddPropertyJObject(nameof(Layout), Layout.SaveToJsonObject(mode));

            // Only a table-specific interaction is written. An interaction of any other type is
            // left out of the JSON entirely.
            if (DashboardInteraction is StiTableDashboardInteraction)
                jObject.AddPropertyJObject("DashboardInteraction", (DashboardInteraction as StiTableDashboardInteraction).SaveToJsonObject(mode));

            if (Cells != null)
                jObject.AddPropertyJObject(nameof(Cells), Cells.SaveToJsonObject(mode));

            // Each scalar is passed together with a default (Blue, 0, AutoFit, 0, 0, true). Keep
            // these in step with the DefaultValue attributes on the properties, so that the grid
            // and the JSON agree on what counts as the default.
            jObject.AddPropertyEnum(nameof(Style), Style, StiElementStyleIdent.Blue);
            jObject.AddPropertyInt(nameof(FrozenColumns), FrozenColumns, 0);
            jObject.AddPropertyEnum(nameof(SizeMode), SizeMode, StiTableSizeMode.AutoFit);
            jObject.AddPropertyInt(nameof(RowsPerPage), RowsPerPage, 0);
            jObject.AddPropertyInt(nameof(PageTurnTime), PageTurnTime, 0);
            jObject.AddPropertyStringNullOrEmpty(nameof(Group), Group);
            jObject.AddPropertyBool(nameof(CrossFiltering), CrossFiltering, true, false);
            jObject.AddPropertyStringNullOrEmpty(nameof(CustomStyleName), CustomStyleName);
            // Conditions are held behind the interface, so each one is cast to the concrete
            // condition class before the collection serializer sees it.
            jObject.AddPropertyJObject("TableConditions", StiJsonReportObjectHelper.Serialize.JObjectCollection(TableConditions.Select(c => c as StiTableElementCondition), mode));
            jObject.AddPropertyCornerRadius(nameof(CornerRadius), CornerRadius);
            jObject.AddPropertyShadow(nameof(Shadow), Shadow);

            return jObject;
        }

        // Lets the base class load its own properties, then walks every JSON property in document
        // order. A name that has no case below is ignored. Rule lists and columns are appended
        // with AddRange rather than replaced, so loading into an element that already holds
        // columns or rules keeps those and adds the loaded ones after them.
        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var jProperty in jObject.Properties())
            {
                switch (jProperty.Name)
                {
                    case "DashboardInteraction":
                        {
                            // The as-cast turns a loaded interaction that is not a table
                            // interaction into null.
                            DashboardInteraction = StiDashboardInteractionLoader.LoadInteractionFromJsonObject(jProperty.Value as JObject) as StiTableDashboardInteraction;
                            break;
                        }

                    case "Title":
                        {
                            Title = StiTitle.CreateFromJsonObject(jProperty.Value as JObject);
                            break;
                        }

                    case "Layout":
                        {
                            Layout = StiElementLayout.CreateFromJsonObject(jProperty.Value as JObject, this);
                            break;
                        }

                    // The six flat names handled here set the same values as the Cells groups.
                    // Header names go to Cells.Columns, footer names to Cells.Totals, and the
                    // plain ForeColor and Font to Cells.Data. Properties are applied in document
                    // order, so a Cells entry that comes later in the JSON can overwrite what
                    // these cases set.
                    case "HeaderForeColor":
                        {
                            Cells.Columns.ForeColor = jProperty.DeserializeColor();
                            break;
                        }

                    case "FooterForeColor":
                        {
                            Cells.Totals.ForeColor = jProperty.DeserializeColor();
                            break;
                        }

                    case "ForeColor":
                        {
                            Cells.Data.ForeColor = jProperty.DeserializeColor();
                            break;
                        }

                    case "HeaderFont":
                        {
                            Cells.Columns.Font = jProperty.DeserializeFont(Cells.Columns.Font);
                            break;
                        }

                    case "FooterFont":
                        {
                            Cells.Totals.Font = jProperty.DeserializeFont(Cells.Totals.Font);
                            break;
                        }

                    case "Font":
                        {
                            Cells.Data.Font = jProperty.DeserializeFont(Cells.Data.Font);
                            break;
                        }

                    case "Cells":
                        {
                            Cells.LoadFromJsonObject(jProperty.Value as JObject);
                            break;
                        }

                    case "Columns":
                        {
                            var jObj = jProperty.Value as JObject;
                            // Each column goes through the generic meter loader. An entry that
                            // does not load as a table column becomes null and is dropped by the
                            // Where filter, so the number of loaded columns can be lower than the
                            // number of JSON entries. In this case and the list cases below, only
                            // the values of the nested object's properties are used; their names
                            // are ignored.
                            Columns.AddRange(jObj.Properties().Select(p => StiMeterLoader.LoadFromJson(p.Value as JObject) as StiTableColumn).Where(c => c != null));

                            break;
                        }

                    case "UserSorts":
                        {
                            var jObj = jProperty.Value as JObject;
                            UserSorts.AddRange(jObj.Properties().Select(p => StiDataSortRule.LoadFromJson(p.Value as JObject)));

                            break;
                        }

                    case "UserFilters":
                        {
                            var jObj = jProperty.Value as JObject;
                            UserFilters.AddRange(jObj.Properties().Select(p => StiDataFilterRule.LoadFromJson(p.Value as JObject)));

                            break;
                        }

                    case "TransformActions":
                        {
                            var jObj = jProperty.Value as JObject;
                            TransformActions.AddRange(jObj.Properties().Select(p => StiDataActionRule.LoadFromJson(p.Value as JObject)));

                            break;
                        }

                    case "TransformFilters":
                        {
                            var jObj = jProperty.Value as JObject;
                            TransformFilters.AddRange(jObj.Properties().Select(p => StiDataFilterRule.LoadFromJson(p.Value as JObject)));

                            break;
                        }

                    case "TransformSorts":
                        {
                            var jObj = jProperty.Value as JObject;
                            TransformSorts.AddRange(jObj.Properties().Select(p => StiDataSortRule.LoadFromJson(p.Value as JObject)));

                            break;
                        }

                    case "DataFilters":
                        {
                            var jObj = jProperty.Value as JObject;
                            DataFilters.AddRange(jObj.Properties().Select(p => StiDataFilterRule.LoadFromJson(p.Value as JObject)));

                            break;
                        }

                    case "Style":
                        {
                            Style = jProperty.DeserializeEnum<StiElementStyleIdent>();
                            break;
                        }

                    case "FrozenColumns":
                        {
                            // FrozenColumns, RowsPerPage and PageTurnTime are assigned through
                            // their setters, so a negative value stored in the JSON loads as 0.
                            FrozenColumns = jProperty.DeserializeInt();
                            break;
                        }

                    case "SizeMode":
                        {
                            SizeMode = jProperty.DeserializeEnum<StiTableSizeMode>();
                            break;
                        }

                    case "RowsPerPage":
                        {
                            RowsPerPage = jProperty.DeserializeInt();
                            break;
                        }

                    case "PageTurnTime":
                        {
                            PageTurnTime = jProperty.DeserializeInt();
                            break;
                        }

                    case "Group":
                        {
                            Group = jProperty.DeserializeString();
                            break;
                        }

                    case "CrossFiltering":
                        {
                            CrossFiltering = jProperty.DeserializeBool();
                            break;
                        }

                    case "CustomStyleName":
                        {
                            CustomStyleName = jProperty.DeserializeString();
                            break;
                        }

                    case "TableConditions":
                        {
                            var jObj = jProperty.Value as JObject;
                            // Conditions are appended after any already present, in the same
                            // document order as the other lists.
                            TableConditions.AddRange(jObj.Properties().Select(p => StiTableElementCondition.LoadFromJson(p.Value as JObject) as IStiTableElementCondition));

                            break;
                        }

                    case "Shadow":
                        {
                            // Shadow and corner radius go through their setters, which raise a
                            // refresh when the loaded object differs from the current one.
                            Shadow = jProperty.DeserializeSimpleShadow();
                            break;
                        }

                    case "CornerRadius":
                        {
                            CornerRadius = jProperty.DeserializeCornerRadius();
                            break;
                        }
                }
            }
        }

        #endregion

        #region IStiTableElement

        // Replaces this element's columns with the source's column objects themselves, not with
        // copies, so both elements hold the same column instances afterwards. The source is read
        // through its concrete table type.
        public void CreateMeters(IStiTableElement source)
        {
            var element = source as StiTableElement;

            Columns.Clear();

            foreach (var column in element.Columns)
            {
                Columns.Add(column);
            }
        }

        // Rebuilds the columns from a data source, one column per data column in source order. A
        // numeric type becomes a measure column; any other type, including a column with no type,
        // becomes a dimension column. For example, a source with a text Name column and a numeric
        // Amount column yields a dimension followed by a measure.
        public void CreateMeters(StiDataSource dataSource)
        {
            Columns.Clear();

            foreach (StiDataColumn dataColumn in dataSource.Columns)
            {
                if (dataColumn?.Type != null && dataColumn.Type.IsNumericType())
                {
                    Columns.Add(StiMeterHelper.Table.GetMeasure(dataColumn));
                }
                else
                {
                    Columns.Add(StiMeterHelper.Table.GetDimension(dataColumn));
                }
            }
        }

        // Appends a single column for one data cell. The type is taken from a data column or a
        // variable; any other kind of cell has no type here and becomes a dimension. A numeric
        // cell becomes a measure that shows a Sum total.
        public void CreateMeter(IStiAppDataCell cell)
        {
            var column = cell as StiDataColumn;
            var variable = cell as StiVariable;
            var type = column != null ? column.Type : variable?.Type;

            if (type != null && type.IsNumericType())
            {
                var measure = StiMeterHelper.Table.GetMeasure(cell);
                measure.ShowTotalSummary = true;
                measure.SummaryType = StiSummaryColumnType.Sum;

                Columns.Add(measure);
            }
            else
            {
                Columns.Add(StiMeterHelper.Table.GetDimension(cell));
            }
        }

        // An index at or beyond the column count is ignored. With 3 columns, index 3 does nothing
        // and index 2 removes the last column.
        public void RemoveMeter(int index)
        {
            if (index < Columns.Count)
            {
                Columns.RemoveAt(index);
            }
        }

        public void RemoveAllMeters()
        {
            Columns.Clear();
        }

        // A meter that is not a table column is ignored. An index from 0 to Count-1 inserts the
        // column before the one at that index; any other index, including -1 and Count, appends
        // it. With 3 columns, index 1 makes the new column the second one, and index 5 puts it
        // last.
        public void InsertMeter(int index, IStiMeter meter)
        {
            var column = meter as StiTableColumn;

            if (column == null)
            {
                return;
            }


            if (index >= 0 && index < Columns.Count)
            {
                Columns.Insert(index, column);
            }
            else
            {
                Columns.Add(column);
            }
        }

        // Adds an empty, left-aligned dimension column at the given index, using InsertMeter's
        // rule that an out-of-range index appends.
        public void InsertNewDimension(int index)
        {
            this.InsertMeter(index, new StiDimensionColumn
            {
                HorAlignment = StiHorAlignment.Left
            });
        }

        // A new measure starts as a right-aligned Sum() expression, which is also the alignment
        // ConvertFrom gives to converted plain measures.
        public void InsertNewMeasure(int index)
        {
            this.InsertMeter(index, new StiMeasureColumn
            {
                Expression = "Sum()",
                HorAlignment = StiHorAlignment.Right
            });
        }

        // Only builds a column from the cell. Nothing is added to Columns; the caller decides
        // where the column goes.
        public IStiMeter GetMeasure(IStiAppDataCell cell)
        {
            return StiMeterHelper.Table.GetMeasure(cell);
        }

        public IStiMeter GetDimension(IStiAppDataCell cell)
        {
            return StiMeterHelper.Table.GetDimension(cell);
        }

        [Browsable(false)]
        public StiTableElementStyle CacheStyle { get; set; }

        // Rebuilds the columns from another element's meters. Each meter is matched against the
        // interface chain below, and the first interface that fits decides the kind of table
        // column created. Dimension is tested first and plain measure last, so a meter that is
        // both a specialised column kind and a measure becomes the specialised kind. A meter that
        // fits none of the interfaces is dropped.
        public void ConvertFrom(IStiElement element)
        {
            var meters = element.FetchAllMeters();
            this.Columns.Clear();

            if (meters != null)
            {
                meters.Cast<StiMeter>().ToList().ForEach(m =>
                {
                    StiTableColumn meter = null;

                    if (m is IStiDimensionMeter)
                    {
                        meter = new StiDimensionColumn();
                    }

                    else if (m is IStiDataBarsColumn)
                    {
                        meter = new StiDataBarsColumn();
                    }

                    else if (m is IStiIndicatorColumn)
                    {
                        meter = new StiIndicatorColumn();
                    }

                    else if (m is IStiSparklinesColumn)
                    {
                        meter = new StiSparklinesColumn();
                    }

                    else if (m is IStiColorScaleColumn)
                    {
                        meter = new StiColorScaleColumn();
                    }

                    else if (m is IStiBubbleColumn)
                    {
                        meter = new StiBubbleColumn();
                    }

                    else if (m is IStiMeasureMeter)
                    {
                        meter = new StiMeasureColumn();
                        meter.HorAlignment = StiHorAlignment.Right;
                    }

                    if (meter != null)
                    {
                        // A save to JSON followed by a load into the new column carries over every
                        // setting whose name the two meter classes share, without a mapping
                        // written for each pair of types.
                        meter.LoadFromJsonObject(m.SaveToJsonObject(StiJsonSaveMode.Report));
                        Columns.Add(meter);
                    }
                });
            }

            // Gives this table a default table interaction when it has none; an interaction that
            // already exists is kept.
            if (this.DashboardInteraction == null)
            {
                this.DashboardInteraction = new StiTableDashboardInteraction();
            }
        }

        // Returns a new list on each call, so a caller can add or remove entries without changing
        // Columns, although the column objects themselves are shared.
        public override List<IStiMeter> FetchAllMeters()
        {
            return this.GetMeters();
        }

        public override List<IStiMeter> GetMeters()
        {
            return Columns.Cast<IStiMeter>().ToList();
        }

        // Gathers the data names that the column meters use, with the used-data helper.
        public override List<string> RetrieveUsedDataNames()
        {
            return StiUsedDataHelper.GetMany(Columns.Cast<IStiMeter>());
        }
        #endregion

        // The element counts as defined once it has at least one column. Filters, a title or
        // styling alone do not make it defined.
        [Browsable(false)]
        public override bool IsDefined => Columns != null && Columns.Count > 0;

        #region IStiElementLayout members
        [Browsable(false)]
        public StiElementLayout Layout { get; set; }
        #endregion

        #region IStiSkipOwnFilter
        // Skipping the element's own filter is allowed only while drill-down filtering is off on
        // its table interaction.
        [Browsable(false)]
        bool IStiSkipOwnFilter.AllowSkipOwnFilter
        {
            get
            {
                return !((StiTableDashboardInteraction) DashboardInteraction).DrillDownFiltered;
            }
        }

        #endregion

        #region IStiForeColor.Collection
        // The element-level fore color and font are those of the data cells. Header and total
        // cells keep their own values in Cells.Columns and Cells.Totals.
        [Browsable(false)]
        public Color ForeColor
        {
            get
            {
                return this.Cells.Data.ForeColor;
            }
            set
            {
                this.Cells.Data.ForeColor = value;
            }
        }
        #endregion

        #region IStiFont.Collection
        [Browsable(false)]
        public System.Drawing.Font Font
        {
            get
            {
                return this.Cells.Data.Font;
            }
            set
            {
                this.Cells.Data.Font = value;
            }
        }
        #endregion

        // Style and CustomStyleName are kept consistent in both directions. Choosing a built-in
        // style clears the custom name, and setting a custom name that is not blank switches the
        // style to Custom.
        private StiElementStyleIdent style = StiElementStyleIdent.Blue;
        private string customStyleName = "";

        #region IStiDashboardElementStyle.Collection
        [StiSerializable]
        [DefaultValue(StiElementStyleIdent.Blue)]
        [StiCategory("Appearance")]
        [StiOrder(280)]
        [StiPropertyLevel(StiLevel.Basic)]
        [TypeConverter(typeof(StiElementStyleConverter))]
        [Description("Specifies the visual style used to draw this component.")]
        [Editor("Stimulsoft.Dashboard.Design.Components.StiElementStyleEditor, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public StiElementStyleIdent Style
        {
            get
            {
                return style;
            }
            set
            {
                if (style != value)
                {
                    style = value;

                    // Setting Custom itself keeps the current custom name, so switching to Custom
                    // does not lose a name that was already chosen.
                    if (value != StiElementStyleIdent.Custom)
                        CustomStyleName = string.Empty;

                    InvokeRefreshControl("Style");
                }
            }
        }

        [StiSerializable]
        [DefaultValue("")]
        [Browsable(false)]
        public string CustomStyleName
        {
            get
            {
                return this.customStyleName;
            }
            set
            {
                if (this.customStyleName != value)
                {
                    this.customStyleName = value;

                    // Writes the field rather than the Style property, so the Style setter does
                    // not run and the custom name is not cleared again. An empty or whitespace
                    // name leaves the style as it was; for example, Custom stays Custom with a
                    // blank name.
                    if (!string.IsNullOrWhiteSpace(value))
                        this.style = StiElementStyleIdent.Custom;

                    this.InvokeRefreshControl(nameof(CustomStyleName));
                }
            }
        }
        #endregion

        List<StiDataFilterRule> userFilters = new List<StiDataFilterRule>();
        List<StiDataSortRule> userSorts = new List<StiDataSortRule>();

        #region IStiUserFilters.Collection
        // A refresh is raised only when a different list instance is assigned. Adding to or
        // removing from the current list raises no refresh, and the same holds for UserSorts and
        // DataFilters.
        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public virtual List<StiDataFilterRule> UserFilters
        {
            get
            {
                return this.userFilters;
            }
            set
            {
                if (this.userFilters != value)
                {
                    this.userFilters = value;
                    this.InvokeRefreshControl("UserFilters");
                }
            }
        }
        #endregion

        #region IStiUserSorts.Collection
        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public List<StiDataSortRule> UserSorts
        {
            get
            {
                return this.userSorts;
            }
            set
            {
                if (this.userSorts != value)
                {
                    this.userSorts = value;
                    this.InvokeRefreshControl("UserSorts");
                }
            }
        }
        #endregion

        #region IStiTransformActions.Collection
        // The Transform lists are plain auto-properties, so assigning them raises no refresh.
        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public List<StiDataActionRule> TransformActions { get; set; } = new List<StiDataActionRule>();
        #endregion

        #region IStiTransformFilters.Collection
        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public virtual List<StiDataFilterRule> TransformFilters { get; set; } = new List<StiDataFilterRule>();
        #endregion
        #region IStiTransformSorts.Collection
        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public List<StiDataSortRule> TransformSorts { get; set; } = new List<StiDataSortRule>();

        // The value itself carries no data. Whether the property counts as set depends on the
        // three Transform lists, as ShouldSerializeDataTransformation shows.
        [StiOrder(102)]
        [TypeConverter(typeof(StiDataTransformationConverter))]
        [StiCategory("Table")]
        [StiPropertyLevel(StiLevel.Professional)]
        [Editor("Stimulsoft.Report.Components.Design.StiDataTransformationEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public object DataTransformation { get; set; } = new object();

        // Returns true when any Transform list is null or non-empty, and false only when all three
        // are empty. For example, a single transform sort with no actions or filters gives true.
        private bool ShouldSerializeDataTransformation()
        {
            return this.TransformActions == null || this.TransformActions.Any() ||
                this.TransformFilters == null || this.TransformFilters.Any() ||
                this.TransformSorts == null || this.TransformSorts.Any();
        }

        public bool IsDefaultDataTransformation()
        {
            return !this.ShouldSerializeDataTransformation();
        }
        #endregion

        #region IStiDataFilters.Collection
        private List<StiDataFilterRule> dataFilters = new List<StiDataFilterRule>();

        [StiSerializable(StiSerializationVisibility.List)]
        [Browsable(false)]
        public virtual List<StiDataFilterRule> DataFilters
        {
            get
            {
                return this.dataFilters;
            }
            set
            {
                if (this.dataFilters != value)
                {
                    this.dataFilters = value;
                    this.InvokeRefreshControl("DataFilters");
                }
            }
        }
        #endregion

        #region IStiSelectable.Collection
        // Setting the flag to false also resets the table's cell selection held by
        // StiTableElementSelection. Setting it to true changes only the base flag.
        [Browsable(false)]
        [StiSerializable(StiSerializeTypes.SerializeToDesigner)]
        [DefaultValue(false)]
        public override bool IsSelected
        {
            get
            {
                return base.IsSelected;
            }
            set
            {
                base.IsSelected = value;

                if (!value)
                {
                    StiTableElementSelection.ResetSelection(this);
                }
            }
        }
        #endregion

        #region IStiGlobalizationProvider.Collection
        // Accepts "Title.Text" and "ColumnN.Label", where N is the zero-based position of the
        // column, so "Column2.Label" is the third column. An unknown name is ignored here, while
        // GetString throws for it.
        void IStiGlobalizationProvider.SetString(string propertyName, string value)
        {
            if (propertyName == "Title.Text")
            {
                Title.Text = value;
            }

            int index = 0;

            foreach (var column in this.Columns)
            {
                var propertyColumn = $"Column{index++}.Label";
                if (propertyName == propertyColumn)
                {
                    column.Label = value;
                }
            }
        }

        // Returns the first match. Column keys are built with the same counter as in SetString, so
        // the same name reaches the same column in both methods.
        string IStiGlobalizationProvider.GetString(string propertyName)
        {
            if (propertyName == "Title.Text")
            {
                return Title.Text;
            }

            int index = 0;

            foreach (var column in this.Columns)
            {
                var propertyColumn = $"Column{index++}.Label";
                if (propertyName == propertyColumn)
                {
                    return column.Label;
                }
            }

            throw new ArgumentException("Property with name " + propertyName);
        }

        // Lists the keys that SetString and GetString accept: the title first, then one key per
        // column. For example, 2 columns give Title.Text, Column0.Label and Column1.Label. Keys
        // follow column order, so reordering columns changes which label a stored string applies
        // to.
        string[] IStiGlobalizationProvider.GetAllStrings()
        {
            List<string> strings = new List<string>() { "Title.Text" };

            int index = 0;

            foreach (var column in this.Columns)
            {
                strings.Add($"Column{index++}.Label");
            }

            return strings.ToArray();
        }
        #endregion

        #region IStinDashboardInteraction
        // The constructor sets this to a table interaction; Clone, JSON loading and ConvertFrom
        // can replace it.
        [StiSerializable(StiSerializationVisibility.Class)]
        [TypeConverter(typeof(StiDashboardInteractionConverter))]
        [Browsable(false)]
        public virtual IStiDashboardInteraction DashboardInteraction { get; set; }

        // A null interaction counts as non-default and is serialized. Otherwise the interaction is
        // read through IStiDefault and written only when it is not in its default state.
        private bool ShouldSerializeDashboardInteraction()
        {
            return this.DashboardInteraction == null || !((IStiDefault)this.DashboardInteraction).IsDefault;
        }
        #endregion

        #region IStiTableElementCondition
        // Creates the conditions list on demand if it was set to null, then appends one condition
        // built from the arguments in the same order.
        public void AddTableCondition(string[] keyDataFiledMeters,
            string[] keyDestinationMeters,
            StiFilterDataType dataType,
            StiFilterCondition condition,
            string value,
            StiTableConditionPermissions permissions,
            System.Drawing.Font font,
            global::System.Drawing.Color foreColor,
            global::System.Drawing.Color backColor,
            bool isExpression,
            StiFontIcons icon,
            StiIconAlignment iconAlignment,
            byte[] customIcon,
            global::System.Drawing.Color iconColor)
        {
            if (this.TableConditions == null)
            {
                this.TableConditions = new List<IStiTableElementCondition>();
            }

            this.TableConditions.Add(new StiTableElementCondition(
                keyDataFiledMeters,
                keyDestinationMeters,
                dataType,
                condition,
                value,
                permissions,
                font,
                foreColor,
                backColor,
                isExpression,
                icon,
                iconAlignment,
                customIcon,
                iconColor));
        }

        // Combines the base fonts with the fonts of the cell groups. Distinct removes repeats
        // according to StiFont's own equality.
        public override List<StiFont> GetFonts()
        {
            var values = base.GetFonts();
            values.AddRange(Cells.GetFonts());

            return values.Distinct().ToList();
        }
        #endregion

        #region IStiTableElement
        // Returns the live Cells instance, so changes the caller makes apply to this element
        // directly.
        public IStiTableCells GetCells()
        {
            return Cells;
        }

        [StiSerializable]
        [StiCategory("Appearance")]
        [StiOrder(269)]
        [StiPropertyLevel(StiLevel.Professional)]
        [Description("Shadow settings of the component.")]
        public StiSimpleShadow Shadow
        {
            get
            {
                return shadow;
            }
            set
            {
                // A refresh is raised only when a different shadow object is assigned. Editing
                // fields of the current shadow does not pass through this setter.
                if (shadow != value)
                {
                    shadow = value;
                    InvokeRefreshControl("Shadow");
                }
            }
        }

        // A null shadow counts as non-default, so it is serialized just like a changed shadow.
        // ShouldSerializeCornerRadius applies the same rule to the corner radius.
        private bool ShouldSerializeShadow()
        {
            return this.Shadow == null || !this.Shadow.IsDefault;
        }
        #endregion

        #region IStiCornerRadius

        [StiSerializable]
        [StiCategory("Appearance")]
        [StiOrder(150)]
        [StiPropertyLevel(StiLevel.Professional)]
        [Description("Represents the value to which the corners are rounded (Top-Left, Top-Right, Bottom-Right, Bottom-Left).")]
        public StiCornerRadius CornerRadius
        {
            get
            {
                return this.cornerRadius;
            }
            set
            {
                if (this.cornerRadius != value)
                {
                    this.cornerRadius = value;
                    this.InvokeRefreshControl(nameof(CornerRadius));
                }
            }
        }

        private bool ShouldSerializeCornerRadius()
        {
            return this.CornerRadius == null || !this.CornerRadius.IsDefault;
        }

        #endregion

        #region StiComponent override

        public override int ToolboxPosition => 301;
        public override string LocalizedName => StiLocalization.Get("Components", "StiTable");
        public override string HelpUrl => StiHelpProvider.Dashboard.Table;

        // Hidden from the event list and excluded from serialization; it only forwards to the base
        // event.
        [StiEventHide]
        [StiNonSerialized]
        public override StiClickEvent ClickEvent
        {
            get
            {
                return base.ClickEvent;
            }
            set
            {
                base.ClickEvent = value;
            }
        }

        // Checks TableConditions rather than the base Conditions collection, so the serialization
        // decision follows the table's own rule list.
        private bool ShouldSerializeConditions()
        {
            return this.TableConditions == null || this.TableConditions.Count > 0;
        }

        #endregion

        #region IStiTableElement properties

        // The setter links the assigned cells to this element before storing them; null is stored
        // without any link.
        [StiSerializable(StiSerializationVisibility.Class)]
        [StiCategory("Appearance")]
        [StiOrder(135)]
        [StiPropertyLevel(StiLevel.Professional)]
        [Description("The options of the table's headers.")]
        public StiTableCells Cells
        {
            get
            {
                return cells;
            }
            set
            {
                if (value != null)
                {
                    value.Element = this;
                }

                cells = value;
            }
        }

        private bool ShouldSerializeCells()
        {
            return this.Cells == null || !this.Cells.IsDefault;
        }

        // Hidden from the grid. Clone, JSON saving and loading work on TableConditions, not on
        // this collection.
        [StiSerializable(StiSerializationVisibility.List)]
        [Editor("Stimulsoft.Dashboard.Design.Components.StiTableConditionsEditor, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiCategory("Appearance")]
        [StiPropertyLevel(StiLevel.Professional)]
        [StiOrder(141)]
        [TypeConverter(typeof(StiTableConditionConverter))]
        [RefreshProperties(RefreshProperties.All)]
        [Browsable(false)]
        public override StiConditionsCollection Conditions { get => base.Conditions; set => base.Conditions = value; }

        [TypeConverter(typeof(StiDashboardInteractionConverter))]
        [StiSerializable(StiSerializationVisibility.Class)]
        [Editor("Stimulsoft.Report.Components.Design.StiElementInteractionEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiCategory("Behavior")]
        [StiPropertyLevel(StiLevel.Professional)]
        [StiOrder(205)]
        [Browsable(true)]
        public override StiInteraction Interaction { get => base.Interaction; set => base.Interaction = value; }

        // Uses the same test as ShouldSerializeDashboardInteraction, so both grid entries are
        // serialized or skipped together.
        bool ShouldSerializeInteraction()
        {
            return this.DashboardInteraction == null || !((IStiDefault)this.DashboardInteraction).IsDefault;
        }

        private bool ShouldSerializeColumns()
        {
            return Columns == null || Columns.Count > 0;
        }

        // A negative value is stored as 0, and setting the same value does nothing. Unlike Style
        // or Shadow, this setter raises no refresh.
        int frozenColumns;
        [DefaultValue(0)]
        [StiSerializable]
        [StiPropertyLevel(StiLevel.Professional)]
        [StiCategory("Table")]
        [Description("Gets or sets the specified amount of columns which are visible while scrolling through the rest of the table.")]
        [StiOrder(103)]
        public int FrozenColumns
        {
            get
            {
                return this.frozenColumns;
            }
            set
            {
                if (value != this.frozenColumns)
                {
                    if (value < 0) 
                    {
                        value = 0;
                    }

                    this.frozenColumns = value;
                }
            }
        }

        [DefaultValue(StiTableSizeMode.AutoFit)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        [StiSerializable]
        [StiPropertyLevel(StiLevel.Professional)]
        [StiCategory("Table")]
        [Description("Gets or sets the column size mode.")]
        [StiOrder(110)]
        public StiTableSizeMode SizeMode { get; set; }

        // A negative value is stored as 0, which per the description turns pagination off; for
        // example, -5 stores 0.
        int rowsPerPage;
        [DefaultValue(0)]
        [StiSerializable]
        [StiPropertyLevel(StiLevel.Professional)]
        [StiCategory("Table")]
        [Description("Gets or sets maximum number of table rows displayed on each page. Set to zero to disable pagination.")]
        [StiOrder(109)]
        public int RowsPerPage
        {
            get
            {
                return this.rowsPerPage;
            }
            set
            {
                if (value == this.rowsPerPage) 
                {
                    return;
                }

                this.rowsPerPage = value < 0 ? 0 : value;
            }
        }

        // A negative value is stored as 0, which per the description selects manual page turning
        // instead of timed turning.
        int pageTurnTime;
        [DefaultValue(0)]
        [StiSerializable]
        [StiPropertyLevel(StiLevel.Professional)]
        [StiCategory("Table")]
        [Description("Gets or sets time (in seconds) until next page turn. Set to zero to use manual page selection instead of auto-turning. The property is ignored if pagination is disabled.")]
        [StiOrder(108)]
        [Editor("Stimulsoft.Report.Design.StiRefreshTimeEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public int PageTurnTime
        {
            get
            {
                return this.pageTurnTime;
            }
            set
            {
                if (value == this.pageTurnTime) 
                {
                    return;
                }

                this.pageTurnTime = value < 0 ? 0 : value;
            }
        }

        #endregion
        #region StiTable

        #region 2024.1
        [Browsable(false)]
        internal double UnscaledScrollOffset { get; set; }


        #region Obsolete
        // Reads and writes Cells.Columns.ForeColor, the same target the JSON loader uses for the
        // HeaderForeColor name.
        [Browsable(false)]
        [Obsolete("The HeaderForeColor is obsolete. Please use the Cells.Columns.ForeColor property instead.")]
        public Color HeaderForeColor
        {
            get
            {
                return this.Cells.Columns.ForeColor;
            }
            set
            {
                this.Cells.Columns.ForeColor = value;
            }
        }

        [Browsable(false)]
        [Obsolete("The HeaderFont is obsolete. Please use the Cells.Columns.Font property instead.")]
        public System.Drawing.Font HeaderFont
        {
            get
            {
                return this.Cells.Columns?.Font;
            }
            set
            {
                this.Cells.Columns.Font = value;
            }
        }

        // Reads and writes Cells.Totals.ForeColor, the same target the JSON loader uses for the
        // FooterForeColor name.
        [Browsable(false)]
        [Obsolete("The FooterForeColor is obsolete. Please use the Cells.Summaries.ForeColor property instead.")]
        public Color FooterForeColor
        {
            get
            {
                return this.Cells.Totals.ForeColor;
            }
            set
            {
                this.Cells.Totals.ForeColor = value;
            }
        }

        [Browsable(false)]
        [Obsolete("The FooterFont is obsolete. Please use the Cels.Summaries.Font property instead.")]
        public System.Drawing.Font FooterFont
        {
            get
            {
                return this.Cells.Totals?.Font;
            }
            set
            {
                this.Cells.Totals.Font = value;
            }
        }
        #endregion

        #region 2024.2

        [Browsable(false)]
        internal global::System.Drawing.Graphics MeasureGraphicsForExport { get; set; }

        // The backing field for Cells. In this code it is assigned only through the Cells setter,
        // so the link to the element is always made.
        private StiTableCells cells;
        #endregion
        #endregion
        #endregion

        #region methods
        // The three font getters ask the style helper for the effective font of header, data or
        // total cells, passing in that group's own font.
        public System.Drawing.Font GetColumnFont()
        {
            return StiDashboardStyleHelper.GetElementFontFromStyle(this, Cells.Columns.Font);
        }

        public System.Drawing.Font GetDataFont()
        {
            return StiDashboardStyleHelper.GetElementFontFromStyle(this, Cells.Data.Font);
        }

        public System.Drawing.Font GetTotalFont()
        {
            return StiDashboardStyleHelper.GetElementFontFromStyle(this, Cells.Totals.Font);
        }
        #endregion

        // Collects the pages reached by drill-down. The element's own interaction is checked
        // first, then each column's interaction. Only an interaction set to show a dashboard with
        // a valid page key adds the report page whose Guid equals that key. When nothing is found
        // it returns null rather than an empty list, and Distinct keeps one entry when several
        // interactions target the same page.
        public override List<StiPage> GetNestedPages()
        {
            var pages = new List<StiPage>();
            // The same key variable is reused for the element and for every column, and it is
            // reassigned before each check.
            var pageKey = "";
            if (this.DashboardInteraction != null && this.DashboardInteraction.OnClick == StiInteractionOnClick.ShowDashboard)
            {
                pageKey = this.DashboardInteraction?.DrillDownPageKey;
                if (StiKeyHelper.IsKey(pageKey))
                {
                    var page = this.Report.Pages.ToList().FirstOrDefault(p => p.Guid == pageKey);
                    if (page != null)
                    {
                        pages.Add(page);
                    }
                }
            }

            foreach (var column in this.Columns)
            {
                if (column?.DashboardInteraction != null && column.DashboardInteraction.OnClick == StiInteractionOnClick.ShowDashboard)
                {
                    pageKey = (column)?.DashboardInteraction?.DrillDownPageKey;
                    if (StiKeyHelper.IsKey(pageKey))
                    {
                        var page = this.Report.Pages.ToList().FirstOrDefault(p => p.Guid == pageKey);
                        if (page != null)
                        {
                            pages.Add(page);
                        }
                    }
                }
            }

            return pages.Count == 0 ? null : pages.Distinct().ToList();
        }

        // The objects offered for formatting are the ones currently selected inside the table, as
        // tracked by StiTableElementSelection.
        internal override List<object> GetFormatObjects()
        {
            return StiTableElementSelection.GetSelectedObjects(this);
        }

        // Chains to the rectangle constructor with an empty rectangle, so both constructors run
        // the same setup.
        public StiTableElement() : this(RectangleD.Empty)
        {
        }

        // The constructor overwrites this title's text with the localized component name.
        [StiSerializable(StiSerializationVisibility.Class)]
        [StiCategory("Behavior")]
        [StiOrder(490)]
        [TypeConverter(typeof(StiTitleConverter))]
        public IStiTitle Title { get; set; } = new StiTitle();


        [StiSerializable]
        [StiCategory("Table")]
        [DefaultValue("")]
        [StiOrder(104)]
        [StiPropertyLevel(StiLevel.Professional)]
        public string Group { get; set; } = "";

        [StiSerializable]
        [StiCategory("Table")]
        [DefaultValue(true)]
        [StiOrder(101)]
        [StiPropertyLevel(StiLevel.Professional)]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public bool CrossFiltering { get; set; } = true;

        // Starts with a default shadow and a zero corner radius. ShouldSerializeShadow and
        // ShouldSerializeCornerRadius test IsDefault to decide whether to save them.
        private StiSimpleShadow shadow = new StiSimpleShadow();
        private StiCornerRadius cornerRadius = new StiCornerRadius(0f);

        [StiSerializable(StiSerializationVisibility.List)]
        [TypeConverter(typeof(StiTableConditionConverter))]
        [Browsable(false)]
        public List<IStiTableElementCondition> TableConditions { get; set; } = new List<IStiTableElementCondition>();

        // Column order matters in several places. Clone pairs columns by index, the globalization
        // keys use the index, and InsertMeter and RemoveMeter position columns by index.
        [StiSerializable(StiSerializationVisibility.List)]
        [TypeConverter(typeof(StiMeterListConverter))]
        [Browsable(false)]
        public List<StiTableColumn> Columns { get; set; } = new List<StiTableColumn>();

        // Starts at -1 and is written by neither SaveToJsonObject nor LoadFromJsonObject.
        [Browsable(false)]
        public int CurrentPageIndex { get; set; } = -1;

        // Cells is created first because ForeColor, Font, the font getters and the loader's flat
        // font and color names all reach through it. The title then takes the localized name, and
        // a table interaction and a layout bound to this element are created.
        public StiTableElement(RectangleD rect)
          : base(rect)
        {
            this.Cells = new StiTableCells();
            this.Title.Text = this.LocalizedName;
            this.DashboardInteraction = new StiTableDashboardInteraction();
            this.Layout = new StiElementLayout(this);
        }
    }
}
