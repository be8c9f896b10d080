/*
 * Contract for an object marked as Inherited through a settable bool.
 */
namespace Stimulsoft.Report
{
    public interface IStiInherited
    {
        bool Inherited { get; set; }
    }
}
