namespace Stimulsoft.Dashboard.Components.Table
{
    // Represents the type of brush in the DataBarsColumn component.
    public enum StiDataBarsBrushType
    {
        // Specifies that the component will be filled with a solid color.
        Solid,

        // Specifies that the component will be filled with a gradient.
        Gradient,

        // Specifies the fill that the table's style gives (drawn solid).
        Default
    }
}
