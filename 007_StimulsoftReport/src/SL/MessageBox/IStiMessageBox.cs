using System.Windows;

namespace Stimulsoft.Report.SL.MessageBox
{
    /// <summary>
    /// The SL message box: Show does not wait (Silverlight's windows are not modal calls); the answer comes by the
    /// button events.
    /// </summary>
    public interface IStiMessageBox
    {
        event RoutedEventHandler ButtonYesClick;
        event RoutedEventHandler ButtonNoClick;
        event RoutedEventHandler ButtonCancelClick;
        event RoutedEventHandler ButtonOkClick;

        void Show(string text, object owner);

        void Show(string text, string caption, StiMessageBoxButton button);

        void Show(string text, string caption, StiMessageBoxButton button, object owner);

        void Show(string text, string caption, StiMessageBoxButton button, StiMessageBoxImage image, object owner);
    }
}
