namespace Stimulsoft.Report.Dashboard
{
    /// <summary>
    /// Where an indicator element takes its target from: the same meter as in the visual element.
    /// </summary>
    public enum StiTargetMode
    {
        SameMeterAsInTheVisualElement
    }
}
