namespace Stimulsoft.App.Components
{
    /// <summary>
    /// A frame of an application screen: its border is its own drawing, so the designer's border
    /// commands leave it alone.
    /// </summary>
    public interface IStiBorderFrame
    {
    }
}
