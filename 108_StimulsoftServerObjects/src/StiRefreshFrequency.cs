/*
 * Refresh modes for an item. The five members after Scheduled are hidden from property grids by
 * Browsable(false) and carry explicit XML names, four of which differ from their member names.
 */
using System.ComponentModel;
using System.Xml.Serialization;

namespace Stimulsoft.Server.Objects
{
    public enum StiRefreshFrequency
    {
        Always,

        Scheduled,

        [Browsable(false)]
        [XmlEnum("OnceADay")]
        Daily,

        [Browsable(false)]
        [XmlEnum("OnSchedule")]
        Schedule,

        [Browsable(false)]
        [XmlEnum("OnOpening")]
        Opening,

        [Browsable(false)]
        [XmlEnum("OnDemand")]
        Demand,

        [Browsable(false)]
        [XmlEnum("InteractionWithFilter")]
        InteractionWithFilter
    }
}
