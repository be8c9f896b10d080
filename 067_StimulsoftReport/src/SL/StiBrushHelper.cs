/*
 * Maps Stimulsoft brushes onto WPF brushes for rendering. Solid brushes become a SolidColorBrush,
 * while gradient and glare brushes become a LinearGradientBrush with the same colors and angle.
 * The second method performs the same mapping but forces every color's alpha to 255, and maps an
 * empty brush to white instead of a brush with no color set.
 */
using System.Drawing;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.CrossTab;
using Stimulsoft.Report.SL.Helpers;
using System.Windows.Media;
using static Stimulsoft.Controls.Wpf.Extensions;

namespace Stimulsoft.Report.SL
{
	/// <summary>
	/// The class describes a utils.
	/// </summary>
	public class StiBrushHelper
	{		

		#region Methods
        /// <summary>
        /// Picks the WPF brush by the runtime type of brush. Gradient brushes are built by
        /// StiLinearGradientBrushHelper from the start color, end color and angle.
        /// </summary>
        public static System.Windows.Media.Brush BrushToSLBrush(Stimulsoft.Base.Drawing.StiBrush brush)
        {
            if (brush is StiEmptyBrush)
            {
                // An empty brush becomes a SolidColorBrush with no color assigned.
                return new SolidColorBrush();
            }                
            else if (brush is StiSolidBrush)
            {
                return new SolidColorBrush(((StiSolidBrush)brush).Color.ToWpfColor());
            }                
            else if (brush is StiGradientBrush)
            {
                StiGradientBrush gBrush = brush as StiGradientBrush;               
                return StiLinearGradientBrushHelper.Get(gBrush.StartColor.ToWpfColor(), gBrush.EndColor.ToWpfColor(), gBrush.Angle);
            }
            else if (brush is StiHatchBrush)
            {
            }
            else if (brush is StiGlareBrush)
            {
                // A glare runs start color, end color, start color, with stops at 0, Focus and 1.
                // For example, Focus 0.5 puts the end color in the middle with the start color at
                // both ends.
                StiGlareBrush gBrush = brush as StiGlareBrush;

                System.Windows.Media.GradientStopCollection linearGradientBrushGradientStops = new GradientStopCollection();         
                linearGradientBrushGradientStops.Add(StiGradientStopHelper.Get(gBrush.StartColor.ToWpfColor(), 0));
                linearGradientBrushGradientStops.Add(StiGradientStopHelper.Get(gBrush.EndColor.ToWpfColor(), gBrush.Focus));
                linearGradientBrushGradientStops.Add(StiGradientStopHelper.Get(gBrush.StartColor.ToWpfColor(), 1));
           
                // The angle goes to the LinearGradientBrush constructor, which takes it in
                // degrees.
                System.Windows.Media.LinearGradientBrush brush1 = new LinearGradientBrush(linearGradientBrushGradientStops, gBrush.Angle);

                return brush1;
            }

            // Types without a returning branch, and a null brush, end up here with null, so
            // callers must handle a null result.
            return null;
		}

        /// <summary>
        /// Same mapping as BrushToSLBrush, except that every color gets alpha 255, so a
        /// half-transparent red renders as solid red.
        /// </summary>
        public static System.Windows.Media.Brush BrushToSLBrushWithoutTransparency(Stimulsoft.Base.Drawing.StiBrush brush)
        {
            if (brush is StiEmptyBrush)
            {
                return new SolidColorBrush(System.Windows.Media.Colors.White);
            }
            else if (brush is StiSolidBrush)
            {
                var color = ((StiSolidBrush) brush).Color.ToWpfColor();
                // The WPF Color is a struct, so setting alpha changes only this local copy used
                // for the new brush.
                color.A = 255;

                return new SolidColorBrush(color);
            }
            else if (brush is StiGradientBrush)
            {
                StiGradientBrush gBrush = brush as StiGradientBrush;
                var startColor = gBrush.StartColor.ToWpfColor();
                var endColor = gBrush.EndColor.ToWpfColor();

                startColor.A = endColor.A = 255;

                return StiLinearGradientBrushHelper.Get(startColor, endColor, gBrush.Angle);
            }            
            else if (brush is StiGlareBrush)
            {
                StiGlareBrush gBrush = brush as StiGlareBrush;

                var startColor = gBrush.StartColor.ToWpfColor();
                var endColor = gBrush.EndColor.ToWpfColor();

                // Both glare colors are made opaque before the stops are built, so the repeated
                // start stop uses the opaque color too.
                startColor.A = endColor.A = 255;

                System.Windows.Media.GradientStopCollection linearGradientBrushGradientStops = new GradientStopCollection();
                linearGradientBrushGradientStops.Add(StiGradientStopHelper.Get(startColor, 0));
                linearGradientBrushGradientStops.Add(StiGradientStopHelper.Get(endColor, gBrush.Focus));
                linearGradientBrushGradientStops.Add(StiGradientStopHelper.Get(startColor, 1));

                System.Windows.Media.LinearGradientBrush brush1 = new LinearGradientBrush(linearGradientBrushGradientStops, gBrush.Angle);

                return brush1;
            }       

            // Any other brush type, and null, yields null.
            return null;
        }
		#endregion
	}
}
