#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public enum StiXmlType
    {
        /// <summary>
        /// AdoNetXml is zero, so an unset type reads as AdoNetXml.
        /// </summary>
        AdoNetXml,

        Xml,

        /// <summary>
        /// The name the dictionary panel gives the type of an XML connection it makes from a dropped data file and its
        /// schema: ADO.NET XML (files keep the first name).
        /// </summary>
        Expantion = AdoNetXml
    }
}
