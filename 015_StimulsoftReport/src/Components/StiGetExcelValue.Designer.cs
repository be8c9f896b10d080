namespace Stimulsoft.Report.Components
{
    public delegate string StiGetExcelValue(StiComponent component);
}
