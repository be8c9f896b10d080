using Stimulsoft.Report;

namespace ObtaFen
{
    /// <summary>
    /// The dictionary panel's options that the designer keeps (as the WinForms designer keeps them, in the
    /// designer's settings).
    /// </summary>
    public partial class StiDesignerControl
    {
        #region Properties.Dictionary
        /// <summary>
        /// A double click on a column of the dictionary puts a text with it on the page.
        /// </summary>
        public bool CreateFieldOnDoubleClick
        {
            get => StiSettings.GetBool("Designer", "CreateFieldOnDoubleClick", false);
            set => StiSettings.Set("Designer", "CreateFieldOnDoubleClick", value);
        }

        /// <summary>
        /// A column dragged from the dictionary brings a text with its name above it.
        /// </summary>
        public bool CreateLabel
        {
            get => StiSettings.GetBool("Designer", "CreateLabel", false);
            set => StiSettings.Set("Designer", "CreateLabel", value);
        }

        /// <summary>
        /// Whether the dictionary panel is offered.
        /// </summary>
        public bool ShowPanelDictionary { get; set; } = true;

        /// <summary>
        /// The expanded nodes of the dictionary's tree, kept while the designer lives (the panel's tree rebuilds from it).
        /// </summary>
        internal Stimulsoft.Report.WpfDesign.StiWpfNodesMemory WpfNodesMemory { get; } = new Stimulsoft.Report.WpfDesign.StiWpfNodesMemory();
        #endregion
    }
}
