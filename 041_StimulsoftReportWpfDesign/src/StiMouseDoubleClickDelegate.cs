/*
 * Declares a delegate type for handlers that take a sender and WPF MouseButtonEventArgs and return
 * nothing.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Report.Painters;
using System.Windows;
using System.Windows.Input;

namespace Stimulsoft.Report.WpfDesign
{
    public delegate void StiMouseDoubleClickDelegate(object sender, MouseButtonEventArgs e);
}
