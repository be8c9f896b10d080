namespace Stimulsoft.Form
{
    /// <summary>
    /// An element of the older form model, as the rectangle containers hold them.
    /// </summary>
    public interface IStiElement
    {
    }
}
