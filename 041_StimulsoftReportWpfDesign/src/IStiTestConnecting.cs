/*
 * Contract for taking the result of a test connection as raw bytes.
 */
namespace Stimulsoft.Report.WpfDesign
{
    public interface IStiTestConnecting
    {
        void ApplyResultAfterTestConnection(byte[] data);
    }
}
