/*
 * Card details kept only as leading and trailing digits plus the card type. RecurringEnabled may
 * be null.
 */
namespace Stimulsoft.Server.Objects
{
    public class StiPaymentMethod
    {
        public string FirstDigits { get; set; }

        public string LastDigits { get; set; }

        public string CardType { get; set; }

        public bool? RecurringEnabled { get; set; }
    }
}
