/*
 * Supplies fixed lists of report variable names paired with display labels, grouped into company,
 * customer, bill-to, ship-to and invoice sets, plus one resource name constant. Each getter builds
 * a new array on every call, so a caller can change the result without affecting later calls. Some
 * company labels are resolved through StiLocalization at call time and follow the current
 * language, while the other sets use fixed English text.
 */
using System;
using Stimulsoft.Report.Units;
using Stimulsoft.Base.Localization;

namespace Stimulsoft.Wizard.Wpf.Wizards
{
    public static class StiVariableNames
    {
        #region VariableInfo
        /// <summary>
        /// Pairs a variable's Name with LocName, the label shown for it. Both are public mutable
        /// fields set by the constructor, which does no null checks.
        /// </summary>
        public class VariableInfo
        {
            #region Properties
            public string Name;
            public string LocName;
            #endregion

            public VariableInfo(string name, string locName)
            {
                this.Name = name;
                this.LocName = locName;
            }
        }
        #endregion

        #region Resources variables
        /// <summary>
        /// A resource name kept apart from the variable sets. None of the getters below returns it.
        /// </summary>
        public const string ResourceLogo = "Logo";
        #endregion

        #region Methods
        /// <summary>
        /// Unlike the other sets, these labels have no trailing colon. Every ':' is stripped from
        /// the localized Email label to match, so a localized "Email:" becomes "Email". Three
        /// labels come from StiLocalization, so their text depends on the language active when this
        /// method runs.
        /// </summary>
        public static VariableInfo[] GetCompanyInfoVariables()
        {
            return new VariableInfo[]
            {
                new VariableInfo("CompanyName", StiLocalization.Get("PropertyMain", "Name")),
                new VariableInfo("CompanyContactName", "Contact Name"),
                new VariableInfo("CompanyPhone", "Phone"),
                new VariableInfo("CompanyEmail", StiLocalization.Get("A_WebViewer", "Email").Replace(":", string.Empty)),
                new VariableInfo("CompanySite", "Site"),
                new VariableInfo("CompanyCountry", "Country"),
                new VariableInfo("CompanyCity", "City"),
                new VariableInfo("CompanyNotes", "Notes"),
                new VariableInfo("CompanyThanks", "Thanks"),
                new VariableInfo("CompanyAddress", StiLocalization.Get("Report", "Address"))
            };
        }

        /// <summary>
        /// Entries are in no shared order with the other sets, so match entries by Name rather than
        /// by index.
        /// </summary>
        public static VariableInfo[] GetCustomerVariables() 
        {
            return new VariableInfo[] 
            {
                new VariableInfo("CustomerZipCode", "Zip Code:"),
                new VariableInfo("CustomerST", "State:"),
                new VariableInfo("CustomerPhone", "Phone:"),
                new VariableInfo("CustomerName", "Name:"),
                new VariableInfo("CustomerID", "ID:"),
                new VariableInfo("CustomerCompanyName", "Company Name:"),
                new VariableInfo("CustomerCity", "City:"),
                new VariableInfo("CustomerAdress", "Adress:")
            };
        }

        /// <summary>
        /// Ten bill-to entries with fixed English labels, each ending in a colon.
        /// </summary>
        public static VariableInfo[] GetBillToVariables() 
        {
            return new VariableInfo[] 
            {
                new VariableInfo("BillToCompanyName", "Company Name:"),
                new VariableInfo("BillToAdress1", "Adress1:"),
                new VariableInfo("BillToAdress2", "Adress2:"),
                new VariableInfo("BillToCity", "City:"),
                new VariableInfo("BillToCountry", "Country:"),
                new VariableInfo("BillToEmail", "Email:"),
                new VariableInfo("BillToPhone", "Phone:"),
                new VariableInfo("BillToPostalCode", "Postal Code:"),
                new VariableInfo("BillToRegion", "Region:"),
                new VariableInfo("BillToSite", "Site:")
            };
        }

        /// <summary>
        /// Not every name here starts with ShipTo. ShipContactName, ShippingTerms, ShippingTotals
        /// and ShipVia use other prefixes, so filtering on the ShipTo prefix would miss them.
        /// </summary>
        public static VariableInfo[] GetShipToVariables()
        {
            return new VariableInfo[] 
            {
                new VariableInfo("ShipToCompanyName", "Company Name:"),
                new VariableInfo("ShipContactName", "Contact Name:"),
                new VariableInfo("ShipToZipCode", "Zip Code:"),
                new VariableInfo("ShipToST", "State:"),
                new VariableInfo("ShippingTerms", "Terms:"),
                new VariableInfo("ShippingTotals", "Totals:"),
                new VariableInfo("ShipToAdress1", "Adress1:"),
                new VariableInfo("ShipToAdress2", "Adress2:"),
                new VariableInfo("ShipToAdress", "Adress:"),
                new VariableInfo("ShipToCity", "City:"),
                new VariableInfo("ShipToCountry", "Country:"),
                new VariableInfo("ShipToPhone", "Phone:"),
                new VariableInfo("ShipToPostalCode", "Postal Code:"),
                new VariableInfo("ShipToRegion", "Region:"),
                new VariableInfo("ShipVia", "Via:"),
                };
        }

        /// <summary>
        /// Labels are not unique. Date and InvoiceIssueDate both show "Date:", and OtherTotals
        /// shares "Totals:" with ShippingTotals, so Name is the reliable key. The name "F.O.B."
        /// contains dots and has no group prefix.
        /// </summary>
        public static VariableInfo[] GetInvoiceInformationVariables()
        {
            return new VariableInfo[] 
            {
                new VariableInfo("F.O.B.", "F.O.B.:"),
                new VariableInfo("ExpirationDate", "Expiration Date:"),
                new VariableInfo("InvoiceNO", "Invoice №:"),
                new VariableInfo("Date", "Date:"),
                new VariableInfo("InvoicePoNumber", "PO Number:"),
                new VariableInfo("InvoiceIssueDate", "Date:"),
                new VariableInfo("OtherTotals", "Totals:"),
                new VariableInfo("Requisitioner", "Requisitioner:")
            };
        }
        #endregion
    }
}
