/*
 * Builds WPF tooltips that show one line of text, choosing dark or light background, border and
 * text brushes from a control color collection's dark-mode flag. One overload gets that collection
 * from a dashboard element through its action colors, and the other takes a collection directly.
 * Both build the same tooltip.
 */
using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using System.Windows.Controls;
using HorizontalAlignment = System.Windows.HorizontalAlignment;
using VerticalAlignment = System.Windows.VerticalAlignment;

namespace Stimulsoft.Dashboard.Viewer.Wpf.Helpers
{
    public static class StiDbsTooltopCreator
    {
        public static object Get(string text, IStiElement element)
        {
            // Only IsDarkMode is read from the element's action colors, so the element decides
            // which of the two color sets is used.
            var controlColors = StiControlColorCollection.GetActionColors(element);
            // The text sits in a TextBlock with 4-unit side padding and vertical centering, and is
            // shown unchanged.
            return new StiToolTip
            {
                Background = (controlColors.IsDarkMode ? StiColor.Get("2b2b2b") : StiColor.Get("ffffff")).ToWpfBrush(),
                BorderBrush = (controlColors.IsDarkMode ? StiColor.Get("a0a0a0") : StiColor.Get("aaaaaa")).ToWpfBrush(),
                Foreground = (controlColors.IsDarkMode ? StiColor.Get("f8f8f8") : StiColor.Get("333333")).ToWpfBrush(),

                Content = new TextBlock
                {
                    Margin = new System.Windows.Thickness(4, 0, 4, 0),
                    VerticalAlignment = VerticalAlignment.Center,
                    Text = text,
                },
            };
        }

        /// <summary>
        /// For the same IsDarkMode value, this returns a tooltip identical to the element
        /// overload's.
        /// </summary>
        public static object Get(string text, StiControlColorCollection colors)
        {
            return new StiToolTip
            {
                Background = (colors.IsDarkMode ? StiColor.Get("2b2b2b") : StiColor.Get("ffffff")).ToWpfBrush(),
                BorderBrush = (colors.IsDarkMode ? StiColor.Get("a0a0a0") : StiColor.Get("aaaaaa")).ToWpfBrush(),
                Foreground = (colors.IsDarkMode ? StiColor.Get("f8f8f8") : StiColor.Get("333333")).ToWpfBrush(),

                Content = new TextBlock
                {
                    Margin = new System.Windows.Thickness(4, 0, 4, 0),
                    VerticalAlignment = VerticalAlignment.Center,
                    Text = text,
                }
            };
        }
    }
}
