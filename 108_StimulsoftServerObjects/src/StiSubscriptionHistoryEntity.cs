/*
 * History entry of a subscription. Its two dates are stored as given and returned converted to
 * UTC.
 */
using Stimulsoft.Base;
using System;

namespace Stimulsoft.Server.Objects
{
    public class StiSubscriptionHistoryEntity
    {
        public string ReferenceNo { get; set; }

        public string Type { get; set; }

        public bool Lifetime { get; set; }

        private DateTime startDate;
        public DateTime StartDate
        {
            // ToUniversalTime treats a value of unspecified kind as local, so the result depends
            // on the server's time zone. A value already marked as UTC comes back unchanged.
            get
            {
                return startDate.ToUniversalTime();
            }
            set
            {
                startDate = value;
            }
        }

        private DateTime expirationDate;
        public DateTime ExpirationDate
        {
            get
            {
                return expirationDate.ToUniversalTime();
            }
            set
            {
                expirationDate = value;
            }
        }
    }
}
