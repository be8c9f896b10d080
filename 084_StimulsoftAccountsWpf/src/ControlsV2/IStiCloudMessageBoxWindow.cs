/*
 * Exposes a read-only WPF MessageBoxResult so callers can read a window's outcome.
 */
using System.Windows;

namespace Stimulsoft.Accounts.Wpf.ControlsV2
{
    public interface IStiCloudMessageBoxWindow
    {
        MessageBoxResult Result { get; }
    }
}
