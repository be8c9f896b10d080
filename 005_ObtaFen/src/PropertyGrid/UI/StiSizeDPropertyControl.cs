/*
 * Edits a SizeD property, with double width and height, on the selected objects as "width;height"
 * text. The constructor reads the value from all objects, and an empty box means they disagree. On
 * Enter or focus loss, ApplyNewValue parses one number (a square) or two numbers. Invalid text
 * restores the last value, while valid text is written to every object. Each commit updates the
 * shell, redrawing fully for MinSize and MaxSize, notifies it, and then caches the size in
 * oldValue.
 */
#region Usings
using Stimulsoft.Base.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Label = Stimulsoft.Controls.Wpf.ControlsV3.StiLabel;
#endregion

namespace ObtaFen.PropertyGrid.UI
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiSizeDPropertyControl : UserControl
    {
        #region Fields
        private StiPropertyState propertyState;
        private StiPropertyDetails property;
        private object[] objs;
        /// <summary>
        /// Null when the selected objects hold different sizes, as well as before anything is read.
        /// </summary>
        private SizeD? oldValue;
        #endregion

        #region Methods
        private SizeD? GetActualValue()
        {
            // The cast unboxes, so the property must be of type SizeD.
            var actualValue = (SizeD)objs[0].GetType().GetProperty(property.Name).GetValue(objs[0]);
            if (objs.Length > 1)
            {
                for (int index = 1; index < objs.Length; index++)
                {
                    var value = (SizeD)objs[index].GetType().GetProperty(property.Name).GetValue(objs[index]);
                    // Width and height are compared exactly. Any difference makes the row show as
                    // mixed.
                    if (actualValue.Width != value.Width || actualValue.Height != value.Height)
                        return null;
                }
            }
            return actualValue;
        }

        private void ApplyNewValue()
        {
            if (!this.textBox.IsChanged) return;

            this.textBox.IsChanged = false;

            // For example "10;20" splits into two parts and "10" into one. Text with two or more
            // semicolons matches neither branch, so nothing is written.
            string[] tempSize = this.textBox.Text.Split(';');
            double width;

            if (tempSize.Length == 1)
            {
                // double.TryParse follows the current culture, so the decimal separator is the
                // culture's. For example "15" becomes a 15 by 15 size, while "-3" or "abc" restore
                // the last value.
                if (!double.TryParse(tempSize[0], out width) || width < 0)
                {
                    SetActualValue();
                    return;
                }

                var newSize = new SizeD(width, width);
                
                foreach (object obj in objs)
                {
                    obj.GetType().GetProperty(property.Name).SetValue(obj, newSize);
                }

                // Only MinSize and MaxSize set the fullRedraw flag passed to UpdateReport.
                var fullRedraw = property.Name == "MinSize" || property.Name == "MaxSize";

                this.propertyState.Shell.UpdateReport(false, fullRedraw, false, false, false);

                // oldValue may be null here when the selection was mixed before this commit.
                this.propertyState.Shell.OnGlobalChangeValue(property.Name, oldValue, newSize);

                this.oldValue = newSize;
                return;
            }

            if (tempSize.Length == 2)
            {
                double height = 0;

                if (!double.TryParse(tempSize[0], out width) || !double.TryParse(tempSize[1], out height))
                {
                    SetActualValue();
                    return;
                }


                var newSize = new SizeD(width, height);

                foreach (object obj in objs)
                {
                    obj.GetType().GetProperty(property.Name).SetValue(obj, newSize);
                }

                var fullRedraw = property.Name == "MinSize" || property.Name == "MaxSize";

                this.propertyState.Shell.UpdateReport(false, fullRedraw, false, false, false);

                this.propertyState.Shell.OnGlobalChangeValue(property.Name, oldValue, newSize);

                this.oldValue = newSize;
            }
        }

        private void SetActualValue()
        {
            // Rebuilds the text from the cache rather than from the objects. A mixed selection
            // gets an empty box.
            if (oldValue.HasValue)
                this.textBox.Text = oldValue.Value.Width + ";" + oldValue.Value.Height;
            else
                this.textBox.Text = string.Empty;
        }
        #endregion

        #region Handlers.Events
        private void TextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            this.textBox.IsChanged = true;
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                ApplyNewValue();
                Keyboard.ClearFocus();
                FocusManager.SetFocusedElement(FocusManager.GetFocusScope(textBox), null);
            }
            else
            {
                this.textBox.IsChanged = true;
            }
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!this.textBox.IsChanged) return;
            e.Handled = true;
            ApplyNewValue();
        }
        #endregion

        #region Constructors
        public StiSizeDPropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            this.InitializeComponent();

            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            this.oldValue = GetActualValue();

            // A null value leaves the box empty.
            if (this.oldValue != null)                
                this.textBox.Text = this.oldValue.Value.Width + ";" + this.oldValue.Value.Height;

            // Subscribed after the initial text is set, so that text does not mark the box as
            // changed.
            this.textBox.TextChanged += new TextChangedEventHandler(this.TextBox_TextChanged);

            PropertyGridV2Helper.ApplyLocalizeName(labelName, property, this.propertyState.Shell);
        }
        #endregion
    }
}
