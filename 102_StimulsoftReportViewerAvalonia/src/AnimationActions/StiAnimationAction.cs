/*
 * Abstract base for animation steps, each applying one change when Do is called.
 */
namespace Stimulsoft.Report.Viewer.Avalonia.AnimationActions
{
	internal abstract class StiAnimationAction
	{
		#region Methods
		public abstract void Do();
		#endregion
	}
}
