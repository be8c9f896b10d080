using Stimulsoft.Report.Components;

namespace Stimulsoft.Report
{
    /// <summary>
    /// The loaders that the report server registers for the content of its items that a report names by key (the
    /// image of an image component, the text of a rich text, the template of a sub-report); each answers null while
    /// no loader is registered.
    /// </summary>
    public static class StiStimulsoftServerResource
    {
        #region Delegates
        public delegate byte[] StiGetImageDelegate(StiImage image, string key);

        public delegate string StiGetRichTextDelegate(StiRichText richText, string key);

        public delegate StiReport StiGetSubReportDelegate(StiSubReport subReport, string key);

        public delegate StiReport StiGetDrillDownReportDelegate(StiComponent component, string key);
        #endregion

        #region Properties
        public static StiGetImageDelegate GetImageDelegate { get; set; }

        public static StiGetRichTextDelegate GetRichTextDelegate { get; set; }

        public static StiGetSubReportDelegate GetSubReportDelegate { get; set; }

        public static StiGetDrillDownReportDelegate GetDrillDownReportDelegate { get; set; }
        #endregion

        #region Methods
        public static byte[] GetImage(StiImage image, string key) => GetImageDelegate?.Invoke(image, key);

        public static string GetRichText(StiRichText richText, string key) => GetRichTextDelegate?.Invoke(richText, key);

        public static StiReport GetSubReport(StiSubReport subReport, string key) => GetSubReportDelegate?.Invoke(subReport, key);

        public static StiReport GetDrillDownReport(StiComponent component, string key) => GetDrillDownReportDelegate?.Invoke(component, key);
        #endregion
    }
}
