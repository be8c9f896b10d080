/*
 * Declares a series contract that exposes only a read-only StiComponent parent.
 */
namespace Stimulsoft.Report.Components {
    using System.Windows.Forms;
    using System.Drawing.Design;
    
    public interface IStiSeries
    {
        StiComponent Parent
        {
            get;
        }
    }
}
