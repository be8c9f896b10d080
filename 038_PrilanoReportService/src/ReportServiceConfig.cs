/*
 * Holds the deserialized JSON config, where hostAdress becomes the listen URL.
 */
namespace Prilano.ReportService
{
    public class ReportServiceConfig
    {
        public string hostAdress;
    }
}
