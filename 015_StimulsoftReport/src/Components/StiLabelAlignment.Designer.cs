namespace Stimulsoft.Report.Components
{
    public enum StiLabelAlignment 
    {
        Left,
        Right,
        Top
    }
}
