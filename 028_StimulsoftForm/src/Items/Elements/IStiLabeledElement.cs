namespace Stimulsoft.Form.Items.Elements
{
    /// <summary>
    /// An element with a label item.
    /// </summary>
    public interface IStiLabeledElement
    {
        StiLabelItem Label { get; }
    }
}
