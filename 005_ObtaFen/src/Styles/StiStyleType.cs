/*
 * Style flags with one bit each from 0x0001 to 0x0200; All = 0x03ff sets all ten of them.
 */
using System;

namespace ObtaFen.Styles {
    [Flags]
    internal enum StiStyleType
    {
        None = 0,

        Component = 0x0001,

        CrossTab= 0x0002,

        Table = 0x0004,

        Chart = 0x0008,

        Gauge = 0x0010,

        Map = 0x0020,

        Indicator = 0x0040,

        Progress = 0x0080,

        Dialog = 0x0100,

        Custom = 0x0200,

        All = 0x03ff
    }

}
