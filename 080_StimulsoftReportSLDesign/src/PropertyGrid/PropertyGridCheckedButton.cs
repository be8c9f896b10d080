using System.Windows;
using System.Windows.Input;
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// A button of a property grid row that stays pressed (a pen style, a cap, an alignment): a click toggles
    /// IsChecked and raises CheckedChanged.
    /// </summary>
    public class PropertyGridCheckedButton : StiToggleButtonBase
    {
        public event RoutedEventHandler Click;

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            base.OnMouseLeftButtonUp(e);
            if (IsEnabled) Click?.Invoke(this, new RoutedEventArgs());
        }
    }
}
