/*
 * Plain holder for a renewal price: a net amount and a final amount, each with its own currency
 * text.
 */
namespace Stimulsoft.Server.Objects
{
    public class StiNextRenewalPrice
    {
        public double NetPrice { get; set; }

        public string NetCurrency { get; set; }

        public double FinalPrice { get; set; }

        public string FinalCurrency { get; set; }
    }
}
