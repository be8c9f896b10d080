namespace Stimulsoft.Report.Components
{
    public enum StiDataBarDirection
    { 
        Default = 0,
        LeftToRight = 1,
        RighToLeft = 2
    }
}
