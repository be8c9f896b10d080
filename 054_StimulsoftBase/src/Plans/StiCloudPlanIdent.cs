using System;

namespace Stimulsoft.Base.Plans
{
    /// <summary>
    /// The cloud plan of a workspace or a developer's product: a personal plan, the products it holds
    /// (reports, dashboards) and the kind of payment, combined as flags.
    /// </summary>
    [Flags]
    public enum StiCloudPlanIdent
    {
        Expired = 0,
        Trial = 1,
        Personal = 2,
        Business = 4,
        Reports = 8,
        Dashboards = 16,
        Storages = 32,

        ReportsMonthPaymentStandart = 64,
        ReportsMonthPaymentProfessional = 128,
        ReportsMonthPaymentBusiness = 256,
        ReportsYearPaymentStandart = 512,
        ReportsYearPaymentProfessional = 1024,
        ReportsYearPaymentBusiness = 2048,
        ReportsLifetimeStandart = 4096,
        ReportsLifetimeProfessional = 8192,
        ReportsLifetimeBusiness = 16384
    }
}
