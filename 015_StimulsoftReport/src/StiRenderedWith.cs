/*
 * Platforms a report can be rendered with; Unknown is 0, the default.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public enum StiRenderedWith
    {
        Unknown,

        Net,

        Wpf,

        Silverlight,

        WinRT,

        Flex,

        Java,

        JS
    }
}
