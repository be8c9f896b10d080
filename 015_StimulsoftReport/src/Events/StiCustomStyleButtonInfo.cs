using System;
using System.Drawing;

namespace Stimulsoft.Report.Events
{
    /// <summary>
    /// A kind of custom style that the style designer offers: its style class, its text and its icons (those of the
    /// WPF designers are WPF images).
    /// </summary>
    public class StiCustomStyleButtonInfo
    {
        public Type StyleType { get; set; }

        public string Text { get; set; }

        public Image Icon16 { get; set; }

        public Image Icon32 { get; set; }

        public object IconWpf16 { get; set; }

        public object IconWpf32 { get; set; }
    }
}
