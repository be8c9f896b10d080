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

        Xml
    }
}
