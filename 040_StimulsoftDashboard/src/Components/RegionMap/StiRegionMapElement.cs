using System.ComponentModel;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Components.RegionMap
{
    /// <summary>
    /// The region map element.
    /// </summary>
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
    }
}
