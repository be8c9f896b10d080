using Stimulsoft.Base.Drawing;

namespace Stimulsoft.Report.Components
{
    public interface IStiBrush
    {
        StiBrush Brush { get; set; }
    }
}
