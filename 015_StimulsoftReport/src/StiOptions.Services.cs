#region Using directives
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.Export;
using Stimulsoft.Report.Viewer;
#endregion

namespace Stimulsoft.Report
{
    public static partial class StiOptions
    {
        /// <summary>
        /// The services that the engine, the viewers and the designers list.
        /// </summary>
        public static partial class Services
        {
            /// <summary>
            /// Gets or sets whether the designers' toolboxes offer the signature component.
            /// </summary>
            public static bool AllowSignature { get; set; } = true;

            /// <summary>
            /// Gets the export services that the export menus of the viewers and the designer
            /// list (an image or data format of its own is exported through the image or data
            /// service, whose settings choose the format).
            /// </summary>
            public static List<StiExportService> Exports { get; } = new List<StiExportService>
            {
                new StiPdfExportService(),
                new StiXpsExportService(),
                new StiPowerPointExportService(),
                new StiWordExportService(),
                new StiRtfExportService(),
                new StiOdtExportService(),
                new StiExcelExportService(),
                new StiExcel2007ExportService(),
                new StiExcelXmlExportService(),
                new StiOdsExportService(),
                new StiHtmlExportService(),
                new StiHtml5ExportService(),
                new StiMhtExportService(),
                new StiTxtExportService(),
                new StiDataExportService(),
                new StiCsvExportService(),
                new StiDbfExportService(),
                new StiDifExportService(),
                new StiSylkExportService(),
                new StiXmlExportService(),
                new StiJsonExportService(),
                new StiImageExportService()
            };

            /// <summary>
            /// The styles of the charts that the designers list.
            /// </summary>
            public static List<Chart.StiChartStyle> ChartStyles { get; } = new List<Chart.StiChartStyle>
            {
                new Chart.StiStyle01(),
                new Chart.StiStyle21(),
                new Chart.StiStyle24(),
                new Chart.StiStyle25(),
                new Chart.StiStyle26(),
                new Chart.StiStyle27(),
                new Chart.StiStyle29(),
                new Chart.StiStyle30(),
                new Chart.StiStyle31(),
                new Chart.StiStyle32(),
                new Chart.StiStyle33(),
                new Chart.StiStyle34()
            };

            /// <summary>
            /// The built-in gauge styles that the designers list.
            /// </summary>
            public static List<Gauge.StiGaugeStyleXF> GaugeStyles { get; } = new List<Gauge.StiGaugeStyleXF>
            {
                new Gauge.StiGaugeStyleXF25(),
                new Gauge.StiGaugeStyleXF26(),
                new Gauge.StiGaugeStyleXF27()
            };

            /// <summary>
            /// The built-in styles of the dashboards' elements that the designers list, one a style of the dashboards
            /// (neither Auto nor Custom); the ribbon gives a new element the one of its dashboard's style.
            /// </summary>
            public static class Dashboards
            {
                private static IEnumerable<Dashboard.StiElementStyleIdent> Idents =>
                    System.Enum.GetValues(typeof(Dashboard.StiElementStyleIdent)).Cast<Dashboard.StiElementStyleIdent>()
                        .Where(ident => ident != Dashboard.StiElementStyleIdent.Auto && ident != Dashboard.StiElementStyleIdent.Custom);

                public static List<Dashboard.Styles.StiDashboardStyle> DashboardStyles { get; } =
                    Idents.Select(ident => new Dashboard.Styles.StiDashboardStyle(ident)).ToList();

                public static List<Dashboard.Styles.StiIndicatorElementStyle> IndicatorStyles { get; } =
                    Idents.Select(ident => new Dashboard.Styles.StiIndicatorElementStyle(ident)).ToList();

                public static List<Dashboard.Styles.StiControlElementStyle> ControlStyles { get; } =
                    Idents.Select(Dashboard.Styles.StiControlElementStyle.Get).ToList();

                public static List<Dashboard.Styles.StiProgressElementStyle> ProgressStyles { get; } =
                    Idents.Select(ident => new Dashboard.Styles.StiProgressElementStyle(ident)).ToList();

                public static List<Dashboard.Styles.StiTableElementStyle> TableStyles { get; } =
                    Idents.Select(ident => new Dashboard.Styles.StiTableElementStyle(ident)).ToList();

                public static List<Dashboard.Styles.StiPivotElementStyle> PivotStyles { get; } =
                    Idents.Select(ident => new Dashboard.Styles.StiPivotElementStyle(ident)).ToList();

                public static List<Dashboard.Styles.StiCardsElementStyle> CardsStyles { get; } =
                    Idents.Select(ident => new Dashboard.Styles.StiCardsElementStyle(ident)).ToList();
            }

            /// <summary>
            /// The built-in table styles that the designers list (those StiTableStyleFX colors apart).
            /// </summary>
            public static List<Components.Table.StiTableStyleFX> TableStyles { get; } = new List<Components.Table.StiTableStyleFX>
            {
                new Components.Table.StiTableStyleFX(Dashboard.StiElementStyleIdent.Blue),
                new Components.Table.StiTableStyleFX(Dashboard.StiElementStyleIdent.Office2013),
                new Components.Table.StiTableStyleFX(Dashboard.StiElementStyleIdent.Dark)
            };

            /// <summary>
            /// The built-in map styles that the designers list, one a map style ident.
            /// </summary>
            public static List<Maps.StiMapStyleFX> MapStyles { get; } = System.Enum.GetValues(typeof(Maps.StiMapStyleIdent))
                .Cast<Maps.StiMapStyleIdent>().Select(ident => new Maps.StiMapStyleFX(ident)).ToList();

            /// <summary>
            /// The kinds of chart areas that the designers list.
            /// </summary>
            public static List<Chart.StiArea> ChartAreas { get; } = new List<Chart.StiArea>
            {
                new Chart.StiClusteredColumnArea(),
                new Chart.StiStackedColumnArea(),
                new Chart.StiClusteredBarArea(),
                new Chart.StiStackedBarArea(),
                new Chart.StiPieArea(),
                new Chart.StiDoughnutArea(),
                new Chart.StiFunnelArea(),
                new Chart.StiRadarLineArea(),
                new Chart.StiRadarPointArea(),
                new Chart.StiRadarAreaArea(),
                new Chart.StiSankeyArea()
            };

            /// <summary>
            /// The kinds of series labels that the designers list.
            /// </summary>
            public static List<Chart.StiSeriesLabels> ChartSerieLabels { get; } = new List<Chart.StiSeriesLabels>
            {
                new Chart.StiNoneLabels(),
                new Chart.StiCenterAxisLabels(),
                new Chart.StiInsideEndAxisLabels(),
                new Chart.StiInsideBaseAxisLabels(),
                new Chart.StiOutsideEndAxisLabels(),
                new Chart.StiOutsideBaseAxisLabels(),
                new Chart.StiOutsideAxisLabels(),
                new Chart.StiLeftAxisLabels(),
                new Chart.StiRightAxisLabels(),
                new Chart.StiCenterPieLabels(),
                new Chart.StiOutsidePieLabels(),
                new Chart.StiTwoColumnsPieLabels(),
                new Chart.StiCenterFunnelLabels(),
                new Chart.StiOutsideLeftFunnelLabels(),
                new Chart.StiOutsideRightFunnelLabels()
            };

            /// <summary>
            /// The configuration services of the viewers; the viewers take the first one.
            /// </summary>
            public static List<StiViewerConfigService> ViewerConfig { get; } = new List<StiViewerConfigService>
            {
                new StiViewerConfigService()
            };

            /// <summary>
            /// The configuration services of the dot-matrix viewers; the viewers take the first one.
            /// </summary>
            public static List<StiDotMatrixViewerConfigService> DotMatrixViewerConfig { get; } = new List<StiDotMatrixViewerConfigService>
            {
                new StiDotMatrixViewerConfigService()
            };

            /// <summary>
            /// Gets the bar code types that the designers list (the type editor, the toolbox images).
            /// </summary>
            public static List<StiBarCodeTypeService> BarCodes { get; } = new List<StiBarCodeTypeService>
            {
                new StiAustraliaPost4StateBarCodeType(), new StiAztecBarCodeType(), new StiCodabarBarCodeType(),
                new StiCode11BarCodeType(), new StiCode128aBarCodeType(), new StiCode128AutoBarCodeType(),
                new StiCode128bBarCodeType(), new StiCode128cBarCodeType(), new StiCode39BarCodeType(),
                new StiCode39ExtBarCodeType(), new StiCode93BarCodeType(), new StiCode93ExtBarCodeType(),
                new StiDataMatrixBarCodeType(), new StiDutchKIXBarCodeType(), new StiEAN128aBarCodeType(),
                new StiEAN128AutoBarCodeType(), new StiEAN128bBarCodeType(), new StiEAN128cBarCodeType(),
                new StiEAN13BarCodeType(), new StiEAN8BarCodeType(), new StiFIMBarCodeType(),
                new StiGS1_128BarCodeType(), new StiIntelligentMail4StateBarCodeType(),
                new StiInterleaved2of5BarCodeType(), new StiIsbn10BarCodeType(), new StiIsbn13BarCodeType(),
                new StiITF14BarCodeType(), new StiJan13BarCodeType(), new StiJan8BarCodeType(),
                new StiMaxicodeBarCodeType(), new StiMicroQRCodeBarCodeType(), new StiMsiBarCodeType(),
                new StiPdf417BarCodeType(), new StiPharmacodeBarCodeType(), new StiPlesseyBarCodeType(),
                new StiPostnetBarCodeType(), new StiQRCodeBarCodeType(), new StiRoyalMail4StateBarCodeType(),
                new StiSSCC18BarCodeType(), new StiStandard2of5BarCodeType(), new StiUpcABarCodeType(),
                new StiUpcEBarCodeType(), new StiUpcSup2BarCodeType(), new StiUpcSup5BarCodeType()
            };
        }
    }
}
