/*
 * Bit flags that select code editor features. Each of the thirteen single options takes its own
 * bit, from 1 to 4096, so options combine freely and can be tested with bitwise AND.
 */
using System;

namespace Stimulsoft.Report.WpfDesign
{
    [Flags]
    public enum StiCodeEditorMode
    {
        ShowDictionary = 1,
        Expression = 2,
        SQL = 4,
        ShortLineTerminator = 8,
        Collapsing = 16,
        StatusBar = 32,
        WantTabs = 64,
        WantReturns = 128,
        ReportCode = 256,
        DataExpression = 512,
        OkButtonOnly = 1024,
        IgnoreAskOnClosing = 2048,
        ExpressionTitle = 4096,

        /// <summary>
        /// Presets are unions of bits. For example, EditorText is 64 | 128 = 192. EditorCode and
        /// EditorEvent both equal 209, so they compare equal and cannot be told apart at run time.
        /// </summary>
        EditorText = WantTabs | WantReturns,
        EditorCode = ShowDictionary | Collapsing | WantTabs | WantReturns,
        EditorReportCode = Collapsing | StatusBar | WantTabs | WantReturns | ReportCode,
        EditorExpression = ShowDictionary | Expression | WantTabs | ShortLineTerminator | WantReturns,
        EditorAppExpression = ExpressionTitle | ShowDictionary | WantTabs | ShortLineTerminator | WantReturns,
        EditorSQL = SQL | WantTabs | WantReturns,
        EditorEvent = ShowDictionary | Collapsing | WantTabs | WantReturns
    }
}
