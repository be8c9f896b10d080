/*
 * Edits the four sides of a StiMargins property for one or more selected objects, each side in its
 * own narrow text box. Building the controls waits for the first Loaded event, when the margins
 * are read from every object. A side's value is shown only if all objects agree on it. Enter, or
 * losing focus after a real edit, parses that box as a double and writes just that side to every
 * object. The report is then refreshed and a change announced. Unparsable text is reverted and an
 * error shown.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Localization;
using ObtaFen.Images;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiMarginsProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// Per-side shared value read at load, or null when the selected objects disagree on that
        /// side. These values restore a box after invalid input.
        /// </summary>
        private double? defaultValueLeft;
        private double? defaultValueRight;
        private double? defaultValueTop;
        private double? defaultValueBottom;
        private StiTextBox textBoxLeft;
        private StiTextBox textBoxRight;
        private StiTextBox textBoxTop;
        private StiTextBox textBoxBottom;
        #endregion

        #region Methods
        /// <summary>
        /// Once a side becomes null it stays null, because each comparison is guarded by HasValue.
        /// For example, with three objects, lefts of 10, 10 and 12 give null, while tops of 5, 5
        /// and 5 give 5. At least one object is expected, since the first element is read
        /// unconditionally.
        /// </summary>
        private void CheckValue()
        {
            var propertyCollection = new List<StiMargins>();
            foreach (object property in Objs)
            {
                PropertyInfo objProp = property.GetType().GetProperty(PropertyName);
                var value = (StiMargins)objProp.GetValue(property, null);
                propertyCollection.Add(value);
            }
            StiMargins margins = propertyCollection[0];
            defaultValueLeft = margins.Left;
            defaultValueRight = margins.Right;
            defaultValueTop = margins.Top;
            defaultValueBottom = margins.Bottom;
            if (propertyCollection.Count > 1)
                for (int index = 1; index < propertyCollection.Count; index++)
                {
                    StiMargins value = propertyCollection[index];
                    if (defaultValueLeft.HasValue) { if (defaultValueLeft != value.Left) defaultValueLeft = null; }
                    if (defaultValueRight.HasValue) { if (defaultValueRight != value.Right) defaultValueRight = null; }
                    if (defaultValueTop.HasValue) { if (defaultValueTop != value.Top) defaultValueTop = null; }
                    if (defaultValueBottom.HasValue) { if (defaultValueBottom != value.Bottom) defaultValueBottom = null; }
                }
        }

        private void Initialize()
        {
            CheckValue();
            var grid = CreateGrid();

            // Seven columns: four equal star-sized columns at indexes 0, 2, 4 and 6 hold the
            // boxes, separated by 4-pixel gaps. The negative horizontal margin pulls the group one
            // pixel outward on each side.
            var gridTexts = new Grid
            {
                Margin = new Thickness(-1, 0, -1, 0)
            };
            gridTexts.ColumnDefinitions.Add(new ColumnDefinition());
            gridTexts.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(4, GridUnitType.Pixel) });
            gridTexts.ColumnDefinitions.Add(new ColumnDefinition());
            gridTexts.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(4, GridUnitType.Pixel) });
            gridTexts.ColumnDefinitions.Add(new ColumnDefinition());
            gridTexts.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(4, GridUnitType.Pixel) });
            gridTexts.ColumnDefinitions.Add(new ColumnDefinition());
            // Places the whole group in column 1 of the grid returned by CreateGrid.
            gridTexts.SetValue(Grid.ColumnProperty, 1);

            textBoxLeft = new StiTextBox
            {
                Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.PropertyGrid.MarginsLeft()),
                VerticalAlignment = global::System.Windows.VerticalAlignment.Center,
                Width = 50
            };
            // The left box keeps the default column 0. When the objects' values differ, each box's
            // text stays empty.
            if (defaultValueLeft.HasValue)
                textBoxLeft.Text = defaultValueLeft.ToString();
            textBoxLeft.KeyDown += this.TextBox_KeyDown;
            textBoxLeft.LostFocus += this.TextBox_LostFocus;

            gridTexts.Children.Add(textBoxLeft);

            textBoxRight = new StiTextBox
            {
                Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.PropertyGrid.MarginsRight()),
                VerticalAlignment = global::System.Windows.VerticalAlignment.Center,
                Width = 50
            };
            textBoxRight.SetValue(Grid.ColumnProperty, 2);
            if (defaultValueRight.HasValue)
                textBoxRight.Text = defaultValueRight.ToString();
            textBoxRight.KeyDown += this.TextBox_KeyDown;
            textBoxRight.LostFocus += this.TextBox_LostFocus;

            gridTexts.Children.Add(textBoxRight);
            
            textBoxTop = new StiTextBox
            {
                Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.PropertyGrid.MarginsTop()),
                VerticalAlignment = global::System.Windows.VerticalAlignment.Center,
                Width = 50
            };
            textBoxTop.SetValue(Grid.ColumnProperty, 4);
            if (defaultValueTop.HasValue)
                textBoxTop.Text = defaultValueTop.ToString();
            textBoxTop.KeyDown += this.TextBox_KeyDown;
            textBoxTop.LostFocus += this.TextBox_LostFocus;

            gridTexts.Children.Add(textBoxTop);

            textBoxBottom = new StiTextBox
            {
                Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.PropertyGrid.MarginsBottom()),
                VerticalAlignment = global::System.Windows.VerticalAlignment.Center,
                Width = 50
            };
            textBoxBottom.SetValue(Grid.ColumnProperty, 6);
            if (defaultValueBottom.HasValue)
                textBoxBottom.Text = defaultValueBottom.ToString();
            textBoxBottom.KeyDown += this.TextBox_KeyDown;
            textBoxBottom.LostFocus += this.TextBox_LostFocus;

            gridTexts.Children.Add(textBoxBottom);

            grid.Children.Add(gridTexts);
        }

        private void ApplyNewValue(StiTextBox textBox)
        {
            // Clears the edit flag first, so a later LostFocus without further typing does not
            // apply the same text again.
            textBox.IsChanged = false;

            double newValue;
            // double.TryParse without a format provider uses the current culture, so the decimal
            // separator follows the user's settings.
            if (!double.TryParse(textBox.Text, out newValue))
            {
                // Picks the stored side matching the box by reference. If the box is none of the
                // four, the text is cleared.
                double? newDefaultValue = null;
                if (this.textBoxLeft == textBox)
                    newDefaultValue = this.defaultValueLeft;
                else if (this.textBoxRight == textBox)
                    newDefaultValue = this.defaultValueRight;
                else if (this.textBoxTop == textBox)
                    newDefaultValue = this.defaultValueTop;
                else if (this.textBoxBottom == textBox)
                    newDefaultValue = this.defaultValueBottom;

                if (newDefaultValue.HasValue)
                    textBox.Text = newDefaultValue.ToString();
                else
                    textBox.Text = "";

                PropertyGridV2Helper.ShowError(this.Shell);
            }
            else
            {
                // Only the side of the edited box is written. The other sides keep each object's
                // own values, so margins that differed on those sides still differ.
                if (this.textBoxLeft == textBox)
                    SetLeft(newValue);
                else if (this.textBoxRight == textBox)
                    SetRight(newValue);
                else if (this.textBoxTop == textBox)
                    SetTop(newValue);
                else if (this.textBoxBottom == textBox)
                    SetBottom(newValue);

                UpdateReport(this.UpdatePage, this.UpdateOnlyComponents, this.UpdatePropertyGrid);

                // The notification carries null for both the old and the new value.
                InvokeValueChanged(null, null);
            }
        }

        /// <summary>
        /// Reads each object's current margins, changes the left side and assigns the margins back
        /// through the property setter. SetRight, SetTop and SetBottom do the same for their own
        /// sides.
        /// </summary>
        private void SetLeft(double newValue)
        {
            foreach (object property in Objs)
            {
                PropertyInfo objProp = property.GetType().GetProperty(PropertyName);
                var margins = (StiMargins)objProp.GetValue(property, null);
                margins.Left = newValue;
                objProp.SetValue(property, margins);
            }
        }

        private void SetRight(double newValue)
        {
            foreach (object property in Objs)
            {
                PropertyInfo objProp = property.GetType().GetProperty(PropertyName);
                var margins = (StiMargins)objProp.GetValue(property, null);
                margins.Right = newValue;
                objProp.SetValue(property, margins);
            }
        }

        private void SetTop(double newValue)
        {
            foreach (object property in Objs)
            {
                PropertyInfo objProp = property.GetType().GetProperty(PropertyName);
                var margins = (StiMargins)objProp.GetValue(property, null);
                margins.Top = newValue;
                objProp.SetValue(property, margins);
            }
        }

        private void SetBottom(double newValue)
        {
            foreach (object property in Objs)
            {
                PropertyInfo objProp = property.GetType().GetProperty(PropertyName);
                var margins = (StiMargins)objProp.GetValue(property, null);
                margins.Bottom = newValue;
                objProp.SetValue(property, margins);
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Detaches itself before building, so the controls are created only on the first load even
        /// if the element is loaded again.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= this.This_Loaded;

            Initialize();
        }

        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            var textBox = (StiTextBox)sender;
            if (textBox.IsChanged) 
            { 
                e.Handled = true;
                ApplyNewValue(textBox);
            }
        }

        /// <summary>
        /// Tab and Shift alone do not mark the box as changed, so moving through the boxes with Tab
        /// or Shift+Tab commits nothing. Enter commits at once and marks the key as handled.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            var textBox = (StiTextBox)sender;
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                ApplyNewValue(textBox);
            }
            else if (e.Key != Key.Tab && e.Key != Key.LeftShift && e.Key != Key.RightShift)
                textBox.IsChanged = true;
        }
        #endregion

        #region Ctor
        /// <summary>
        /// With exactly one StiPage selected, the update targets the page. Any other selection,
        /// including several pages, updates only components.
        /// </summary>
        public StiMarginsProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Margins")
        {
            bool isPage = (objs.Length == 1) && (objs[0] is StiPage);
            this.UpdatePage = isPage;
            this.UpdateOnlyComponents = !isPage;
            this.Loaded += this.This_Loaded;
        }
        #endregion
    }
}
