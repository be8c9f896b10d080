#region Using directives
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
#endregion

namespace Stimulsoft.Report
{
    public static partial class StiOptions
    {
        /// <summary>
        /// Options of the report engine.
        /// </summary>
        public static partial class Engine
        {
            /// <summary>
            /// The version of the assemblies, used in the assembly-qualified type names of the
            /// dashboards' painters, designers and editors.
            /// </summary>
            public const string AssemblyVersion = Stimulsoft.Base.StiVersion.Version;

            #region Image
            /// <summary>
            /// Options of the images of the report.
            /// </summary>
            public static class Image
            {
                /// <summary>
                /// Gets or sets whether images are turned as the orientation in their EXIF data says.
                /// </summary>
                [DefaultValue(true)]
                [StiSerializable]
                public static bool RotateImageByExifOrientationData { get; set; } = true;
            }
            #endregion

            #region Watermark
            /// <summary>
            /// Options of the watermarks of the dashboards.
            /// </summary>
            public static class Watermark
            {
                /// <summary>
                /// Gets or sets whether the {…} expressions of a watermark's text are evaluated.
                /// </summary>
                [DefaultValue(true)]
                [StiSerializable]
                public static bool AllowExpression { get; set; } = true;
            }
            #endregion

            #region ReportResources
            /// <summary>
            /// Options of the report resources that the engine keeps on disk.
            /// </summary>
            public static class ReportResources
            {
                /// <summary>
                /// Gets or sets the largest size, in bytes, of a file that the designer puts into the
                /// resources of a report without asking.
                /// </summary>
                public static int MaximumSize { get; set; } = 10 * 1024 * 1024;

                /// <summary>
                /// Gets or sets a value which allows images to be stored in report resources in
                /// web applications.
                /// </summary>
                [DefaultValue(false)]
                [StiSerializable]
                public static bool AllowUseResourcesInWeb { get; set; }

                /// <summary>
                /// Gets or sets a value which allows images to be stored in report resources in
                /// WinForms applications.
                /// </summary>
                [DefaultValue(true)]
                [StiSerializable]
                public static bool AllowUseResourcesInWinForms { get; set; } = true;

                /// <summary>
                /// Gets or sets a value which allows images to be stored in report resources in
                /// WPF applications.
                /// </summary>
                [DefaultValue(true)]
                [StiSerializable]
                public static bool AllowUseResourcesInWPF { get; set; } = true;

                /// <summary>
                /// Gets or sets the folder of the resources; an empty path means the local
                /// application data folder.
                /// </summary>
                [DefaultValue("")]
                [StiSerializable]
                public static string ResourcesPath { get; set; } = string.Empty;
            }
            #endregion

            #region Properties
            /// <summary>
            /// Gets or sets a value which, when true, keeps errors of the engine from being thrown
            /// to the caller; the designer sets it to false.
            /// </summary>
            [DefaultValue(true)]
            [StiSerializable]
            public static bool HideExceptions { get; set; } = true;

            /// <summary>
            /// Gets or sets a value which makes reports run in interpretation mode whatever their
            /// CalculationMode says.
            /// </summary>
            [DefaultValue(false)]
            [StiSerializable]
            public static bool ForceInterpretationMode { get; set; }

            /// <summary>
            /// Gets or sets a value which, when true, draws text too small to read (below one
            /// pixel) as a block of its colour instead of glyphs.
            /// </summary>
            [DefaultValue(true)]
            [StiSerializable]
            public static bool TinyTextOptimization { get; set; } = true;

            /// <summary>
            /// Gets or sets a value which lets the aggregates helper compute totals of
            /// interpreted reports.
            /// </summary>
            [DefaultValue(false)]
            [StiSerializable]
            public static bool UseAggregatesHelperInInterpretation { get; set; }

            /// <summary>
            /// Gets or sets how texts of dashboard text elements are sent to the report parser.
            /// </summary>
            [DefaultValue(StiTextElementExpressionParserMode.Detect)]
            [StiSerializable]
            public static StiTextElementExpressionParserMode DashboardTextElementExpressionParser { get; set; } = StiTextElementExpressionParserMode.Detect;

            /// <summary>
            /// Gets or sets a value which shows whether the program may use the file system and other
            /// resources that need full trust (the base layer's StiBaseOptions.FullTrust).
            /// </summary>
            public static bool FullTrust
            {
                get { return Base.StiBaseOptions.FullTrust; }
                set { Base.StiBaseOptions.FullTrust = value; }
            }

            /// <summary>
            /// Gets or sets whether the web viewers send bar codes as pictures.
            /// </summary>
            [DefaultValue(false)]
            [StiSerializable]
            public static bool RenderBarCodeAsBitmap { get; set; }

            /// <summary>
            /// Gets or sets whether zip codes are drawn the older way: without upper marks and with the
            /// segments set in by the line width.
            /// </summary>
            [DefaultValue(false)]
            [StiSerializable]
            public static bool UseOldZipCodePaintMode { get; set; }
            #endregion

            #region WYSIWYG
            /// <summary>
            /// Options of the text drawing that the viewers share.
            /// </summary>
            public static class WYSIWYG
            {
                /// <summary>
                /// Gets or sets whether the font sizes of HTML tags in texts are taken as HTML sizes (1 to 7).
                /// </summary>
                [DefaultValue(false)]
                [StiSerializable]
                public static bool InterpreteFontSizeInHtmlTagsAsInHtml { get; set; }
            }
            #endregion

            #region TextDrawingMeasurement
            /// <summary>
            /// Options of how the viewers measure texts.
            /// </summary>
            public static class TextDrawingMeasurement
            {
                /// <summary>
                /// Gets or sets whether a text is measured as the 2016 WPF viewer did (a fixed pad of 2 on each side),
                /// not with a pad in proportion to the font size.
                /// </summary>
                [DefaultValue(false)]
                [StiSerializable]
                public static bool MeasurementWpfCompatibility2016 { get; set; }

                /// <summary>
                /// Gets or sets the factor by which the height of a WPF-measured cross-tab cell with html tags is multiplied.
                /// </summary>
                [DefaultValue(1d)]
                [StiSerializable]
                public static double MeasurementFactorWpfWithHtmlInCrossTab { get; set; } = 1d;
            }
            #endregion
        }
    }
}
