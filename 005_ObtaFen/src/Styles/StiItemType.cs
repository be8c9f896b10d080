/*
 * Item kinds with explicit sequential values from 0 to 8, where None is zero.
 */
namespace ObtaFen.Styles {
    internal enum StiItemType
    {
        None = 0,

        Component = 1,

        Chart = 2,

        Gauge = 3,

        Map = 4,

        CrossTab = 5,

        Table = 6,

        Indicator = 7,

        Progress = 8
    }
}
