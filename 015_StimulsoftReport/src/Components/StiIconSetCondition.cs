using System.Drawing;

namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// An icon set condition of a component: the icons of a set (up to five items, each with its range of the values
    /// of the column) and where the icon stands in the component, as the web designers set it.
    /// </summary>
    public class StiIconSetCondition : StiBaseCondition
    {
        public StiIconSet IconSet { get; set; }
        public ContentAlignment ContentAlignment { get; set; }
        public StiIconSetItem IconSetItem1 { get; set; }
        public StiIconSetItem IconSetItem2 { get; set; }
        public StiIconSetItem IconSetItem3 { get; set; }
        public StiIconSetItem IconSetItem4 { get; set; }
        public StiIconSetItem IconSetItem5 { get; set; }

        public StiIconSetCondition(string column, StiIconSet iconSet, ContentAlignment contentAlignment,
            StiIconSetItem iconSetItem1, StiIconSetItem iconSetItem2, StiIconSetItem iconSetItem3, StiIconSetItem iconSetItem4, StiIconSetItem iconSetItem5)
        {
            this.Column = column;
            this.IconSet = iconSet;
            this.ContentAlignment = contentAlignment;
            this.IconSetItem1 = iconSetItem1;
            this.IconSetItem2 = iconSetItem2;
            this.IconSetItem3 = iconSetItem3;
            this.IconSetItem4 = iconSetItem4;
            this.IconSetItem5 = iconSetItem5;
        }
    }
}
