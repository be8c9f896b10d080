/*
 * Edits a StiFontIcons property on one or more selected objects through a drop-down of icon
 * glyphs. The constructor reads the current value from the first object by reflection. Initialize
 * then builds the row through the base CreateGrid and puts the drop-down button in its second
 * column. Each time the drop-down opens, DropDown_Opened builds a fresh panel with one toggle
 * button per enum value. Clicking a button stores its value in iconValue, redraws the header and
 * passes the value to SetNewValue, which writes it to every object and reports the change to the
 * shell.
 */
using System;
using System.Reflection;
using Stimulsoft.Controls.Wpf.ControlsV3;
using DropDownButton = Stimulsoft.Controls.Wpf.ControlsV3.DropDownButton;
using Stimulsoft.Report.Helpers;
using System.Windows;
using System.Windows.Controls;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Wpf;

namespace ObtaFen.PropertyGrid
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public sealed class StiFontIconsProperty : StiProperty
    {
        #region Fields
        private DropDownButton dropDownButton = null;
        /// <summary>
        /// Current icon, shown in the header and marked in the drop-down. It is null when the first
        /// object's property value is not a StiFontIcons, and then no button is checked.
        /// </summary>
        private StiFontIcons? iconValue = null;
        #endregion

        #region Methods.Override
        /// <summary>
        /// Writes the value by reflection to each object that has a property named PropertyName and
        /// skips objects without it. oldValue ends up as the previous value of the last object
        /// written, or stays null if no object had the property. One change notification is then
        /// raised for all of them.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            var oldValue = (object)null;
            foreach (var obj in Objs)
            {
                var pInfo = obj.GetType().GetProperty(PropertyName);
                if (pInfo != null)
                {
                    oldValue = pInfo.GetValue(obj);
                    pInfo.SetValue(obj, value);
                }
            }

           InvokeValueChanged(oldValue, value);
        }
        #endregion

        #region Methods
        private void Initialize()
        {
            // CreateGrid adds the name label in column 0 and makes the grid this control's
            // Content, so only the editor has to be added to column 1.
            var grid = this.CreateGrid(height: 32);

            // Editor
            this.dropDownButton = new DropDownButton
            {
                Padding = new Thickness(6, 0, 0, 0),
                VerticalAlignment = VerticalAlignment.Center,
                Header = new TextBlock
                {
                    VerticalAlignment = VerticalAlignment.Center,
                    FontSize = 10,
                    FontFamily = StiWpfV3ThemeHelper.Resources.GetStimulsoftFontFamily(),
                    Text = StiFontIconsHelper.GetContent(this.iconValue)
                }
            };
            this.dropDownButton.Opened += this.DropDown_Opened;
            this.dropDownButton.SetValue(Grid.ColumnProperty, 1);
            grid.Children.Add(this.dropDownButton);
        }

        /// <summary>
        /// The button list is rebuilt on every opening, so IsChecked always matches iconValue at
        /// that moment.
        /// </summary>
        private void DropDown_Opened(object sender, RoutedEventArgs e)
        {
            var wrapPanel = new WrapPanel { Margin = new Thickness(6) };
            var values = Enum.GetValues(typeof(StiFontIcons));
            var fontFamily = StiWpfV3ThemeHelper.Resources.GetStimulsoftFontFamily();
            // Enum values are added from last to first, so the panel shows them in reverse
            // declaration order.
            for (var index = values.Length - 1; index >= 0; index--)
            {
                var value = (StiFontIcons)values.GetValue(index);
                var button = new StiToggleButton4
                {
                    Width = 22,
                    Height = 22,
                    FontFamily = fontFamily,
                    Content = StiFontIconsHelper.GetContent(value),
                    IsChecked = value.Equals(this.iconValue),
                    Tag = value
                };
                button.Click += this.ButtonSymbol_Click;
                wrapPanel.Children.Add(button);
            }

            // The popup takes the button's rendered width at the time it opens and scrolls once
            // the glyphs exceed 350 pixels in height.
            this.dropDownButton.DropDownContent = new StiSimpleScrollViewer
            {
                Width = this.dropDownButton.ActualWidth,
                MaxHeight = 350,
                Content = wrapPanel
            };
        }

        private void ButtonSymbol_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as StiToggleButton4;
            this.iconValue = (StiFontIcons)button.Tag;
            // A new header TextBlock with the same settings as in Initialize replaces the old one,
            // instead of the old one's text being changed.
            this.dropDownButton.Header = new TextBlock
            {
                VerticalAlignment = VerticalAlignment.Center,
                FontSize = 10,
                FontFamily = StiWpfV3ThemeHelper.Resources.GetStimulsoftFontFamily(),
                Text = StiFontIconsHelper.GetContent(this.iconValue)
            };
            // The popup is closed before the value is written, so the write and its notification
            // happen after the drop-down is gone.
            this.dropDownButton.ClosePopup();
            SetNewValue(this.iconValue);
        }
        #endregion

        #region Constructors
        public StiFontIconsProperty(IStiPropertyGrid propertyGrid, object[] objs, string propertyName, bool updatePage = false, bool updateOnlyComponents = false, bool updatePropertyGrid = false, bool allowAnimation = false) :
            base(propertyGrid, objs, propertyName, updatePage, updateOnlyComponents, updatePropertyGrid)
        {
            // Only the first object is read, so with several objects selected the editor starts
            // from that object's value.
            this.iconValue = Objs[0].GetType().GetProperty(PropertyName).GetValue(Objs[0]) as StiFontIcons?;
            this.Initialize();
        }
        #endregion
    }
}
