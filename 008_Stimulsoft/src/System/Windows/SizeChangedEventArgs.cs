/*
 * Derives from RoutedEventArgs and adds nothing, so its instances carry no data at all.
 */
namespace Stimulsoft.System.Windows
{
    public class SizeChangedEventArgs : RoutedEventArgs
    {
    }
}
