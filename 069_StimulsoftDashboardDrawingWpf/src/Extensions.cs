/*
 * Converts a System.Drawing font into a WPF Typeface so GDI font settings can drive WPF text.
 */
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Dashboard.Drawing.Wpf.Atoms;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;

namespace Stimulsoft.Dashboard.Drawing.Wpf
{
    public static class Extensions
    {
        public static Typeface ToTypeface(this System.Drawing.Font font)
        {
            // Bold maps to SemiBold, not Bold. Stretch is always Normal, and size and underline
            // are not carried over.
            return new Typeface(new FontFamily(font.Name),
                                             font.Italic ? FontStyles.Italic : FontStyles.Normal,
                                             font.Bold ? FontWeights.SemiBold : FontWeights.Normal,
                                             FontStretches.Normal);
        }
    }
}
