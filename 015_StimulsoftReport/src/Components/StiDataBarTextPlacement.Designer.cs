namespace Stimulsoft.Report.Components
{
    public enum StiDataBarTextPlacement
    { 
        Overlay = 0,
        Inside = 1,
    }
}
