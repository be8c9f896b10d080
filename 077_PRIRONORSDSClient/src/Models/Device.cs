/*
 * Identifies one device in a document by serial number, model and manufacturer.
 */
namespace PRIRONOR.SDS.Client.Models
{
    public class Device
    {
        public string SerialNo { get; set; }
        public string Model { get; set; }
        public string Manufacturer { get; set; }
    }
}
