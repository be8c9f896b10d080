namespace Stimulsoft.Report.Chart
{
    /// <summary>
    /// Base of the 3D areas with axes. They hold what the flat areas with axes hold and are drawn as those are (flat).
    /// </summary>
    public abstract class StiAxisArea3D : StiAxisArea, IStiAxisArea3D
    {
    }
}
