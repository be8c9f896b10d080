#region Using directives
using System.ComponentModel;
using Stimulsoft.Base.Serializing;
#endregion

namespace Stimulsoft.Report
{
    public static partial class StiOptions
    {
        /// <summary>
        /// Options of printing.
        /// </summary>
        public static class Print
        {
            /// <summary>
            /// Gets or sets the control sequence sent to a dot-matrix printer, as its own raw job,
            /// before the text of a raw print; null or empty sends nothing.
            /// </summary>
            [DefaultValue(null)]
            [StiSerializable]
            public static string DotMatrixFormatSequence { get; set; }
        }
    }
}
