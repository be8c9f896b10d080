/*
 * Extends MouseEventArgs with ChangedButton, a get-only auto-property that nothing here assigns,
 * so it holds the default MouseButton value.
 */
namespace Stimulsoft.System.Windows.Input
{
    public class MouseButtonEventArgs : MouseEventArgs
    {
        public MouseButton ChangedButton { get; }
    }
}
