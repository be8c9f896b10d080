/*
 * GetPosition ignores relativeTo and returns the point (0, 0) for any element, including null.
 */
namespace Stimulsoft.System.Windows.Input
{
    public class MouseEventArgs
    {
        public Point GetPosition(IInputElement relativeTo)
        {
            return new Point(0d, 0d);
        }
    }
}
