using Stimulsoft.Base;

namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// The scale of the sizes of the bars and the controls drawn on them: the scale of the user interface.
	/// </summary>
	public static class StiScale2
	{
		public static double Factor => StiScaleUI.Factor;

		public static int I1 => StiScaleUI.I1;

		public static int I2 => StiScaleUI.I2;

		public static int XXI(int value) => StiScaleUI.XXI(value);

		public static int YYI(int value) => StiScaleUI.YYI(value);
	}
}
