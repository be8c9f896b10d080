/*
 * Edits a component's shift-mode flags as three check boxes inside an expander. Initialize only
 * creates the expander. The check boxes are built the first time it is expanded, ticked from the
 * single selected object's current value, and only then wired to a shared handler. Each tick
 * change rebuilds the whole flag set from the three boxes and writes it to every selected object
 * by reflection.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Reflection;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.SL.PropertyGrid;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiShiftModeProperty : StiProperty
    {
        #region Fields
        
        /// <summary>
        /// Created lazily in expander_ExpandedChanged and null until the expander has been opened,
        /// so all_CheckedUnchecked and SetDefaultValue can only run after that.
        /// </summary>
        private PropertyGridCheckBox cbIncreasingSize;
        private PropertyGridCheckBox cbDeceasingSize;
        private PropertyGridCheckBox cbOnlyinWidthofComponent;
        #endregion

        #region Event Process

        /// <summary>
        /// The handler removes itself on its first call, and IsBuild marks the expander as built,
        /// so the panel is never created twice.
        /// </summary>
        void expander_ExpandedChanged(object sender, System.Windows.RoutedEventArgs e)
        {
            PropertyGridExpander expander = (PropertyGridExpander)sender;
            expander.ExpandedChanged -= expander_ExpandedChanged;

            if (!expander.IsExpanded || expander.IsBuild) return;            
            expander.IsBuild = true;
            
            var stackPanel = new StackPanel { Margin = new Thickness(2) };
            #region CheckBox

            cbIncreasingSize = new PropertyGridCheckBox 
                { Content = Base.Localization.StiLocalization.Get("PropertyEnum", "StiShiftModeIncreasingSize"), Margin = new Thickness(2) };

            cbDeceasingSize = new PropertyGridCheckBox 
                { Content = Base.Localization.StiLocalization.Get("PropertyEnum", "StiShiftModeDecreasingSize"), Margin = new Thickness(2) };

            cbOnlyinWidthofComponent = new PropertyGridCheckBox
            { Content = Base.Localization.StiLocalization.Get("PropertyEnum", "StiShiftModeOnlyInWidthOfComponent"), Margin = new Thickness(2) };

            stackPanel.Children.Add(cbIncreasingSize);
            stackPanel.Children.Add(cbDeceasingSize);
            stackPanel.Children.Add(cbOnlyinWidthofComponent);

            // Runs before the CheckedChanged handlers are attached, so ticking boxes to match the
            // current value does not write it back.
            SetDefaultValue();
            cbIncreasingSize.CheckedChanged += this.all_CheckedUnchecked;
            cbDeceasingSize.CheckedChanged += this.all_CheckedUnchecked;
            cbOnlyinWidthofComponent.CheckedChanged += this.all_CheckedUnchecked;

            #endregion

            expander.Content = stackPanel;
        }

        /// <summary>
        /// Starts from None and adds one flag per ticked box. Each flag is applied at most once, so
        /// the XOR acts like OR for distinct bit flags. Example: IncreasingSize and
        /// OnlyInWidthOfComponent ticked give IncreasingSize | OnlyInWidthOfComponent, with
        /// DecreasingSize clear. No box ticked writes None.
        /// </summary>
        private void all_CheckedUnchecked(Stimulsoft.Controls.SL.StiToggleButtonBase sender, System.EventArgs e)
        {
            StiShiftMode value = StiShiftMode.None;

            if (cbIncreasingSize.IsChecked)
                value = value ^ StiShiftMode.IncreasingSize;

            if (cbDeceasingSize.IsChecked)
                value = value ^ StiShiftMode.DecreasingSize;

            if (cbOnlyinWidthofComponent.IsChecked)
                value = value ^ StiShiftMode.OnlyInWidthOfComponent;

            SetNewValue(value);
        }

        /// <summary>
        /// Casts to StiShiftMode and sets the property named propertyName on each selected object,
        /// looked up on that object's own runtime type.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            StiShiftMode newValue = (StiShiftMode)value;

            for (int index = 0; index < objs.Length; index++)
            {
                Type type = objs[index].GetType();
                PropertyInfo property = type.GetProperty(propertyName);

                property.SetValue(objs[index], newValue, null);
            }
        }

        /// <summary>
        /// Only a single selection is reflected; with several objects all boxes start unchecked.
        /// Example: a value of IncreasingSize | DecreasingSize ticks the first two boxes and leaves
        /// the third clear.
        /// </summary>
        private void SetDefaultValue()
        {
            if (objs.Length == 1)
            {
                Type type = objs[0].GetType();
                PropertyInfo property = type.GetProperty(propertyName);

                StiShiftMode defaultValue = (StiShiftMode)property.GetValue(objs[0], null);

                if (defaultValue != StiShiftMode.None)
                {
                    if ((defaultValue & StiShiftMode.IncreasingSize) > 0)
                        cbIncreasingSize.IsChecked = true;

                    if ((defaultValue & StiShiftMode.DecreasingSize) > 0)
                        cbDeceasingSize.IsChecked = true;

                    if ((defaultValue & StiShiftMode.OnlyInWidthOfComponent) > 0)
                        cbOnlyinWidthofComponent.IsChecked = true;
                }
            }
        }

        #endregion

        #region Method
        /// <summary>
        /// The expander's header is the localized property name, and its content stays empty until
        /// it is first expanded.
        /// </summary>
        private void Initialize()
        {
            PropertyGridExpander expander = new PropertyGridExpander { Margin = new Thickness(2) };
            expander.Header = StiPropertyGridHelper.GetLocalizeProperty(propertyName);
            expander.ExpandedChanged += expander_ExpandedChanged;

            this.Content = expander;
            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;
        }

        #endregion

        public StiShiftModeProperty(Report.SL.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "ShiftMode") {Initialize();}
    }
}
