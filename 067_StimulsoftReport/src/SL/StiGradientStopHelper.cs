using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.SL
{
	/// <summary>
	/// The class contains helper methods for Silverlight GradientStop class .
	/// </summary>
    public static class StiGradientStopHelper
    {
        /// <summary>
        /// Offset is the stop position on the gradient axis, 0 at the start and 1 at the end.
        /// </summary>
        public static GradientStop Get(Color color, double offset)
        {
            return new GradientStop { Color = color, Offset = offset };
        }
    }
}
