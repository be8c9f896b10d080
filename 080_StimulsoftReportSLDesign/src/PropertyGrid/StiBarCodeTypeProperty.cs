/*
 * Provides the property grid editor for a barcode's BarCodeType. It shows a collapsible section
 * with a combo box of barcode kinds and 24 editor rows, one for each setting a barcode type can
 * expose. The rows are built only the first time the section is expanded. Each editor's Tag holds
 * a property name, and reflection uses that name to read from and write to a working barCodeType
 * instance. After every change, SetNewValue assigns a clone of that instance to each selected
 * object. The Lock flag mutes edit handlers while UpdateVisibleProperties reloads the editors, and
 * clearAll makes enum combo boxes refill after the barcode kind is switched.
 */
#region Using directives

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using static Stimulsoft.Base.SL.Extensions;

using Stimulsoft.Report;
using Stimulsoft.Report.SL.PropertyGrid;
using Stimulsoft.Report.BarCodes;

using Stimulsoft.Report.SLDesign.Helpers;

using Stimulsoft.Controls.SL;
using System.Reflection;
#endregion

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    /// <summary>
    /// Editor for the BarCodeType property. It works on one StiBarCodeTypeService copy and pushes
    /// that copy back into all selected barcodes after each change.
    /// </summary>
    public class StiBarCodeTypeProperty : StiProperty
    {
        #region Methods.Event

        /// <summary>
        /// Builds the editor panel the first time the expander is opened. The handler detaches
        /// itself on its first call, and the IsBuild flag also stops a second build of the same
        /// expander.
        /// </summary>
        private void expanderType_ExpandedChanged(object sender, RoutedEventArgs e)
        {
            var expander = (PropertyGridExpander) sender;
            expander.ExpandedChanged -= expanderType_ExpandedChanged;

            if (!expander.IsExpanded || expander.IsBuild) return;

            expander.IsBuild = true;

            #region Build

            // All rows are stacked into one panel: first the barcode kind selector, then the 24
            // property rows. The panel becomes the expander content only after every row has been
            // added.
            var sp = new StackPanel { Margin = new Thickness(0, 2, 0, 2) };

            #region BarCodeType

            var cb = new PropertyGridComboBox {Margin = new Thickness(0, 0, 2, 2)};
            cb.SetValue(Grid.ColumnProperty, 1);
            // The list holds every StiBarCodeId value, with the first selected object's current id
            // preselected. The handler is attached after filling, so this initial fill does not
            // count as a user change.
            StiEnumHelper.FillValues(cb, typeof(StiBarCodeId), ((StiBarCode)objs[0]).BarCodeType.BarCodeId, StiEnumHelper.GetPropertyGridComboBoxItem);
            cb.SelectionChanged += comboBox_SelectionChanged;
            sp.Children.Add(cb);
            #endregion

            #region AspectRatio

            // Each row takes a label name and a height from AddGrid, and the editor is added
            // afterwards. CheckValueInTextBox, CheckValueInCheckBox and CheckValueInComboBox read
            // the editor as Children[1], so AddGrid has to leave exactly one child in the grid
            // first.
            var grid = AddGrid("AspectRatio", 18);

            var textBox1 = new PropertyGridTextBox();
            // The Tag must match a public property name on the current barcode type class. Every
            // handler and refresher passes it straight to GetProperty, and a name that matches
            // nothing yields a null PropertyInfo.
            textBox1.Tag = "AspectRatio";
            textBox1.SetValue(Grid.ColumnProperty, 1);
            textBox1.KeyDown += tbFloatValue_KeyDown;
            grid.Children.Add(textBox1);

            sp.Children.Add(grid);

            // The slot index of each row in grids is its position in
            // barCodeType.VisibleProperties. Rows must stay in this order, 0 for AspectRatio
            // through 23 for CheckSum, or the wrong rows will be shown or hidden.
            grids[0] = grid;
            #endregion

            #region AutoDataColumns

            grid = AddGrid("AutoDataColumns", 18);

            var barcheck1 = new PropertyGridCheckBox();
            barcheck1.Tag = "AutoDataColumns";
            barcheck1.SetValue(Grid.ColumnProperty, 1);
            barcheck1.CheckedChanged += checkBoxBool_CheckedChanged;
            grid.Children.Add(barcheck1);

            sp.Children.Add(grid);

            grids[1] = grid;
            #endregion

            #region AutoDataRows

            grid = AddGrid("AutoDataRows", 18);

            var barcheck2 = new PropertyGridCheckBox();
            barcheck2.Tag = "AutoDataRows";
            barcheck2.SetValue(Grid.ColumnProperty, 1);
            barcheck2.CheckedChanged += checkBoxBool_CheckedChanged;
            grid.Children.Add(barcheck2);

            sp.Children.Add(grid);

            grids[2] = grid;
            #endregion

            #region Checksum

            // GetProperty is case-sensitive. "Checksum" here and "CheckSum" at slot 23 therefore
            // address two different properties, and either one is bound only if the current type
            // declares that exact spelling.
            grid = AddGrid("Checksum", 20);

            var combo1 = new PropertyGridComboBox();
            combo1.Tag = "Checksum";
            combo1.SetValue(Grid.ColumnProperty, 1);
            // Enum combo boxes start empty. CheckValueInComboBox fills them when their row is
            // first refreshed while visible, using the property's own enum type.
            combo1.SelectionChanged += cbEnum_SelectionChanged;
            grid.Children.Add(combo1);

            sp.Children.Add(grid);

            grids[3] = grid;
            #endregion

            #region CheckSum1

            grid = AddGrid("CheckSum1", 20);

            var combo2 = new PropertyGridComboBox();
            combo2.Tag = "CheckSum1";
            combo2.SetValue(Grid.ColumnProperty, 1);
            combo2.SelectionChanged += cbEnum_SelectionChanged;
            grid.Children.Add(combo2);

            sp.Children.Add(grid);

            grids[4] = grid;
            #endregion

            #region CheckSum2

            grid = AddGrid("CheckSum2", 20);

            var combo3 = new PropertyGridComboBox();
            combo3.Tag = "CheckSum2";
            combo3.SetValue(Grid.ColumnProperty, 1);
            combo3.SelectionChanged += cbEnum_SelectionChanged;
            grid.Children.Add(combo3);

            sp.Children.Add(grid);

            grids[5] = grid;
            #endregion

            #region DataColumns

            grid = AddGrid("DataColumns", 18);

            var textBox2 = new PropertyGridTextBox();
            textBox2.Tag = "DataColumns";
            textBox2.SetValue(Grid.ColumnProperty, 1);
            // DataColumns and DataRows use the integer handler, so the target properties must be
            // int. A boxed int cannot be assigned to a property of any other type through
            // SetValue.
            textBox2.KeyDown += tbIntValue_KeyDown;
            grid.Children.Add(textBox2);

            sp.Children.Add(grid);

            grids[6] = grid;
            #endregion

            #region DataRows

            grid = AddGrid("DataRows", 18);

            var textBox3 = new PropertyGridTextBox();
            textBox3.Tag = "DataRows";
            textBox3.SetValue(Grid.ColumnProperty, 1);
            textBox3.KeyDown += tbIntValue_KeyDown;
            grid.Children.Add(textBox3);

            sp.Children.Add(grid);

            grids[7] = grid;
            #endregion

            #region EncodingMode

            grid = AddGrid("EncodingMode", 20);

            var combo4 = new PropertyGridComboBox();
            combo4.Tag = "EncodingMode";
            combo4.SetValue(Grid.ColumnProperty, 1);
            combo4.SelectionChanged += cbEnum_SelectionChanged;
            grid.Children.Add(combo4);

            sp.Children.Add(grid);

            grids[8] = grid;
            #endregion

            #region EncodingType

            grid = AddGrid("EncodingType", 20);

            var combo5 = new PropertyGridComboBox();
            combo5.Tag = "EncodingType";
            combo5.SetValue(Grid.ColumnProperty, 1);
            combo5.SelectionChanged += cbEnum_SelectionChanged;
            grid.Children.Add(combo5);

            sp.Children.Add(grid);

            grids[9] = grid;
            #endregion

            #region ErrorCorrectionLevel

            grid = AddGrid("ErrorCorrectionLevel", 20);

            var combo6 = new PropertyGridComboBox();
            combo6.Tag = "ErrorCorrectionLevel";
            combo6.SetValue(Grid.ColumnProperty, 1);
            combo6.SelectionChanged += cbEnum_SelectionChanged;
            grid.Children.Add(combo6);

            sp.Children.Add(grid);

            grids[10] = grid;
            #endregion

            #region Height

            grid = AddGrid("Height", 18);

            var textBox4 = new PropertyGridTextBox();
            textBox4.Tag = "Height";
            textBox4.SetValue(Grid.ColumnProperty, 1);
            textBox4.KeyDown += tbFloatValue_KeyDown;
            grid.Children.Add(textBox4);

            sp.Children.Add(grid);

            grids[11] = grid;
            #endregion

            #region MatrixSize

            grid = AddGrid("MatrixSize", 20);

            var combo7 = new PropertyGridComboBox();
            combo7.Tag = "MatrixSize";
            combo7.SetValue(Grid.ColumnProperty, 1);
            combo7.SelectionChanged += cbEnum_SelectionChanged;
            grid.Children.Add(combo7);

            sp.Children.Add(grid);

            grids[12] = grid;
            #endregion

            #region Module

            grid = AddGrid("Module", 18);

            var textBox5 = new PropertyGridTextBox();
            textBox5.Tag = "Module";
            textBox5.SetValue(Grid.ColumnProperty, 1);
            textBox5.KeyDown += tbFloatValue_KeyDown;
            grid.Children.Add(textBox5);

            sp.Children.Add(grid);

            grids[13] = grid;
            #endregion

            #region PrintVerticalBars

            grid = AddGrid("PrintVerticalBars", 18);

            var barcheck3 = new PropertyGridCheckBox();
            barcheck3.Tag = "PrintVerticalBars";
            barcheck3.SetValue(Grid.ColumnProperty, 1);
            barcheck3.CheckedChanged += checkBoxBool_CheckedChanged;
            grid.Children.Add(barcheck3);

            sp.Children.Add(grid);

            grids[14] = grid;
            #endregion

            #region Ratio

            grid = AddGrid("Ratio", 18);

            var textBox6 = new PropertyGridTextBox();
            textBox6.Tag = "Ratio";
            textBox6.SetValue(Grid.ColumnProperty, 1);
            textBox6.KeyDown += tbFloatValue_KeyDown;
            grid.Children.Add(textBox6);

            sp.Children.Add(grid);

            grids[15] = grid;
            #endregion

            #region RatioY

            grid = AddGrid("RatioY", 18);

            var textBox7 = new PropertyGridTextBox();
            textBox7.Tag = "RatioY";
            textBox7.SetValue(Grid.ColumnProperty, 1);
            // RatioY is bound to the integer handler, while Ratio above uses the float handler.
            // Each handler must match the declared type of its property.
            textBox7.KeyDown += tbIntValue_KeyDown;
            grid.Children.Add(textBox7);

            sp.Children.Add(grid);

            grids[16] = grid;
            #endregion

            #region ShowQuietZoneIndicator

            grid = AddGrid("ShowQuietZoneIndicator", 18);

            var barcheck4 = new PropertyGridCheckBox();
            barcheck4.Tag = "ShowQuietZoneIndicator";
            barcheck4.SetValue(Grid.ColumnProperty, 1);
            barcheck4.CheckedChanged += checkBoxBool_CheckedChanged;
            grid.Children.Add(barcheck4);

            sp.Children.Add(grid);

            grids[17] = grid;
            #endregion

            #region Space

            grid = AddGrid("Space", 18);

            var textBox8 = new PropertyGridTextBox();
            textBox8.Tag = "Space";
            textBox8.SetValue(Grid.ColumnProperty, 1);
            textBox8.KeyDown += tbFloatValue_KeyDown;
            grid.Children.Add(textBox8);

            sp.Children.Add(grid);

            grids[18] = grid;
            #endregion

            #region SupplementCode

            grid = AddGrid("SupplementCode", 18);

            var textBox9 = new PropertyGridTextBox();
            textBox9.Tag = "SupplementCode";
            textBox9.SetValue(Grid.ColumnProperty, 1);
            // SupplementCode is the only text row written as a raw string. Any text, including an
            // empty one, is accepted without parsing.
            textBox9.KeyDown += tbString_KeyDown;
            grid.Children.Add(textBox9);

            sp.Children.Add(grid);

            grids[19] = grid;
            #endregion

            #region SupplementType

            grid = AddGrid("SupplementType", 20);

            var combo8 = new PropertyGridComboBox();
            combo8.Tag = "SupplementType";
            combo8.SetValue(Grid.ColumnProperty, 1);
            combo8.SelectionChanged += cbEnum_SelectionChanged;
            grid.Children.Add(combo8);

            sp.Children.Add(grid);

            grids[20] = grid;
            #endregion

            #region UseRectangularSymbols

            grid = AddGrid("UseRectangularSymbols", 18);

            var barcheck5 = new PropertyGridCheckBox();
            barcheck5.Tag = "UseRectangularSymbols";
            barcheck5.SetValue(Grid.ColumnProperty, 1);
            barcheck5.CheckedChanged += checkBoxBool_CheckedChanged;
            grid.Children.Add(barcheck5);

            sp.Children.Add(grid);

            grids[21] = grid;
            #endregion

            #region AddClearZone

            grid = AddGrid("AddClearZone", 18);

            var barcheck6 = new PropertyGridCheckBox();
            barcheck6.Tag = "AddClearZone";
            barcheck6.SetValue(Grid.ColumnProperty, 1);
            barcheck6.CheckedChanged += checkBoxBool_CheckedChanged;
            grid.Children.Add(barcheck6);

            sp.Children.Add(grid);

            grids[22] = grid;
            #endregion

            #region CheckSum

            grid = AddGrid("CheckSum", 20);

            var combo9 = new PropertyGridComboBox();
            combo9.Tag = "CheckSum";
            combo9.SetValue(Grid.ColumnProperty, 1);
            combo9.SelectionChanged += cbEnum_SelectionChanged;
            grid.Children.Add(combo9);

            sp.Children.Add(grid);

            grids[23] = grid;
            #endregion

            // Only now is the panel attached to the expander, so the refresh below runs against
            // editors that already exist.
            expander.Content = sp;

            #endregion

            // Loads current values and row visibility into the freshly built editors. Every grids
            // slot is filled at this point, which the refresh depends on.
            UpdateVisibleProperties();
        }

        /// <summary>
        /// Writes a text box's contents into its string property when Enter is pressed. Any other
        /// key is ignored.
        /// </summary>
        private void tbString_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Enter is marked handled before the Lock test, so it is consumed even when the
                // write itself is skipped.
                e.Handled = true;
                if (Lock) return;

                var textBox = (PropertyGridTextBox) sender;
                var propertyInfo = barCodeType.GetType().GetProperty((string)textBox.Tag);
                propertyInfo.SetValue(barCodeType, textBox.Text, null);
                // The value argument is ignored by SetNewValue. The change already lives in
                // barCodeType and is copied out from there.
                SetNewValue(null);
            }
        }

        /// <summary>
        /// Copies the check state into the bool property named by the box's Tag, then propagates
        /// the changed type to all selected objects.
        /// </summary>
        private void checkBoxBool_CheckedChanged(StiToggleButtonBase sender, EventArgs e)
        {
            // While UpdateVisibleProperties sets IsChecked from the model, this handler fires too.
            // Lock stops those programmatic changes from being written back and propagated.
            if (Lock) return;

            var propertyInfo = barCodeType.GetType().GetProperty((string)sender.Tag);
            propertyInfo.SetValue(barCodeType, sender.IsChecked, null);
            SetNewValue(null);
        }

        /// <summary>
        /// Writes the selected item's Tag as the new enum value. The item Tag must therefore be a
        /// value of the property's own type.
        /// </summary>
        private void cbEnum_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The Lock check also covers the moment a refill clears the Items. SelectionChanged
            // can then fire with no selected item, and the cast below would fail without this
            // early return.
            if (Lock) return;

            var cb = (PropertyGridComboBox) sender;
            var propertyInfo = barCodeType.GetType().GetProperty((string)cb.Tag);
            propertyInfo.SetValue(barCodeType, ((ComboBoxItem) cb.SelectedItem).Tag, null);
            SetNewValue(null);
        }

        /// <summary>
        /// Parses the text as a float on Enter. With valid text the float property is set and the
        /// change is propagated. With invalid text the box reverts to the stored value and an error
        /// is shown.
        /// </summary>
        private void tbFloatValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                if (Lock) return;

                var textBox = (PropertyGridTextBox)sender;
                var propertyInfo = barCodeType.GetType().GetProperty((string)textBox.Tag);
                var value = 0f;
                // float.TryParse follows the current culture. With a comma as the decimal mark,
                // "2,5" becomes 2.5f, while "abc" fails and takes the revert branch.
                if (!float.TryParse(textBox.Text, out value))
                {
                    // The revert reads the value from the model rather than keeping a copy of the
                    // old text. The box therefore always shows what barCodeType currently holds.
                    textBox.Text = propertyInfo.GetValue(barCodeType, null).ToString();
                    StiPropertyGridHelper.ShowError(this);
                    return;
                }
                propertyInfo.SetValue(barCodeType, value, null);
                SetNewValue(null);
            }
        }

        /// <summary>
        /// Works like the float handler but parses an int. For example, "12" stores 12, while
        /// "12.5" fails and restores the previous number.
        /// </summary>
        private void tbIntValue_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                if (Lock) return;

                var textBox = (PropertyGridTextBox)sender;
                var propertyInfo = barCodeType.GetType().GetProperty((string)textBox.Tag);
                var value = 0;
                if (!int.TryParse(textBox.Text, out value))
                {
                    textBox.Text = propertyInfo.GetValue(barCodeType, null).ToString();
                    StiPropertyGridHelper.ShowError(this);
                    return;
                }
                propertyInfo.SetValue(barCodeType, value, null);
                SetNewValue(null);
            }
        }

        /// <summary>
        /// Replaces the working type with a new default instance of the chosen barcode kind, so
        /// settings made on the previous type are not carried over. The new type is pushed to every
        /// selected object, and the editors are then refreshed.
        /// </summary>
        private void comboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // There is no Lock check here. This combo is never refilled by
            // UpdateVisibleProperties, so only a user selection reaches this handler.
            var cb = (PropertyGridComboBox) sender;
            SetNewBarCodeType((StiBarCodeId)((ComboBoxItem) cb.SelectedItem).Tag);
            // clearAll must be set before UpdateVisibleProperties so that enum combo boxes drop
            // items from the previous type. UpdateVisibleProperties resets the flag once it
            // finishes.
            clearAll = true;
            SetNewValue(null);
            UpdateVisibleProperties();
        }
        #endregion

        #region Methods
        /// <summary>
        /// Shows or hides each row from barCodeType.VisibleProperties, then loads current values
        /// into the visible editors. The array is expected to have at most 24 entries, since index
        /// k drives grids[k].
        /// </summary>
        private void UpdateVisibleProperties()
        {
            var visibilities = barCodeType.VisibleProperties;
            for (int index = 0; index < visibilities.Length; index++)
                grids[index].Visibility = visibilities[index].ToVisibility();

            // Lock stays on for the whole refresh. Setting Text, IsChecked or combo items here
            // must not trigger write-backs or extra SetNewValue calls.
            Lock = true;
            var type = barCodeType.GetType();
            // Hidden rows are not read. Their editors keep stale values until the row becomes
            // visible again, and a property absent from the current type is only looked up when
            // its row is shown.
            if (grids[0].Visibility == Visibility.Visible)
            {
                CheckValueInTextBox(grids[0], type);
            }
            if (grids[1].Visibility == Visibility.Visible)
            {
                CheckValueInCheckBox(grids[1], type);
            }
            if (grids[2].Visibility == Visibility.Visible)
            {
                CheckValueInCheckBox(grids[2], type);
            }
            if (grids[3].Visibility == Visibility.Visible)
            {
                CheckValueInComboBox(grids[3], type);
            }
            if (grids[4].Visibility == Visibility.Visible)
            {
                CheckValueInComboBox(grids[4], type);
            }
            if (grids[5].Visibility == Visibility.Visible)
            {
                CheckValueInComboBox(grids[5], type);
            }
            if (grids[6].Visibility == Visibility.Visible)
            {
                CheckValueInTextBox(grids[6], type);
            }
            if (grids[7].Visibility == Visibility.Visible)
            {
                CheckValueInTextBox(grids[7], type);
            }
            if (grids[8].Visibility == Visibility.Visible)
            {
                CheckValueInComboBox(grids[8], type);
            }
            if (grids[9].Visibility == Visibility.Visible)
            {
                CheckValueInComboBox(grids[9], type);
            }
            if (grids[10].Visibility == Visibility.Visible)
            {
                CheckValueInComboBox(grids[10], type);
            }
            if (grids[11].Visibility == Visibility.Visible)
            {
                CheckValueInTextBox(grids[11], type);
            }
            if (grids[12].Visibility == Visibility.Visible)
            {
                CheckValueInComboBox(grids[12], type);
            }
            if (grids[13].Visibility == Visibility.Visible)
            {
                CheckValueInTextBox(grids[13], type);
            }
            if (grids[14].Visibility == Visibility.Visible)
            {
                CheckValueInCheckBox(grids[14], type);
            }
            if (grids[15].Visibility == Visibility.Visible)
            {
                CheckValueInTextBox(grids[15], type);
            }
            if (grids[16].Visibility == Visibility.Visible)
            {
                CheckValueInTextBox(grids[16], type);
            }
            if (grids[17].Visibility == Visibility.Visible)
            {
                CheckValueInCheckBox(grids[17], type);
            }
            if (grids[18].Visibility == Visibility.Visible)
            {
                CheckValueInTextBox(grids[18], type);
            }
            if (grids[19].Visibility == Visibility.Visible)
            {
                CheckValueInTextBox(grids[19], type);
            }
            if (grids[20].Visibility == Visibility.Visible)
            {
                CheckValueInComboBox(grids[20], type);
            }
            if (grids[21].Visibility == Visibility.Visible)
            {
                CheckValueInCheckBox(grids[21], type);
            }
            if (grids[22].Visibility == Visibility.Visible)
            {
                CheckValueInCheckBox(grids[22], type);
            }
            if (grids[23].Visibility == Visibility.Visible)
            {
                CheckValueInComboBox(grids[23], type);
            }
            Lock = false;
            clearAll = false;
        }

        private void CheckValueInTextBox(Grid grid, Type type)
        {
            // Shows the property's current value as text, or an empty box when the value is null.
            var textBox = (PropertyGridTextBox) grid.Children[1];
            var propertyInfo = type.GetProperty((string) textBox.Tag);
            var value = propertyInfo.GetValue(barCodeType, null);
            textBox.Text = value != null ? value.ToString() : string.Empty;
        }

        private void CheckValueInCheckBox(Grid grid, Type type)
        {
            // The unboxing cast requires the bound property to be a non-null bool.
            var checkBox = (PropertyGridCheckBox) grid.Children[1];
            var propertyInfo = type.GetProperty((string) checkBox.Tag);
            checkBox.IsChecked = (bool) propertyInfo.GetValue(barCodeType, null);
        }

        /// <summary>
        /// Fills an enum combo box with the values of the property's type and preselects the
        /// current value. A box that already has items is left alone, so its selection is not
        /// reloaded from the model unless clearAll forces a clear and refill.
        /// </summary>
        private void CheckValueInComboBox(Grid grid, Type type)
        {
            var comboBox = (PropertyGridComboBox) grid.Children[1];
            var propertyInfo = type.GetProperty((string) comboBox.Tag);
            if (clearAll) comboBox.Items.Clear();
            if (comboBox.Items.Count == 0)
                StiEnumHelper.FillValues(comboBox, propertyInfo.PropertyType, propertyInfo.GetValue(barCodeType, null), StiEnumHelper.GetPropertyGridComboBoxItem);
        }

        /// <summary>
        /// Maps a StiBarCodeId to a new default instance of the matching barcode type class. An id
        /// with no case leaves barCodeType as it was, and the caller still propagates and
        /// refreshes.
        /// </summary>
        private void SetNewBarCodeType(StiBarCodeId barCodeId)
        {
            switch (barCodeId)
            {
                case StiBarCodeId.Australia_Post_4_State_Code:
                {
                    barCodeType = new StiAustraliaPost4StateBarCodeType();
                    break;
                }
                case StiBarCodeId.Code_11:
                {
                    barCodeType = new StiCode11BarCodeType();
                    break;
                }
                case StiBarCodeId.Code_128a:
                {
                    barCodeType = new StiCode128aBarCodeType();
                    break;
                }
                case StiBarCodeId.Code_128b:
                {
                    barCodeType = new StiCode128bBarCodeType();
                    break;
                }
                case StiBarCodeId.Code_128c:
                {
                    barCodeType = new StiCode128cBarCodeType();
                    break;
                }
                case StiBarCodeId.Auto_Code_128:
                {
                    barCodeType = new StiCode128AutoBarCodeType();
                    break;
                }
                case StiBarCodeId.Code_39:
                {
                    barCodeType = new StiCode39BarCodeType();
                    break;
                }
                case StiBarCodeId.Code_39_Extended:
                {
                    barCodeType = new StiCode39ExtBarCodeType();
                    break;
                }
                case StiBarCodeId.Code_93:
                {
                    barCodeType = new StiCode93BarCodeType();
                    break;
                }
                case StiBarCodeId.Code_93_Extended:
                {
                    barCodeType = new StiCode93ExtBarCodeType();
                    break;
                }
                case StiBarCodeId.CodaBar:
                {
                    barCodeType = new StiCodabarBarCodeType();
                    break;
                }
                case StiBarCodeId.DataMatrix:
                {
                    barCodeType = new StiDataMatrixBarCodeType();
                    break;
                }
                case StiBarCodeId.EAN_128a:
                {
                    barCodeType = new StiEAN128aBarCodeType();
                    break;
                }
                case StiBarCodeId.EAN_128b:
                {
                    barCodeType = new StiEAN128bBarCodeType();
                    break;
                }
                case StiBarCodeId.EAN_128c:
                {
                    barCodeType = new StiEAN128cBarCodeType();
                    break;
                }
                case StiBarCodeId.Auto_EAN_128:
                {
                    barCodeType = new StiEAN128AutoBarCodeType();
                    break;
                }
                case StiBarCodeId.EAN_13:
                {
                    barCodeType = new StiEAN13BarCodeType();
                    break;
                }
                case StiBarCodeId.EAN_8:
                {
                    barCodeType = new StiEAN8BarCodeType();
                    break;
                }
                case StiBarCodeId.FIM:
                {
                    barCodeType = new StiFIMBarCodeType();
                    break;
                }
                case StiBarCodeId.ISBN_10:
                {
                    barCodeType = new StiIsbn10BarCodeType();
                    break;
                }
                case StiBarCodeId.ISBN_13:
                {
                    barCodeType = new StiIsbn13BarCodeType();
                    break;
                }
                case StiBarCodeId.ITF14:
                {
                    barCodeType = new StiITF14BarCodeType();
                    break;
                }
                case StiBarCodeId.JAN_13:
                {
                    barCodeType = new StiJan13BarCodeType();
                    break;
                }
                case StiBarCodeId.JAN_8:
                {
                    barCodeType = new StiJan8BarCodeType();
                    break;
                }
                case StiBarCodeId.MSI:
                {
                    barCodeType = new StiMsiBarCodeType();
                    break;
                }
                case StiBarCodeId.PDF417:
                {
                    barCodeType = new StiPdf417BarCodeType();
                    break;
                }
                case StiBarCodeId.Pharmacode:
                {
                    barCodeType = new StiPharmacodeBarCodeType();
                    break;
                }
                case StiBarCodeId.Plessey:
                {
                    barCodeType = new StiPlesseyBarCodeType();
                    break;
                }
                case StiBarCodeId.Postnet:
                {
                    barCodeType = new StiPostnetBarCodeType();
                    break;
                }
                case StiBarCodeId.QR_Code:
                {
                    barCodeType = new StiQRCodeBarCodeType();
                    break;
                }
                case StiBarCodeId.Dutch_KIX:
                {
                    barCodeType = new StiDutchKIXBarCodeType();
                    break;
                }
                case StiBarCodeId.Royal_Mail_4_State_Code:
                {
                    barCodeType = new StiRoyalMail4StateBarCodeType();
                    break;
                }
                case StiBarCodeId.UPC_A:
                {
                    barCodeType = new StiUpcABarCodeType();
                    break;
                }
                case StiBarCodeId.UPC_E:
                {
                    barCodeType = new StiUpcEBarCodeType();
                    break;
                }
                case StiBarCodeId.UPC_Sup2:
                {
                    barCodeType = new StiUpcSup2BarCodeType();
                    break;
                }
                case StiBarCodeId.UPC_Sup5:
                {
                    barCodeType = new StiUpcSup5BarCodeType();
                    break;
                }
                case StiBarCodeId.Interleaved_2_of_5:
                {
                    barCodeType = new StiInterleaved2of5BarCodeType();
                    break;
                }
                case StiBarCodeId.Standard_2_of_5:
                {
                    barCodeType = new StiStandard2of5BarCodeType();
                    break;
                }
                default:
                {
                    //not found
                    break;
                }
            }          
        }

        /// <summary>
        /// Assigns the editor's barCodeType to the property named by propertyName, here
        /// "BarCodeType", on every selected object. Each object gets its own Clone() result rather
        /// than the working instance itself, so later edits to barCodeType reach the objects only
        /// through the next call.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            for (int index = 0; index < objs.Length; index++)
            {
                var type = objs[index].GetType();
                // The property is looked up on each object's runtime type. The selection can
                // therefore contain different classes, as long as each declares a property with
                // this name.
                var propertyInfo = type.GetProperty(propertyName);
                propertyInfo.SetValue(objs[index], barCodeType.Clone(), null);
            }

            // After all objects are updated, the report update runs once rather than once per
            // object.
            UpdateReport(false, true, false, false);
        }

        /// <summary>
        /// Takes the working type from the first selected object, which must be a StiBarCode. With
        /// several objects selected, the editors show the first one's settings, and any edit writes
        /// that whole type to all of them.
        /// </summary>
        private void Initialize()
        {
            barCodeType = ((StiBarCode) objs[0]).BarCodeType;

            // Only the header is created here. The editor rows stay unbuilt until the expander is
            // opened and expanderType_ExpandedChanged runs.
            var expander = new PropertyGridExpander
            {
                Margin = new Thickness(0, 2, 2, 2),
                Header = StiLocalization.Get("PropertyMain", propertyName)
            };
            expander.ExpandedChanged += expanderType_ExpandedChanged;
            Content = expander;

            HorizontalContentAlignment = HorizontalAlignment.Stretch;
        }
        #endregion

        #region Fields
        /// <summary>
        /// One slot per editable barcode-type setting, indexed in the same order as
        /// VisibleProperties. The slots stay null until the expander is first opened.
        /// </summary>
        private Grid[] grids = new Grid[24];
        /// <summary>
        /// Set only for the duration of UpdateVisibleProperties. The edit handlers skip their write
        /// and propagation while it is on.
        /// </summary>
        private bool Lock;
        /// <summary>
        /// Tells CheckValueInComboBox to empty and refill enum combo boxes. It is set just before
        /// the refresh that follows a barcode kind change.
        /// </summary>
        private bool clearAll;
        /// <summary>
        /// The working instance whose properties the editors read and write through reflection. It
        /// is copied into the selected objects by SetNewValue.
        /// </summary>
        private StiBarCodeTypeService barCodeType;
        #endregion

        #region Constructors
        /// <summary>
        /// The base class receives "BarCodeType" as the property name. Both SetNewValue and the
        /// localized expander header use that name.
        /// </summary>
        public StiBarCodeTypeProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "BarCodeType")
        {
            Initialize();
        }
        #endregion
    }
}
