/*
 * Edits one PointF property across every selected object, using separate X and Y text boxes. The
 * constructor reads the shared value. An edit is applied when Enter is pressed, or on focus loss
 * if a key was typed, and it goes through parsing and clamping. The new coordinate is then written
 * to each object by reflection, after which the designer is refreshed and notified.
 */
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace ObtaFen.PropertyGrid.UI
{
    /// <summary>
    /// Interaction logic for StiPointFPropertyControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiPointFPropertyControl : UserControl
    {
        #region Fields
        StiPropertyState propertyState;
        StiPropertyDetails property;
        Object[] objs;
        /// <summary>
        /// The last applied coordinate, or null when the selected objects disagree on it.
        /// </summary>
        float? oldX;
        float? oldY;
        #endregion

        #region Methods
        /// <summary>
        /// Starts from the first object's point and clears X or Y to null as soon as any other
        /// object has a different value. For example, (1,2) and (1,5) give oldX 1 and oldY null.
        /// </summary>
        private void CheckActualValue()
        {
            var val = (System.Drawing.PointF)objs[0].GetType().GetProperty(property.Name).GetValue(objs[0]);
            oldX = val.X;
            oldY = val.Y;

            if (objs.Length > 1)
            {
                for (var index = 1; index < objs.Length; index++)
                {
                    var val1 = (System.Drawing.PointF)objs[index].GetType().GetProperty(property.Name).GetValue(objs[index]);

                    if (oldX != val1.X) oldX = null;
                    if (oldY != val1.Y) oldY = null;
                }
            }
        }

        private void ApplyNewValue(StiTextBox textBox)
        {
            textBox.IsChanged = false;

            float val;

            //try parse input value and show error if it failed
            if (!float.TryParse(textBox.Text, out val))
            {
                // Restores the last known value; a null old value gives an empty box.
                if (textBox == this.textBoxX) textBox.Text = oldX.ToString();
                if (textBox == this.textBoxY) textBox.Text = oldY.ToString();
                textBox.IsChanged = false;

                PropertyGridV2Helper.ShowError(propertyState.Shell);
                return;
            }

            //If value is negative, then set 0 to textBox and show error message
            if (val < 0)
            {
                // A negative entry is clamped to 0, reported, and still applied. For example, "-3"
                // becomes 0.
                val = 0;
                textBox.Text = "0";
                PropertyGridV2Helper.ShowError(propertyState.Shell);
            }

            //Checking the property value in target component
            float? oldValue = null;
            if (textBox == this.textBoxX) oldValue = oldX;
            else if (textBox == this.textBoxY) oldValue = oldY;

            // Nothing is written when the parsed value equals the current shared value.
            if (oldValue == val) return;

            //applying new value
            foreach (var obj in this.objs)
            {
                // PointF is a struct, so this is a copy; changing it has no effect until it is set
                // back on the object.
                var pointF = (System.Drawing.PointF)obj.GetType().GetProperty(property.Name).GetValue(obj);

                if (textBox == this.textBoxX) pointF.X = val;
                else if (textBox == this.textBoxY) pointF.Y = val;

                obj.GetType().GetProperty(property.Name).SetValue(obj, pointF);
            }

            // Exactly one of the two refresh flags is set, depending on whether the first object
            // is a page.
            var update = this.objs[0] is Stimulsoft.Report.Components.StiPage;
            var updatePage = !(this.objs[0] is Stimulsoft.Report.Components.StiPage);

            propertyState.Shell.UpdateReport(update, updatePage, false, false, false);

            propertyState.Shell.OnGlobalChangeValue(property.Name, oldValue, val, null);

            //setting new old value
            if (textBox == this.textBoxX) oldX = val;
            else if (textBox == this.textBoxY) oldY = val;
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            var textBox = (StiTextBox)sender;

            // ApplyNewValue clears IsChanged, so the LostFocus raised by clearing focus does not
            // apply the value a second time.
            if (e.Key == Key.Enter)
            {
                e.Handled = true;

                ApplyNewValue(textBox);
                Keyboard.ClearFocus();
                FocusManager.SetFocusedElement(FocusManager.GetFocusScope(textBox), null);
                return;
            }

            // Any other key marks the box as edited, so that LostFocus applies it.
            textBox.IsChanged = true;
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var textBox = (StiTextBox)sender;
            if (!textBox.IsChanged) return;
            ApplyNewValue(textBox);
        }
        #endregion

        #region Constructors
        public StiPointFPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, Object[] objs)
        {
            this.InitializeComponent();
            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            this.CheckActualValue();
            // A null coordinate leaves its box empty, which signals that the selected objects have
            // mixed values.
            if (this.oldX != null) this.textBoxX.Text = this.oldX.ToString();
            if (this.oldY != null) this.textBoxY.Text = this.oldY.ToString();

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
        }
        #endregion
    }
}
