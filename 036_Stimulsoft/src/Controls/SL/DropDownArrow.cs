using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Stimulsoft.Controls.SL
{
    /// <summary>
    /// The small down arrow of a drop-down button.
    /// </summary>
    public class DropDownArrow : ContentControl
    {
        public DropDownArrow()
        {
            IsHitTestVisible = false;
            HorizontalContentAlignment = HorizontalAlignment.Center;
            VerticalContentAlignment = VerticalAlignment.Center;
            Content = new Path { Data = Geometry.Parse("M0,0 L7,0 L3.5,4 Z"), Fill = Brushes.Black };
        }
    }
}
