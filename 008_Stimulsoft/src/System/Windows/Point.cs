namespace Stimulsoft.System.Windows
{
    public struct Point
    {
        public Point(double x, double y)
        {
        }
    }
}
