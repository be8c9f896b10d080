using System.ComponentModel;
using System.Drawing;
using System.Linq;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.CrossTab.Core;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Report.CrossTab
{
    /// <summary>
    /// Describes the cross-tab component: the rows of its data source split by the values of its row and column
    /// fields, with the values of its summaries totalled in each cell, and the totals of the rows and columns.
    /// Its fields (StiCrossRow, StiCrossColumn, StiCrossSummary, the totals and titles) are its components; the
    /// render puts the cells in their place.
    /// </summary>
    [StiDesigner("Stimulsoft.Report.CrossTab.Design.StiCrossTabDesigner, Stimulsoft.Report.Design")]
    [StiWpfDesigner("Stimulsoft.Report.WpfDesign.StiWpfCrossTabDesigner, Stimulsoft.Report.WpfDesign")]
    [StiGdiPainter(typeof(StiCrossTabGdiPainter))]
    public class StiCrossTab : StiContainer, IStiSort, IStiDataSource, IStiBusinessObject, IStiFilter, IStiDataRelation
    {
        #region Properties
        /// <summary>
        /// Gets or sets the name of the data source of the cross-tab.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string DataSourceName { get; set; } = string.Empty;

        /// <summary>
        /// Gets the data source of the cross-tab.
        /// </summary>
        [Browsable(false)]
        public StiDataSource DataSource => string.IsNullOrEmpty(DataSourceName) ? null : Report?.Dictionary.DataSources[DataSourceName];

        /// <summary>
        /// Gets or sets how several summaries are placed in a cell.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiSummaryDirection.LeftToRight)]
        public StiSummaryDirection SummaryDirection { get; set; } = StiSummaryDirection.LeftToRight;

        /// <summary>
        /// Gets or sets how the rendered cross-tab is placed across its container.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiCrossHorAlignment.Left)]
        public StiCrossHorAlignment HorAlignment { get; set; } = StiCrossHorAlignment.Left;

        /// <summary>
        /// Gets or sets the name of the style of the cross-tab.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string CrossTabStyle { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue(0)]
        public int CrossTabStyleIndex { get; set; }

        /// <summary>
        /// Gets or sets the Guid of the business object of the cross-tab.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string BusinessObjectGuid { get; set; } = string.Empty;

        /// <summary>
        /// Gets the business object of the cross-tab from the dictionary of its report, or null.
        /// </summary>
        [Browsable(false)]
        public StiBusinessObject BusinessObject
        {
            get
            {
                if (string.IsNullOrEmpty(BusinessObjectGuid)) return null;

                var businessObjects = Report?.Dictionary?.BusinessObjects;
                return businessObjects == null ? null : FindBusinessObject(businessObjects, BusinessObjectGuid);
            }
        }

        /// <summary>
        /// Gets what the cross-tab keeps while it is laid out: the grid of its cells that BuildCross makes.
        /// </summary>
        [Browsable(false)]
        public StiCrossTabInfo CrossTabInfo { get; } = new StiCrossTabInfo();

        /// <summary>
        /// Gets where the cross-tab starts to print its grid.
        /// </summary>
        [Browsable(false)]
        public StiCrossTabInfoV1 CrossTabInfoV1 { get; } = new StiCrossTabInfoV1();

        /// <summary>
        /// Gets or sets the name of the relation by which the data source of the cross-tab is joined to its master.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string DataRelationName { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the sorting of the rows of the data source.
        /// </summary>
        [StiSerializable]
        [Editor("Stimulsoft.Report.Components.Design.StiSortEditor, Stimulsoft.Report.Design", typeof(System.Drawing.Design.UITypeEditor))]
        public string[] Sort { get; set; } = new string[0];

        private StiFiltersCollection filters;
        /// <summary>
        /// Gets or sets the filters of the rows of the data source.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        public StiFiltersCollection Filters
        {
            get
            {
                return filters ?? (filters = new StiFiltersCollection());
            }
            set
            {
                filters = value;
            }
        }

        /// <summary>
        /// Gets or sets how the filters are joined: all of them (And) or any of them (Or).
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiFilterMode.And)]
        public StiFilterMode FilterMode { get; set; } = StiFilterMode.And;

        /// <summary>
        /// Gets or sets a value which indicates whether the filters are applied.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        public bool FilterOn { get; set; } = true;

        /// <summary>
        /// Gets or sets what applies the filters: the report engine or the query of the data source.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiFilterEngine.ReportEngine)]
        public StiFilterEngine FilterEngine { get; set; } = StiFilterEngine.ReportEngine;

        /// <summary>
        /// Gets the relation that DataRelationName names, or null.
        /// </summary>
        [Browsable(false)]
        public StiDataRelation DataRelation => string.IsNullOrEmpty(DataRelationName) ? null : Report?.Dictionary?.Relations[DataRelationName];

        /// <summary>
        /// Gets or sets the text of the cells that have no value.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        public string EmptyValue { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets a value which indicates whether the cross-tab is printed when its data source is empty.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool PrintIfEmpty { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates whether the cross-tab is laid out from right to left.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool RightToLeft { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates whether the columns that do not fit the width are wrapped below.
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        public bool Wrap { get; set; }

        /// <summary>
        /// Gets or sets the gap between the wrapped parts of the cross-tab.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0d)]
        public double WrapGap { get; set; }

        /// <summary>
        /// Gets or sets a value which indicates whether the title of the cross-tab is printed on all pages.
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        public bool PrintTitleOnAllPages { get; set; } = true;

        public override StiComponentId ComponentId => StiComponentId.StiCrossTab;

        public override string LocalizedName => StiLocalization.Get("Components", "StiCrossTab");
        #endregion

        #region Methods
        /// <summary>
        /// Gives a field the look of the fields of the cross-tab: the colors of the cross-tab style or the text
        /// style that the cross-tab names, else a gray frame around its text (a header field also in bold when it is new).
        /// </summary>
        public void ApplyFieldStyle(StiCrossField field, bool isNew = true)
        {
            var style = Report?.Styles[CrossTabStyle];
            if (style is StiStyle || style is StiCrossTabStyle)
            {
                style.SetStyleToComponent(field);
                return;
            }

            field.Border = new StiBorder(StiBorderSides.All, Color.Gray, 1, StiPenStyle.Solid);
            if (isNew && !(field is StiCrossSummary))
                field.Font = new Font(field.Font, FontStyle.Bold);
        }

        /// <summary>
        /// Gives every field of the cross-tab its look (ApplyFieldStyle), so that the fields match its style.
        /// </summary>
        public void UpdateStyles(bool isNew = false)
        {
            foreach (var field in Components.OfType<StiCrossField>().ToList())
                ApplyFieldStyle(field, isNew);
        }

        /// <summary>
        /// Builds the grid of the fields of the cross-tab (CrossTabInfo.Cross).
        /// </summary>
        /// <summary>
        /// Moves the data source of the cross-tab to its next row.
        /// </summary>
        public void Next()
        {
            if (DataSource != null) DataSource.Next();
            else BusinessObject?.Next();
        }

        #region IStiDataSource, IStiBusinessObject
        /// <summary>
        /// The rows of the cross-tab are those of its data source, else of its business object.
        /// </summary>
        private IStiEnumerator Data => (IStiEnumerator)DataSource ?? BusinessObject;

        [Browsable(false)]
        public bool IsDataSourceEmpty => DataSource == null;

        [Browsable(false)]
        public bool IsBusinessObjectEmpty => BusinessObject == null;

        [Browsable(false)]
        public int Position
        {
            get { return Data?.Position ?? 0; }
            set { if (Data != null) Data.Position = value; }
        }

        [Browsable(false)]
        public int Count => Data?.Count ?? 0;

        [Browsable(false)]
        public bool IsEof
        {
            get { return Data?.IsEof ?? true; }
            set { if (Data != null) Data.IsEof = value; }
        }

        [Browsable(false)]
        public bool IsBof
        {
            get { return Data?.IsBof ?? true; }
            set { if (Data != null) Data.IsBof = value; }
        }

        [Browsable(false)]
        public bool IsEmpty => Count == 0;

        public void First() => Data?.First();

        public void Prior() => Data?.Prior();

        public void Last() => Data?.Last();
        #endregion

        public void BuildCross(bool designTime)
        {
            StiCrossTabHelper.BuildCross(this, designTime);
        }

        /// <summary>
        /// Returns the rectangle of the cell at the column x and the row y of the grid, in the units of the report.
        /// </summary>
        public RectangleM GetCellRect(int x, int y)
        {
            return StiCrossTabHelper.GetCellRect(this, x, y);
        }

        private static StiBusinessObject FindBusinessObject(StiBusinessObjectsCollection businessObjects, string guid)
        {
            foreach (StiBusinessObject businessObject in businessObjects)
            {
                if (businessObject.Guid == guid) return businessObject;

                var child = FindBusinessObject(businessObject.BusinessObjects, guid);
                if (child != null) return child;
            }
            return null;
        }

        public override object Clone(bool cloneProperties, bool cloneComponents)
        {
            var crossTab = (StiCrossTab)base.Clone(cloneProperties, cloneComponents);

            crossTab.Sort = this.Sort?.Clone() as string[];
            crossTab.filters = this.filters?.Clone() as StiFiltersCollection;

            return crossTab;
        }

        public override StiComponent CreateNew()
        {
            return new StiCrossTab();
        }
        #endregion

        #region Json
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            jObject.AddPropertyStringNullOrEmpty(nameof(DataSourceName), DataSourceName);
            jObject.AddPropertyStringNullOrEmpty(nameof(BusinessObjectGuid), BusinessObjectGuid);
            jObject.AddPropertyEnum(nameof(SummaryDirection), SummaryDirection, StiSummaryDirection.LeftToRight);
            jObject.AddPropertyEnum(nameof(HorAlignment), HorAlignment, StiCrossHorAlignment.Left);
            jObject.AddPropertyStringNullOrEmpty(nameof(CrossTabStyle), CrossTabStyle);
            jObject.AddPropertyInt(nameof(CrossTabStyleIndex), CrossTabStyleIndex);
            jObject.AddPropertyStringNullOrEmpty(nameof(DataRelationName), DataRelationName);
            jObject.AddPropertyStringArray(nameof(Sort), Sort);
            if (filters != null && filters.Count > 0)
                jObject.AddPropertyJObject(nameof(Filters), filters.SaveToJsonObject(mode));
            jObject.AddPropertyEnum(nameof(FilterMode), FilterMode, StiFilterMode.And);
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);
            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(DataSourceName): DataSourceName = property.DeserializeString(); break;
                    case nameof(BusinessObjectGuid): BusinessObjectGuid = property.DeserializeString(); break;
                    case nameof(SummaryDirection): SummaryDirection = property.DeserializeEnum<StiSummaryDirection>(); break;
                    case nameof(HorAlignment): HorAlignment = property.DeserializeEnum<StiCrossHorAlignment>(); break;
                    case nameof(CrossTabStyle): CrossTabStyle = property.DeserializeString(); break;
                    case nameof(CrossTabStyleIndex): CrossTabStyleIndex = property.DeserializeInt(); break;
                    case nameof(DataRelationName): DataRelationName = property.DeserializeString(); break;
                    case nameof(Sort): Sort = property.DeserializeStringArray(); break;
                    case nameof(Filters): Filters.LoadFromJsonObject((JObject)property.Value); break;
                    case nameof(FilterMode): FilterMode = property.DeserializeEnum<StiFilterMode>(); break;
                }
            }
        }
        #endregion

        public StiCrossTab() : this(RectangleD.Empty)
        {
        }

        public StiCrossTab(RectangleD rect) : base(rect)
        {
        }
    }
}
