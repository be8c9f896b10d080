#pragma warning disable 1591

using Stimulsoft.Base.Drawing;
using Stimulsoft.Base;
using System.Drawing;

namespace Stimulsoft.Report.Design.Images
{
    public static partial class StiReportDesignImages
    {
        public static partial class QuickButtons
        {
            /// <summary>
            /// Keys keep the method name exactly as written, underscore included, so
            /// SystemText_Selected asks GetImage for "QuickButtons.SystemText_Selected". The plain
            /// and selected variants are separate keys, and nothing in the signature chooses
            /// between them, so the caller picks one by calling the matching method.
            /// </summary>
            public static Image SystemText_Selected(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("QuickButtons.SystemText_Selected", size, allowCache, StiErrorProcessing.ReturnsNull);
            /// <summary>
            /// The size and allowCache arguments are passed to GetImage unchanged, and the method
            /// never reads them itself. Their defaults are C# optional-parameter constants, which
            /// are compiled into each call site. Changing StiImageSize.Default or true here
            /// therefore only affects callers once they are recompiled.
            /// </summary>
            public static Image Text(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("QuickButtons.Text", size, allowCache, StiErrorProcessing.ReturnsNull);
            /// <summary>
            /// Text and Text_Selected differ only in their key suffix. The key is a string literal,
            /// so renaming a method does not change it. A method name and its literal must be
            /// edited together, or the accessor keeps loading the old key under the new name.
            /// </summary>
            public static Image Text_Selected(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("QuickButtons.Text_Selected", size, allowCache, StiErrorProcessing.ReturnsNull);
        }

        /// <summary>
        /// Ribbon is a non-partial static class, so every Ribbon accessor is declared in this
        /// block. Each one prefixes its key with "Ribbon.", which matches the class name.
        /// </summary>
        public static class Ribbon
        {
            /// <summary>
            /// CantRedo and Redo are two separate keys, and GetImage receives no enabled or
            /// disabled argument. Which one is shown therefore depends only on which method the
            /// caller invokes.
            /// </summary>
            public static Image CantRedo(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Ribbon.CantRedo", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image Demos(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Ribbon.Demos", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image Documentation(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Ribbon.Documentation", size, allowCache, StiErrorProcessing.ReturnsNull);
            /// <summary>
            /// Empty is requested by key like any other image, and no branch here treats it
            /// specially. Whatever it yields depends entirely on GetImage and on what is stored
            /// under "Ribbon.Empty".
            /// </summary>
            public static Image Empty(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Ribbon.Empty", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image Folder(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Ribbon.Folder", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image Forum(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Ribbon.Forum", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image Home(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Ribbon.Home", size, allowCache, StiErrorProcessing.ReturnsNull);
            /// <summary>
            /// Redo and Undo share one shape: key literal, size, cache flag, fixed error mode.
            /// Adding a Ribbon image means copying that shape with a new "Ribbon.Name" literal.
            /// </summary>
            public static Image Redo(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Ribbon.Redo", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image Report(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Ribbon.Report", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image Samples(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Ribbon.Samples", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image SaveFile(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Ribbon.SaveFile", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image Support(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Ribbon.Support", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image TrainingCourses(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Ribbon.TrainingCourses", size, allowCache, StiErrorProcessing.ReturnsNull);
            /// <summary>
            /// Undo has no CantUndo counterpart in this class. A caller needing a second state for
            /// it has no separate key to call here.
            /// </summary>
            public static Image Undo(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Ribbon.Undo", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image Videos(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Ribbon.Videos", size, allowCache, StiErrorProcessing.ReturnsNull);
        }

        /// <summary>
        /// Schedule keys follow the same Group.Name pattern. For example,
        /// Weekly(StiImageSize.Default, true) becomes GetImage("Schedule.Weekly",
        /// StiImageSize.Default, true, StiErrorProcessing.ReturnsNull).
        /// </summary>
        public static class Schedule
        {
            public static Image Daily(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Schedule.Daily", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image Hourly(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Schedule.Hourly", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image Monthly(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Schedule.Monthly", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image Once(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Schedule.Once", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image Weekly(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Schedule.Weekly", size, allowCache, StiErrorProcessing.ReturnsNull);
            /// <summary>
            /// New is declared after the frequency accessors, but declaration order has no effect.
            /// Each method is looked up by its own literal key, not by its position in the class.
            /// </summary>
            public static Image New(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Schedule.New", size, allowCache, StiErrorProcessing.ReturnsNull);
        }

        /// <summary>
        /// Shadow holds ten accessors: None, All, Left, Right, Top, Bottom and the four combined
        /// names TopLeft, TopRight, BottomLeft and BottomRight. Each maps to its own "Shadow." key.
        /// </summary>
        public static class Shadow
        {
            /// <summary>
            /// All and None are keys in their own right. Requesting All does not call any of the
            /// single-side accessors.
            /// </summary>
            public static Image All(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Shadow.All", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image None(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Shadow.None", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image Left(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Shadow.Left", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image Right(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Shadow.Right", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image Top(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Shadow.Top", size, allowCache, StiErrorProcessing.ReturnsNull);
            /// <summary>
            /// TopLeft is one key, "Shadow.TopLeft", and is not assembled from Top and Left at run
            /// time. Removing Top or Left would not affect it.
            /// </summary>
            public static Image TopLeft(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Shadow.TopLeft", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image TopRight(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Shadow.TopRight", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image Bottom(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Shadow.Bottom", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image BottomLeft(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Shadow.BottomLeft", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image BottomRight(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Shadow.BottomRight", size, allowCache, StiErrorProcessing.ReturnsNull);
        }

        /// <summary>
        /// SystemParts is another non-partial static class with ten accessors, each with a
        /// "SystemParts." prefix. Any new member has to be added inside this block.
        /// </summary>
        public static class SystemParts
        {
            public static Image Back(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("SystemParts.Back", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image DropDown(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("SystemParts.DropDown", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image Favorites(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("SystemParts.Favorites", size, allowCache, StiErrorProcessing.ReturnsNull);
            /// <summary>
            /// Favorites and FavoritesYellow are distinct keys. No colour is passed to GetImage, so
            /// the variant exists only as a separate stored image chosen by method name.
            /// </summary>
            public static Image FavoritesYellow(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("SystemParts.FavoritesYellow", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image Information(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("SystemParts.Information", size, allowCache, StiErrorProcessing.ReturnsNull);
            /// <summary>
            /// NodeCollapsed and NodeExpanded form a pair with no shared toggle argument. A tree
            /// control must call whichever accessor matches its current node state.
            /// </summary>
            public static Image NodeCollapsed(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("SystemParts.NodeCollapsed", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image NodeExpanded(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("SystemParts.NodeExpanded", size, allowCache, StiErrorProcessing.ReturnsNull);
            /// <summary>
            /// Pin and Pinned are likewise independent keys. Nothing here ties them together, so
            /// changing one key leaves the other untouched.
            /// </summary>
            public static Image Pin(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("SystemParts.Pin", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image Pinned(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("SystemParts.Pinned", size, allowCache, StiErrorProcessing.ReturnsNull);
            /// <summary>
            /// Remove follows the same fixed pattern as the rest of SystemParts. Its result can be
            /// whatever GetImage returns under the ReturnsNull mode, so callers handle that result
            /// exactly as for every other accessor.
            /// </summary>
            public static Image Remove(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("SystemParts.Remove", size, allowCache, StiErrorProcessing.ReturnsNull);
        }

        public static partial class Tasks
        {
            /// <summary>
            /// Tasks has thirty-one accessors, each with a "Tasks." prefix. All but ChartFilters
            /// call the four-argument form of GetImage with StiErrorProcessing.ReturnsNull.
            /// </summary>
            public static Image ChartCommon(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Tasks.ChartCommon", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image ChartConditions(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Tasks.ChartConditions", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image ChartConstantLines(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Tasks.ChartConstantLines", size, allowCache, StiErrorProcessing.ReturnsNull);
            /// <summary>
            /// ChartFilters is the only accessor that exposes the error mode and a nullable
            /// StiControlTheme, passing both into a five-argument GetImage call. With every default
            /// left in place, ChartFilters() and ChartFilters(StiImageSize.Default, true,
            /// StiErrorProcessing.ReturnsNull, null) make the same call. Because its first two
            /// parameters match the other accessors, positional calls written for them still
            /// compile here.
            /// </summary>
            public static Image ChartFilters(StiImageSize size = StiImageSize.Default, bool allowCache = true, StiErrorProcessing throwError = StiErrorProcessing.ReturnsNull, StiControlTheme? controlTheme = null) => StiReportDesignImages.GetImage("Tasks.ChartFilters", size, allowCache, throwError, controlTheme);
            public static Image ChartGridLinesHorizontal(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Tasks.ChartGridLinesHorizontal", size, allowCache, StiErrorProcessing.ReturnsNull);
            /// <summary>
            /// ChartGridLinesHorizontalRight is a separate key, not a flag on
            /// ChartGridLinesHorizontal. The shared prefix in the names does not link the two
            /// lookups.
            /// </summary>
            public static Image ChartGridLinesHorizontalRight(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Tasks.ChartGridLinesHorizontalRight", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image ChartGridLinesVertical(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Tasks.ChartGridLinesVertical", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image ChartInteraction(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Tasks.ChartInteraction", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image ChartInterlacingHorizontal(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Tasks.ChartInterlacingHorizontal", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image ChartInterlacingVertical(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Tasks.ChartInterlacingVertical", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image ChartLegend(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Tasks.ChartLegend", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image ChartLineMarker(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Tasks.ChartLineMarker", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image ChartMarker(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Tasks.ChartMarker", size, allowCache, StiErrorProcessing.ReturnsNull);
            /// <summary>
            /// The radar accessors use their own keys. For example, ChartRadarGridLinesHorizontal
            /// fetches "Tasks.ChartRadarGridLinesHorizontal", while ChartGridLinesHorizontal
            /// fetches "Tasks.ChartGridLinesHorizontal", so each can be replaced without touching
            /// the other.
            /// </summary>
            public static Image ChartRadarGridLinesHorizontal(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Tasks.ChartRadarGridLinesHorizontal", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image ChartRadarGridLinesVertical(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Tasks.ChartRadarGridLinesVertical", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image ChartRadarInterlacingHorizontal(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Tasks.ChartRadarInterlacingHorizontal", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image ChartRadarInterlacingVertical(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Tasks.ChartRadarInterlacingVertical", size, allowCache, StiErrorProcessing.ReturnsNull);
            /// <summary>
            /// ChartRadarXAxis and ChartXAxis differ only by the "Radar" part of the key. A typo in
            /// either literal would look up a different name, with no compile-time check to catch
            /// it.
            /// </summary>
            public static Image ChartRadarXAxis(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Tasks.ChartRadarXAxis", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image ChartRadarYAxis(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Tasks.ChartRadarYAxis", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image ChartSeriesCommon(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Tasks.ChartSeriesCommon", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image ChartSeriesLabels(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Tasks.ChartSeriesLabels", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image ChartSeriesLabelsCommon(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Tasks.ChartSeriesLabelsCommon", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image ChartStrips(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Tasks.ChartStrips", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image ChartTable(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Tasks.ChartTable", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image ChartTitle(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Tasks.ChartTitle", size, allowCache, StiErrorProcessing.ReturnsNull);
            /// <summary>
            /// ChartTopN keeps its mixed-case suffix in the key literal. Key strings here are
            /// written exactly as the method names, so changing the case in one place alone would
            /// make the two disagree.
            /// </summary>
            public static Image ChartTopN(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Tasks.ChartTopN", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image ChartTrendLine(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Tasks.ChartTrendLine", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image ChartXAxis(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Tasks.ChartXAxis", size, allowCache, StiErrorProcessing.ReturnsNull);
            /// <summary>
            /// ChartXTopAxis, ChartXAxis, ChartYAxis and ChartYRightAxis are four independent keys.
            /// An axis-position variant is chosen by calling its method, not by passing a position
            /// value.
            /// </summary>
            public static Image ChartXTopAxis(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Tasks.ChartXTopAxis", size, allowCache, StiErrorProcessing.ReturnsNull);
            public static Image ChartYAxis(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Tasks.ChartYAxis", size, allowCache, StiErrorProcessing.ReturnsNull);
            /// <summary>
            /// ChartYRightAxis is the last Tasks accessor and follows the same fixed-mode pattern.
            /// Only ChartFilters in this class lets a caller change the error mode or theme.
            /// </summary>
            public static Image ChartYRightAxis(StiImageSize size = StiImageSize.Default, bool allowCache = true) => StiReportDesignImages.GetImage("Tasks.ChartYRightAxis", size, allowCache, StiErrorProcessing.ReturnsNull);
        }
    }
}
#pragma warning restore 1591
