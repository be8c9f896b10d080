using System.Drawing;

namespace Stimulsoft.Report.Dashboard.Styles
{
    /// <summary>
    /// Offers a report progress style to the progress elements by name (Custom): its track, band, text and back colors.
    /// </summary>
    public class StiCustomProgressElementStyle : StiProgressElementStyle
    {
        #region Properties
        public StiProgressStyle ProgressStyle { get; }

        /// <summary>
        /// A custom style is shown by the name of its report style.
        /// </summary>
        public override string LocalizedName => Name;

        protected override Color GalleryTrackColor => ProgressStyle.TrackColor;

        protected override Color GalleryBandColor => ProgressStyle.BandColor;

        protected override Color GalleryForeColor => ProgressStyle.ForeColor;

        protected override Color GalleryBackColor => ProgressStyle.BackColor;
        #endregion

        #region Methods
        public override void SetStyleToComponent(Stimulsoft.Report.Components.StiComponent component)
        {
            var element = component as IStiProgressElement;
            if (element == null) return;

            element.Style = StiElementStyleIdent.Custom;
            element.CustomStyleName = Name;
        }
        #endregion

        public StiCustomProgressElementStyle(StiProgressStyle progressStyle) : base(StiElementStyleIdent.Custom)
        {
            ProgressStyle = progressStyle;
            Name = progressStyle.Name;
        }
    }
}
