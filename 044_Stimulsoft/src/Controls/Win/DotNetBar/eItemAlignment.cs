namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies whether an item stands at the near or the far end of its container.
	/// </summary>
	public enum eItemAlignment
	{
		Near,
		Center,
		Far
	}
}
