#region Using directives
using System.Collections.Generic;
using System.ComponentModel;
using Stimulsoft.Report.Export;
using Stimulsoft.Base.Serializing;
#endregion

namespace Stimulsoft.Report
{
    public static partial class StiOptions
    {
        /// <summary>
        /// Options of the exports.
        /// </summary>
        public static class Export
        {
            /// <summary>
            /// Gets or sets whether ClearType is switched off while a WPF page is exported to a picture.
            /// </summary>
            public static bool DisableClearTypeDuringExport { get; set; }

            #region Text
            /// <summary>
            /// Options of the text exports.
            /// </summary>
            public static class Text
            {
                /// <summary>
                /// Gets or sets the text that stands for a checked check box.
                /// </summary>
                [DefaultValue("+")]
                [StiSerializable]
                public static string CheckBoxTextForTrue { get; set; } = "+";

                /// <summary>
                /// Gets or sets the text that stands for an unchecked check box.
                /// </summary>
                [DefaultValue("-")]
                [StiSerializable]
                public static string CheckBoxTextForFalse { get; set; } = "-";

                /// <summary>
                /// Gets the collections of the printers' escape codes that the text export and the dot-matrix viewers offer; none by default.
                /// </summary>
                public static List<StiEscapeCodesCollection> EscapeCodesCollectionList { get; } = new List<StiEscapeCodesCollection>();
            }
            #endregion

            #region RichText
            /// <summary>
            /// Options of the rich text exports (RTF and Word).
            /// </summary>
            public static class RichText
            {
                /// <summary>
                /// Gets or sets whether the setup windows start with the empty space at the bottom of a page removed.
                /// </summary>
                [DefaultValue(true)]
                [StiSerializable]
                public static bool RemoveEmptySpaceAtBottom { get; set; } = true;
            }
            #endregion

            #region Pdf
            /// <summary>
            /// Options of the PDF export.
            /// </summary>
            public static class Pdf
            {
                /// <summary>
                /// Gets or sets whether the export may call the native libraries of Windows (fonts, the screen's graphics).
                /// </summary>
                [DefaultValue(true)]
                [StiSerializable]
                public static bool AllowInvokeWindowsLibraries { get; set; } = true;

                /// <summary>
                /// Gets or sets whether the setup window locks the digital signature row (its check box, picker button and text).
                /// </summary>
                [DefaultValue(false)]
                [StiSerializable]
                public static bool DisableDigitalSignatureButtonInExportMenu { get; set; }

                /// <summary>
                /// Options of the PDF document's security.
                /// </summary>
                public static class Security
                {
                    /// <summary>
                    /// Gets or sets the user password that the setup window starts with.
                    /// </summary>
                    [DefaultValue("")]
                    [StiSerializable]
                    public static string DefaultUserPassword { get; set; } = "";

                    /// <summary>
                    /// Gets or sets the owner password that the setup window starts with.
                    /// </summary>
                    [DefaultValue("")]
                    [StiSerializable]
                    public static string DefaultOwnerPassword { get; set; } = "";
                }
            }
            #endregion

            #region Properties
            /// <summary>
            /// Gets or sets which hyperlinks the exports hold back.
            /// </summary>
            [DefaultValue(StiHyperlinksExportMode.None)]
            [StiSerializable]
            public static StiHyperlinksExportMode AllowHyperlinks { get; set; } = StiHyperlinksExportMode.None;
            #endregion
        }
    }
}
