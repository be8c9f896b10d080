/*
 * Edits one string property shared by one or more objects, reading and writing it by reflection on
 * the property name. The constructor shows the common value, stores it as oldValue and only then
 * hooks TextChanged, so the initial fill does not count as an edit. Typing sets the text box's
 * IsChanged flag. Enter or losing focus commits through ApplyNewValue, which writes the text to
 * every object, refreshes the report, raises the global change notification and then records the
 * text as the new oldValue.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ObtaFen.PropertyGrid.UI;

[DesignTimeVisible(false)]
public partial class StiStringPropertyControl : UserControl
{
    #region Fields
    private StiPropertyState propertyState;
    private StiPropertyDetails property;
    private object[] objs;
    private string oldValue;
    #endregion

    #region ctor
    public StiStringPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
    {
        this.InitializeComponent();

        this.propertyState = propertyState;
        this.property = property;
        this.objs = objs;

        // Set before TextChanged is subscribed, so showing the current value does not mark the box
        // as changed.
        this.textBox.Text = this.GetActualValue();
        this.textBox.TextChanged += this.TextBox_TextChanged;
        this.oldValue = this.textBox.Text;

        PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
    }
    #endregion

    #region Methods
    private string GetActualValue()
    {
        // The value is cast to string, and the first object's value is the reference for
        // comparison.
        var val0 = (string)this.objs[0].GetType().GetProperty(this.property.Name).GetValue(this.objs[0]);
        if (this.objs.Length > 1)
        {
            for (var index = 1; index < this.objs.Length; index++)
            {
                var val = (string)this.objs[index].GetType().GetProperty(this.property.Name).GetValue(this.objs[index]);
                // With values "A", "A", "B", the loop returns an empty string, so a mixed
                // selection shows a blank box.
                if (val0 != val)
                    return string.Empty;
            }
        }
        return val0;
    }

    private void ApplyNewValue()
    {
        // Clearing the flag early means that the LostFocus raised after Enter clears focus finds
        // nothing pending and does not apply the value twice.
        if (!this.textBox.IsChanged)
            return;

        //is forcibly changed!!!
        this.textBox.IsChanged = false;

        var text = this.textBox.Text;
        if (this.oldValue == text)
            return;

        if (this.property.DetailsAttribute?.CannotBeEmpty == true && string.IsNullOrEmpty(text))
        {
            PropertyGridV2Helper.ShowError(this.propertyState.Shell);
            // Restoring the text raises TextChanged, which sets IsChanged again, so the flag is
            // cleared afterwards.
            this.textBox.Text = this.oldValue;
            //is not forcibly changed!!!
            this.textBox.IsChanged = false;
            return;
        }

        foreach (var obj in this.objs)
        {
            obj.GetType().GetProperty(this.property.Name).SetValue(obj, text);
        }

        this.propertyState.Shell.UpdateReport(this.propertyState, false);
        // This runs before oldValue is updated below, so the notification receives the previous
        // and new values.
        this.propertyState.Shell.OnGlobalChangeValue(this.property.Name, this.oldValue, text, null);

        this.oldValue = text;
    }
    #endregion

    #region Handlers
    private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
    {
        this.textBox.IsChanged = true;
    }

    private void TextBox_KeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Enter)
        {
            e.Handled = true;
            this.ApplyNewValue();
            // Clearing focus raises LostFocus, but ApplyNewValue has already reset IsChanged, so
            // that handler returns early.
            Keyboard.ClearFocus();
            FocusManager.SetFocusedElement(FocusManager.GetFocusScope(this.textBox), null);
        }
        else this.textBox.IsChanged = true;
    }

    private void TextBox_LostFocus(object sender, RoutedEventArgs e)
    {
        if (!this.textBox.IsChanged)
            return;

        e.Handled = true;
        this.ApplyNewValue();
    }
    #endregion
}
