namespace Stimulsoft.Editor
{
    /// <summary>
    /// The border of the older forms' syntax editor box.
    /// </summary>
    public enum EditBorderStyle
    {
        Fixed3D,
        None
    }
}
