/*
 * Order record holding customer contact and address data, product, workspace key, payment method
 * and gateway, currency, amount, discount and a renewal flag. The constructor stamps it with the
 * UTC creation time.
 */
using System;
using Stimulsoft.Base.Databases;

namespace Stimulsoft.Server.Objects
{
    public class StiOrder : Stimulsoft.Base.StiKeyObject
    {
        public DateTime Created { get; set; }

        /// <summary>
        /// Id is limited to a length of 20 in its table column.
        /// </summary>
        [StiTableFieldLength(20)]
        public string Id { get; set; }

        public string Product { get; set; }

        public string WorkspaceKey { get; set; }

        public string FirstName { get; set; }

        public string LastName { get; set; }

        public string Company { get; set; }

        public string Email { get; set; }

        public string Address1 { get; set; }

        public string Address2 { get; set; }

        public string City { get; set; }

        public string Country { get; set; }

        public string State { get; set; }

        public string ZipCode { get; set; }

        public string Phone { get; set; }

        public string PaymentMethod { get; set; }

        public string Gateway { get; set; }

        public string Currency { get; set; }

        /// <summary>
        /// Amount is a decimal, so money values keep exact decimal digits.
        /// </summary>
        public decimal Amount { get; set; }

        public int Discount { get; set; }

        public bool IsRenew { get; set; }

        public StiOrder()
        {
            Created = DateTime.UtcNow;
        }
    }
}
