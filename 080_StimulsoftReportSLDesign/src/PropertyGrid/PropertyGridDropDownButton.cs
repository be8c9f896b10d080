using System.Windows;
using System.Windows.Input;
using Stimulsoft.Controls.SL;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// The drop-down button of a property grid row (a data column's tree, a list): a click raises Click and opens
    /// its drop-down content under the button.
    /// </summary>
    public class PropertyGridDropDownButton : StiMenuEx
    {
        public event RoutedEventHandler Click;

        protected override void OnMouseLeftButtonUp(MouseButtonEventArgs e)
        {
            if (IsEnabled) Click?.Invoke(this, new RoutedEventArgs());
            base.OnMouseLeftButtonUp(e);
        }
    }
}
