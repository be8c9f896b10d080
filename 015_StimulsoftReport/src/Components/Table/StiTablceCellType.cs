namespace Stimulsoft.Report.Components.Table
{
    /// <summary>
    /// What a cell of a table shows: a text, an image, a check box or a rich text.
    /// </summary>
    public enum StiTablceCellType
    {
        Text,
        Image,
        CheckBox,
        RichText
    }
}
