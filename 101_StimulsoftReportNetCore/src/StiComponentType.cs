/*
 * Two implicitly numbered kinds; Viewer is zero and the default.
 */
namespace Stimulsoft.Report.NetCore
{
    public enum StiComponentType
    {
        Viewer,
        Designer
    }
}
