/*
 * An empty EventArgs subclass that serves as the base of SizeChangedEventArgs and carries no data.
 */
using System;

namespace Stimulsoft.System.Windows
{
    public class RoutedEventArgs : EventArgs
    {
    }
}
