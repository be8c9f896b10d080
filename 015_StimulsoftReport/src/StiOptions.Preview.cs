#region Using directives
using System.Drawing;
using Stimulsoft.Base.Serializing;
#endregion

namespace Stimulsoft.Report
{
    public static partial class StiOptions
    {
        /// <summary>
        /// Options of the preview.
        /// </summary>
        public static class Preview
        {
            /// <summary>
            /// Options of the preview window.
            /// </summary>
            public static class Window
            {
                /// <summary>
                /// Gets or sets the colour drawn around the pages of the preview.
                /// </summary>
                [StiSerializable]
                public static Color BackgroundColor { get; set; } = SystemColors.ControlDark;
            }
        }
    }
}
