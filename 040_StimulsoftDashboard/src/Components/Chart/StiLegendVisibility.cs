namespace Stimulsoft.Dashboard.Components.Chart
{
    // Specifies the legend visibility options in the Chart component.
    public enum StiLegendVisibility
    {
        // Specifies that the legend is permanently hidden.
        False,

        // Specifies that the legend is automatically positioned within the component.
        Auto,

        // Specifies that the legend is always visible and externally positioned.
        Always,
        /// <summary>The name of False that the chart legend's Visible sets: the legend is hidden.</summary>
        Disabled = False
    }
}
