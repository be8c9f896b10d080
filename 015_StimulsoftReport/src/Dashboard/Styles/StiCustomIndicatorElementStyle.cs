using System.Drawing;

namespace Stimulsoft.Report.Dashboard.Styles
{
    /// <summary>
    /// Offers a report indicator style to the indicator elements by name (Custom): a rising value takes its positive color.
    /// </summary>
    public class StiCustomIndicatorElementStyle : StiIndicatorElementStyle
    {
        #region Properties
        public StiIndicatorStyle IndicatorStyle { get; }

        /// <summary>
        /// A custom style is shown by the name of its report style.
        /// </summary>
        public override string LocalizedName => Name;

        protected override Color GalleryPositiveColor => IndicatorStyle.PositiveColor;
        #endregion

        #region Methods
        public override void SetStyleToComponent(Stimulsoft.Report.Components.StiComponent component)
        {
            var element = component as IStiIndicatorElement;
            if (element == null) return;

            element.Style = StiElementStyleIdent.Custom;
            element.CustomStyleName = Name;
        }
        #endregion

        public StiCustomIndicatorElementStyle(StiIndicatorStyle indicatorStyle) : base(StiElementStyleIdent.Custom)
        {
            IndicatorStyle = indicatorStyle;
            Name = indicatorStyle.Name;
        }
    }
}
