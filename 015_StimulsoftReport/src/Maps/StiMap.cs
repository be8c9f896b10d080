using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Drawing;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.Design;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Report.Maps
{
    /// <summary>
    /// The map component: the regions of a map (MapIdent, "USA"), those its data names colored as its type says,
    /// with their values and names. The data is typed (MapData) or, when the report renders, read from the rows of
    /// a data source (its key, name, value, group and color columns).
    /// </summary>
    [StiToolbox(true)]
    [StiDesigner("Stimulsoft.Report.Map.Design.StiMapDesigner, Stimulsoft.Report.Design")]
    [StiWpfDesigner("Stimulsoft.Report.WpfDesign.StiWpfMapDesigner, Stimulsoft.Report.WpfDesign")]
    [StiGdiPainter(typeof(StiMapGdiPainter))]
    [Engine.StiV2Builder(typeof(Engine.StiMapV2Builder))]
    public class StiMap :
        StiComponent,
        IStiBorder,
        IStiBrush,
        IStiExportImageExtended
    {
        #region ICloneable override
        public override object Clone(bool cloneProperties)
        {
            var map = (StiMap)base.Clone(cloneProperties);
            map.Brush = this.Brush?.Clone() as StiBrush;
            map.Border = this.Border?.Clone() as StiBorder;
            map.Font = StiFontUtils.CloneFont(this.Font);
            return map;
        }
        #endregion

        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);
            foreach (var property in Chart.StiChartJsonHelper.Save(this, mode).Properties())
                if (property.Name != "Ident" && jObject[property.Name] == null) jObject.Add(property);
            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);
            Chart.StiChartJsonHelper.Load(this, jObject);
        }
        #endregion

        #region IStiBorder, IStiBrush
        [StiSerializable]
        [StiCategory("Appearance")]
        public virtual StiBorder Border { get; set; } = new StiBorder();

        [StiSerializable]
        [StiCategory("Appearance")]
        public virtual StiBrush Brush { get; set; } = new StiSolidBrush(Color.Transparent);
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the name of the map whose regions are drawn.
        /// </summary>
        [StiSerializable]
        [DefaultValue("USA")]
        [StiCategory("Map")]
        public string MapIdent { get; set; } = "USA";

        /// <summary>
        /// Gets or sets whether the map shows the regions of its map (Choropleth) or a place on an online map (Online)
        /// at its Latitude and Longitude.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiMapMode.Choropleth)]
        [StiCategory("Map")]
        public StiMapMode MapMode { get; set; } = StiMapMode.Choropleth;

        /// <summary>
        /// Gets or sets the expression of the latitude that an online map shows.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Map")]
        public string Latitude { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the expression of the longitude that an online map shows.
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Map")]
        public string Longitude { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue(StiMapType.Individual)]
        [StiCategory("Map")]
        public StiMapType MapType { get; set; } = StiMapType.Individual;

        [StiSerializable]
        [DefaultValue(StiDisplayNameType.Short)]
        [StiCategory("Map")]
        public StiDisplayNameType DisplayNameType { get; set; } = StiDisplayNameType.Short;

        [StiSerializable]
        [DefaultValue(true)]
        [StiCategory("Map")]
        public bool ShowValue { get; set; } = true;

        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("Map")]
        public bool ShowZeros { get; set; }

        /// <summary>
        /// Gets or sets whether the values are shown abbreviated (1.2K, 3.4M).
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("Map")]
        public bool ShortValue { get; set; }

        /// <summary>
        /// Gets or sets whether the regions get the colors of the style each in turn (else one color).
        /// </summary>
        [StiSerializable]
        [DefaultValue(true)]
        [StiCategory("Map")]
        public bool ColorEach { get; set; } = true;

        /// <summary>
        /// Gets or sets whether the map fills the component (else it keeps its proportions).
        /// </summary>
        [StiSerializable]
        [DefaultValue(false)]
        [StiCategory("Map")]
        public bool Stretch { get; set; }

        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Map")]
        public string Language { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue(StiMapStyleIdent.Style25)]
        [StiCategory("Appearance")]
        public StiMapStyleIdent MapStyle { get; set; } = StiMapStyleIdent.Style25;

        /// <summary>
        /// Returns the built-in map style of the ident.
        /// </summary>
        public static StiMapStyle GetMapStyle(StiMapStyleIdent ident)
        {
            return new StiMapStyleFX(ident);
        }

        /// <summary>
        /// Returns the style the map is drawn in (a map style of the report that it names, else its MapStyle).
        /// </summary>
        public static StiMapStyle GetMapStyle(StiMap map)
        {
            return map.GetCurrentStyle() ?? GetMapStyle(map.MapStyle);
        }

        /// <summary>
        /// Returns the colors of the style the map is drawn in, which its regions or groups take in turn.
        /// </summary>
        public Color[] GetCurrentStyleColors()
        {
            return GetMapStyle(this).Colors;
        }

        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Appearance")]
        public string CustomStyleName { get; set; } = string.Empty;

        [StiSerializable]
        [StiCategory("Appearance")]
        public Font Font { get; set; } = new Font("Arial", 8);

        /// <summary>
        /// Gets or sets where the data comes from: the typed MapData (Manual) or the columns of a data source.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiMapSource.Manual)]
        [StiCategory("Data")]
        public StiMapSource DataFrom { get; set; } = StiMapSource.Manual;

        /// <summary>
        /// Gets or sets the data of the regions as JSON (a list of StiMapData).
        /// </summary>
        [StiSerializable]
        [DefaultValue(null)]
        [StiCategory("Data")]
        public string MapData { get; set; }

        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Data")]
        public string DataSourceName { get; set; } = string.Empty;

        [Browsable(false)]
        public Stimulsoft.Report.Dictionary.StiDataSource DataSource => Report?.Dictionary?.DataSources?[DataSourceName];

        /// <summary>
        /// Gets or sets the unique identifier of the business object of the map, as the chart's (the map's data
        /// window offers it beside the data sources).
        /// </summary>
        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Data")]
        public string BusinessObjectGuid { get; set; } = string.Empty;

        [Browsable(false)]
        public Stimulsoft.Report.Dictionary.StiBusinessObject BusinessObject =>
            string.IsNullOrEmpty(BusinessObjectGuid) ? null : Report?.Dictionary?.BusinessObjects?.GetByGuid(BusinessObjectGuid);

        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Data")]
        public string KeyDataColumn { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Data")]
        public string NameDataColumn { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Data")]
        public string ValueDataColumn { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Data")]
        public string GroupDataColumn { get; set; } = string.Empty;

        [StiSerializable]
        [DefaultValue("")]
        [StiCategory("Data")]
        public string ColorDataColumn { get; set; } = string.Empty;

        /// <summary>
        /// Whether the map stands for a dashboard's region map element (its export).
        /// </summary>
        [Browsable(false)]
        public bool IsDashboardMode { get; set; }

        [StiSerializable]
        [StiCategory("Map")]
        public bool ShowLegend { get; set; } = true;

        [StiSerializable(StiSerializationVisibility.Class)]
        [StiCategory("Map")]
        public Components.TextFormats.StiFormatService ValueFormat { get; set; } = new Components.TextFormats.StiGeneralFormatService();

        [StiSerializable]
        [StiCategory("Map")]
        public bool ShowBubble { get; set; }

        [StiSerializable]
        [StiCategory("Map")]
        public bool Show3D { get; set; }

        [StiSerializable(StiSerializationVisibility.Class)]
        [StiCategory("Appearance")]
        public StiMapLabels Labels { get; set; } = new StiMapLabels();

        /// <summary>
        /// The data of a dashboard's region map element that the map shows, where it reads from data.
        /// </summary>
        [Browsable(false)]
        public Stimulsoft.Data.Engine.StiDataTable DataTable { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// Returns the brush of the map's back: the back color of its style (a map style of the report that it names,
        /// else its built-in MapStyle), or its Brush where it names a style that is no map style.
        /// </summary>
        public StiBrush GetStyleBackground()
        {
            var style = GetCurrentStyle();
            return style != null ? new StiSolidBrush(style.BackColor) : Brush;
        }

        /// <summary>
        /// The style the map is drawn in: the map style of the report that it names (ComponentStyle, else CustomStyleName),
        /// else its built-in MapStyle; null where the name is of no map style.
        /// </summary>
        internal StiMapStyle GetCurrentStyle()
        {
            var styleName = !string.IsNullOrEmpty(ComponentStyle) ? ComponentStyle : CustomStyleName;
            return string.IsNullOrEmpty(styleName) ? GetMapStyle(MapStyle) : Report?.Styles[styleName] as StiMapStyle;
        }

        /// <summary>
        /// Returns the data of the regions read from MapData (empty when there is none).
        /// </summary>
        public List<StiMapData> GetMapData()
        {
            return string.IsNullOrWhiteSpace(MapData) ? new List<StiMapData>()
                : JsonConvert.DeserializeObject<List<StiMapData>>(MapData) ?? new List<StiMapData>();
        }

        /// <summary>
        /// Returns the default data of a map: one entry a region of its shapes, with the region's key and name and no
        /// value (empty when no map of that name ships).
        /// </summary>
        public static List<StiMapData> GetDefaultMapData(StiReport report, string mapIdent, string language)
        {
            var container = StiMapLoader.LoadResource(report, mapIdent, language);
            return container == null ? new List<StiMapData>()
                : container.Paths.Select(path => new StiMapData(path.Key) { Name = path.EnglishName }).ToList();
        }

        /// <summary>
        /// Sets MapData to the JSON of the data of the regions.
        /// </summary>
        public void SetMapData(List<StiMapData> data)
        {
            MapData = JsonConvert.SerializeObject(data, Formatting.None);
        }
        #endregion

        #region StiComponent override
        public override StiComponentId ComponentId => StiComponentId.StiMap;

        /// <summary>The painter hides the map's border while the mouse is over it.</summary>
        public override bool InvalidateOnMouseOver => true;

        public override string LocalizedName => StiLocalization.Get("Components", "StiMap");

        public override string LocalizedCategory => StiLocalization.Get("Components", "StiMap");

        public override StiToolboxCategory ToolboxCategory => StiToolboxCategory.Components;

        public override int ToolboxPosition => 520;

        public override RectangleD DefaultClientRectangle => new RectangleD(0, 0, 300, 200);

        public override StiComponent CreateNew()
        {
            return new StiMap();
        }
        #endregion

        #region IStiExportImageExtended
        public virtual Image GetImage(ref float zoom)
        {
            return GetImage(ref zoom, StiExportFormat.None);
        }

        public virtual Image GetImage(ref float zoom, StiExportFormat format)
        {
            var painter = StiPainter.GetPainter(GetType(), StiGuiMode.Gdi);
            return painter.GetImage(this, ref zoom, format);
        }

        public override bool IsExportAsImage(StiExportFormat format)
        {
            return true;
        }
        #endregion

        public StiMap() : this(RectangleD.Empty)
        {
        }

        public StiMap(RectangleD rect) : base(rect)
        {
            PlaceOnToolbox = true;
        }
    }
}
