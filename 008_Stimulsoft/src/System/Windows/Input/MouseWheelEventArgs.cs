/*
 * Adds Delta to MouseEventArgs; as a get-only auto-property never assigned here, it reads 0 on
 * every instance.
 */
namespace Stimulsoft.System.Windows.Input
{
    public class MouseWheelEventArgs : MouseEventArgs
    {
        public int Delta { get; }
    }
}
