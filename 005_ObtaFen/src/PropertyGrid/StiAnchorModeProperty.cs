/*
 * Edits the anchor flags of one or more report components through four check boxes inside a
 * collapsible expander. Nothing is built in the constructor: the Loaded event creates the
 * expander, and the first expansion creates the check boxes, loads their state from the selected
 * objects and only then subscribes to their changes. Each click recomputes the whole flag set,
 * forces at least one vertical and one horizontal anchor, and writes the result to every selected
 * object through reflection. CheckState keeps the Top and Left boxes disabled unless their
 * opposite side is checked, so a forced anchor cannot be cleared by hand.
 */
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.PropertyGrid;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace ObtaFen.PropertyGrid
{
	[System.ComponentModel.DesignTimeVisible(false)]
	public class StiAnchorModeProperty : StiProperty
    {
        #region Fields
        /// <summary>
        /// Set while the change handler checks boxes itself, so any CheckedChanged raised by those
        /// programmatic changes returns early instead of writing a partial value.
        /// </summary>
        private bool locked;
        /// <summary>
        /// These four boxes stay null until the expander is first opened; CheckState,
        /// SetDefaultValue and the change handler run only after they have been created.
        /// </summary>
        private Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox cbTop;
        private Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox cbBottom;
        private Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox cbLeft;
        private Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox cbRight;
        #endregion

        #region Methods
        /// <summary>
        /// Top can be toggled only while Bottom is checked, and Left only while Right is checked,
        /// so the sole remaining anchor on an axis is held in place. Example: with just Bottom and
        /// Left set, Top is enabled but Left is disabled.
        /// </summary>
        private void CheckState()
        {
            cbTop.IsEnabled = cbBottom.IsChecked == true;
            cbLeft.IsEnabled = cbRight.IsChecked == true;
        }

        /// <summary>
        /// Writes the mode to the named property of every selected object that has it, skipping
        /// those that lack it. The previous value of the first such object is reported as the old
        /// value, and None is reported if no object has the property.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            var anchorMode = (StiAnchorMode)value;
            StiAnchorMode? propValue = null;
            foreach (var obj in this.Objs)
            {
                var property = obj.GetType().GetProperty(this.PropertyName);
                if (property == null) continue;
                if (propValue == null)
                    propValue = (StiAnchorMode)property.GetValue(obj);
                property.SetValue(obj, anchorMode, null);
            }
            this.InvokeValueChanged(propValue ?? StiAnchorMode.None, value);
        }

        /// <summary>
        /// Requires at least one selected object, each exposing the property, because the first
        /// list entry is indexed and every property lookup is used directly. A mixed selection
        /// collapses to None: Top|Left and Top|Right give None, so no box is checked and CheckState
        /// then disables Top and Left.
        /// </summary>
        private void SetDefaultValue()
        {
            var modeList = new List<StiAnchorMode>();

            foreach (var obj in this.Objs)
            {
                var property = obj.GetType().GetProperty(this.PropertyName);
                var anchor = (StiAnchorMode)property.GetValue(obj, null);                
                modeList.Add(anchor);
            }

            var mode = modeList[0];
            if (modeList.Count > 1)
            {
                for (int index = 1; index < modeList.Count; index++)
                {
                    var check = modeList[index];
                    if (mode != check)
                    {
                        mode = StiAnchorMode.None;
                        break;
                    }
                }
            }

            // Each flag is tested separately, so a combined value such as Top|Bottom checks both
            // boxes.
            if ((mode & StiAnchorMode.Top) > 0) this.cbTop.IsChecked = true;
            if ((mode & StiAnchorMode.Bottom) > 0) this.cbBottom.IsChecked = true;
            if ((mode & StiAnchorMode.Left) > 0) this.cbLeft.IsChecked = true;
            if ((mode & StiAnchorMode.Right) > 0) this.cbRight.IsChecked = true;

            this.CheckState();
        }

        private void Initialize()
        {
            var expander = new PropertyGridV2Expander
            {
                Margin = new Thickness(-4, 2, -4, 2),
                Header = this.PropertyName.GetLocalizeProperty()
            };
            expander.ExpandedChanged += this.Expander_ExpandedChanged;

            this.Content = expander;
            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;
        }

        private void Expander_ExpandedChanged(object sender, RoutedEventArgs e)
        {
            var expander = (PropertyGridV2Expander)sender;
            // IsBuild keeps the panel from being built a second time.
            expander.ExpandedChanged -= this.Expander_ExpandedChanged;
            if (!expander.IsExpanded || expander.IsBuild) return;
            expander.IsBuild = true;

            var panel = new StackPanel
            {
                Margin = new Thickness(0, 2, 0, 2)
            };

            this.cbTop = new Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox
            {
                Content = StiLocalization.Get("PropertyMain", "Top"),
                Margin = new Thickness(0, 4, 0, 4)
            };

            this.cbBottom = new Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox
            {
                Content = StiLocalization.Get("PropertyMain", "Bottom"),
                Margin = new Thickness(0, 4, 0, 4)
            };

            this.cbLeft = new Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox
            {
                Content = StiLocalization.Get("PropertyMain", "Left"),
                Margin = new Thickness(0, 4, 0, 4)
            };

            this.cbRight = new Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox
            {
                Content = StiLocalization.Get("PropertyMain", "Right"),
                Margin = new Thickness(0, 4, 0, 4)
            };

            panel.Children.Add(this.cbTop);
            panel.Children.Add(this.cbBottom);
            panel.Children.Add(this.cbLeft);
            panel.Children.Add(this.cbRight);

            // The initial state is loaded before the handlers are attached, so setting the boxes
            // from the objects neither writes the value back nor raises a value change.
            this.SetDefaultValue();

            this.cbTop.CheckedChanged += this.CheckBox_CheckedChanged;
            this.cbBottom.CheckedChanged += this.CheckBox_CheckedChanged;
            this.cbLeft.CheckedChanged += this.CheckBox_CheckedChanged;
            this.cbRight.CheckedChanged += this.CheckBox_CheckedChanged;

            expander.Content = panel;
        }

        private void CheckBox_CheckedChanged(object sender, EventArgs e)
        {
            if (this.locked) return;

            // The mode is rebuilt from all four boxes, not only from the box that changed.
            var mode = StiAnchorMode.None;

            if (this.cbTop.IsChecked == true) mode |= StiAnchorMode.Top;
            if (this.cbBottom.IsChecked == true) mode |= StiAnchorMode.Bottom;
            if (this.cbRight.IsChecked == true) mode |= StiAnchorMode.Right;
            if (this.cbLeft.IsChecked == true) mode |= StiAnchorMode.Left;

            // When both boxes of an axis are clear, Top or Left is checked again and added to the
            // mode, so every written value has a vertical and a horizontal anchor. Example:
            // unchecking Bottom while Top is clear re-checks Top and yields Top plus the
            // horizontal flags.
            this.locked = true;
            if (this.cbTop.IsChecked == false && this.cbBottom.IsChecked == false)
            {
                this.cbTop.IsChecked = true;
                mode |= StiAnchorMode.Top;
            }
            if (this.cbRight.IsChecked == false && this.cbLeft.IsChecked == false)
            {
                this.cbLeft.IsChecked = true;
                mode |= StiAnchorMode.Left;
            }

            this.locked = false;

            // CheckState runs after the forced checks so that the enabled states match the final
            // boxes.
            this.CheckState();
            this.SetNewValue(mode);
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // The handler is detached so the expander is created only once, even if the control is
            // loaded again.
            this.Loaded -= this.This_Loaded;
            this.Initialize();
        }
        #endregion

        /// <summary>
        /// Anchor is the property name given to the base, and SetNewValue and SetDefaultValue look
        /// it up by reflection on each object; building waits for Loaded.
        /// </summary>
        public StiAnchorModeProperty(IStiPropertyGrid propertyGrid, object[] objs) 
            : base (propertyGrid, objs, "Anchor")
		{
            this.Loaded += this.This_Loaded;
		}
	}
}
