/*
 * Style codes: None is 0, then header, data and footer at three levels, numbered 1 to 9.
 */
#region Using directives


#endregion

namespace Stimulsoft.Report
{
    public enum StiStyleCode
    {
        None = 0,

        Header = 1,

        Data = 2,

        Footer = 3,

        SubHeader = 4,

        SubData = 5,

        SubFooter = 6,

        SubDetailHeader = 7,

        SubDetailData = 8,

        SubDetailFooter = 9
    }
}
