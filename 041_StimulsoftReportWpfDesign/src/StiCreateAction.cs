namespace Stimulsoft.Report.WpfDesign
{
    /// <summary>
    /// Describes the type of the component creation wizard.
    /// </summary>
    public enum StiCreateAction
    {
        /// <summary>
        /// Component creation using the cross.
        /// </summary>
        CreateComponent,
        /// <summary>
        /// Component creation by size.
        /// </summary>
        SizeComponent,
        /// <summary>
        /// No creation under way.
        /// </summary>
        None
    }
}
