/*
 * Declares one public class that has no members or behavior.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace Stimulsoft.Report.Wpf.Office2007BlueTheme
{
    /// <summary>
    /// Instances carry no state; only the implicit default constructor exists.
    /// </summary>
    public class StiTheme
    {
    }
}
