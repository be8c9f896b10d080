using System.Windows;
using System.Windows.Media;

namespace Stimulsoft.Controls.SL
{
    /// <summary>Looks up the brushes of the loaded theme (the application's resources and their merged dictionaries).</summary>
    public static class StiThemesHelper
    {
        /// <summary>The brush of the given resource key, or null where no theme holds it.</summary>
        public static Brush GetBrush(string name)
        {
            return Application.Current?.TryFindResource(name) as Brush;
        }
    }
}
