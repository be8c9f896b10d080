namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies the grab handle of a Bar.
	/// </summary>
	public enum eGrabHandleStyle
	{
		None,
		Caption,
		Office2003,
		ResizeHandle,
		Small
	}
}
