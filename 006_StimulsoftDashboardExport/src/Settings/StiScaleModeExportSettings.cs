/*
 * Intermediate abstract base that adds ScaleMode to dashboard export settings. The Excel, HTML,
 * image and PDF settings derive from it, while the data settings derive directly from
 * StiDashboardExportSettings and have no scale mode.
 */
using System;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dashboard;
using System.Drawing.Design;
using System.ComponentModel;


namespace Stimulsoft.Dashboard.Export.Settings
{
    public abstract class StiScaleModeExportSettings : StiDashboardExportSettings, IStiDashboardScaleMode
    {
        #region IStiDashboardScaleMode
        /// <summary>
        /// Virtual so that a subclass can change the default; the PDF settings override it with
        /// Viewport.
        /// </summary>
        [StiCategory("Common")]
        [Description("Specifies the scaling mode of the dashboard content.")]
        [DisplayName("Scale Mode")]
        [DefaultValue(StiDashboardScaleMode.Standard)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public virtual StiDashboardScaleMode ScaleMode { get; set; } = StiDashboardScaleMode.Standard;
        #endregion

        #region ctor
        /// <summary>
        /// Protected, so only concrete format settings can be created.
        /// </summary>
        protected StiScaleModeExportSettings()
        {
        }
        #endregion
    }
}
