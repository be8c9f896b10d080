using System.Drawing;

namespace Stimulsoft.Report.Dashboard.Styles
{
    /// <summary>
    /// Offers a report cross-tab style to the pivot table elements by name (Custom): its headers take the cross-tab style's color.
    /// </summary>
    public class StiCustomPivotElementStyle : StiPivotElementStyle
    {
        #region Properties
        public StiCrossTabStyle CrossTabStyle { get; }

        /// <summary>
        /// A custom style is shown by the name of its report style.
        /// </summary>
        public override string LocalizedName => Name;

        protected override Color GalleryHeaderColor => CrossTabStyle.Color;

        protected override Color GalleryCellColor => Color.White;
        #endregion

        #region Methods
        public override void SetStyleToComponent(Stimulsoft.Report.Components.StiComponent component)
        {
            var element = component as IStiPivotTableElement;
            if (element == null) return;

            element.Style = StiElementStyleIdent.Custom;
            element.CustomStyleName = Name;
        }
        #endregion

        public StiCustomPivotElementStyle(StiCrossTabStyle crossTabStyle) : base(StiElementStyleIdent.Custom)
        {
            CrossTabStyle = crossTabStyle;
            Name = crossTabStyle.Name;
        }
    }
}
