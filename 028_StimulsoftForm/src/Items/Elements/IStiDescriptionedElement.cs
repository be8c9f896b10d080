namespace Stimulsoft.Form.Items.Elements
{
    /// <summary>
    /// An element with a description item below it.
    /// </summary>
    public interface IStiDescriptionedElement
    {
        StiDescriptionItem Description { get; }
    }
}
