using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Painters;

namespace Stimulsoft.Dashboard.Components.RegionMap
{
    /// <summary>
    /// The region map element.
    /// </summary>
    [StiGdiPainter("Stimulsoft.Dashboard.Drawing.Painters.StiRegionMapElementGdiPainter, Stimulsoft.Dashboard.Drawing, Version=" + Stimulsoft.Report.StiOptions.Engine.AssemblyVersion + ", Culture=neutral, PublicKeyToken=ebe6666cba19647a")]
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
    }
}
