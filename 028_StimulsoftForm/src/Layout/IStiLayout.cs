namespace Stimulsoft.Form.Layout
{
    /// <summary>
    /// A layout: an item that places other layout items within the space it is given.
    /// </summary>
    public interface IStiLayout
    {
    }
}
