/*
 * Edits the four sides of a StiMargins property for the selected objects, with one text box per
 * side. Each side's shared value is cached on its own and is null when the objects differ on that
 * side. Enter or loss of focus applies only the box that raised the event. ApplyNewValue parses a
 * Double, clamps negatives to zero and rewrites that one side on every object. It then notifies
 * the shell and updates that side's cache.
 */
using Stimulsoft.Base.Design;
using ObtaFen.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Design;
using System;
using System.Windows;
using System.Windows.Input;

namespace ObtaFen.PropertyGrid.UI
{
    /// <summary>
    /// Interaction logic for StiMarginsPropertyControl.xaml
    /// </summary>
    [System.ComponentModel.DesignTimeVisibleAttribute(false)]
    public partial class StiMarginsPropertyControl : System.Windows.Controls.UserControl
    {
        #region class Fields
        private PropertyGrid.StiPropertyState propertyState;
        private PropertyGrid.StiPropertyDetails property;
        private System.Object[] objs;
        /// <summary>
        /// The four cached sides change independently; a side that is mixed shows a blank box.
        /// </summary>
        private Double? oldLeft;
        private Double? oldTop;
        private Double? oldRight;
        private Double? oldBottom;
        #endregion

        public StiMarginsPropertyControl(
            PropertyGrid.StiPropertyState propertyState, PropertyGrid.StiPropertyDetails property, System.Object[] objs)
        {
            this.InitializeComponent();

            // Save properties
            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;

            // Check
            this.CheckActualValue();
            if (this.oldLeft.HasValue)
            {
                this.textBoxLeft.Text = this.oldLeft.ToString();
            }
            if (this.oldRight.HasValue)
            {
                this.textBoxRight.Text = this.oldRight.ToString();
            }
            if (this.oldTop.HasValue)
            {
                this.textBoxTop.Text = this.oldTop.ToString();
            }
            if (this.oldBottom.HasValue)
            {
                this.textBoxBottom.Text = this.oldBottom.ToString();
            }
            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, property, propertyState.Shell);
            DoScaling();
        }

        /// <summary>
        /// Sets the side icons on the four boxes once the values have been loaded.
        /// </summary>
        void DoScaling()
        {
            this.textBoxLeft.Icon = StiDesignerWpfImages.PropertyGrid.MarginsLeft().ToImage();
            this.textBoxRight.Icon = StiDesignerWpfImages.PropertyGrid.MarginsRight().ToImage();
            this.textBoxTop.Icon = StiDesignerWpfImages.PropertyGrid.MarginsTop().ToImage();
            this.textBoxBottom.Icon = StiDesignerWpfImages.PropertyGrid.MarginsBottom().ToImage();
        }

        #region Methods
        /// <summary>
        /// Each side starts from objs[0] and becomes null at any later object that differs. Once
        /// null it stays null, because null never equals a double. For example, lefts 10, 10, 20
        /// give null while tops 5, 5, 5 give 5.
        /// </summary>
        private void CheckActualValue()
        {
            StiMargins margins = (StiMargins)objs[0].GetType().GetProperty(this.property.Name).GetValue(objs[0], null);
            this.oldLeft = margins.Left;
            this.oldTop = margins.Top;
            this.oldRight = margins.Right;
            this.oldBottom = margins.Bottom;
            if (objs.Length > 1)
            {
                for (int index = 1; index < objs.Length; index++)
                {
                    StiMargins margins2 = (StiMargins)objs[index].GetType().GetProperty(property.Name).GetValue(objs[index], null);
                    if (this.oldLeft != margins2.Left) this.oldLeft = null;
                    if (this.oldTop != margins2.Top) this.oldTop = null;
                    if (this.oldRight != margins2.Right) this.oldRight = null;
                    if (this.oldBottom != margins2.Bottom) this.oldBottom = null;
                }
            }
        }

        /// <summary>
        /// Unlike the integer editors, this method does not check IsChanged itself. Enter calls it
        /// even when nothing was edited; unchanged text then returns at the equality check.
        /// </summary>
        private void ApplyNewValue(StiTextBox textBox)
        {
            textBox.IsChanged = false;

            Double newValue;
            // Parsing uses Double.TryParse with the current culture. For a mixed side, the cached
            // null prints as an empty string, so a failed parse puts the box back to blank.
            if (!Double.TryParse(textBox.Text, out newValue))
            {
                if (textBox == this.textBoxLeft) textBox.Text = this.oldLeft.ToString();
                else if (textBox == this.textBoxRight) textBox.Text = this.oldRight.ToString();
                else if (textBox == this.textBoxTop) textBox.Text = this.oldTop.ToString();
                else if (textBox == this.textBoxBottom) textBox.Text = this.oldBottom.ToString();
                textBox.IsChanged = false;
                PropertyGridV2Helper.ShowError(this.propertyState.Shell);

                return;
            }
            // A negative entry such as "-5" is not rejected: it shows the error, then 0 is written
            // and applied.
            if (newValue < 0)
            {
                newValue = 0;
                textBox.Text = "0";
                PropertyGridV2Helper.ShowError(this.propertyState.Shell);
            }

            Double? oldValue = null;
            if (textBox == this.textBoxLeft) oldValue = this.oldLeft;
            else if (textBox == this.textBoxRight) oldValue = this.oldRight;
            else if (textBox == this.textBoxTop) oldValue = this.oldTop;
            else if (textBox == this.textBoxBottom) oldValue = this.oldBottom;
            // A mixed side (null) never matches, so it is always written.
            if (oldValue == newValue) return;

            foreach (object obj in this.objs)
            {
                // Each object's margins are read, one side is changed, and the result is assigned
                // back through the setter. The other three sides keep each object's own values, so
                // mixed sides stay mixed.
                StiMargins margins = (StiMargins)obj.GetType().GetProperty(this.property.Name).GetValue(obj, null);
                if (textBox == this.textBoxLeft) margins.Left = newValue;
                else if (textBox == this.textBoxRight) margins.Right = newValue;
                else if (textBox == this.textBoxTop) margins.Top = newValue;
                else if (textBox == this.textBoxBottom) margins.Bottom = newValue;

                obj.GetType().GetProperty(this.property.Name).SetValue(obj, margins, null);
            }

            // isPage and isComponent are always opposite, chosen by the type of the first selected
            // object.
            var isPage = this.objs[0] is StiPage;
            var isComponent = !(this.objs[0] is StiPage);
            this.propertyState.Shell.UpdateReport(isPage, isComponent, false, false);
            this.propertyState.Shell.OnGlobalChangeValue(this.property.Name, oldValue, newValue);

            // Only the edited side's cache changes; the other three keep their earlier values.
            if (textBox == this.textBoxLeft) this.oldLeft = newValue;
            else if (textBox == this.textBoxRight) this.oldRight = newValue;
            else if (textBox == this.textBoxTop) this.oldTop = newValue;
            else if (textBox == this.textBoxBottom) this.oldBottom = newValue;
        }
        #endregion

        #region Handlers
        private void TextBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // One handler serves all four boxes; the sender identifies the side.
            var textBox = sender as StiTextBox;
            if (e.Key == System.Windows.Input.Key.Enter)
            {
                e.Handled = true;
                this.ApplyNewValue(textBox);
                System.Windows.Input.Keyboard.ClearFocus();
                FocusManager.SetFocusedElement(FocusManager.GetFocusScope(textBox), null);
            }
            else textBox.IsChanged = true;
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var textBox = sender as StiTextBox;
            // No e.Handled here, unlike the integer editors.
            if (!textBox.IsChanged) return;
            this.ApplyNewValue(textBox);
        }
        #endregion
    }
}
