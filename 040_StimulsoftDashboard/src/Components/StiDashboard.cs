using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Linq;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Drawing.Design;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Helpers;
using Stimulsoft.Dashboard.Components.Design;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Painters;
using Stimulsoft.Report.Surface;

namespace Stimulsoft.Dashboard.Components
{
    /// <summary>
    /// The dashboard page: a page of the report whose components are the dashboard's elements, laid
    /// out on the page as they are placed (no bands). Its style colors the elements that take the
    /// dashboard's style (StiElementStyleIdent.Auto); the selections of its filter elements and the
    /// values of its cross-filtering elements filter the data of the other elements (GetUserFilters).
    /// </summary>
    [StiGdiPainter("Stimulsoft.Dashboard.Drawing.Painters.StiDashboardElementGdiPainter, Stimulsoft.Dashboard.Drawing, Version=" + StiOptions.Engine.AssemblyVersion + ", Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [Stimulsoft.Report.Components.Design.StiDesigner("Stimulsoft.Dashboard.Design.Designers.StiDashboardDesigner, Stimulsoft.Dashboard.Design")]
    public class StiDashboard :
        Stimulsoft.Report.Components.StiDashboard,
        IStiDashboard,
        IStiDashboardWatermark,
        IStiElementKey
    {
        #region IStiJsonReportObject
        public override JObject SaveToJsonObject(StiJsonSaveMode mode)
        {
            var jObject = base.SaveToJsonObject(mode);

            jObject.AddPropertyEnum(nameof(Style), Style, StiElementStyleIdent.Blue);
            jObject.AddPropertyStringNullOrEmpty(nameof(CustomStyleName), CustomStyleName);
            jObject.AddPropertyEnum(nameof(ContentAlignment), ContentAlignment, StiDashboardContentAlignment.Left);
            jObject.AddPropertyColor(nameof(BackColor), BackColor, Color.Transparent);
            jObject.AddPropertyInt(nameof(DeviceWidth), DeviceWidth);
            jObject.AddPropertyStringNullOrEmpty(nameof(WatermarkStyle), WatermarkStyle);

            if (DashboardWatermark != null && !DashboardWatermark.IsDefault)
                jObject.AddPropertyJObject(nameof(DashboardWatermark), DashboardWatermark.SaveToJsonObject(mode));

            return jObject;
        }

        public override void LoadFromJsonObject(JObject jObject)
        {
            base.LoadFromJsonObject(jObject);

            foreach (var property in jObject.Properties())
            {
                switch (property.Name)
                {
                    case nameof(Style):
                        Style = property.DeserializeEnum<StiElementStyleIdent>();
                        break;

                    case nameof(CustomStyleName):
                        CustomStyleName = property.DeserializeString();
                        break;

                    case nameof(ContentAlignment):
                        ContentAlignment = property.DeserializeEnum<StiDashboardContentAlignment>();
                        break;

                    case nameof(BackColor):
                        BackColor = property.DeserializeColor();
                        break;

                    case nameof(DeviceWidth):
                        DeviceWidth = property.DeserializeInt();
                        break;

                    case nameof(WatermarkStyle):
                        WatermarkStyle = property.DeserializeString();
                        break;

                    case nameof(DashboardWatermark):
                        DashboardWatermark.LoadFromJsonObject((JObject)property.Value);
                        break;
                }
            }
        }
        #endregion

        #region ICloneable
        public override object Clone(bool cloneProperties, bool cloneComponents)
        {
            var dashboard = (StiDashboard)base.Clone(cloneProperties, cloneComponents);
            dashboard.DashboardWatermark = DashboardWatermark?.Clone() as StiAdvancedWatermark;
            return dashboard;
        }
        #endregion

        #region IStiDashboard
        /// <summary>
        /// Returns the filters that the other elements of the dashboard set on the data of the element:
        /// the selections of its filter elements and the user filters of its cross-filtering elements.
        /// A filter element takes only those of its parent filter element (the viewer loads a filter's items once, and
        /// again when its parent's pick changes).
        /// The element's own filters do not filter it, nor the filters of elements of another group, nor those on a
        /// column of data that the element does not use (the data of a rule's path "Source.Column").
        /// </summary>
        public List<StiDataFilterRule> GetUserFilters(IStiElement element)
        {
            var group = element?.GetGroup();
            var dataNames = element?.RetrieveUsedDataNames(null) ?? new List<string>();

            return GetElements(true)
                .Where(e => e != element)
                .Where(e => !(element is IStiFilterElement filter) || e.Key == filter.GetParentKey())
                .Where(e => !(e is IStiCrossFiltering crossFiltering) || crossFiltering.CrossFiltering)
                .Where(e => e.GetGroup() == group || e.GetGroup() == null)
                .OfType<IStiUserFilters>()
                .Where(e => e.UserFilters != null)
                .SelectMany(e => e.UserFilters)
                .Where(f => f != null && !string.IsNullOrEmpty(f.Path) && dataNames.Contains(StiUsedDataHelper.GetDataName(f.Path)))
                .ToList();
        }

        public void InvokeRefreshing()
        {
            Refreshing?.Invoke(this, System.EventArgs.Empty);
        }

        public void InvokeBeginRender()
        {
            BeginRender?.Invoke(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Occurs when the dashboard is refreshed (its data read again).
        /// </summary>
        public event System.EventHandler Refreshing;

        /// <summary>
        /// Occurs when the dashboard begins to render (to be viewed or exported).
        /// </summary>
        public event System.EventHandler BeginRender;

        [StiSerializable]
        [DefaultValue(StiDashboardContentAlignment.Left)]
        [StiCategory("Appearance")]
        [TypeConverter(typeof(StiEnumConverter))]
        [Description("Gets or sets the alignment of the content of the dashboard in the viewer.")]
        public StiDashboardContentAlignment ContentAlignment { get; set; } = StiDashboardContentAlignment.Left;
        #endregion

        #region IStiPanel
        /// <summary>
        /// Returns the elements of the dashboard: with nested, also those of its panels. With a group,
        /// only the elements of that group; without one, the elements of no group.
        /// </summary>
        public List<IStiElement> GetElements()
        {
            return GetElements(false);
        }

        public List<IStiElement> GetElements(bool nested, string group = null)
        {
            var elements = (nested ? GetComponents() : Components).ToList()
                .OfType<IStiElement>();

            if (group != null)
                return elements.Where(e => e.GetGroup() == group).ToList();

            return elements
                .Where(e => !(e is IStiGroupElement) || e.GetGroup() == null)
                .ToList();
        }

        public List<IStiMeter> GetMeters(bool nested, string group = null)
        {
            return GetElements(nested, group).SelectMany(e => e.GetMeters()).ToList();
        }
        #endregion

        #region IStiElement
        public List<IStiMeter> GetMeters()
        {
            return GetMeters(true);
        }

        public List<IStiMeter> FetchAllMeters()
        {
            return GetMeters(true);
        }

        public List<string> RetrieveUsedDataNames(string group)
        {
            return GetElements(true, group)
                .SelectMany(e => e.RetrieveUsedDataNames(group) ?? new List<string>())
                .Distinct()
                .ToList();
        }

        public IStiAppDictionary GetDictionary()
        {
            return Report?.Dictionary;
        }

        public IEnumerable<IStiAppDataSource> GetDataSources(IEnumerable<string> dataNames)
        {
            return StiDataSourcePicker.Fetch(this, null, dataNames, GetDictionary()?.FetchDataSources());
        }

        [Browsable(false)]
        public IStiDashboard Dashboard => this;

        [Browsable(false)]
        public bool IsDefined => true;

        [Browsable(false)]
        public bool IsQuerable => false;

        [Browsable(false)]
        public string Key
        {
            get
            {
                return Guid;
            }
            set
            {
                Guid = value;
            }
        }

        [Browsable(false)]
        public bool AllowRefreshControl { get; set; }

        public void InvokeRefreshControl(string propertyName)
        {
            if (AllowRefreshControl && Report != null && !Report.IsExporting)
                Report.InvokeRefreshControl(this, propertyName);
        }
        #endregion

        #region IStiDashboardElementStyle
        private StiElementStyleIdent style = StiElementStyleIdent.Blue;
        [StiSerializable]
        [DefaultValue(StiElementStyleIdent.Blue)]
        [StiCategory("Appearance")]
        [TypeConverter(typeof(StiElementStyleConverter))]
        [Description("Specifies the visual style of the dashboard and of its elements that take it.")]
        public StiElementStyleIdent Style
        {
            get
            {
                return style;
            }
            set
            {
                style = value;

                if (value != StiElementStyleIdent.Custom)
                    CustomStyleName = string.Empty;
            }
        }

        [StiSerializable]
        [DefaultValue("")]
        [Browsable(false)]
        public string CustomStyleName { get; set; } = string.Empty;
        #endregion

        #region IStiBackColor
        /// <summary>
        /// Transparent takes the background color of the dashboard's style.
        /// </summary>
        [StiSerializable]
        [StiCategory("Appearance")]
        [TypeConverter(typeof(StiExpressionColorConverter))]
        [DefaultValue(typeof(Color), "Transparent")]
        [Description("The background color of the dashboard.")]
        public Color BackColor { get; set; } = Color.Transparent;
        #endregion

        #region IStiDashboardWatermark
        [StiSerializable(StiSerializationVisibility.Class)]
        [Browsable(false)]
        public StiAdvancedWatermark DashboardWatermark { get; set; } = new StiAdvancedWatermark();

        [StiSerializable]
        [DefaultValue("")]
        [Browsable(false)]
        public string WatermarkStyle { get; set; } = string.Empty;

        public IStiApp GetApp()
        {
            return Report;
        }
        #endregion

        #region IStiSurface
        /// <summary>
        /// The elements that do not lie on the page (their rectangle is outside of it).
        /// </summary>
        public List<StiComponent> GetUnplacedElements()
        {
            var rect = new RectangleD(0, 0, Width, Height);
            return Components.ToList()
                .Where(c => c is IStiElement && !rect.IntersectsWith(c.ClientRectangle))
                .ToList();
        }

        public void SwitchSurfaceViewMode(StiSurfaceViewMode value)
        {
            SurfaceViewMode = value;
        }

        public void RemoveMobileSurface()
        {
            SurfaceViewMode = StiSurfaceViewMode.Desktop;
            DeviceWidth = 0;
        }

        /// <summary>
        /// The width of the device the mobile surface of the dashboard is made for; 0 without one.
        /// </summary>
        [StiSerializable]
        [DefaultValue(0)]
        [Browsable(false)]
        public int DeviceWidth { get; set; }

        [Browsable(false)]
        public bool IsMobileSurfacePresent => DeviceWidth > 0;

        [Browsable(false)]
        public bool IsMobileSurfaceSelected => IsMobileSurfacePresent && SurfaceViewMode == StiSurfaceViewMode.Mobile;

        [Browsable(false)]
        public bool IsDesktopSurfaceSelected => !IsMobileSurfaceSelected;

        private StiSurfaceViewMode SurfaceViewMode { get; set; } = StiSurfaceViewMode.Desktop;

        /// <summary>
        /// The view of the dashboard that is shown: the mobile one where its mobile surface is selected.
        /// </summary>
        [Browsable(false)]
        public StiDashboardViewMode DashboardViewMode => IsMobileSurfaceSelected ? StiDashboardViewMode.Mobile : StiDashboardViewMode.Desktop;

        /// <summary>
        /// The viewer shows no tab for the dashboard (one that is opened only by a drill-down).
        /// </summary>
        [Browsable(false)]
        public bool SkipDashboard { get; set; }
        #endregion

        #region Properties
        [Browsable(false)]
        public override string LocalizedName => Loc.Get("Components", "StiDashboard");
        #endregion

        public StiDashboard()
            : this(null)
        {
        }

        public StiDashboard(StiReport report)
            : base(report)
        {
        }
    }
}
