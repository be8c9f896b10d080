using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.SL.MessageBox;
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// The property grid's names and images: a property's or an event's shown name (localized while the grid
    /// localizes, the plain name else) and the small image that stands before a row's editor.
    /// </summary>
    public static class StiPropertyGridHelper
    {
        /// <summary>
        /// True while the grid shows localized names; the grid sets it with its own IsLocalizePropertyGrid.
        /// </summary>
        public static bool IsLocalizePropertyGrid { get; set; } = true;

        public static string GetLocalizeProperty(string propertyName)
        {
            return IsLocalizePropertyGrid ? StiLocalization.Get("PropertyMain", propertyName, false) ?? propertyName : propertyName;
        }

        public static string GetLocalizeEvent(string eventName)
        {
            return IsLocalizePropertyGrid ? StiLocalization.Get("PropertyEvents", eventName, false) ?? eventName : eventName;
        }

        /// <summary>
        /// Tells that a typed value is not valid for the row's property (the row keeps the old value).
        /// </summary>
        public static void ShowError(object owner)
        {
            StiMessageBoxHelper.GetMessageBox().Show("Property value is not valid", "Properties Window", StiMessageBoxButton.OK, owner);
        }

        public static Image GetAdditionalImage(IStiPropertyGrid propertyGrid, StiPropertyGridImage id)
        {
            return new Image
            {
                IsHitTestVisible = false,
                Margin = new Thickness(4, 0, 0, 0),
                HorizontalAlignment = HorizontalAlignment.Left,
                Stretch = Stretch.None,
                Width = 19,
                Height = 18,
                Source = propertyGrid.GetImage(id)
            };
        }
    }
}
