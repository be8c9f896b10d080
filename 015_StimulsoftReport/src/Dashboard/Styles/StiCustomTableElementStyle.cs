using System.Drawing;

namespace Stimulsoft.Report.Dashboard.Styles
{
    /// <summary>
    /// A table style of the report offered to the table elements of a dashboard: an element takes it by its name
    /// (Custom, with the style's name as its CustomStyleName).
    /// </summary>
    public class StiCustomTableElementStyle : StiTableElementStyle
    {
        #region Properties
        public StiTableStyle TableStyle { get; }

        /// <summary>
        /// A custom style is shown by the name of its report style.
        /// </summary>
        public override string LocalizedName => Name;
        #endregion

        #region Methods
        /// <summary>
        /// A table element takes the style by its name.
        /// </summary>
        public override void SetStyleToComponent(Stimulsoft.Report.Components.StiComponent component)
        {
            var element = component as IStiTableElement;
            if (element == null) return;

            element.Style = StiElementStyleIdent.Custom;
            element.CustomStyleName = Name;
        }

        /// <summary>
        /// Draws the tile of the style in a gallery: the report table style's preview.
        /// </summary>
        public override void DrawStyleForGallery(Graphics g, Rectangle rect)
        {
            TableStyle.DrawStyle(g, rect, false, false);
        }
        #endregion

        public StiCustomTableElementStyle(StiTableStyle tableStyle) : base(StiElementStyleIdent.Custom)
        {
            TableStyle = tableStyle;
            Name = tableStyle.Name;
        }
    }
}
