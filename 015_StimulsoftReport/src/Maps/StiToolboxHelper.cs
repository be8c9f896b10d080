using System;
using System.Collections.Generic;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.BarCodes;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.ShapeTypes;
using Stimulsoft.Report.Gauge;
using Stimulsoft.Report.Toolbox;

namespace Stimulsoft.Report.Maps
{
    /// <summary>
    /// The entries of the designers' toolbox menus: the shapes by group, the bar codes by group,
    /// the charts by kind of series, the gauges and the signatures.
    /// </summary>
    public static class StiToolboxHelper
    {
        #region Methods.Maps
        /// <summary>
        /// Returns the map menu by category: the popular maps (the world and the continents), a
        /// category for each continent with the maps of its countries and cities (the groups of the
        /// WinForms designer's map selection), and All with every map.
        /// </summary>
        public static List<StiMapToolboxInfo> GetMapToolboxItems()
        {
            return new List<StiMapToolboxInfo>
            {
                MapCategory(StiMapCategory.PopularMaps, StiMapID.World, StiMapID.NorthAmerica, StiMapID.SouthAmerica, StiMapID.Europe, StiMapID.Oceania, StiMapID.Asia),
                MapCategory(StiMapCategory.Europe, StiMapID.Europe, StiMapID.Germany, StiMapID.Moscow, StiMapID.France, StiMapID.Italy,
                    StiMapID.Spain, StiMapID.GreatBritain, StiMapID.UnitedKingdom, StiMapID.Belgium, StiMapID.Croatia, StiMapID.NetherlandsEurope, StiMapID.Turkey),
                MapCategory(StiMapCategory.NorthAmerica, StiMapID.NorthAmerica, StiMapID.UnitedStates, StiMapID.UsaAlaska, StiMapID.UsaCanada),
                MapCategory(StiMapCategory.SouthAmerica, StiMapID.SouthAmerica),
                MapCategory(StiMapCategory.Asia, StiMapID.Asia),
                MapCategory(StiMapCategory.Oceania, StiMapID.Oceania, StiMapID.AustraliaOceania),
                MapCategory(StiMapCategory.All, (StiMapID[])Enum.GetValues(typeof(StiMapID)))
            };
        }

        private static StiMapToolboxInfo MapCategory(StiMapCategory category, params StiMapID[] ids)
        {
            var infos = new List<StiMapToolboxInfo>();
            foreach (var id in ids)
                infos.Add(new StiMapToolboxInfo(id));

            return new StiMapToolboxInfo(category, infos);
        }
        #endregion

        #region Methods.Shapes
        /// <summary>
        /// Returns the shapes of the toolbox by group (the key is the group's localization key in
        /// "Shapes"); the basic shapes are the primitives, which no shape type stands for.
        /// </summary>
        public static Dictionary<string, List<StiComponent>> GetShapesToolboxItems()
        {
            return new Dictionary<string, List<StiComponent>>
            {
                ["BasicShapes"] = new List<StiComponent>
                {
                    new StiHorizontalLinePrimitive(),
                    new StiVerticalLinePrimitive(),
                    new StiRectanglePrimitive(),
                    new StiRoundedRectanglePrimitive()
                },
                ["Lines"] = Shapes(
                    new StiHorizontalLineShapeType(),
                    new StiVerticalLineShapeType(),
                    new StiDiagonalDownLineShapeType(),
                    new StiDiagonalUpLineShapeType(),
                    new StiLeftAndRightLineShapeType(),
                    new StiTopAndBottomLineShapeType()),
                ["Rectangles"] = Shapes(
                    new StiRectangleShapeType(),
                    new StiRoundedRectangleShapeType(),
                    new StiSnipSameSideCornerRectangleShapeType(),
                    new StiSnipDiagonalSideCornerRectangleShapeType(),
                    new StiFrameShapeType(),
                    new StiOvalShapeType(),
                    new StiTriangleShapeType(),
                    new StiTrapezoidShapeType(),
                    new StiParallelogramShapeType(),
                    new StiRegularPentagonShapeType(),
                    new StiOctagonShapeType()),
                ["BlockArrows"] = Shapes(
                    new StiArrowShapeType { Direction = StiShapeDirection.Up },
                    new StiArrowShapeType { Direction = StiShapeDirection.Down },
                    new StiArrowShapeType { Direction = StiShapeDirection.Left },
                    new StiArrowShapeType { Direction = StiShapeDirection.Right },
                    new StiBentArrowShapeType(),
                    new StiComplexArrowShapeType(),
                    new StiChevronShapeType()),
                ["EquationShapes"] = Shapes(
                    new StiPlusShapeType(),
                    new StiMinusShapeType(),
                    new StiMultiplyShapeType(),
                    new StiDivisionShapeType(),
                    new StiEqualShapeType()),
                ["Flowchart"] = Shapes(
                    new StiFlowchartCardShapeType(),
                    new StiFlowchartCollateShapeType(),
                    new StiFlowchartDecisionShapeType(),
                    new StiFlowchartManualInputShapeType(),
                    new StiFlowchartOffPageConnectorShapeType(),
                    new StiFlowchartPreparationShapeType(),
                    new StiFlowchartSortShapeType())
            };
        }

        private static List<StiComponent> Shapes(params StiShapeTypeService[] shapeTypes)
        {
            var list = new List<StiComponent>();
            foreach (var shapeType in shapeTypes)
            {
                list.Add(new StiShape { ShapeType = shapeType });
            }
            return list;
        }
        #endregion

        #region Methods.BarCodes
        /// <summary>
        /// Returns the groups of bar codes; the Tag of a group is the list of its bar code types,
        /// its Icon the name of the bar code type whose picture stands for it.
        /// </summary>
        public static StiInfographicsToolboxInfo[] GetBarCodesToolboxItems()
        {
            return new[]
            {
                new StiInfographicsToolboxInfo(new List<StiBarCodeTypeService>
                {
                    new StiQRCodeBarCodeType(),
                    new StiDataMatrixBarCodeType(),
                    new StiMaxicodeBarCodeType(),
                    new StiPdf417BarCodeType()
                }, StiLocalization.Get("BarCode", "TwoDimensional"), nameof(StiQRCodeBarCodeType)),

                new StiInfographicsToolboxInfo(new List<StiBarCodeTypeService>
                {
                    new StiEAN128aBarCodeType(),
                    new StiEAN128bBarCodeType(),
                    new StiEAN128cBarCodeType(),
                    new StiEAN128AutoBarCodeType(),
                    new StiEAN13BarCodeType(),
                    new StiEAN8BarCodeType(),
                    new StiUpcABarCodeType(),
                    new StiUpcEBarCodeType(),
                    new StiUpcSup2BarCodeType(),
                    new StiUpcSup5BarCodeType(),
                    new StiJan13BarCodeType(),
                    new StiJan8BarCodeType()
                }, "EAN\\UPC", nameof(StiPharmacodeBarCodeType)),

                new StiInfographicsToolboxInfo(new List<StiBarCodeTypeService>
                {
                    new StiGS1_128BarCodeType(),
                    new StiSSCC18BarCodeType(),
                    new StiITF14BarCodeType()
                }, "GS1", nameof(StiPharmacodeBarCodeType)),

                new StiInfographicsToolboxInfo(new List<StiBarCodeTypeService>
                {
                    new StiAustraliaPost4StateBarCodeType(),
                    new StiPostnetBarCodeType(),
                    new StiDutchKIXBarCodeType(),
                    new StiRoyalMail4StateBarCodeType(),
                    new StiFIMBarCodeType()
                }, StiLocalization.Get("BarCode", "Post"), nameof(StiAustraliaPost4StateBarCodeType)),

                new StiInfographicsToolboxInfo(new List<StiBarCodeTypeService>
                {
                    new StiPharmacodeBarCodeType(),
                    new StiCode11BarCodeType(),
                    new StiCode128aBarCodeType(),
                    new StiCode128bBarCodeType(),
                    new StiCode128cBarCodeType(),
                    new StiCode128AutoBarCodeType(),
                    new StiCode39BarCodeType(),
                    new StiCode39ExtBarCodeType(),
                    new StiCode93BarCodeType(),
                    new StiCode93ExtBarCodeType(),
                    new StiCodabarBarCodeType(),
                    new StiIsbn10BarCodeType(),
                    new StiIsbn13BarCodeType(),
                    new StiMsiBarCodeType(),
                    new StiPlesseyBarCodeType(),
                    new StiInterleaved2of5BarCodeType(),
                    new StiStandard2of5BarCodeType()
                }, StiLocalization.Get("FormDesigner", "Others"), nameof(StiGS1_128BarCodeType))
            };
        }
        #endregion

        #region Methods.Charts
        /// <summary>
        /// Returns the kinds of charts, each with its series (the Tag of a series is its type); the
        /// pictures are named by the localization keys of "Chart".
        /// </summary>
        public static StiInfographicsToolboxInfo[] GetChartToolboxItems()
        {
            return new[]
            {
                Category("ClusteredColumn",
                    Series(typeof(StiClusteredColumnSeries), "ClusteredColumn"),
                    Series(typeof(StiStackedColumnSeries), "StackedColumn"),
                    Series(typeof(StiFullStackedColumnSeries), "FullStackedColumn")),
                Category("Line",
                    Series(typeof(StiLineSeries), "Line"),
                    Series(typeof(StiStackedLineSeries), "StackedLine"),
                    Series(typeof(StiFullStackedLineSeries), "FullStackedLine"),
                    Series(typeof(StiSplineSeries), "Spline"),
                    Series(typeof(StiStackedSplineSeries), "StackedSpline"),
                    Series(typeof(StiFullStackedSplineSeries), "FullStackedSpline"),
                    Series(typeof(StiSteppedLineSeries), "SteppedLine")),
                Category("Area",
                    Series(typeof(StiAreaSeries), "Area"),
                    Series(typeof(StiStackedAreaSeries), "StackedArea"),
                    Series(typeof(StiFullStackedAreaSeries), "FullStackedArea"),
                    Series(typeof(StiSplineAreaSeries), "SplineArea"),
                    Series(typeof(StiStackedSplineAreaSeries), "StackedSplineArea"),
                    Series(typeof(StiFullStackedSplineAreaSeries), "FullStackedSplineArea"),
                    Series(typeof(StiSteppedAreaSeries), "SteppedArea")),
                Category("Range",
                    Series(typeof(StiRangeSeries), "Range"),
                    Series(typeof(StiSplineRangeSeries), "SplineRange"),
                    Series(typeof(StiSteppedRangeSeries), "SteppedRange"),
                    Series(typeof(StiRangeBarSeries), "RangeBar")),
                Category("ClusteredBar",
                    Series(typeof(StiClusteredBarSeries), "ClusteredBar"),
                    Series(typeof(StiStackedBarSeries), "StackedBar"),
                    Series(typeof(StiFullStackedBarSeries), "FullStackedBar")),
                Category("Scatter",
                    Series(typeof(StiScatterSeries), "Scatter"),
                    Series(typeof(StiScatterLineSeries), "ScatterLine"),
                    Series(typeof(StiScatterSplineSeries), "ScatterSpline")),
                Category("Pie",
                    Series(typeof(StiPieSeries), "Pie"),
                    Series(typeof(StiDoughnutSeries), "Doughnut")),
                Category("Radar",
                    Series(typeof(StiRadarPointSeries), "RadarPoint"),
                    Series(typeof(StiRadarLineSeries), "RadarLine"),
                    Series(typeof(StiRadarAreaSeries), "RadarArea")),
                Category("Funnel",
                    Series(typeof(StiFunnelSeries), "Funnel"),
                    Series(typeof(StiFunnelWeightedSlicesSeries), "FunnelWeightedSlices")),
                Category("Financial",
                    Series(typeof(StiCandlestickSeries), "Candlestick"),
                    Series(typeof(StiStockSeries), "Stock")),
                Category("Others",
                    Series(typeof(StiGanttSeries), "Gantt"),
                    Series(typeof(StiBubbleSeries), "Bubble"))
            };
        }

        private static StiInfographicsToolboxInfo Category(string key, params StiInfographicsToolboxInfo[] series)
        {
            return new StiInfographicsToolboxInfo(null, StiLocalization.Get("Chart", key), series[0].Icon)
            {
                Infos = new List<StiInfographicsToolboxInfo>(series)
            };
        }

        private static StiInfographicsToolboxInfo Series(Type seriesType, string key)
        {
            return new StiInfographicsToolboxInfo(seriesType, StiLocalization.Get("Chart", key), key);
        }
        #endregion

        #region Methods.Gauges
        /// <summary>
        /// Returns the gauges of the toolbox, one for each type of gauge (the Tag); isReport asks for
        /// the gauges of a report (every caller does).
        /// </summary>
        public static List<StiInfographicsToolboxInfo> GetAllGaugeToolboxItems(bool isReport)
        {
            var list = new List<StiInfographicsToolboxInfo>();
            foreach (StiGaugeType type in Enum.GetValues(typeof(StiGaugeType)))
            {
                list.Add(new StiInfographicsToolboxInfo(type, StiLocalization.Get("PropertyEnum", $"StiGaugeType{type}"), type.ToString()) { ItemType = StiInfographicsItemType.Gauge });
            }
            return list;
        }
        #endregion

        #region Methods.Signatures
        /// <summary>
        /// Returns the signatures of the toolbox (the Tag is the type of the component).
        /// </summary>
        public static List<StiInfographicsToolboxInfo> GetSignatureToolboxItems()
        {
            return new List<StiInfographicsToolboxInfo>
            {
                new StiInfographicsToolboxInfo(typeof(StiElectronicSignature),
                    StiLocalization.Get("Components", nameof(StiElectronicSignature)), nameof(StiElectronicSignature)) { ItemType = StiInfographicsItemType.Signature },
                new StiInfographicsToolboxInfo(typeof(StiPdfDigitalSignature),
                    StiLocalization.Get("Components", nameof(StiPdfDigitalSignature)), nameof(StiPdfDigitalSignature)) { ItemType = StiInfographicsItemType.Signature },
                new StiInfographicsToolboxInfo(typeof(StiPdfDigitalSignatureElement),
                    StiLocalization.Get("Components", nameof(StiPdfDigitalSignatureElement)), nameof(StiPdfDigitalSignatureElement)) { ItemType = StiInfographicsItemType.Signature }
            };
        }
        #endregion
    }
}
