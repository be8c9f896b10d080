/*
 * Animation step that holds a shape and two brushes, then assigns both brushes as the shape's fill
 * and stroke when Do runs.
 */
using Avalonia.Controls.Shapes;
using Avalonia.Media;

namespace Stimulsoft.Report.Viewer.Avalonia.AnimationActions
{
	internal sealed class StiSetShapeColorAnimationAction : StiAnimationAction
	{
		#region Properties
		public Shape Shape { get;}
		public IBrush Fill { get; }
		public IBrush Stroke { get; }
		#endregion

		#region Methods
		/// <summary>
		/// Both brushes are overwritten together, and whatever was passed to the constructor,
		/// including null, is assigned as-is.
		/// </summary>
		public override void Do()
		{
			Shape.Fill = Fill;
			Shape.Stroke = Stroke;
		}
		#endregion

		public StiSetShapeColorAnimationAction(
			Shape shape,
			IBrush fill,
			IBrush stroke)
		{
			Shape = shape;
			Fill = fill;
			Stroke = stroke;
		}
	}
}
