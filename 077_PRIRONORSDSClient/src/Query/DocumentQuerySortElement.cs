namespace PRIRONOR.SDS.Client.Query
{
    /// <summary>
    /// A sort key of a query: sent as the attribute's name, with a minus before it for the descending order.
    /// </summary>
    public class DocumentQuerySortElement
    {
        public DocumentSortAttribute SortBy { get; set; }

        public SortDirection Direction { get; set; }

        internal string ToQueryValue()
        {
            var name = Filter.DocumentFilterElement.ToParameterName(SortBy.ToString());
            return Direction == SortDirection.Descending ? "-" + name : name;
        }
    }
}
