using System;

namespace ObtaFen
{
    /// <summary>
    /// Flags describing code editor features; the Editor* members are preset combinations.
    /// </summary>
    [Flags]
    public enum StiCodeEditorMode
    {
        ShowDictionary = 0x01,
        Expression = 0x02,
        SQL = 0x04,
        ShortLineTerminator = 0x08,
        Collapsing = 0x10,
        StatusBar = 0x20,
        WantTabs = 0x40,
        WantReturns = 0x80,
        ReportCode = 0x100,
        DataExpression = 0x200,
        OkButtonOnly = 0x400,
        IgnoreAskOnClosing = 0x800,
        ExpressionTitle = 0x1000,
        /// <summary>
        /// The editor holds the report's script (the code tab): it writes its text back into the report. The report code flag.
        /// </summary>
        Script = ReportCode,
        
        /// <summary>
        /// Presets use + on distinct single bits, so adding a flag already in the sum would carry
        /// into another bit instead of being a no-op.
        /// </summary>
        EditorDashboardExpression = ShowDictionary + DataExpression + WantTabs + WantReturns,
        /// <summary>
        /// Plain text editing gets only tab and return handling, 0x40 + 0x80 = 0xC0.
        /// </summary>
        EditorText = WantTabs + WantReturns,
        EditorCode = ShowDictionary + Collapsing + WantTabs + WantReturns,
        EditorReportCode = ReportCode + Collapsing + StatusBar + WantTabs + WantReturns,
        EditorExpression = ShortLineTerminator + ShowDictionary + Expression + WantTabs + WantReturns,
        EditorAppExpression = ShortLineTerminator + ShowDictionary + WantTabs + WantReturns + ExpressionTitle,
        EditorInteraction = ShortLineTerminator + ShowDictionary + WantTabs + WantReturns + IgnoreAskOnClosing,
        EditorSQL = SQL + WantTabs + WantReturns,
        EditorEvent = Collapsing + ShowDictionary + WantTabs + WantReturns
    }
}
