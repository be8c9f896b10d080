using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Stimulsoft.Base.Meters;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Dashboard.Components.RegionMap
{
    /// <summary>
    /// The region map element.
    /// </summary>
    [Stimulsoft.Dashboard.Visualizers.StiGdiVisualizer("Stimulsoft.Dashboard.Viewer.Visualizers.StiRegionMapElementVisualizer, Stimulsoft.Dashboard.Viewer, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [StiGdiPainter("Stimulsoft.Dashboard.Drawing.Painters.StiRegionMapElementGdiPainter, Stimulsoft.Dashboard.Drawing, Version=" + Stimulsoft.Report.StiOptions.Engine.AssemblyVersion + ", Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [Stimulsoft.Report.Components.Design.StiDesigner("Stimulsoft.Dashboard.Design.Designers.StiRegionMapElementDesigner, Stimulsoft.Dashboard.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    [Stimulsoft.Dashboard.Export.StiExportTool("Stimulsoft.Dashboard.Export.Tools.StiRegionMapElementExportTool, Stimulsoft.Dashboard.Export, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
    public class StiRegionMapElement : StiElement, IStiRegionMapElement
    {
        #region IStiDashboardElementStyle
        private StiElementStyleIdent style = StiElementStyleIdent.Auto;
        /// <summary>
        /// The style of the element: a built-in one, its dashboard's (Auto) or the report style that CustomStyleName
        /// names (Custom). A built-in style drops the custom name.
        /// </summary>
        [StiSerializable]
        [DefaultValue(StiElementStyleIdent.Auto)]
        [Browsable(false)]
        public StiElementStyleIdent Style
        {
            get
            {
                return this.style;
            }
            set
            {
                this.style = value;
                if (value != StiElementStyleIdent.Custom)
                    this.CustomStyleName = string.Empty;
            }
        }

        [StiSerializable]
        [DefaultValue("")]
        [Browsable(false)]
        public string CustomStyleName { get; set; } = string.Empty;
        #endregion

        #region IStiRegionMapElement
        [StiSerializable]
        [DefaultValue("")]
        [Browsable(false)]
        public string MapIdent { get; set; } = string.Empty;
        #endregion

        /// <summary>
        /// Where the values of the map's regions come from: entered by hand or bound data columns.
        /// </summary>
        [StiSerializable]
        [DefaultValue(Stimulsoft.Report.Maps.StiMapSource.Manual)]
        [Browsable(false)]
        public Stimulsoft.Report.Maps.StiMapSource DataFrom { get; set; } = Stimulsoft.Report.Maps.StiMapSource.Manual;

        /// <summary>
        /// How the map colors its regions and what its tooltips total.
        /// </summary>
        public Stimulsoft.Report.Maps.StiMapType MapType { get; set; } = Stimulsoft.Report.Maps.StiMapType.Individual;

        /// <summary>
        /// The language of the regions' names.
        /// </summary>
        public string Language { get; set; } = "en";

        /// <summary>
        /// Whether the regions show their values, and zero values too.
        /// </summary>
        public bool ShowValue { get; set; } = true;

        public bool ShowZeros { get; set; } = true;

        /// <summary>
        /// Whether the values are drawn as bubbles, the regions' color for each region and the map in 3D.
        /// </summary>
        public bool ShowBubble { get; set; }

        public bool ColorEach { get; set; } = true;

        public bool Show3D { get; set; }

        /// <summary>
        /// Which name of the regions is shown.
        /// </summary>
        public Stimulsoft.Report.Maps.StiDisplayNameType ShowName { get; set; } = Stimulsoft.Report.Maps.StiDisplayNameType.Short;

        /// <summary>
        /// The typed data of the regions as JSON (a list of StiMapData), where the data is not read from columns.
        /// </summary>
        public string MapData { get; set; }

        /// <summary>
        /// The font of the regions' labels and their colors.
        /// </summary>
        public System.Drawing.Font Font { get; set; } = new System.Drawing.Font("Arial", 8);

        public Stimulsoft.Report.Maps.StiMapLabels Labels { get; set; } = new Stimulsoft.Report.Maps.StiMapLabels();

        /// <summary>
        /// The format of the regions' values.
        /// </summary>
        public Stimulsoft.Report.Components.TextFormats.StiFormatService ValueFormat { get; set; } = new Stimulsoft.Report.Components.TextFormats.StiGeneralFormatService();

        /// <summary>
        /// What hovering and clicking a region does in the viewer.
        /// </summary>
        [Browsable(false)]
        public IStiDashboardInteraction DashboardInteraction { get; set; } = new Stimulsoft.Dashboard.Interactions.StiRegionMapDashboardInteraction();

        /// <summary>
        /// The regions picked in the viewer, as the rules that filter the other elements.
        /// </summary>
        [Browsable(false)]
        public List<Stimulsoft.Data.Engine.StiDataFilterRule> UserFilters { get; set; } = new List<Stimulsoft.Data.Engine.StiDataFilterRule>();

        #region Meters
        /// <summary>
        /// The meters of the map's data: the key that names a region, its name, value, group and color (each null where not set).
        /// </summary>
        [StiSerializable(StiSerializationVisibility.Class)]
        [Browsable(false)]
        public StiKeyMapMeter KeyMeter { get; set; }

        [StiSerializable(StiSerializationVisibility.Class)]
        [Browsable(false)]
        public StiNameMapMeter NameMeter { get; set; }

        [StiSerializable(StiSerializationVisibility.Class)]
        [Browsable(false)]
        public StiValueMapMeter ValueMeter { get; set; }

        [StiSerializable(StiSerializationVisibility.Class)]
        [Browsable(false)]
        public StiGroupMapMeter GroupMeter { get; set; }

        [StiSerializable(StiSerializationVisibility.Class)]
        [Browsable(false)]
        public StiColorMapMeter ColorMeter { get; set; }
        #endregion

        #region Methods
        /// <summary>
        /// The copy gets copies of the meters, so it shares none with this element.
        /// </summary>
        public override object Clone(bool cloneProperties)
        {
            var element = (StiRegionMapElement)base.Clone(cloneProperties);
            element.KeyMeter = KeyMeter?.Clone() as StiKeyMapMeter;
            element.NameMeter = NameMeter?.Clone() as StiNameMapMeter;
            element.ValueMeter = ValueMeter?.Clone() as StiValueMapMeter;
            element.GroupMeter = GroupMeter?.Clone() as StiGroupMapMeter;
            element.ColorMeter = ColorMeter?.Clone() as StiColorMapMeter;
            return element;
        }

        public override List<IStiMeter> FetchAllMeters() => GetMeters();

        public override List<string> RetrieveUsedDataNames() => Stimulsoft.Data.Helpers.StiUsedDataHelper.GetMany(GetMeters());

        /// <summary>
        /// The meters that are set, in a new list.
        /// </summary>
        public override List<IStiMeter> GetMeters()
        {
            return new IStiMeter[] { KeyMeter, NameMeter, ValueMeter, GroupMeter, ColorMeter }.Where(m => m != null).ToList();
        }
        #endregion
    }
}
