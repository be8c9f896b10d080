using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Stimulsoft.Controls.SL
{
    public static class StiPopupHelper
    {
        /// <summary>The popup that holds the element: walks up the visual and logical parents.</summary>
        public static Popup GetParentPopup(DependencyObject element)
        {
            while (element != null)
            {
                var popup = element as Popup;
                if (popup != null) return popup;
                var parent = element is Visual ? VisualTreeHelper.GetParent(element) : null;
                element = parent ?? LogicalTreeHelper.GetParent(element);
            }
            return null;
        }
    }
}
