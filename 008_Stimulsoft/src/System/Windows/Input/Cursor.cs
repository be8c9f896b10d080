/*
 * Carries no state; FrameworkElement.Cursor and every Cursors property are typed with it.
 */
namespace Stimulsoft.System.Windows.Input
{
    public class Cursor
    {
    }
}
