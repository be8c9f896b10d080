/*
 * Declares a public class with one parameterless constructor, which does no work.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Stimulsoft.Report.Wpf.BlackTheme
{
    public class StiTheme
    {
        public StiTheme()
        {
        }
    }
}
