/*
 * Edits a size-valued property of one or more objects through two text boxes, one for width and
 * one for height. The controls are built only once the control has loaded. CheckValue first reads
 * each object's current size by reflection and keeps a width or height only when all objects
 * agree, and those shared values prefill the boxes. Pressing Enter, or leaving a box after typing
 * in it, parses the text and writes just that dimension to every object. The report is then
 * refreshed and listeners are notified, while unparsable text restores the prefilled value.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Base.Drawing;
using System.Reflection;
using Stimulsoft.Report;
using ObtaFen.Images;
using Stimulsoft.Base;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiMinMaxSizeProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// Width shared by all objects when the control loaded, or null if they differed; invalid
        /// input in the width box reverts to this.
        /// </summary>
        private double? defaultWidth;
        private double? defaultHeight;

        private StiTextBox textBoxWidth;
        private StiTextBox textBoxHeight;
        #endregion

        #region Methods
        /// <summary>
        /// The changed flag is cleared first so that the LostFocus following an Enter sees nothing
        /// pending and does not apply the same text a second time.
        /// </summary>
        private void ApplyNewValue(StiTextBox textBox)
        {
            textBox.IsChanged = false;

            double val;
            // On failure no object is touched: the box gets back the value captured at load, or is
            // emptied when the objects differed, and an error is shown.
            if (!double.TryParse(textBox.Text, out val))
            {
                double? lastVal = null;

                if (this.textBoxWidth == textBox)
                    lastVal = this.defaultWidth;
                else if (this.textBoxHeight == textBox)
                    lastVal = this.defaultHeight;

                if (lastVal == null)
                    textBox.Text = "";
                else
                    textBox.Text = lastVal.ToString();

                PropertyGridV2Helper.ShowError(this.Shell);

                return;
            }

            // Only the edited dimension is written, so objects with differing heights keep them
            // when a common width is entered.
            if (this.textBoxWidth == textBox)
                SetWidth(val);

            else if (this.textBoxHeight == textBox)
                SetHeight(val);

            UpdateReport(UpdatePage, UpdateOnlyComponents, UpdatePropertyGrid, false, false);
            // The notification carries no old or new value, since the objects may have held
            // different sizes.
            InvokeValueChanged(null, null);
        }

        /// <summary>
        /// For each object the property is looked up on its own runtime type; the whole size is
        /// read, its Width replaced, and the size written back through the setter.
        /// </summary>
        private void SetWidth(double newValue)
        {
            foreach (object obj in this.Objs)
            {
                var prop = obj.GetType().GetProperty(PropertyName);
                var size = (SizeD)prop.GetValue(obj, null);
                size.Width = newValue;
                prop.SetValue(obj, size);
            }
        }

        /// <summary>
        /// Same as SetWidth but replaces only Height.
        /// </summary>
        private void SetHeight(double newValue)
        {
            foreach (object obj in this.Objs)
            {
                var prop = obj.GetType().GetProperty(PropertyName);
                var size = (SizeD)prop.GetValue(obj, null);
                size.Height = newValue;
                prop.SetValue(obj, size);
            }
        }

        /// <summary>
        /// Requires at least one object, since the first size seeds both defaults. Once a dimension
        /// is null it stays null. Example: sizes (100, 50) and (100, 60) give defaultWidth 100 and
        /// defaultHeight null, so only the width box is prefilled.
        /// </summary>
        private void CheckValue()
        {
            var sizeArray = new List<SizeD>();
            foreach (object obj in this.Objs)
            {
                var prop = obj.GetType().GetProperty(PropertyName);
                var point = (SizeD)prop.GetValue(obj, null);

                sizeArray.Add(point);
            }

            var firstVal = sizeArray[0];
            this.defaultWidth = firstVal.Width;
            this.defaultHeight = firstVal.Height;

            if (sizeArray.Count > 1)
            {
                for (int index = 1; index < sizeArray.Count; index++)
                {
                    var size = sizeArray[index];

                    if (this.defaultWidth != null && this.defaultWidth != size.Width) this.defaultWidth = null;
                    if (this.defaultHeight != null && this.defaultHeight != size.Height) this.defaultHeight = null;
                }
            }
        }

        /// <summary>
        /// CheckValue must run before the boxes are created, because their initial text comes from
        /// the defaults it sets.
        /// </summary>
        private void Initialize()
        {
            var grid = CreateGrid(null, 32);
            CheckValue();

            var sp = new StackPanel { Orientation = Orientation.Horizontal };
            sp.SetValue(Grid.ColumnProperty, 1);

            this.textBoxWidth = new StiTextBox
            {
                Icon = StiControlsWpfImages.ToImage(ObtaFen.Images.StiDesignerWpfImages.PropertyGrid.MarginsLeft()),
                VerticalAlignment = VerticalAlignment.Center,
                Width = 80,
            };
            if (this.defaultWidth != null)
                this.textBoxWidth.Text = this.defaultWidth.ToString();

            this.textBoxWidth.KeyDown += TextBox_KeyDown;
            this.textBoxWidth.LostFocus += TextBox_LostFocus;
            sp.Children.Add(this.textBoxWidth);

            this.textBoxHeight = new StiTextBox
            {
                Icon = StiControlsWpfImages.ToImage(ObtaFen.Images.StiDesignerWpfImages.PropertyGrid.MarginsRight()),
                VerticalAlignment = VerticalAlignment.Center,
                Width = 80,
                Margin = new Thickness(12, 0, 0, 0)
            };
            this.textBoxHeight.SetValue(Grid.ColumnProperty, 2);

            if (this.defaultHeight != null)
                this.textBoxHeight.Text = this.defaultHeight.ToString();

            this.textBoxHeight.KeyDown += TextBox_KeyDown;
            this.textBoxHeight.LostFocus += TextBox_LostFocus;
            sp.Children.Add(this.textBoxHeight);

            grid.Children.Add(sp);
        }

        /// <summary>
        /// Loaded can fire again when the control re-enters the visual tree; unsubscribing keeps
        /// the boxes from being built twice.
        /// </summary>
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            Loaded -= This_Loaded;
            Initialize();
        }
        
        /// <summary>
        /// Focus leaving an unedited box does nothing, so tabbing through the grid does not rewrite
        /// values.
        /// </summary>
        private void TextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (!((StiTextBox)sender).IsChanged)
                return;

            e.Handled = true;
            ApplyNewValue((StiTextBox)sender);
        }

        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            var textBox = (StiTextBox)sender;
            // Enter applies at once and is marked handled.
            if (e.Key == Key.Return)
            {
                e.Handled = true;
                ApplyNewValue(textBox);
            }
            else if (e.Key != Key.Tab && e.Key != Key.LeftShift && e.Key != Key.RightShift)
                textBox.IsChanged = true;
        }
        #endregion

        /// <summary>
        /// Construction only schedules Initialize; the text boxes do not exist until Loaded fires.
        /// </summary>
        public StiMinMaxSizeProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs, string propertyName,
            bool updatePage, bool updateOnlyComponents, bool updatePropertyGrid)
            : base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            Loaded += This_Loaded;
        }
    }
}
