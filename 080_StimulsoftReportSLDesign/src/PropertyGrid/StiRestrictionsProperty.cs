/*
 * Edits the Restrictions flag value of the selected objects through an expander that holds five
 * check boxes, one per Allow flag. The check boxes are created only on the first expand, and the
 * expand handler then detaches itself. SetDefaultValue ticks the boxes from the flags of a single
 * selected object; with several objects selected, all boxes start unticked. Any tick change
 * rebuilds the whole flag value from the five boxes and writes it to every selected object by
 * reflection. Nothing here calls UpdateReport.
 */
using System;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.SL.PropertyGrid;
using Stimulsoft.Controls.SL;
using Stimulsoft.Report.SLDesign;

namespace Stimulsoft.Report.SLDesign.PropertyGrid
{
    public class StiRestrictionsProperty : StiProperty
    {
        #region Variables
        /// <summary>
        /// These stay null until the expander is first opened. SetDefaultValue and
        /// all_CheckedUnchecked dereference them, so both run only after the expand handler has
        /// created the boxes.
        /// </summary>
        private PropertyGridCheckBox cbAllowChange;
        private PropertyGridCheckBox cbAllowDelete;
        private PropertyGridCheckBox cbAllowMove;
        private PropertyGridCheckBox cbAllowResize;
        private PropertyGridCheckBox cbAllowSelect;
        #endregion

        #region Methods
        void expander_ExpandedChanged(object sender, RoutedEventArgs e)
        {
            var exp = (PropertyGridExpander)sender;
            // The handler removes itself on its first call; together with the IsBuild check, the
            // content is built at most once.
            exp.ExpandedChanged -= new RoutedEventHandler(this.expander_ExpandedChanged);
            if (!exp.IsExpanded || exp.IsBuild) return;

            exp.IsBuild = true;

            var stackPanel = new StackPanel { Margin = new Thickness(2) };

            this.cbAllowChange = new PropertyGridCheckBox { Content = StiLocalization.Get("PropertyEnum", "StiRestrictionsAllowChange"), Margin = new Thickness(2) };
            this.cbAllowDelete = new PropertyGridCheckBox { Content = StiLocalization.Get("PropertyEnum", "StiRestrictionsAllowDelete"), Margin = new Thickness(2) };
            this.cbAllowMove = new PropertyGridCheckBox { Content = StiLocalization.Get("PropertyEnum", "StiRestrictionsAllowMove"), Margin = new Thickness(2) };
            this.cbAllowResize = new PropertyGridCheckBox { Content = StiLocalization.Get("PropertyEnum", "StiRestrictionsAllowResize"), Margin = new Thickness(2) };
            this.cbAllowSelect = new PropertyGridCheckBox { Content = StiLocalization.Get("PropertyEnum", "StiRestrictionsAllowSelect"), Margin = new Thickness(2) };
            stackPanel.Children.Add(this.cbAllowChange);
            stackPanel.Children.Add(this.cbAllowDelete);
            stackPanel.Children.Add(this.cbAllowMove);
            stackPanel.Children.Add(this.cbAllowResize);
            stackPanel.Children.Add(this.cbAllowSelect);

            // Runs before the CheckedChanged handlers are attached, so ticking boxes from the
            // stored value does not write it back to the objects.
            this.SetDefaultValue();
            this.cbAllowChange.CheckedChanged += new StiCheckedChangedEventHandler(this.all_CheckedUnchecked);
            this.cbAllowDelete.CheckedChanged += new StiCheckedChangedEventHandler(this.all_CheckedUnchecked);
            this.cbAllowMove.CheckedChanged += new StiCheckedChangedEventHandler(this.all_CheckedUnchecked);
            this.cbAllowResize.CheckedChanged += new StiCheckedChangedEventHandler(this.all_CheckedUnchecked);
            this.cbAllowSelect.CheckedChanged += new StiCheckedChangedEventHandler(this.all_CheckedUnchecked);
            exp.Content = stackPanel;
        }

        void all_CheckedUnchecked(StiToggleButtonBase sender, EventArgs e)
        {
            // Starts from 0 and XORs in each ticked flag. Each distinct flag is applied at most
            // once, so this acts as OR. For example, Change and Move ticked give AllowChange |
            // AllowMove, and nothing ticked gives 0.
            StiRestrictions value = 0;
            if (this.cbAllowChange.IsChecked) value ^= StiRestrictions.AllowChange;
            if (this.cbAllowDelete.IsChecked) value ^= StiRestrictions.AllowDelete;
            if (this.cbAllowMove.IsChecked) value ^= StiRestrictions.AllowMove;
            if (this.cbAllowResize.IsChecked) value ^= StiRestrictions.AllowResize;
            if (this.cbAllowSelect.IsChecked) value ^= StiRestrictions.AllowSelect;
            this.SetNewValue(value);
        }

        /// <summary>
        /// Writes the same flag value to each selected object; the report is not refreshed here.
        /// </summary>
        protected override void SetNewValue(object value)
        {
            var restrictions = (StiRestrictions)value;

            int index = -1;
            while (++index < this.objs.Length)
            {
                Type type = this.objs[index].GetType();
                PropertyInfo propertyInfo = type.GetProperty(this.propertyName);
                propertyInfo.SetValue(this.objs[index], restrictions, null);
            }
        }

        private void SetDefaultValue()
        {
            // With several objects selected, nothing is read and every box stays unticked.
            if (this.objs.Length == 1)
            {
                Type type = this.objs[0].GetType();
                PropertyInfo propertyInfo = type.GetProperty(this.propertyName);
                var restrictions = (StiRestrictions)propertyInfo.GetValue(this.objs[0], null);
                if (restrictions != StiRestrictions.None)
                {
                    // Each flag is tested by masking. For example, AllowChange | AllowSelect ticks
                    // only the Change and Select boxes.
                    if ((restrictions & StiRestrictions.AllowChange) > 0)
                    {
                        this.cbAllowChange.IsChecked = true;
                    }
                    if ((restrictions & StiRestrictions.AllowDelete) > 0)
                    {
                        this.cbAllowDelete.IsChecked = true;
                    }
                    if ((restrictions & StiRestrictions.AllowMove) > 0)
                    {
                        this.cbAllowMove.IsChecked = true;
                    }
                    if ((restrictions & StiRestrictions.AllowResize) > 0)
                    {
                        this.cbAllowResize.IsChecked = true;
                    }
                    if ((restrictions & StiRestrictions.AllowSelect) > 0)
                    {
                        this.cbAllowSelect.IsChecked = true;
                    }
                }
            }
        }

        private void Initialize()
        {
            // The header is the localized name of the property.
            var exp = new PropertyGridExpander { Margin = new Thickness(2), Header = StiPropertyGridHelper.GetLocalizeProperty(this.propertyName)};
            exp.ExpandedChanged += new RoutedEventHandler(this.expander_ExpandedChanged);
            // The expander becomes the whole content of the row, stretched to its full width,
            // instead of the usual grid from CreateGrid.
            this.Content = exp;
            this.HorizontalContentAlignment = HorizontalAlignment.Stretch;
        }
        #endregion

        #region Properties
        #endregion

        #region Constructors
        public StiRestrictionsProperty(IStiPropertyGrid propertyGrid, object[] objs)
            : base(propertyGrid, objs, "Restrictions")
        {
            this.Initialize();
        }
        #endregion
    }
}
