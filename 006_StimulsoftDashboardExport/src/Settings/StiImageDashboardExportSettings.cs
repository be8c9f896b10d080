/*
 * Settings for exporting a dashboard as an image. Format is Image, and ImageType picks the image
 * type, Png unless a caller sets it or passes one to the constructor. Width and Height request an
 * output size, and each setter clamps it to MaxWidth or MaxHeight at the moment it is assigned.
 * RenderSinglePage is overridden, and the constructor sets it to true so that image exports
 * default to a single page. Scale has an initial value of 100, and ScaleMode is inherited.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Dashboard.Export;
using Stimulsoft.Report.Export;
using System.Drawing.Design;
using System;
using System.ComponentModel;

namespace Stimulsoft.Dashboard.Export.Settings
{
    /// <summary>
    /// Defines settings for exported dashboard.
    /// </summary>
    public class StiImageDashboardExportSettings : StiScaleModeExportSettings, IStiSizeExportSettings, IStiImageDashboardExportSettings
    {
        #region Properties

        /// <summary>
        /// Export format.
        /// </summary>
        public override StiDashboardExportFormat Format => StiDashboardExportFormat.Image;

        /// <summary>
        /// Hidden from the property grid. It starts at 0 and is meant to be assigned by code.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(0d)]
        public double Width
        {
            get { return width; }
            // The clamp uses the MaxWidth in effect at assignment: with the default 10000, setting
            // 12000 stores 10000. Raising MaxWidth later does not restore 12000, so set MaxWidth
            // before Width.
            set { this.width = Math.Min(value, this.MaxWidth); }
        }
        private double width;

        /// <summary>
        /// Behaves like Width, but against MaxHeight.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(0d)]
        public double Height
        {
            get { return this.height; }
            // With the default MaxHeight of 10000, assigning 15000 stores 10000; a value at or
            // below the cap is kept as given.
            set { this.height = Math.Min(value, this.MaxHeight); }
        }
        private double height;


        /// <summary>
        /// The override only changes the advertised default to true; the auto-property itself
        /// starts false, so the constructor has to assign it.
        /// </summary>
        [DefaultValue(true)]
        public override bool RenderSinglePage { get; set; }

        /// <summary>
        /// Image type.
        /// </summary>
        [StiCategory("Common")]
        [Description("Specifies the type of exported images.")]
        [DisplayName("Image Type")]
        [DefaultValue(StiImageType.Png)]
        [TypeConverter(typeof(StiEnumConverter))]
        [Editor("Stimulsoft.Base.Drawing.Design.StiEnumEditor, Stimulsoft.Report.Design, Version=2026.1.6.0, Culture=neutral, PublicKeyToken=ebe6666cba19647a", typeof(UITypeEditor))]
        public virtual StiImageType ImageType { get; set; } = StiImageType.Png;

        /// <summary>
        /// Indicates the maximal width of an image in pixels.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(10000d)]
        public double MaxWidth { get; set; } = 10000;

        /// <summary>
        /// Indicates the maximal height of an image in pixels.
        /// </summary>
        [Browsable(false)]
        [DefaultValue(10000d)]
        public double MaxHeight { get; set; } = 10000;

        /// <summary>
        /// Gets or sets the value indicated a scaling of the report.
        /// </summary>
        [StiCategory("Common")]
        [Description("The scale of an exported document.")]
        [DefaultValue(100)]
        public int Scale { get; set; } = 100;

        #endregion

        #region ctor
        /// <summary>
        /// Runs after the property initializers, so MaxWidth and MaxHeight are already 10000 here.
        /// </summary>
        public StiImageDashboardExportSettings()
        {
            // Without this line RenderSinglePage would be false even though its DefaultValue says
            // true.
            RenderSinglePage = true;
        }

        /// <summary>
        /// Runs the parameterless constructor first, so RenderSinglePage is already true when
        /// ImageType replaces the Png default.
        /// </summary>
        public StiImageDashboardExportSettings(StiImageType imageType) : this()
        {
            this.ImageType = imageType;
        }
        #endregion

        #region IStiDashboardExportSettings
        /// <summary>
        /// Forwards to the inherited OpenAfterExport, like the other settings classes.
        /// </summary>
        bool IStiDashboardExportSettings.OpenAfterExport
        {
            get { return OpenAfterExport; }
            set { OpenAfterExport = value; }
        }
        #endregion
    }
}
