using System.Drawing;

namespace Stimulsoft.Report.Dashboard.Styles
{
    /// <summary>
    /// Offers a report cards style to the cards elements by name (Custom): its back, line and series colors.
    /// </summary>
    public class StiCustomCardsElementStyle : StiCardsElementStyle
    {
        #region Properties
        public StiCardsStyle CardsStyle { get; }

        /// <summary>
        /// A custom style is shown by the name of its report style.
        /// </summary>
        public override string LocalizedName => Name;

        protected override Color GalleryBackColor => CardsStyle.BackColor;

        protected override Color GalleryLineColor => CardsStyle.LineColor;

        protected override Color[] GallerySeriesColors => CardsStyle.SeriesColors ?? new Color[0];

        public override Color LineColor => CardsStyle.LineColor;

        public override Color CellBackColor => CardsStyle.BackColor;

        public override Color CellForeColor => CardsStyle.ForeColor;
        #endregion

        #region Methods
        public override void SetStyleToComponent(Stimulsoft.Report.Components.StiComponent component)
        {
            var element = component as IStiCardsElement;
            if (element == null) return;

            element.Style = StiElementStyleIdent.Custom;
            element.CustomStyleName = Name;
        }
        #endregion

        public StiCustomCardsElementStyle(StiCardsStyle cardsStyle) : base(StiElementStyleIdent.Custom)
        {
            CardsStyle = cardsStyle;
            Name = cardsStyle.Name;
        }
    }
}
