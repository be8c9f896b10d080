/*
 * Resize option bit flags with no zero member, so ProcessAllPages|RescaleContent gives 5.
 */
#region Using directives

using System;

#endregion

namespace Stimulsoft.Report
{
    [Flags]
    public enum StiResizeReportOptions
    {
        ProcessAllPages = 1,

        RebuildReport = 2,

        RescaleContent = 4,

        PageOrientationChanged = 8,

        ShowProgressOnRebuildReport = 16,

        /// <summary>
        /// AllowPageMarginsRescaling is 32, the highest bit.
        /// </summary>
        AllowPageMarginsRescaling = 32
    }
}
