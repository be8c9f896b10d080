/*
 * Exposes a ButtonNextClick handler with the standard WPF routed-event signature.
 */
using System.Windows;

namespace ObtaFen.Chart
{
    public interface IStiChartWizardWindow
    {
        void ButtonNextClick(object sender, RoutedEventArgs e);
    }
}
