/*
 * Report engine defaults in Reports and its nested ReportRenderingCache and ReportBlocks classes,
 * all writable process-wide. Compilation, the engine and report blocks start enabled, while the
 * rendering cache starts disabled. Limits are plain ints and lifetimes are TimeSpans, and the
 * TimeSpans carry no DefaultValue because TimeSpan cannot be an attribute argument.
 */
using System;
using System.ComponentModel;

namespace Stimulsoft.App.Setup.Server
{
    public static partial class StiServerConfig
    {
        /// <summary>
        /// Contains options for Stimulsoft Reports.
        /// </summary>
        public static partial class Reports
        {
            [DefaultValue(true)]
            public static bool AllowReportCompilation = true;

            [DefaultValue(true)]
            public static bool AllowReportEngine = true;

            /// <summary>
            /// The default ECI is Windows_1251, enum value 22, not UTF_8.
            /// </summary>
            [DefaultValue(StiQRCodeECIMode.Windows_1251)]
            public static StiQRCodeECIMode QRCodeECIMode = StiQRCodeECIMode.Windows_1251;

            [DefaultValue(10)]
            public static int MaximumDomainUsageCounter = 10;

            [DefaultValue(200)]
            public static int MaximumPagesInSubReport = 200;

            public static TimeSpan CompiledReportLifeTime = TimeSpan.FromDays(1);
            /// <summary>
            /// Three progress intervals of 0.5 s, or 500 ms each; they are separate fields and can
            /// be tuned apart.
            /// </summary>
            public static TimeSpan InvokeReportRenderingProgressEachTime = TimeSpan.FromSeconds(0.5);
            public static TimeSpan InvokeMailingProgressEachTime = TimeSpan.FromSeconds(0.5);
            public static TimeSpan InvokeReportExportingProgressEachTime = TimeSpan.FromSeconds(0.5);

            public static TimeSpan ReportHotPageLifeTime = TimeSpan.FromHours(1);
            public static TimeSpan ReportUserViewLifeTime = TimeSpan.FromHours(4);

            public static partial class ReportRenderingCache
            {
                [DefaultValue(false)]
                public static bool AllowReportCache = false;

                /// <summary>
                /// The page counts are properties, while AllowReportCache and
                /// EnablePaginationAfterSnapshotSize are fields, so reflection over this class
                /// needs both kinds.
                /// </summary>
                [DefaultValue(50)]
                public static int AmountOfQuickAccessPages { get; set; } = 50;

                [DefaultValue(100)]
                public static int LimitForStartUsingCache { get; set; } = 100;

                [DefaultValue(1000)]
                public static int AmountOfProcessedPagesForStartGcCollect { get; set; } = 1000;

                [DefaultValue(true)]
                public static bool AllowGcCollect { get; set; } = true;

                /// <summary>
                /// This has the same number as ReportBlocks.BlockSize, 10,000,000, but the two
                /// fields are not linked.
                /// </summary>
                [DefaultValue(10000000)]
                public static int EnablePaginationAfterSnapshotSize = 10000000;
            }

            public static partial class ReportBlocks
            {
                [DefaultValue(true)]
                public static bool AllowReportBlocks = true;

                [DefaultValue(20)]
                public static int EnableBlockAfterPage = 20;

                [DefaultValue(10000000)]
                public static int BlockSize = 10000000;

                [DefaultValue(30)]
                public static int PagesInOneBlock = 30;
            }
        }
    }
}
