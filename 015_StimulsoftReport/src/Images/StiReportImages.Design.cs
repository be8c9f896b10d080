using System.Drawing;
using Stimulsoft.Base;

namespace Stimulsoft.Report.Images
{
    /// <summary>
    /// Images of the designer: the components of the toolbox, the text formats, the tabs of the property grid and the styles.
    /// </summary>
    public static partial class StiReportImages
    {
        #region Methods
        /// <summary>
        /// Returns the image of the toolbox item of the component (or element) type of the name.
        /// </summary>
        public static Image GetToolboxImage(string name, StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
            GetImage($"Toolbox.{name}", size, allowCache);
        #endregion

        #region Components
        public static class Components
        {
            public static Image BarCode(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.BarCode", size, allowCache);

            public static Image ButtonElement(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.ButtonElement", size, allowCache);

            public static Image CardsElement(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.CardsElement", size, allowCache);

            public static Image CatBands(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.CatBands", size, allowCache);

            public static Image CatComponents(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.CatComponents", size, allowCache);

            public static Image CatCrossBands(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.CatCrossBands", size, allowCache);

            public static Image CatSignatures(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.CatSignatures", size, allowCache);

            public static Image Chart(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.Chart", size, allowCache);

            public static Image ChartElement(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.ChartElement", size, allowCache);

            public static Image CheckBox(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.CheckBox", size, allowCache);

            public static Image ChildBand(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.ChildBand", size, allowCache);

            public static Image ColumnFooterBand(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.ColumnFooterBand", size, allowCache);

            public static Image ColumnHeaderBand(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.ColumnHeaderBand", size, allowCache);

            public static Image Component(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.Component", size, allowCache);

            public static Image CrossTab(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.CrossTab", size, allowCache);

            public static Image Dashboard(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.Dashboard", size, allowCache);

            public static Image DataBand(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.DataBand", size, allowCache);

            public static Image EmptyBand(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.EmptyBand", size, allowCache);

            public static Image FooterBand(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.FooterBand", size, allowCache);

            public static Image Form(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.Form", size, allowCache);

            public static Image Gauge(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.Gauge", size, allowCache);

            public static Image GroupFooterBand(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.GroupFooterBand", size, allowCache);

            public static Image GroupHeaderBand(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.GroupHeaderBand", size, allowCache);

            public static Image HeaderBand(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.HeaderBand", size, allowCache);

            public static Image HierarchicalBand(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.HierarchicalBand", size, allowCache);

            public static Image Image(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.Image", size, allowCache);

            public static Image IndicatorElement(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.IndicatorElement", size, allowCache);

            public static Image Map(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.Map", size, allowCache);

            public static Image OverlayBand(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.OverlayBand", size, allowCache);

            public static Image Page(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.Page", size, allowCache);

            public static Image PageFooterBand(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.PageFooterBand", size, allowCache);

            public static Image PageHeaderBand(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.PageHeaderBand", size, allowCache);

            public static Image Panel(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.Panel", size, allowCache);

            public static Image PivotTableElement(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.PivotTableElement", size, allowCache);

            public static Image ProgressElement(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.ProgressElement", size, allowCache);

            public static Image ReportSummaryBand(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.ReportSummaryBand", size, allowCache);

            public static Image ReportTitleBand(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.ReportTitleBand", size, allowCache);

            public static Image RichText(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.RichText", size, allowCache);

            public static Image Screen(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.Screen", size, allowCache);

            public static Image Shape(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.Shape", size, allowCache);

            public static Image Table(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.Table", size, allowCache);

            public static Image Text(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.Text", size, allowCache);

            public static Image ToolBox(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.ToolBox", size, allowCache);

            public static Image VerticalLinePrimitive(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Components.VerticalLinePrimitive", size, allowCache);
        }
        #endregion

        #region Formats
        public static class Formats
        {
            public static Image Boolean(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Formats.Boolean", size, allowCache);

            public static Image Currency(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Formats.Currency", size, allowCache);

            public static Image Date(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Formats.Date", size, allowCache);

            public static Image DateAndTime(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Formats.DateAndTime", size, allowCache);

            public static Image General(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Formats.General", size, allowCache);

            public static Image Number(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Formats.Number", size, allowCache);

            public static Image Percentage(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Formats.Percentage", size, allowCache);

            public static Image Time(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Formats.Time", size, allowCache);
        }
        #endregion

        #region PropertyGrid
        public static class PropertyGrid
        {
            public static Image Alphabetical(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("PropertyGrid.Alphabetical", size, allowCache);

            public static Image Categorized(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("PropertyGrid.Categorized", size, allowCache);

            public static Image Events(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("PropertyGrid.Events", size, allowCache);

            public static Image Properties(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("PropertyGrid.Properties", size, allowCache);
        }
        #endregion

        #region Styles
        public static class Styles
        {
            public static Image Style(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Styles.Style", size, allowCache);

            public static Image Watermark(StiImageSize size = StiImageSize.Normal, bool allowCache = true) =>
                GetImage("Styles.Watermark", size, allowCache);
        }
        #endregion
    }
}
