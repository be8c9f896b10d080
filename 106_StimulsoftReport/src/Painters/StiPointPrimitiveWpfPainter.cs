using System;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Painters;
using System.Windows;
using System.Windows.Media;
using Stimulsoft.Report.Wpf;

namespace Stimulsoft.Report.Painters
{
	#region StiPainter.WpfPainters.StiPointPrimitiveWpfPainter (Component="StiPointPrimitive")
	/// <summary>
	/// Paints objects of the StiPointPrimitive type in the Wpf style.
	/// </summary>
	public class StiPointPrimitiveWpfPainter : StiComponentWpfPainter
	{
		public override void Paint(StiComponent component, StiPaintEventArgs e)
		{
            // Only the context type is checked here, so this painter draws nothing for the point
            // primitive.
            if (!(e.Context is DrawingContext)) throw new System.Exception("StiWpfPainter can work only with System.Windows.Media.DrawingContext context!");

		}

		/// <summary>
		/// Paint the cells, which are covered with object (does not cover completely!).
		/// </summary>
		/// <param name="component">Component, which need to be painted.</param>
		/// <param name="e">Arguments of painting.</param>
		public override void PaintSelection(StiComponent component, StiPaintEventArgs e)
		{
		}
	}
	#endregion
}
