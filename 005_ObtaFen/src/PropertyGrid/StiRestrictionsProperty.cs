/*
 * Shows a Restrictions flag property as an expandable group of five check boxes, one per allowed
 * action, and writes the combined flags to every selected object. The expander is created in the
 * constructor, but the check boxes are built only when it is first expanded. At that point they
 * are pre-checked from the current value if one object is selected, and only then wired to
 * OnAllCheckedChanged. Each later tick or untick rebuilds the full flag value from all five boxes
 * and passes it to SetNewValue, which assigns it by reflection and raises the change notification.
 */
using System.Collections.Generic;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.ComponentModel;
using Stimulsoft.Report.PropertyGrid;
using Stimulsoft.Report.Components;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using StiCheckBox = Stimulsoft.Controls.Wpf.ControlsV3.StiCheckBox;

namespace ObtaFen.PropertyGrid
{
    #region StiRestrictionsProperty
    [DesignTimeVisible(false)]
    public sealed class StiRestrictionsProperty : StiProperty
    {
        #region Methods
        /// <summary>
        /// Assigns the same flag value to each selected object that has the property. oldValue
        /// keeps the previous value of the last such object, or null when none has it.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            var restrictions = (StiRestrictions)value;
            object oldValue = null;

            foreach (var obj in this.Objs)
            {
                var prop = obj.GetType().GetProperty(this.PropertyName);
                if (prop != null)
                {
                    oldValue = prop.GetValue(obj);
                    prop.SetValue(obj, restrictions, null);
                }
            }

            InvokeValueChanged(oldValue, value);
        }

        /// <summary>
        /// With a single selected object, ticks the box for each flag set in the current value. A
        /// value of None, or a selection of several objects, leaves every box clear. This must run
        /// after the boxes exist and before their handlers are attached; otherwise each tick here
        /// would commit a value.
        /// </summary>
        private void SetDefaultValue()
        {
            if (this.Objs.Length == 1)
            {
                var prop = Objs[0].GetType().GetProperty(this.PropertyName);
                var restrictions = (StiRestrictions)prop.GetValue(Objs[0], null);

                if (restrictions != StiRestrictions.None)
                {
                    // Example: a current value of AllowChange | AllowMove passes this test and the
                    // AllowMove test only, so exactly those two boxes are ticked.
                    if ((((int)restrictions) & (int)StiRestrictions.AllowChange) > 0) this.cbAllowChange.IsChecked = true;
                    if ((((int)restrictions) & (int)StiRestrictions.AllowDelete) > 0) this.cbAllowDelete.IsChecked = true;
                    if ((((int)restrictions) & (int)StiRestrictions.AllowMove) > 0) this.cbAllowMove.IsChecked = true;
                    if ((((int)restrictions) & (int)StiRestrictions.AllowResize) > 0) this.cbAllowResize.IsChecked = true;
                    if ((((int)restrictions) & (int)StiRestrictions.AllowSelect) > 0) this.cbAllowSelect.IsChecked = true;
                }
            }
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Only the expander is created here, titled with the localized property name. Its margins
        /// extend it 4 units past the row on the left and right.
        /// </summary>
        private void Initialize()
        {
            var grid = new PropertyGridV2Expander
            {
                Margin = new Thickness(-4, 2, -4, 2),
                Header = PropertyGridV2Helper.GetLocalizeProperty(PropertyName, false)
            };
            grid.ExpandedChanged += OnExpandedChanged;
            this.Content = grid;
            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;
        }

        private void OnExpandedChanged(object sender, RoutedEventArgs e)
        {
            var expander = (PropertyGridV2Expander)sender;
            // The handler detaches on its first call, so the boxes are built at most once. IsBuild
            // records the same fact on the expander itself.
            expander.ExpandedChanged -= OnExpandedChanged;
            if (!expander.IsExpanded || expander.IsBuild) return;
            expander.IsBuild = true;

            var panel = new StackPanel();
            this.cbAllowChange = new StiCheckBox { Content = StiLocalization.Get("PropertyEnum", "StiRestrictionsAllowChange"), Margin = new Thickness(0, 4, 0, 4) };
            this.cbAllowDelete = new StiCheckBox { Content = StiLocalization.Get("PropertyEnum", "StiRestrictionsAllowDelete"), Margin = new Thickness(0, 4, 0, 4) };
            this.cbAllowMove = new StiCheckBox { Content = StiLocalization.Get("PropertyEnum", "StiRestrictionsAllowMove"), Margin = new Thickness(0, 4, 0, 4) };
            this.cbAllowResize = new StiCheckBox { Content = StiLocalization.Get("PropertyEnum", "StiRestrictionsAllowResize"), Margin = new Thickness(0, 4, 0, 4) };
            this.cbAllowSelect = new StiCheckBox { Content = StiLocalization.Get("PropertyEnum", "StiRestrictionsAllowSelect"), Margin = new Thickness(0, 4, 0, 4) };

            panel.Children.Add(this.cbAllowChange);
            panel.Children.Add(this.cbAllowDelete);
            panel.Children.Add(this.cbAllowMove);
            panel.Children.Add(this.cbAllowResize);
            panel.Children.Add(this.cbAllowSelect);

            SetDefaultValue();

            // Hooking both Checked and Unchecked means a change in either direction triggers a
            // full recompute.
            this.cbAllowChange.Checked += OnAllCheckedChanged;
            this.cbAllowChange.Unchecked += OnAllCheckedChanged;
            this.cbAllowDelete.Checked += OnAllCheckedChanged;
            this.cbAllowDelete.Unchecked += OnAllCheckedChanged;
            this.cbAllowMove.Checked += OnAllCheckedChanged;
            this.cbAllowMove.Unchecked += OnAllCheckedChanged;
            this.cbAllowResize.Checked += OnAllCheckedChanged;
            this.cbAllowResize.Unchecked += OnAllCheckedChanged;
            this.cbAllowSelect.Checked += OnAllCheckedChanged;
            this.cbAllowSelect.Unchecked += OnAllCheckedChanged;

            expander.Content = panel;
        }

        /// <summary>
        /// Rebuilds the value from scratch instead of toggling one bit, so the result always
        /// mirrors the five boxes. An indeterminate box counts as unchecked through
        /// GetValueOrDefault. Example: with only Delete and Select ticked, newValue becomes
        /// AllowDelete | AllowSelect. With nothing ticked it stays the enum's zero value.
        /// </summary>
        private void OnAllCheckedChanged(object sender, RoutedEventArgs e)
        {
            var newValue = default(StiRestrictions);

            if (this.cbAllowChange.IsChecked.GetValueOrDefault()) newValue |= StiRestrictions.AllowChange;
            if (this.cbAllowDelete.IsChecked.GetValueOrDefault()) newValue |= StiRestrictions.AllowDelete;
            if (this.cbAllowMove.IsChecked.GetValueOrDefault()) newValue |= StiRestrictions.AllowMove;
            if (this.cbAllowResize.IsChecked.GetValueOrDefault()) newValue |= StiRestrictions.AllowResize;
            if (this.cbAllowSelect.IsChecked.GetValueOrDefault()) newValue |= StiRestrictions.AllowSelect;

            SetNewValue(newValue);
        }
        #endregion

        #region Fields
        private StiCheckBox cbAllowChange;
        private StiCheckBox cbAllowDelete;
        private StiCheckBox cbAllowMove;
        private StiCheckBox cbAllowResize;
        private StiCheckBox cbAllowSelect;
        #endregion

        #region Constructors
        /// <summary>
        /// The property name is fixed to Restrictions, and the expander is built at construction
        /// rather than on Loaded.
        /// </summary>
        public StiRestrictionsProperty(Stimulsoft.Report.PropertyGrid.IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Restrictions")
		{
            Initialize();
		}
        #endregion
    }
    #endregion
}
