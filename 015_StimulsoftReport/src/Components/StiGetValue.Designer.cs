namespace Stimulsoft.Report.Components
{
    public delegate string StiGetValue(StiComponent component);
}
