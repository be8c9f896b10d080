/*
 * Turns named designer images into dotted lookup keys of the form "Category.Name" and hands each
 * key to the shared GetImage helper, which returns a StiScaleImage. Each nested static class
 * covers one key prefix: Actions, BarCode, BorderStyle, CapStyle or Charts. Its members only build
 * that key and pass on any size arguments, so nothing is stored here and the methods can be called
 * in any order. BarCode, BorderStyle and Charts also have GetByName, which adds a caller-supplied
 * name to the prefix, so a name chosen at run time reaches the same key as the matching fixed
 * member.
 */
using System;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.Images;

namespace Stimulsoft.Report.WpfDesign.Images
{
    public static partial class StiDesignerWpfImages
    {
        #region Actions

        public static partial class Actions
        {
            /// <summary>
            /// Every key in this group starts with "Actions.". Most members pass only the key, so
            /// they get GetImage's default size. Only the few members that take an StiImageSize
            /// pass a size on.
            /// </summary>
            public static StiScaleImage NewDataColumn() => GetImage("Actions.NewDataColumn");

            public static StiScaleImage NewDataConnection() => GetImage("Actions.NewDataConnection");

            public static StiScaleImage NewDataParameter() => GetImage("Actions.NewDataParameter");

            public static StiScaleImage NewDataRelation() => GetImage("Actions.NewDataRelation");

            public static StiScaleImage NewDataSource() => GetImage("Actions.NewDataSource");

            public static StiScaleImage NewDataTransformation() => GetImage("Actions.NewDataTransformation");

            public static StiScaleImage NewFile() => GetImage("Actions.NewFile");

            public static StiScaleImage NewFilter() => GetImage("Actions.NewFilter");

            public static StiScaleImage NewForm() => GetImage("Actions.NewForm");

            public static StiScaleImage NewGauge() => GetImage("Actions.NewGauge");

            public static StiScaleImage NewGroup() => GetImage("Actions.NewGroup");

            public static StiScaleImage NewHighlightCondition() => GetImage("Actions.NewHighlightCondition");

            public static StiScaleImage NewIconSetCondition() => GetImage("Actions.NewIconSetCondition");

            public static StiScaleImage NewItem() => GetImage("Actions.NewItem");

            public static StiScaleImage NewPage() => GetImage("Actions.NewPage");

            public static StiScaleImage NewQuery() => GetImage("Actions.NewQuery");

            public static StiScaleImage NewResource() => GetImage("Actions.NewResource");

            public static StiScaleImage NewResult() => GetImage("Actions.NewResult");

            public static StiScaleImage NewScreen() => GetImage("Actions.NewScreen");

            public static StiScaleImage NewSeries() => GetImage("Actions.NewSeries");

            public static StiScaleImage NewSort() => GetImage("Actions.NewSort");

            public static StiScaleImage NewStyle() => GetImage("Actions.NewStyle");

            public static StiScaleImage NewStyleCollection() => GetImage("Actions.NewStyleCollection");

            public static StiScaleImage NewVariable() => GetImage("Actions.NewVariable");

            public static StiScaleImage Preview() => GetImage("Actions.Preview");

            public static StiScaleImage Properties() => GetImage("Actions.Properties");

            /// <summary>
            /// This is one of the few Actions members that accepts a size. Leaving it out passes
            /// Size16, so ProtectReport() and ProtectReport(StiImageSize.Size16) request the same
            /// key with the same size.
            /// </summary>
            public static StiScaleImage ProtectReport(StiImageSize size = StiImageSize.Size16) => GetImage("Actions.ProtectReport", size: size);

            public static StiScaleImage Remove() => GetImage("Actions.Remove");

            public static StiScaleImage RemoveAll() => GetImage("Actions.RemoveAll");

            public static StiScaleImage RemoveMobileSurface() => GetImage("Actions.RemoveMobileSurface");

            public static StiScaleImage RemoveSmall() => GetImage("Actions.RemoveSmall");

            public static StiScaleImage RemoveUnused() => GetImage("Actions.RemoveUnused");

            public static StiScaleImage Rename() => GetImage("Actions.Rename");

            public static StiScaleImage RenderingMessage() => GetImage("Actions.RenderingMessage");

            public static StiScaleImage ReportOptions(StiImageSize size = StiImageSize.Size16) => GetImage("Actions.ReportOptions", size: size);

            public static StiScaleImage ReportTree() => GetImage("Actions.ReportTree");

            /// <summary>
            /// All the RestoreDefault members take a size that defaults to Size16 and passes on by
            /// name. They differ only in the text after "Actions.RestoreDefault", so a new one can
            /// copy this pattern with its own suffix.
            /// </summary>
            public static StiScaleImage RestoreDefaultBlockly(StiImageSize size = StiImageSize.Size16) => GetImage("Actions.RestoreDefaultBlockly", size: size);

            public static StiScaleImage RestoreDefaultDataAdapters(StiImageSize size = StiImageSize.Size16) => GetImage("Actions.RestoreDefaultDataAdapters", size: size);

            public static StiScaleImage RestoreDefaultDesignerSettings(StiImageSize size = StiImageSize.Size16) => GetImage("Actions.RestoreDefaultDesignerSettings", size: size);

            public static StiScaleImage RestoreDefaultGisMap(StiImageSize size = StiImageSize.Size16) => GetImage("Actions.RestoreDefaultGisMap", size: size);

            public static StiScaleImage RestoreDefaultSchedulerLogs(StiImageSize size = StiImageSize.Size16) => GetImage("Actions.RestoreDefaultSchedulerLogs", size: size);

            public static StiScaleImage RestoreDefaultThumbnails(StiImageSize size = StiImageSize.Size16) => GetImage("Actions.RestoreDefaultThumbnails", size: size);

            public static StiScaleImage RestoreDefaultWindowsSettings(StiImageSize size = StiImageSize.Size16) => GetImage("Actions.RestoreDefaultWindowsSettings", size: size);

            public static StiScaleImage RetrieveColumnsDown() => GetImage("Actions.RetrieveColumnsDown");

            public static StiScaleImage RetrieveColumnsPlus() => GetImage("Actions.RetrieveColumnsPlus");

            public static StiScaleImage Run() => GetImage("Actions.Run");

            public static StiScaleImage RunQuery() => GetImage("Actions.RunQuery");

            /// <summary>
            /// RunStyleDesigner takes a size, while the neighbouring Run and RunQuery do not.
            /// Callers that need a non-default size for Run or RunQuery cannot ask for one through
            /// these members.
            /// </summary>
            public static StiScaleImage RunStyleDesigner(StiImageSize size = StiImageSize.Size16) => GetImage("Actions.RunStyleDesigner", size: size);

            public static StiScaleImage SaveFile() => GetImage("Actions.SaveFile");

            public static StiScaleImage Search() => GetImage("Actions.Search");

            public static StiScaleImage SearchSmall() => GetImage("Actions.SearchSmall");

            public static StiScaleImage SelectColumn() => GetImage("Actions.SelectColumn");

            public static StiScaleImage SelectPermissions() => GetImage("Actions.SelectPermissions");

            public static StiScaleImage SelectRow( ) => GetImage("Actions.SelectRow");

            public static StiScaleImage Series() => GetImage("Actions.Series");

            public static StiScaleImage SetCulture() => GetImage("Actions.SetCulture");

            public static StiScaleImage Settings() => GetImage("Actions.Settings");

            public static StiScaleImage SetupPage() => GetImage("Actions.SetupPage");

            public static StiScaleImage SortAndFilter() => GetImage("Actions.SortAndFilter");

            public static StiScaleImage SortAZ() => GetImage("Actions.SortAZ");

            public static StiScaleImage SortZA() => GetImage("Actions.SortZA");

            public static StiScaleImage Swap() => GetImage("Actions.Swap");

            public static StiScaleImage SwapCells() => GetImage("Actions.SwapCells");

            public static StiScaleImage Synchronize() => GetImage("Actions.Synchronize");

            public static StiScaleImage TextFormat() => GetImage("Actions.TextFormat");

            public static StiScaleImage TopN() => GetImage("Actions.TopN");

            public static StiScaleImage VerticalPlacement() => GetImage("Actions.VerticalPlacement");

            public static StiScaleImage ViewData() => GetImage("Actions.ViewData");

            public static StiScaleImage ViewDesktop() => GetImage("Actions.ViewDesktop");

            public static StiScaleImage ViewMobile() => GetImage("Actions.ViewMobile");

            public static StiScaleImage ViewModeContinuous() => GetImage("Actions.ViewModeContinuous");

            public static StiScaleImage ViewModeMultiplePages() => GetImage("Actions.ViewModeMultiplePages");

            public static StiScaleImage ViewModeSinglePage() => GetImage("Actions.ViewModeSinglePage");

            public static StiScaleImage Zoom100() => GetImage("Actions.Zoom100");

            public static StiScaleImage ZoomHeight() => GetImage("Actions.ZoomHeight");

            public static StiScaleImage ZoomSize() => GetImage("Actions.ZoomSize");

            public static StiScaleImage ZoomWidth() => GetImage("Actions.ZoomWidth");

            /// <summary>
            /// The White variants are separate keys, not a colour option. UndoWhite requests
            /// "Actions.UndoWhite" rather than "Actions.Undo", so a caller picks the variant by
            /// choosing the member.
            /// </summary>
            public static StiScaleImage UndoWhite() => GetImage("Actions.UndoWhite");

            public static StiScaleImage RedoWhite() => GetImage("Actions.RedoWhite");

            /// <summary>
            /// SaveFileWhite is a key distinct from SaveFile's "Actions.SaveFile". Like SaveFile,
            /// it passes no size.
            /// </summary>
            public static StiScaleImage SaveFileWhite() => GetImage("Actions.SaveFileWhite");

        }

        #endregion

        #region BarCode

        /// <summary>
        /// BarCode has no fixed members, so every barcode image goes through GetByName. The
        /// attribute gets its type key and the method name GetNamesBarCode as plain strings, so the
        /// compiler will not catch a rename of either target.
        /// </summary>
        [StiScaleIconCategoryDetailsTest(typeKey: "ObtaFen.Images.StiDesignerWpfImages, ObtaFen", methodNameCategoryNames: "GetNamesBarCode")]
        public static class BarCode
        {
            /// <summary>
            /// Builds the key by concatenation, so the name "QRCode" gives "BarCode.QRCode". A null
            /// or empty name gives just "BarCode.", because C# string concatenation treats null as
            /// empty. The size defaults to Size16 and is passed by name, as in Charts.
            /// </summary>
            [StiScaleIconSkipMethodTest]
            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Size16) => GetImage("BarCode." + name, size: size);
        }

        #endregion

        #region BorderStyle

        /// <summary>
        /// Every BorderStyle request passes the same two numbers, 32 and 16, to GetImage in place
        /// of an StiImageSize. As a result, all border-style images here are requested with
        /// identical arguments and callers cannot pick a size.
        /// </summary>
        public static class BorderStyle
        {
            /// <summary>
            /// Uses interpolation instead of concatenation but gives the same key form.
            /// GetByName("Dot") builds "BorderStyle.Dot" with 32 and 16, which are exactly the
            /// arguments Dot() passes. A null name gives "BorderStyle.", since interpolating null
            /// inserts nothing.
            /// </summary>
            [StiScaleIconSkipMethodTest]
            public static StiScaleImage GetByName(string name) => GetImage($"BorderStyle.{name}", 32, 16);

            public static StiScaleImage Dash() => GetImage("BorderStyle.Dash", 32, 16);

            public static StiScaleImage DashDot() => GetImage("BorderStyle.DashDot", 32, 16);

            public static StiScaleImage DashDotDot() => GetImage("BorderStyle.DashDotDot", 32, 16);

            public static StiScaleImage Dot() => GetImage("BorderStyle.Dot", 32, 16);

            public static StiScaleImage Double() => GetImage("BorderStyle.Double", 32, 16);

            /// <summary>
            /// None still requests an image under the key "BorderStyle.None" rather than returning
            /// null. Code that shows a list of styles therefore receives an image for the "no
            /// border" entry as well.
            /// </summary>
            public static StiScaleImage None() => GetImage("BorderStyle.None", 32, 16);

            public static StiScaleImage Solid() => GetImage("BorderStyle.Solid", 32, 16);
        }

        #endregion

        #region CapStyle

        /// <summary>
        /// Cap-style members take no size and use GetImage's default. Unlike BorderStyle, this
        /// group has no GetByName, so a cap style chosen by name needs its own member here.
        /// </summary>
        public static class CapStyle
        {
            /// <summary>
            /// Every key in this group ends in "Arrow", including NoneArrow, which keeps the "no
            /// cap" entry in the same naming scheme as the real arrow shapes.
            /// </summary>
            public static StiScaleImage Arrow() => GetImage("CapStyle.Arrow");

            public static StiScaleImage DiamondArrow() => GetImage("CapStyle.DiamondArrow");

            public static StiScaleImage NoneArrow() => GetImage("CapStyle.NoneArrow");

            public static StiScaleImage OpenArrow() => GetImage("CapStyle.OpenArrow");

            public static StiScaleImage OvalArrow() => GetImage("CapStyle.OvalArrow");

            public static StiScaleImage SquareArrow() => GetImage("CapStyle.SquareArrow");

            public static StiScaleImage StealthArrow() => GetImage("CapStyle.StealthArrow");
        }

        #endregion

        #region Charts
        public static partial class Charts
        {
            /// <summary>
            /// Passes the size by name, like the fixed chart members. GetByName("Area",
            /// StiImageSize.Size16) and Area() therefore both build "Charts.Area" with Size16.
            /// </summary>
            [StiScaleIconSkipMethodTest]
            public static StiScaleImage GetByName(string name, StiImageSize size = StiImageSize.Size16) => GetImage("Charts." + name, size: size);

            /// <summary>
            /// Each chart member's key suffix matches its method name. Passing a member's name to
            /// GetByName, together with the same size, therefore requests what that member
            /// requests.
            /// </summary>
            public static StiScaleImage Area(StiImageSize size = StiImageSize.Size16) => GetImage("Charts.Area", size: size);

            public static StiScaleImage BoxAndWhisker(StiImageSize size = StiImageSize.Size16) => GetImage("Charts.BoxAndWhisker", size: size);

            public static StiScaleImage Bubble(StiImageSize size = StiImageSize.Size16) => GetImage("Charts.Bubble", size: size);

            public static StiScaleImage Candlestick(StiImageSize size = StiImageSize.Size16) => GetImage("Charts.Candlestick", size: size);

            public static StiScaleImage ClusteredBar(StiImageSize size = StiImageSize.Size16) => GetImage("Charts.ClusteredBar", size: size);

            public static StiScaleImage ClusteredColumn(StiImageSize size = StiImageSize.Size16) => GetImage("Charts.ClusteredColumn", size: size);

            /// <summary>
            /// 3D charts use their own keys, such as "Charts.ClusteredColumn3D", not a flag on the
            /// 2D key. A 3D image needs its own member or a GetByName call with the "3D" suffix.
            /// </summary>
            public static StiScaleImage ClusteredColumn3D(StiImageSize size = StiImageSize.Size16) => GetImage("Charts.ClusteredColumn3D", size: size);

            public static StiScaleImage Doughnut(StiImageSize size = StiImageSize.Size16) => GetImage("Charts.Doughnut", size: size);

            /// <summary>
            /// The FullStacked members differ only in the text after "Charts.FullStacked". For
            /// example, GetByName("FullStackedArea") builds the same "Charts.FullStackedArea" key
            /// as this member.
            /// </summary>
            public static StiScaleImage FullStackedArea(StiImageSize size = StiImageSize.Size16) => GetImage("Charts.FullStackedArea", size: size);

            public static StiScaleImage FullStackedBar(StiImageSize size = StiImageSize.Size16) => GetImage("Charts.FullStackedBar", size: size);

            public static StiScaleImage FullStackedColumn(StiImageSize size = StiImageSize.Size16) => GetImage("Charts.FullStackedColumn", size: size);

            public static StiScaleImage FullStackedColumn3D(StiImageSize size = StiImageSize.Size16) => GetImage("Charts.FullStackedColumn3D", size: size);

            public static StiScaleImage FullStackedLine(StiImageSize size = StiImageSize.Size16) => GetImage("Charts.FullStackedLine", size: size);

            public static StiScaleImage FullStackedSpline(StiImageSize size = StiImageSize.Size16) => GetImage("Charts.FullStackedSpline", size: size);

            /// <summary>
            /// FullStackedSplineArea follows the same pattern, with size defaulting to Size16. Its
            /// key "Charts.FullStackedSplineArea" is also reachable through
            /// GetByName("FullStackedSplineArea").
            /// </summary>
            public static StiScaleImage FullStackedSplineArea(StiImageSize size = StiImageSize.Size16) => GetImage("Charts.FullStackedSplineArea", size: size);
        }

        #endregion         
    }
}
