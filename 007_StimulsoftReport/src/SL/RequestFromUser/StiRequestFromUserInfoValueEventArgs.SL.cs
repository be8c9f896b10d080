/*
 * Declares an enum with one list kind per element type, from DateTime through bool, and a handler
 * delegate that takes StiRequestFromUserInfoValueEventArgs.
 */
namespace Stimulsoft.Report.SL.RequestFromUser
{
    public enum StiListType
    {
        DateTimeList,
        TimeSpanList,
        CharList,
        ByteList,
        FloatList,
        DoubleList,
        DecimalList,
        GuidList,
        StringList,
        ShortList,
        IntList,
        LongList,
        BoolList
    }

    public delegate void StiRequestFromUserInfoValueEventHandlers(object sender, StiRequestFromUserInfoValueEventArgs e);
}
