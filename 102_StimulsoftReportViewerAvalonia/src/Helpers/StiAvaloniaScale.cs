/*
 * Holds the UI scale factor, and the values derived from it, as static state that Update
 * recomputes; the static constructor calls Update once on first use. On a desktop lifetime the
 * factor comes from the main window's DesktopScaling. A single-view lifetime, and macOS in every
 * case, force it to 2. Anything else, including a missing main window, leaves it at 1. Update then
 * derives ScaleThickness, the ScaleName suffix and the IconId bucket from the factor. When the
 * factor differs from the previous value, Update clears the viewer image cache and raises
 * FactorChanged.
 */
using Avalonia;
using Avalonia.Controls.ApplicationLifetimes;
using Avalonia.Data;
using Stimulsoft.Base;
using Stimulsoft.Report.Viewer.Avalonia.Images;
using System;

namespace Stimulsoft.Report.Viewer.Avalonia.Helpers
{
    static class StiAvaloniaScale
    {
        #region Properties
        /// <summary>
        /// Starts at 1, so if the first Update also computes 1 it reports no change and raises no
        /// event.
        /// </summary>
        public static double Factor { get; private set; } = 1;

        /// <summary>
        /// Reciprocal of Factor: 1.5 gives about 0.667, and 2 gives 0.5.
        /// </summary>
        public static double ScaleThickness { get; private set; } = 1;

        public static string ScaleName { get; private set; } = string.Empty;

        public static SystemScaleIconID IconId { get; private set; } = SystemScaleIconID.x100;
        #endregion

        #region Constructors
        static StiAvaloniaScale()
        {
            Update();
        }
        #endregion

        #region Methods
        internal static void Update()
        {
            double factor = 1;

            if (Application.Current?.ApplicationLifetime is IClassicDesktopStyleApplicationLifetime classicDesktopStyleApplicationLifetime)
            {
                if (classicDesktopStyleApplicationLifetime.MainWindow != null)
                    factor = classicDesktopStyleApplicationLifetime.MainWindow.DesktopScaling;
            }
            else if (Application.Current?.ApplicationLifetime is ISingleViewApplicationLifetime)
                factor = 2;

            // Checked last, so on macOS it overrides whatever the lifetime gave.
            if (OperatingSystem.IsMacOS())
                factor = 2d;

            // Compared before the assignment, because after it the old value is gone.
            bool changed = Factor != factor;
            Factor = factor;

            ScaleThickness = 1d / factor;

            ScaleName = GetScaleName();

            // Rounds the factor up to the next quarter step. For example, 1.3 maps to x150 and
            // exactly 2 maps to x200. Anything above 3.75 maps to x400.
            if (Factor <= 1)
                IconId = SystemScaleIconID.x100;
            else if (Factor <= 1.25)
                IconId = SystemScaleIconID.x125;
            else if (Factor <= 1.5)
                IconId = SystemScaleIconID.x150;
            else if (Factor <= 1.75)
                IconId = SystemScaleIconID.x175;
            else if (Factor <= 2)
                IconId = SystemScaleIconID.x200;
            else if (Factor <= 2.25)
                IconId = SystemScaleIconID.x225;
            else if (Factor <= 2.5)
                IconId = SystemScaleIconID.x250;
            else if (Factor <= 2.75)
                IconId = SystemScaleIconID.x275;
            else if (Factor <= 3)
                IconId = SystemScaleIconID.x300;
            else if (Factor <= 3.25)
                IconId = SystemScaleIconID.x325;
            else if (Factor <= 3.5)
                IconId = SystemScaleIconID.x350;
            else if (Factor <= 3.75)
                IconId = SystemScaleIconID.x375;
            else
                IconId = SystemScaleIconID.x400;

            // The cache is cleared before subscribers are told, so handlers that reload images get
            // ones for the new scale.
            if (changed)
            {
                StiReportViewerImages.ClearCache();
                FactorChanged?.Invoke(null, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Uses the same quarter-step buckets as IconId, so 1.3 gives "_x1_5". Factors of 1 or less
        /// give an empty suffix. Above 4 the suffix is also empty, while IconId stays at x400.
        /// </summary>
        private static string GetScaleName()
        {
            if (Factor <= 1)
                return "";
            else if (Factor <= 1.25)
                return "_x1_25";
            else if (Factor <= 1.5)
                return "_x1_5";
            else if (Factor <= 1.75)
                return "_x1_75";
            else if (Factor <= 2)
                return "_x2";
            else if (Factor <= 2.25)
                return "_x2_25";
            else if (Factor <= 2.5)
                return "_x2_5";
            else if (Factor <= 2.75)
                return "_x2_75";
            else if (Factor <= 3)
                return "_x3";
            else if (Factor <= 3.25)
                return "_x3_25";
            else if (Factor <= 3.5)
                return "_x3_5";
            else if (Factor <= 3.75)
                return "_x3_75";
            else if (Factor <= 4)
                return "_x4";
            else
                return "";
        }
        #endregion

        #region Fields
        /// <summary>
        /// Raised by Update with a null sender and empty args, only when the factor actually
        /// changed.
        /// </summary>
        internal static event EventHandler FactorChanged;
        #endregion
    }
}
