namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// Marks a component that takes no style from the designer: new components of this kind keep their own look when the
    /// designer applies the current or last used style, or the data band's styles when columns are dropped.
    /// </summary>
    public interface IStiIgnoreStyle
    {
    }
}
