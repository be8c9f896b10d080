namespace Stimulsoft.Report.Chart
{
    public interface IStiPieArea :
        IStiArea
    {
    }
}
