/*
 * Declares a public class with no state; its only member is a parameterless constructor that does
 * nothing.
 */
using Stimulsoft.Report;
using System.Windows;

namespace Stimulsoft.Report.Wpf.Office2010BlueTheme
{
    public class StiTheme
    {
        public StiTheme()
        {
        }
    }
}
