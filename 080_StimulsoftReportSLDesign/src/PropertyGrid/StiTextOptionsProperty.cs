/*
 * Edits a StiTextOptions property of the selected report objects inside a collapsible
 * property-grid row. The row starts as an expander headed by the localized property name. Its
 * editors are built only on the first expansion, after the starting values are loaded either from
 * the single selected object or, when several are selected, from a fresh StiTextOptions. Each
 * editor writes its value into the shared defaultValue field and calls SetNewValue. SetNewValue
 * assigns a clone of that whole instance to every selected object through reflection and then
 * refreshes the report.
 */
using System;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Reflection;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.SL.PropertyGrid;
using Stimulsoft.Report.SLDesign.Helpers;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiTextOptionsProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// Holds the options the editors show and change. CheckDefaultValue must set it before the
        /// editors are built, because every handler and CreateEditor read it.
        /// </summary>
        private StiTextOptions defaultValue;
        /// <summary>
        /// Both tab-distance key handlers act only while this is false.
        /// </summary>
        private bool Lock;
        #endregion

        #region Properties
        #endregion

        #region Methods

        #region Events 
        private void expander_ExpandedChanged(object sender, RoutedEventArgs e)
        {
            var expander = (PropertyGridExpander)sender;
            expander.ExpandedChanged -= new RoutedEventHandler(expander_ExpandedChanged);
            expander.ExpandedChanged += new RoutedEventHandler(expander_ExpandedChanged);

            // Building happens once. Collapsing returns here, and a later re-expansion finds
            // IsBuild set and keeps the existing editors instead of rebuilding them.
            if (!expander.IsExpanded || expander.IsBuild)
                return;

            expander.IsBuild = true;
            // The starting values must be loaded before CreateEditor reads defaultValue to fill
            // the controls.
            CheckDefaultValue();

            var expanderContent = new StackPanel();
            CreateEditor(expanderContent);

            expander.Content = expanderContent;
        }

        private void tbDistanceBetweenTabs_KeyDown(object sender, KeyEventArgs e)
        {
            if (!Lock && e.Key == Key.Enter)
            {
                e.Handled = true;
                var tb = (PropertyGridTextBox)sender;

                float val = defaultValue.DistanceBetweenTabs;
                // On a parse failure TryParse sets val to 0, so typing "abc" shows the error,
                // resets the box to "0" and writes nothing to the objects.
                if (!float.TryParse(tb.Text, out val))
                {
                    StiPropertyGridHelper.ShowError(this);
                    tb.Text = val.ToString();
                    return;
                }
                // Changes are written into the shared defaultValue instance, and SetNewValue then
                // assigns a copy of that instance to every selected object.
                defaultValue.DistanceBetweenTabs = val;
                SetNewValue(null);
            }
        }

        private void tbFirstTabOffset_KeyDown(object sender, KeyEventArgs e)
        {
            if (!Lock && e.Key == Key.Enter)
            {
                e.Handled = true;
                var tb = (PropertyGridTextBox)sender;

                float val = defaultValue.FirstTabOffset;
                if (!float.TryParse(tb.Text, out val))
                {
                    StiPropertyGridHelper.ShowError(this);
                    tb.Text = val.ToString();
                    return;
                }
                defaultValue.FirstTabOffset = val;
                SetNewValue(null);
            }
        }

        private void cbHotkeyPrefix_SelectionChanged( object sender, SelectionChangedEventArgs e)
        {
            var cb = (PropertyGridComboBox)sender;

            // The selected item's Tag is cast directly to HotkeyPrefix, so every item in this
            // combo box must carry a value of that enum in its Tag.
            defaultValue.HotkeyPrefix = (System.Drawing.Text.HotkeyPrefix)((ComboBoxItem)cb.SelectedItem).Tag;
            SetNewValue(null);
        }

        private void cbTrimming_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var cb = (PropertyGridComboBox)sender;

            // As with the hotkey box, each item's Tag must hold a StringTrimming value or the cast
            // throws.
            defaultValue.Trimming = (System.Drawing.StringTrimming)((ComboBoxItem)cb.SelectedItem).Tag;
            SetNewValue(null);
        }

        private void lineLimitCheckBox_CheckedChanged(StiToggleButtonBase sender, EventArgs e)
        {
            // The check box state goes straight into defaultValue with no validation step, so each
            // toggle writes the full options instance to the selected objects.
            defaultValue.LineLimit = sender.IsChecked;
            SetNewValue(null);
        }

        private void RightToLeftCheckBox_CheckedChanged(StiToggleButtonBase sender, EventArgs e)
        {
            defaultValue.RightToLeft = sender.IsChecked;
            SetNewValue(null);
        }
        #endregion
        

        /// <summary>
        /// The value argument is ignored, and the new state always comes from defaultValue. Each
        /// object gets its own Clone, so no two selected objects end up sharing one options
        /// instance. The property is looked up by name on each object's runtime type, so every
        /// selected type must expose a TextOptions property.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            for (int index = 0; index < objs.Length; index++)
            {
                Type type = objs[index].GetType();
                PropertyInfo pi = type.GetProperty(propertyName);
                pi.SetValue(objs[index], defaultValue.Clone(), null);
            }
            UpdateReport(updatePage, updateOnlyComponents, updatePropertyGrid, false);
        }

        private void CheckDefaultValue()
        {
            // With several objects the editors start from a fresh StiTextOptions rather than from
            // any one object's values. SetNewValue assigns the whole instance, so one edit gives
            // every selected object all six values shown in the editors, not only the one changed.
            if (objs.Length > 1)
            {
                defaultValue = new StiTextOptions();
                return;
            }

            var type = objs[0].GetType();
            var pi = type.GetProperty(propertyName);

            // With one object, the editors start on the object's own StiTextOptions instance;
            // SetNewValue then gives the object a copy of it.
            defaultValue = (StiTextOptions)pi.GetValue(objs[0], null);
        }

        /// <summary>
        /// Adds six labeled rows in a fixed order. AddGrid builds each row from the label and a row
        /// height (20 for the combo boxes, 18 otherwise), and the row holds its editor in column 1.
        /// </summary>
        private void CreateEditor(StackPanel expanderContent)
        {
            //DistanceBetweenTabs
            var grid = AddGrid("DistanceBetweenTabs", 18);

            var textBox = new PropertyGridTextBox();
            textBox.SetValue(Grid.ColumnProperty, 1);
            textBox.Text = defaultValue.DistanceBetweenTabs.ToString();
            textBox.KeyDown += new KeyEventHandler(tbDistanceBetweenTabs_KeyDown);
            grid.Children.Add(textBox);
            expanderContent.Children.Add(grid);

            //FirstTabOffset
            grid = AddGrid("FirstTabOffset", 18);

            var tbFirstTabOffset = new PropertyGridTextBox();
            tbFirstTabOffset.SetValue(Grid.ColumnProperty, 1);
            tbFirstTabOffset.Text = defaultValue.FirstTabOffset.ToString();
            tbFirstTabOffset.KeyDown += new KeyEventHandler(tbFirstTabOffset_KeyDown);
            grid.Children.Add(tbFirstTabOffset);
            expanderContent.Children.Add(grid);
            
            //HotkeyPrefix
            grid = AddGrid("HotkeyPrefix", 20);

            var cbHotkeyPrefix = new PropertyGridComboBox();
            cbHotkeyPrefix.SetValue(Grid.ColumnProperty, 1);
            StiEnumHelper.FillValues(cbHotkeyPrefix, typeof(System.Drawing.Text.HotkeyPrefix), defaultValue.HotkeyPrefix, StiEnumHelper.GetPropertyGridComboBoxItem);
            // The handler is attached after FillValues has set up the box, so loading the starting
            // value does not go through the handler.
            cbHotkeyPrefix.SelectionChanged += new SelectionChangedEventHandler(cbHotkeyPrefix_SelectionChanged);
            grid.Children.Add(cbHotkeyPrefix);
            expanderContent.Children.Add(grid);
            
            //LineLimit
            grid = AddGrid("LineLimit", 18);

            var checkBoxLineLimit = new PropertyGridCheckBox();
            checkBoxLineLimit.SetValue(Grid.ColumnProperty, 1);
            checkBoxLineLimit.IsChecked = defaultValue.LineLimit;
            // The handler is attached after IsChecked is set, so filling in the starting value
            // does not go through the handler.
            checkBoxLineLimit.CheckedChanged += new StiCheckedChangedEventHandler(lineLimitCheckBox_CheckedChanged);
            grid.Children.Add(checkBoxLineLimit);
            expanderContent.Children.Add(grid);

            //RightToLeft
            grid = AddGrid("RightToLeft", 18);

            var checkBoxRightToLeft = new PropertyGridCheckBox();
            checkBoxRightToLeft.SetValue(Grid.ColumnProperty, 1);
            checkBoxRightToLeft.IsChecked = defaultValue.RightToLeft;
            checkBoxRightToLeft.CheckedChanged += new StiCheckedChangedEventHandler(RightToLeftCheckBox_CheckedChanged);
            grid.Children.Add(checkBoxRightToLeft);
            expanderContent.Children.Add(grid);

            //Trimming
            grid = AddGrid("Trimming", 20);

            var cbTrimming = new PropertyGridComboBox();
            cbTrimming.SetValue(Grid.ColumnProperty, 1);
            StiEnumHelper.FillValues(cbTrimming, typeof(System.Drawing.StringTrimming), defaultValue.Trimming, StiEnumHelper.GetPropertyGridComboBoxItem);
            cbTrimming.SelectionChanged += new SelectionChangedEventHandler(cbTrimming_SelectionChanged);
            grid.Children.Add(cbTrimming);
            expanderContent.Children.Add(grid);
        }

        private void Initialize()
        {
            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;

            var expander = new PropertyGridExpander();
            expander.Margin = new Thickness(0, 1, 2, 1);
            // The content stays empty until the first expansion triggers the build in the
            // ExpandedChanged handler.
            expander.Header = StiPropertyGridHelper.GetLocalizeProperty(this.propertyName);
            expander.ExpandedChanged += new RoutedEventHandler(expander_ExpandedChanged);

            this.Content = expander;
        }

        public StiTextOptionsProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "TextOptions", false, true, false)
        {
            Initialize();
        }
        #endregion
    }
}
