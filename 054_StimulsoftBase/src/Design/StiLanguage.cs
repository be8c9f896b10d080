/*
 * Declares shared designer contracts: one interface for starting a designer, one delegate for
 * process-description events, and enums for designer kind, target library, target platform,
 * allowed number ranges and WPF property editors. The types hold no state and need no call order.
 * They only fix names and numeric values that other code switches on or stores.
 */
namespace Stimulsoft.Base.Design
{
    /// <summary>
    /// Owner window and report are both typed object, so the contract names no UI framework or
    /// report class, and each implementation has to cast them itself; dialogForm is passed through
    /// as given.
    /// </summary>
    public interface IStiDeignerLauncher
    {
        void Launch(object ownerWindow, object report, bool dialogForm);
    }

    /// <summary>
    /// Numbering starts at 1, so an uninitialized field of this type holds 0, which matches no
    /// member.
    /// </summary>
    public enum StiDesignerType
    {
        Report = 1,
        Dashboard = 2
    }

    /// <summary>
    /// As with StiDesignerType, values start at 1 and 0 is unnamed; Net through Flex run without
    /// gaps up to 7.
    /// </summary>
    public enum StiLibType
    {
        Net = 1,
        Wpf = 2,
        Web = 3,
        Js = 4,
        Php = 5,
        Java = 6,
        Flex = 7
    }

    /// <summary>
    /// Any is 0, so a default value of this type means Any. The bound 2147483647 in the last three
    /// members equals int.MaxValue.
    /// </summary>
    public enum StiPermissibleNumberValues
    {
        Any = 0,
        Positive = 1,
        GreaterThanOrEqualToZero = 2,
        GreaterThanOrEqualToOne = 3,
        All = 4,
        PositiveValues = 5,
        PositiveAndZeroValues = 6,
        NegativeValues = 7,
        ZeroOrGreaterValues = 8,
        PositiveZeroOrGreaterValues = 9,
        OnlyPositiveIncludingZero = 10,
        OnlyPositiveNotIncludingZero = 11,
        OnlyNegative = 12,
        From0To2147483647 = 13,
        From1To2147483647 = 14,
        From2To2147483647 = 15
    }

    public enum StiPlatformType
    {
        WinForms = 1,
        Wpf = 2,
        Js = 3,
        Flex = 4
    }

    public delegate void StiProcessDescriptionEventHandler(object sender, StiProcessDescriptionEventArgs e);

    /// <summary>
    /// Values run from 0 to 65 with no gaps, and the default value 0 is StyleEditor.
    /// </summary>
    public enum StiWpfEditorType
    {
        StyleEditor = 0,
        PaperSizeEditor = 1,
        PageOrientationEditor = 2,
        WatermarkEditor = 3,
        BorderSidesEditor = 4,
        ConditionsCollectionEditor = 5,
        InteractionEditor = 6,
        ReportIconEditor = 7,
        BarCodeTypeServiceEditor = 8,
        SimpleImage = 9,
        ChartLabelsEditor = 10,
        ChartSeriesEditor = 11,
        ChartStripsEditor = 12,
        ChartConstantLinesEditor = 13,
        MasterComponent = 14,
        DataSource = 15,
        BusinessObject = 16,
        DataRelation = 17,
        Filters = 18,
        Sort = 19,
        CrossTabFilters = 20,
        TextFormat = 21,
        NumberFormat = 22,
        DataColumn = 23,
        Headers = 24,
        Footers = 25,
        Expression = 26,
        Clone = 27,
        SubReport = 28,
        MathFormulaExpression = 29,
        ShapeTypeService = 30,
        ElectronicSignatureImage = 31,
        ImageImage = 32,
        ImageFile = 33,
        RichTextText = 34,
        RichTextDataColumn = 35,
        RichTextDataUrl = 36,
        ChartFilters = 37,
        ReportChartConditions = 38,
        ReportChartTrendLines = 39,
        InteractionDrillDownPage = 40,
        SimpleText = 41,
        ReferencedAssemblies = 42,
        ExportSettings = 43,
        GlobalizationStrings = 44,
        CalculationMode = 45,
        Styles = 46,
        PreviewSettings = 47,
        Culture = 48,
        RenderTo = 49,
        StyleConditions = 50,
        ColumnType = 51,
        EnumFlagsShiftMode = 52,
        DataParameterTypeEditor = 53,
        ReportScriptLanguage = 54,
        StiColumnEditor = 55,
        Collection = 56,
        RegRowCollection = 57,
        RelationsCollection = 58,
        TotalsCollection = 59,
        AddUpDownItemCollection = 60,
        AddRemoveUpDownItemCollection = 61,
        AddRemoveRowCollection = 62,
        String = 63,
        EnterString = 64,
        ImageBytes = 65
    }
}
