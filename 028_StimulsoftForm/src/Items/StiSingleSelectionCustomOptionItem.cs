using Stimulsoft.Form.Components;

namespace Stimulsoft.Form.Items
{
    /// <summary>
    /// The "other" option of a single selection: a radio button with a text box for the typed
    /// value. It has no name of its own, so its text box's field is "Selection.Text".
    /// </summary>
    public sealed class StiSingleSelectionCustomOptionItem : StiFormItem
    {
        #region Properties
        public bool IsSelected
        {
            get => Component<StiSelectableComponent>().IsSelected;
            set => Component<StiSelectableComponent>().IsSelected = value;
        }

        public StiCustomOptionTextBoxItem TextBox => Component<StiItemComponent<StiCustomOptionTextBoxItem>>().Child;
        #endregion

        #region Constructors
        internal StiSingleSelectionCustomOptionItem()
        {
            Register(new StiSelectableComponent(false));
            Register(new StiItemComponent<StiCustomOptionTextBoxItem>(this, new StiCustomOptionTextBoxItem(string.Empty)));
            Register(new StiParentComponent());
        }
        #endregion
    }
}
