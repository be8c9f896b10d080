namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// A container of components nested in levels. It is made in code, not from the toolbox: the designers'
    /// toolboxes and their setup forms leave it out.
    /// </summary>
    public class StiHierarchicalContainer : StiContainer
    {
    }
}
