/*
 * Holds a snapshot of the designer's panel state. It records which panels and controls are
 * enabled, the selected docking tab, the blur flag, the property grid's selected objects and the
 * HTML-tags flag. The fields are public and plain, so callers read and write them directly.
 */
namespace ObtaFen
{
    public sealed class StiPanelsState
    {
        #region Properties
        public bool PropertiesEnabled;

        public bool DictionaryEnabled;

        public bool ReportTreeEnabled;

        public bool PageViewControlInabled;

        public bool RibbonTabControlInabled;

        public Stimulsoft.Report.Wpf.ControlsV2.StiDockingPanelItemV2 TabControlPanelsSelectedItem;

        /// <summary>The index of the selected panel tab (the cloud interaction window's state; nothing applies it).</summary>
        public int TabControlPanelsSelectedIndex;

        public bool BlurEffectVisibility;

        public object[] ProperyGridSelectedObjects;

        public bool ShowFormatsHtmlTags;
        #endregion

        public StiPanelsState()
        {
        }

        /// <summary>
        /// Copies the enabled flags, the selected tab item, the blur flag and the selected-objects
        /// array from another state. The array and the tab item are shared by reference, so changes
        /// to their contents show in both states, and a null state throws.
        /// </summary>
        public StiPanelsState(StiPanelsState state)
        {
            this.PropertiesEnabled = state.PropertiesEnabled;
            this.DictionaryEnabled = state.DictionaryEnabled;
            this.ReportTreeEnabled = state.ReportTreeEnabled;
            this.PageViewControlInabled = state.PageViewControlInabled;
            this.RibbonTabControlInabled = state.RibbonTabControlInabled;
            this.TabControlPanelsSelectedItem = state.TabControlPanelsSelectedItem;
            this.BlurEffectVisibility = state.BlurEffectVisibility;
            this.ProperyGridSelectedObjects = state.ProperyGridSelectedObjects;
        }
    }
}
