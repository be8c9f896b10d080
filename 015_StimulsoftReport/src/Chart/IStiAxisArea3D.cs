namespace Stimulsoft.Report.Chart
{
    public interface IStiAxisArea3D :
        IStiAxisArea
    {
    }
}
