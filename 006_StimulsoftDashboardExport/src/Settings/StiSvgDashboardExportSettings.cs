using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Export;   
using System.Drawing.Design;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Export.Settings
{
    /// <summary>
    /// Defines settings for exported dashboard.
    /// </summary>
    public class StiSvgDashboardExportSettings : StiImageDashboardExportSettings
    {
        #region Properties

        /// <summary>
        /// Gets image type.
        /// </summary>
        public override StiImageType ImageType => StiImageType.Svg;

        /// <summary>
        /// Nullable and hidden from the property grid. Null is a third state that is distinct from
        /// false.
        /// </summary>
        [Browsable(false)] 
        public bool? DesignMode { get; set; }

        /// <summary>
        /// If false and the element has no data, render empty data 'Drag & Drop' message instead of the element content.
        /// </summary>
        [StiCategory("Common")]
        [Description("If false and the element has no data, render empty data 'Drag & Drop' message instead of the element content.")]
        [DisplayName("Render Empty Content")]
        [DefaultValue(true)]
        [TypeConverter(typeof(StiBoolConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiBoolEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public bool RenderEmptyContent { get; set; } = true;

        #endregion

        #region ctor
        /// <summary>
        /// ImageType is fixed to Svg with no setter override. The imageType constructor of the base
        /// class does not apply to this type.
        /// </summary>
        public StiSvgDashboardExportSettings()
        {

        }
        #endregion
    }
}
