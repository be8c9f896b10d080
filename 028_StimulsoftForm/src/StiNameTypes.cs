namespace Stimulsoft.Form;

/// <summary>
/// The kinds of names that the name editor of the property grid edits.
/// </summary>
public enum StiNameTypes
{
    TotalsField
}
