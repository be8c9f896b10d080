using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using System.Diagnostics;
using System.Drawing;

namespace Stimulsoft.Report.Design.Images
{
    #region StiReportDesignImages

    /// <summary>
    /// Provides static access to embedded images for report designer.
    /// </summary>
    public static partial class StiReportDesignImages
    {
        /// <summary>
        /// Provides static access to embedded images for the ribbon panel.
        /// </summary>
        public static partial class Ribbon
        {
            #region Methods

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Ribbon.Report".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image Report(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Ribbon.Report", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Ribbon.Samples".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image Samples(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Ribbon.Samples", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Ribbon.SaveFile".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image SaveFile(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Ribbon.SaveFile", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Ribbon.Support".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image Support(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Ribbon.Support", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Ribbon.TrainingCourses".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image TrainingCourses(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Ribbon.TrainingCourses", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Ribbon.Undo".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image Undo(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Ribbon.Undo", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Ribbon.Videos".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image Videos(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Ribbon.Videos", size, allowCache);

            #endregion
        }

        /// <summary>
        /// Provides static access to embedded images for schedules.
        /// </summary>
        public static class Schedule
        {
            #region Methods

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Schedule.Daily".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image Daily(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Schedule.Daily", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Schedule.Hourly".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image Hourly(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Schedule.Hourly", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Schedule.Monthly".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image Monthly(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Schedule.Monthly", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Schedule.Once".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image Once(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Schedule.Once", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Schedule.Weekly".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image Weekly(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Schedule.Weekly", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Schedule.New".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image New(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Schedule.New", size, allowCache);

            #endregion
        }

        /// <summary>
        /// Provides static access to embedded images for the shadow parts.
        /// </summary>
        public static class Shadow
        {
            #region Methods

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Shadow.All".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image All(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Shadow.All", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Shadow.None".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image None(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Shadow.None", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Shadow.Left".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image Left(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Shadow.Left", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Shadow.Right".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image Right(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Shadow.Right", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Shadow.Top".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image Top(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Shadow.Top", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Shadow.TopLeft".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image TopLeft(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Shadow.TopLeft", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Shadow.TopRight".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image TopRight(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Shadow.TopRight", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Shadow.Bottom".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image Bottom(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Shadow.Bottom", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Shadow.BottomLeft".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image BottomLeft(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Shadow.BottomLeft", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Shadow.BottomRight".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image BottomRight(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Shadow.BottomRight", size, allowCache);

            #endregion
        }

        /// <summary>
        /// Provides static access to embedded images for System Parts.
        /// </summary>
        public static class SystemParts
        {
            #region Methods

            /// <summary>
            /// Gets an image from the embedded resources with the full path "SystemParts.Back".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image Back(StiImageSize size = default, bool allowCache = true) => 
                GetImage("SystemParts.Back", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "SystemParts.DropDown".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image DropDown(StiImageSize size = default, bool allowCache = true) => 
                GetImage("SystemParts.DropDown", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "SystemParts.Favorites".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image Favorites(StiImageSize size = default, bool allowCache = true) => 
                GetImage("SystemParts.Favorites", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "SystemParts.FavoritesYellow".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image FavoritesYellow(StiImageSize size = default, bool allowCache = true) => 
                GetImage("SystemParts.FavoritesYellow", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "SystemParts.Information".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image Information(StiImageSize size = default, bool allowCache = true) => 
                GetImage("SystemParts.Information", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "SystemParts.NodeCollapsed".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image NodeCollapsed(StiImageSize size = default, bool allowCache = true) => 
                GetImage("SystemParts.NodeCollapsed", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "SystemParts.NodeExpanded".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image NodeExpanded(StiImageSize size = default, bool allowCache = true) => 
                GetImage("SystemParts.NodeExpanded", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "SystemParts.Pin".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image Pin(StiImageSize size = default, bool allowCache = true) => 
                GetImage("SystemParts.Pin", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "SystemParts.Pinned".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image Pinned(StiImageSize size = default, bool allowCache = true) => 
                GetImage("SystemParts.Pinned", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "SystemParts.Remove".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image Remove(StiImageSize size = default, bool allowCache = true) => 
                GetImage("SystemParts.Remove", size, allowCache);
            #endregion
        }

        /// <summary>
        /// Provides static access to embedded images for tasks.
        /// </summary>
        public static partial class Tasks
        {
            #region Methods

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.ChartCommon".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image ChartCommon(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.ChartCommon", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.ChartConditions".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image ChartConditions(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.ChartConditions", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.ChartConstantLines".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image ChartConstantLines(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.ChartConstantLines", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.ChartFilters".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <param name="throwError">A value indicates return an error to the inquiry if embedded image not found, or return a <b>null</b> value.</param>
            /// <param name="controlTheme">Control theme.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image ChartFilters(StiImageSize size = default, bool allowCache = true, StiErrorProcessing throwError = default, StiControlTheme? controlTheme = null) => 
                GetImage("Tasks.ChartFilters", size, allowCache, throwError, controlTheme);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.ChartGridLinesHorizontal".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image ChartGridLinesHorizontal(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.ChartGridLinesHorizontal", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.ChartGridLinesHorizontalRight".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image ChartGridLinesHorizontalRight(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.ChartGridLinesHorizontalRight", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.ChartGridLinesVertical".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image ChartGridLinesVertical(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.ChartGridLinesVertical", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.ChartInteraction".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image ChartInteraction(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.ChartInteraction", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.ChartInterlacingHorizontal".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image ChartInterlacingHorizontal(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.ChartInterlacingHorizontal", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.ChartInterlacingVertical".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image ChartInterlacingVertical(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.ChartInterlacingVertical", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.ChartLegend".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image ChartLegend(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.ChartLegend", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.ChartLineMarker".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image ChartLineMarker(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.ChartLineMarker", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.ChartMarker".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image ChartMarker(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.ChartMarker", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.ChartRadarGridLinesHorizontal".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image ChartRadarGridLinesHorizontal(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.ChartRadarGridLinesHorizontal", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.ChartRadarGridLinesVertical".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image ChartRadarGridLinesVertical(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.ChartRadarGridLinesVertical", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.ChartRadarInterlacingHorizontal".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image ChartRadarInterlacingHorizontal(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.ChartRadarInterlacingHorizontal", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.ChartRadarInterlacingVertical".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image ChartRadarInterlacingVertical(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.ChartRadarInterlacingVertical", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.ChartRadarXAxis".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image ChartRadarXAxis(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.ChartRadarXAxis", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.ChartRadarYAxis".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image ChartRadarYAxis(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.ChartRadarYAxis", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.ChartSeriesCommon".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image ChartSeriesCommon(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.ChartSeriesCommon", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.ChartSeriesLabels".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image ChartSeriesLabels(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.ChartSeriesLabels", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.ChartSeriesLabelsCommon".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image ChartSeriesLabelsCommon(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.ChartSeriesLabelsCommon", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.ChartStrips".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image ChartStrips(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.ChartStrips", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.ChartTable".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image ChartTable(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.ChartTable", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.ChartTitle".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image ChartTitle(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.ChartTitle", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.ChartTopN".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image ChartTopN(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.ChartTopN", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.ChartTrendLine".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image ChartTrendLine(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.ChartTrendLine", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.ChartXAxis".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image ChartXAxis(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.ChartXAxis", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.ChartXTopAxis".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image ChartXTopAxis(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.ChartXTopAxis", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.ChartYAxis".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image ChartYAxis(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.ChartYAxis", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.ChartYRightAxis".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image ChartYRightAxis(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.ChartYRightAxis", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.Dashboard".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image Dashboard(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.Dashboard", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.DashboardImage".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image DashboardImage(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.DashboardImage", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.DashboardText".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image DashboardText(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.DashboardText", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.DashboardWeave".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image DashboardWeave(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.DashboardWeave", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.DataDataSource".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image DataDataSource(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.DataDataSource", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.DataFilters".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image DataFilters(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.DataFilters", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.DataGroups".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image DataGroups(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.DataGroups", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.DataMasterComponent".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image DataMasterComponent(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.DataMasterComponent", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.DataRelation".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image DataRelation(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.DataRelation", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.DataSummary".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image DataSummary(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.DataSummary", size, allowCache);

            /// <summary>
            /// Gets an image from the embedded resources with the full path "Tasks.DataSort".
            /// </summary>
            /// <param name="size">Image size.</param>
            /// <param name="allowCache">Allow using cache.</param>
            /// <returns>Instance of <see cref="Image"/>.</returns>
            [DebuggerStepThrough]
            public static Image DataSort(StiImageSize size = default, bool allowCache = true) => 
                GetImage("Tasks.DataSort", size, allowCache);

            #endregion
        }
    }

    #endregion
}
