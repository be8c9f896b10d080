namespace Stimulsoft.Controls.Win.DotNetBar
{
	/// <summary>
	/// Specifies which image list of the container an item takes its image from.
	/// </summary>
	public enum eButtonImageListSelection
	{
		NotSet = 0,
		Default = 1,
		None = NotSet,
		ImageListDefault = 2,
		ImageListParent = 4,
		ImageListUserControl = 8
	}
}
