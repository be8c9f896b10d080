/*
 * Animation scale directions along either axis; LeftToRight is 0.
 */
#region Using directives


#endregion

namespace Stimulsoft.Base.Context.Animation
{
	public enum StiScaleDirection
	{
		LeftToRight,

		RightToLeft,

		TopToBottom,

		BottomToTop
	}
}
