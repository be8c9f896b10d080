/*
 * Collects document filter conditions for a query through chained calls. Each call appends new
 * filter elements to a private list and returns the same builder, so calling a method twice adds
 * two conditions rather than replacing one. The constructor is internal; here an instance is
 * created in QueryRequestBuilder.FilterBy, which copies FilterElements into its own list after the
 * callback returns. Arguments are passed on without checks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using PRIRONOR.CertificatePrintouts.MetaInfo;
using PRIRONOR.SDS.Client.Query.Filter;

namespace PRIRONOR.SDS.Client.Query.Builder
{
    public class QueryFilterBuilder
    {
        /// <summary>
        /// Kept in call order; FilterElements exposes this list to the assembly without copying it.
        /// </summary>
        private readonly List<DocumentFilterElement> _filterElements = new List<DocumentFilterElement>();

        internal QueryFilterBuilder()
        {
        }

        internal IEnumerable<DocumentFilterElement> FilterElements => _filterElements;

        /// <summary>
        /// Single-value string filters such as this one take the value as it is, with no operator.
        /// </summary>
        public QueryFilterBuilder CustomerId(string customerId)
        {
            _filterElements.Add(new StringFilterElement(DocumentQueryAttribute.CustomerId, customerId));
            return this;
        }

        /// <summary>
        /// Takes any number of IDs as one multi-value element, e.g. ServiceProviderId("a", "b")
        /// adds one element holding both.
        /// </summary>
        public QueryFilterBuilder ServiceProviderId(params string[] serviceProviderIds)
        {
            _filterElements.Add(new MultiStringQueryFilterElement(DocumentQueryAttribute.ServiceProviderId, serviceProviderIds));
            return this;
        }

        public QueryFilterBuilder Language(string language)
        {
            _filterElements.Add(new StringFilterElement(DocumentQueryAttribute.Language, language));
            return this;
        }

        /// <summary>
        /// Canceled and NotCanceled write the same attribute with true and false, so calling both
        /// adds one element of each value.
        /// </summary>
        public QueryFilterBuilder Canceled()
        {
            _filterElements.Add(new BoolFilterElement(DocumentQueryAttribute.Canceled, true));
            return this;
        }

        public QueryFilterBuilder NotCanceled()
        {
            _filterElements.Add(new BoolFilterElement(DocumentQueryAttribute.Canceled, false));
            return this;
        }

        public QueryFilterBuilder TechnicianId(params string[] technicianIds)
        {
            _filterElements.Add(new MultiStringQueryFilterElement(DocumentQueryAttribute.TechnicianId, technicianIds));
            return this;
        }

        public QueryFilterBuilder ConfigVersion(string configVersion)
        {
            _filterElements.Add(new StringFilterElement(DocumentQueryAttribute.ConfigVersion, configVersion));
            return this;
        }

        /// <summary>
        /// Adds two elements, one for the parent ID and one for its revision as invariant-culture
        /// text, so revision 12 becomes "12" under any culture.
        /// </summary>
        public QueryFilterBuilder Parent(string parentId, uint revision)
        {
            _filterElements.Add(new StringFilterElement(DocumentQueryAttribute.ParentId, parentId));
            _filterElements.Add(new StringFilterElement(DocumentQueryAttribute.ParentRev, revision.ToString(CultureInfo.InvariantCulture)));
            return this;
        }

        /// <summary>
        /// The string-match methods take a StringFilterOperator that chooses how the value is
        /// compared, while the date and version methods take a FilterOperator.
        /// </summary>
        public QueryFilterBuilder ServiceTool(StringFilterOperator op, string serviceTool)
        {
            _filterElements.Add(new StringMatchFilterElement(DocumentQueryAttribute.ServiceTool, op, serviceTool));
            return this;
        }

        /// <summary>
        /// ReportDate and Created build the same kind of date element and differ only in the
        /// attribute they target.
        /// </summary>
        public QueryFilterBuilder ReportDate(FilterOperator op, DateTime date)
        {
            _filterElements.Add(new DateFilterElement(DocumentQueryAttribute.ReportDate, op, date));
            return this;
        }

        public QueryFilterBuilder Created(FilterOperator op, DateTime dateTime)
        {
            _filterElements.Add(new DateFilterElement(DocumentQueryAttribute.Created, op, dateTime));
            return this;
        }

        public QueryFilterBuilder Type(StringFilterOperator op, string documentType)
        {
            _filterElements.Add(new StringMatchFilterElement(DocumentQueryAttribute.Type, op, documentType));
            return this;
        }

        /// <summary>
        /// Version filters take a parsed SignificantVersion rather than text.
        /// </summary>
        public QueryFilterBuilder PrintoutVersion(FilterOperator op, SignificantVersion printoutVersion)
        {
            _filterElements.Add(new VersionFilterElement(DocumentQueryAttribute.PrintoutVersion, op, printoutVersion));
            return this;
        }

        public QueryFilterBuilder ModelVersion(FilterOperator op, SignificantVersion modelVersion)
        {
            _filterElements.Add(new VersionFilterElement(DocumentQueryAttribute.ModelVersion, op, modelVersion));
            return this;
        }

        public QueryFilterBuilder PrintoutName(StringFilterOperator op, string printoutName)
        {
            _filterElements.Add(new StringMatchFilterElement(DocumentQueryAttribute.PrintoutName, op, printoutName));
            return this;
        }

        public QueryFilterBuilder CustomerName(StringFilterOperator op, string customerName)
        {
            _filterElements.Add(new StringMatchFilterElement(DocumentQueryAttribute.CustomerName, op, customerName));
            return this;
        }

        /// <summary>
        /// Device manufacturer, serial number and model each get their own attribute and matching
        /// operator.
        /// </summary>
        public QueryFilterBuilder DeviceManufacturer(StringFilterOperator op, string manufacturer)
        {
            _filterElements.Add(new StringMatchFilterElement(DocumentQueryAttribute.DeviceManufacturer, op, manufacturer));
            return this;
        }

        public QueryFilterBuilder DeviceSerialNo(StringFilterOperator op, string serialNo)
        {
            _filterElements.Add(new StringMatchFilterElement(DocumentQueryAttribute.DeviceSerialNo, op, serialNo));
            return this;
        }

        public QueryFilterBuilder DeviceModel(StringFilterOperator op, string model)
        {
            _filterElements.Add(new StringMatchFilterElement(DocumentQueryAttribute.DeviceModel, op, model));
            return this;
        }
    }
}
