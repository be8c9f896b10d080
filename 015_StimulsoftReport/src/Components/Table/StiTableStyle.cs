namespace Stimulsoft.Report.Components.Table
{
    /// <summary>
    /// The built-in styles of a table that its ribbon and context menu offer: none, then nine light (Style11 to Style19),
    /// nine medium (Style31 to Style39), nine dark (Style41 to Style49) and nine more (Style51 to Style59), each row
    /// over the same nine colors. The context menu reads them in this order.
    /// </summary>
    public enum StiTableStyle
    {
        None,
        Style11,
        Style12,
        Style13,
        Style14,
        Style15,
        Style16,
        Style17,
        Style18,
        Style19,
        Style31,
        Style32,
        Style33,
        Style34,
        Style35,
        Style36,
        Style37,
        Style38,
        Style39,
        Style41,
        Style42,
        Style43,
        Style44,
        Style45,
        Style46,
        Style47,
        Style48,
        Style49,
        Style51,
        Style52,
        Style53,
        Style54,
        Style55,
        Style56,
        Style57,
        Style58,
        Style59
    }
}
