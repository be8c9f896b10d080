/*
 * Assigns explicit numbers to designer actions, grouped in ranges that are not contiguous: 21–25
 * for object clipboard and selection, 30–45 for order, align, size and table editing, 51–64 for
 * print and layout options, 100–109 for text options, and 201 for ClearContent. Because of the
 * gaps, casting an unused number such as 26 gives a value that matches no member.
 */
namespace Stimulsoft.Report.WpfDesign
{
    public enum StiCTServicePosition
    {
        DesignComponent = 0,
        ObjectCut = 21,
        ObjectCopy = 22,
        ObjectPaste = 23,
        ObjectDelete = 24,
        ObjectSelectAll = 25,
        Order = 30,
        Align = 31,
        Size = 32,
        Table = 34,
        JoinCell = 35,
        InsertColumnToLeft = 36,
        InsertColumnToRight = 37,
        InsertRowAbove = 38,
        InsertRowBelow = 39,
        DeleteColumn = 40,
        DeleteRow = 41,
        SelectColumn = 42,
        SelectRow = 43,
        Clone = 45,
        PrintIfDetailEmpty = 51,
        PrintIfEmpty = 52,
        PrintOnAllPages = 53,
        StartNewPage = 55,
        KeepHeaderTogether = 56,
        KeepGroupTogether = 57,
        KeepFooterTogether = 58,
        KeepChildTogether = 59,
        CanGrow = 60,
        CanShrink = 61,
        CanBreak = 62,
        GrowToHeight = 63,
        AutoWidth = 64,
        TextFormat = 100,
        Interaction = 101,
        Properties = 102,
        WordWrap = 103,
        OnlyText = 104,
        Shift = 105,
        WYSIWYG = 106,
        HideZeros = 107,
        MergeDuplicates = 108,
        Editable = 109,
        ClearContent = 201
    }
}
