using Stimulsoft.Form.Components;

namespace Stimulsoft.Form.Items
{
    /// <summary>
    /// The "other" option of a multiple selection: a check box named "CheckBoxCustom" with a text
    /// box for the typed value, whose field is "Selection.CheckBoxCustom.Text".
    /// </summary>
    public sealed class StiMultiSelectionCustomOptionItem : StiFormItem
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
        internal StiMultiSelectionCustomOptionItem()
        {
            Register(new StiNameComponent("CheckBoxCustom"));
            Register(new StiSelectableComponent(false));
            Register(new StiItemComponent<StiCustomOptionTextBoxItem>(this, new StiCustomOptionTextBoxItem(string.Empty)));
            Register(new StiParentComponent());
        }
        #endregion
    }
}
