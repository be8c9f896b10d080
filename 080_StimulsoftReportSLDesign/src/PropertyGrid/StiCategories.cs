/*
 * Defines the category values, grouped by the inline comments into general, component, cell,
 * collection, crosstab, event, parameter and chart sections, with Misc last. Members take implicit
 * consecutive integer values from zero, so inserting or reordering one changes the number of every
 * later member, which matters wherever these values are stored or compared as integers.
 */
namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    #region Enums
    /// <summary>
    /// Specifies report object categories.
    /// </summary>
    public enum StiCategories
    {
        // General
        Page,
        PageAdditional,
        Columns,
        Appearance,
        Behavior,
        Design,
        Export,

        // Component
        BarCode,
        BarCodeAdditional,
        Position,
        Check,
        PageColumnBreak,
        Data,
        Hierarchical,
        Primitive,
        Image,
        ImageAdditional,
        Shape,
        SubReport,
        Table,
        HeaderTable,
        FooterTable,
        Text,
        TextAdditional,
        ZipCode,

        // Cell
        Cell,

        // Collections
        Description,
        Main,

        // Crosstab
        CrossTab,

        // Events
        RenderEvents,
        ValueEvents,
        NavigationEvents,
        PrintEvents,
        MouseEvents,
        ExportEvents,

        // Parameters
        Parameters,
        Argument,
        Value,

        Chart,
        ChartAdditional,

        Misc
    }
    #endregion
}
