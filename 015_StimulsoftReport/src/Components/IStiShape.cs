namespace Stimulsoft.Report.Components
{
    /// <summary>
    /// The shape component (a figure of a shape type with its brush and border), as the designer's contextual tab of
    /// shapes names the selections it is offered for.
    /// </summary>
    public interface IStiShape
    {
    }
}
