/*
 * Content categories of an item. The first two members are written to XML under names that differ
 * from their C# names.
 */
using System.Xml.Serialization;

namespace Stimulsoft.Server.Objects
{
    public enum StiItemContentType
    {
        [XmlEnum("ReportTemplate")]
        Report,

        [XmlEnum("ReportSnapshot")]
        Document,

        Basic,

        Corporate,

        Education,

        Finance,

        Medicine,

        Artistic,

        Local,

        Uncategorized
    }
}
