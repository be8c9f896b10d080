namespace Stimulsoft.System.Windows
{
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);
}
