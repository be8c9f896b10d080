/*
 * A Window subclass with an empty constructor; it adds no behavior and loads no theme.
 */
using Stimulsoft.Base;
using System.Windows;
using System.ComponentModel;

namespace Stimulsoft.Report.Wpf.ControlsV2
{
    [DesignTimeVisible(false)]
    public class StiAcrylicWindow : Window
    {
        public StiAcrylicWindow()
        {
        }
    }
}
