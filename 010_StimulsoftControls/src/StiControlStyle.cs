namespace Stimulsoft.Controls
{
    /// <summary>
    /// The look of a toolbar (StiToolBar.ControlStyle): Reset keeps the toolbar's own fill, Flat lays it on the
    /// input background (white in the light theme), Office2013 and VS2012 on the theme's background.
    /// </summary>
    public enum StiControlStyle
    {
        Reset,
        Flat,
        Office2013,
        VS2012
    }
}
