namespace Stimulsoft.Report.Components
{
    public enum StiComponentType
    {
        Simple = 0,
        Master = 1,
        Detail = 2,
		Static = 3,
    }
}
