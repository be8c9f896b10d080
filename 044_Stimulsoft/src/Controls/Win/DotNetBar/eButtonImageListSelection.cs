namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies which image list of the container an item takes its image from.
	/// </summary>
	public enum eButtonImageListSelection
	{
		NotSet,
		Default
	}
}
