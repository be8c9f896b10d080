/*
 * Edits a shift-mode flag set on one or more selected objects through three check boxes inside an
 * expander. The expander is created on the first Loaded event, and its check boxes only when it is
 * first expanded. SetDefaultValue then ticks the boxes from the objects' common value before any
 * handlers are attached. After that, each tick or untick rebuilds the whole flag set in
 * OnAllCheckedChanged and writes it to all objects through SetNewValue.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;
using System.Collections.Generic;

using Stimulsoft.Base;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using StiCheckBox = Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox;

namespace ObtaFen.PropertyGrid
{
    [DesignTimeVisible(false)]
    public sealed class StiShiftModeProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// These three stay null until the expander is first opened, so only code reached from
        /// OnExpandedChanged may use them.
        /// </summary>
        private StiCheckBox cbIncreasingSize;
        private StiCheckBox cbDeceasingSize;
        private StiCheckBox cbOnlyinWidthofComponent;
        #endregion

        #region Methods
        protected override void SetNewValue(object value)
        {
            var newShiftMode = (StiShiftMode)value;

            object oldValue = null;

            foreach (object obj in Objs)
            {
                PropertyInfo pi = obj.GetType().GetProperty(PropertyName);
                if (pi != null)
                {
                    // oldValue ends as the last object's previous value, which is what the change
                    // event receives.
                    oldValue = pi.GetValue(obj);
                    pi.SetValue(obj, newShiftMode, null);
                }
            }

            InvokeValueChanged(oldValue, value);
        }

        private void SetDefaultValue()
        {
            var newValue = new List<StiShiftMode>();

            foreach (object obj in Objs)
            {
                PropertyInfo info = obj.GetType().GetProperty(PropertyName);
                var value = (StiShiftMode)info.GetValue(obj, null);

                newValue.Add(value);
            }

            // Needs at least one selected object; the first value is compared against the rest.
            var shiftMode = newValue[0];

            if (newValue.Count > 1)
            {
                for (int i = 1; i < newValue.Count; i++)
                {
                    var shift = newValue[i];
                    if (!shiftMode.Equals(shift))
                    {
                        // Mixed selections collapse to None and every box stays unchecked; ticking
                        // one box then writes that single flag to all objects.
                        shiftMode = StiShiftMode.None;
                        break;
                    }
                }
            }

            if (shiftMode != StiShiftMode.None)
            {
                // Each flag is tested on its own, so a combined value such as IncreasingSize with
                // OnlyInWidthOfComponent ticks two boxes.
                if ((shiftMode & StiShiftMode.IncreasingSize) > 0)
                    cbIncreasingSize.IsChecked = true;

                if ((shiftMode & StiShiftMode.DecreasingSize) > 0)
                    cbDeceasingSize.IsChecked = true;

                if ((shiftMode & StiShiftMode.OnlyInWidthOfComponent) > 0)
                    cbOnlyinWidthofComponent.IsChecked = true;
            }
        }

        private void Initialize()
        {
            #region Expander
            var expander = new PropertyGridV2Expander
            {
                Margin = new Thickness(-4, 2, -4, 2),
                Header = PropertyGridV2Helper.GetLocalizeProperty(this.PropertyName)
            };
            expander.ExpandedChanged += this.OnExpandedChanged;
            #endregion

            this.Content = expander;
            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;
        }

        private void OnExpandedChanged(object sender, RoutedEventArgs e)
        {
            var expander = (PropertyGridV2Expander)sender;
            // The handler removes itself on its first call, and together with IsBuild this builds
            // the panel at most once.
            expander.ExpandedChanged -= this.OnExpandedChanged;

            if (expander.IsExpanded == false || expander.IsBuild)
                return;

            expander.IsBuild = true;

            var panel = new StackPanel();

            #region cbIncreasingSize
            this.cbIncreasingSize = new StiCheckBox
            {
                Content = StiLocalization.Get("PropertyEnum", "StiShiftModeIncreasingSize"),
                Margin = new Thickness(0, 4, 0, 4)
            };
            #endregion
            #region cbDeceasingSize
            this.cbDeceasingSize = new StiCheckBox
            {
                Content = StiLocalization.Get("PropertyEnum", "StiShiftModeDecreasingSize"),
                Margin = new Thickness(0, 4, 0, 4)
            };
            #endregion
            #region cbOnlyinWidthofComponent
            this.cbOnlyinWidthofComponent = new StiCheckBox
            {
                Content = StiLocalization.Get("PropertyEnum", "StiShiftModeOnlyInWidthOfComponent"),
                Margin = new Thickness(0, 4, 0, 4)
            };
            #endregion

            panel.Children.Add(this.cbIncreasingSize);
            panel.Children.Add(this.cbDeceasingSize);
            panel.Children.Add(this.cbOnlyinWidthofComponent);

            // Runs before the Checked and Unchecked handlers are attached, so the initial ticks do
            // not write values back to the objects.
            this.SetDefaultValue();

            this.cbIncreasingSize.Checked += this.OnAllCheckedChanged;
            this.cbIncreasingSize.Unchecked += this.OnAllCheckedChanged;
            this.cbDeceasingSize.Checked += this.OnAllCheckedChanged;
            this.cbDeceasingSize.Unchecked += this.OnAllCheckedChanged;
            this.cbOnlyinWidthofComponent.Checked += this.OnAllCheckedChanged;
            this.cbOnlyinWidthofComponent.Unchecked += this.OnAllCheckedChanged;

            expander.Content = panel;
        }

        private void OnAllCheckedChanged(object sender, RoutedEventArgs e)
        {
            // The value is rebuilt from all three boxes on each change, not adjusted from the
            // previous one. With the first and third boxes ticked, each of their flags is toggled
            // in once, giving IncreasingSize combined with OnlyInWidthOfComponent.
            var shiftMode = StiShiftMode.None;

            if (this.cbIncreasingSize.IsChecked == true)
                shiftMode ^= StiShiftMode.IncreasingSize;

            if (this.cbDeceasingSize.IsChecked == true)
                shiftMode ^= StiShiftMode.DecreasingSize;

            if (this.cbOnlyinWidthofComponent.IsChecked == true)
                shiftMode ^= StiShiftMode.OnlyInWidthOfComponent;

            SetNewValue(shiftMode);
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribing keeps a repeated Loaded event from replacing the expander and losing
            // the check boxes already built.
            this.Loaded -= this.This_Loaded;
            this.Initialize();
        }
        #endregion
        #region Properties
        #endregion
        public StiShiftModeProperty(IStiPropertyGrid propertyGrid, object[] objs) : base(propertyGrid, objs, "ShiftMode")
        {
            this.Loaded += this.This_Loaded;
        }
    }
}
