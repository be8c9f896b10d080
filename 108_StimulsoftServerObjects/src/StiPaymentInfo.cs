/*
 * Groups a payment type and currency with the card details held in StiPaymentMethod.
 */
using System;

namespace Stimulsoft.Server.Objects
{
    public class StiPaymentInfo
    {
        public string Type { get; set; }

        public string Currency { get; set; }

        public StiPaymentMethod PaymentMethod { get; set; }
    }
}
