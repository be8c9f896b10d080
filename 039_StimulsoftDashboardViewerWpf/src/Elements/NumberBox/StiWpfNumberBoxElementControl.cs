#if WPF
#region Using

using Stimulsoft.Base;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components.NumberBox;
using Stimulsoft.Dashboard.Drawing.Wpf;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls.NumberBox;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Helpers;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
#endregion

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.NumberBox
{
    #region StiWpfNumberBoxElementControl
    public class StiWpfNumberBoxElementControl : StiWpfFilterElementControl
    {
        #region Fields
        private decimal? reservedFrom;
        private decimal? reservedTo;
        #endregion

        #region Methods
        public override void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            if (sender == Element && NumberBoxControl != null)
                NumberBoxControl.Colors = GetColorCollection();
        }

        #region Properties
        private StiNumberBoxControl NumberBoxControl => Child as StiNumberBoxControl;

        protected StiNumberBoxElement NumberBoxElement => Element as StiNumberBoxElement;

        private string SelectionFromStr => NumberBoxElement.TextFormat.Format(NumberBoxControl.SelectionFrom);

        private string SelectionToStr => NumberBoxElement.TextFormat.Format(NumberBoxControl.SelectionTo.GetValueOrDefault());
        #endregion

        public override void CreateChild()
        {
            var type = NumberBoxElement.IsRange() ? StiNumberSelectionMode.Range : StiNumberSelectionMode.Single;

            var numberBoxControl = new StiNumberBoxControl(GetColorCollection(), NumberBoxElement, type);
            numberBoxControl.SetMinMaxRange(NumberBoxElement.GetMinMaxRange());
            Child = numberBoxControl;

            #region Set custom fonts
            var line = Element as IStiControlElement;

            if (line != null)
            {
                var customFont = StiDashboardStyleHelper.GetFont(line);
                numberBoxControl.FontFamily = new System.Windows.Media.FontFamily(customFont.Name);
                numberBoxControl.FontSize = customFont.Size * 4f / 3f;
            }
            #endregion

            #region Add to containers
            Content = Child;
            #endregion

            StartRefreshingFilter();
            UpdateSelectionProps();

            #region Events
            numberBoxControl.FromValueChanged += NumberBoxControl_FromValueChanged;
            numberBoxControl.ToValueChanged += NumberBoxControl_ToValueChanged;
            #endregion
        }

        public override void SetDefaultSelection(bool lockRefresh)
        {
            IsDefaultStateInit = true;
            if (lockRefresh) LockRefresh = true;

            if (this.reservedFrom.HasValue) NumberBoxControl.SelectionFrom = this.reservedFrom.GetValueOrDefault();
            if (this.reservedTo.HasValue) NumberBoxControl.SelectionTo = this.reservedTo.GetValueOrDefault();

            if (lockRefresh) LockRefresh = false;
            IsDefaultStateInit = false;
        }

        public override void Dispose()
        {
            base.Dispose();

            if (NumberBoxControl != null)
            {
                NumberBoxControl.FromValueChanged -= NumberBoxControl_FromValueChanged;
                NumberBoxControl.ToValueChanged -= NumberBoxControl_ToValueChanged;
            }
        }

        public override void RefreshChild(StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            Child.Visibility = Visibility.Visible;
            NumberBoxControl.SetSelectionValue(NumberBoxElement.GetInitialValue());

            this.reservedFrom = NumberBoxControl.SelectionFrom;
            this.reservedTo = NumberBoxControl.SelectionTo;

            IsFirstInitialized = true;
        }

        protected override void RefreshFilter()
        {
            if (LockRefresh) return;

            try
            {
                LockRefresh = true;

                if (NumberBoxElement.GetVariableSpecifiedAsValue() is StiVariable variable)
                {
                    ApplyToVariable(variable);
                }
                else
                {
                    var targetColumnName = NumberBoxElement.GetValueMeterExpression();
                    if (targetColumnName == null) return;

                    if (NumberBoxElement.SelectionMode == StiNumberSelectionMode.Single)
                    {
                        var filter = new StiDataFilterRule(targetColumnName, NumberBoxElement.GetCondition(), this.SelectionFromStr);
                        NumberBoxElement.UserFilters = filter.ToList();
                    }
                    else
                    {
                        var filter = new StiDataFilterRule("", targetColumnName, StiDataFilterCondition.Between, this.SelectionFromStr, this.SelectionToStr, true, false);
                        NumberBoxElement.UserFilters = filter.ToList();
                    }
                }

                RefreshViewerData();
            }
            finally
            {
                LockRefresh = false;
            }
        }

        protected override void ResetFilter()
        {
            NumberBoxElement.UserFilters = new List<StiDataFilterRule>();
        }

        private void ApplyToVariable(StiVariable variable)
        {
            var varValue = variable.Type.IsNumericRangeType() ? (object)NumberBoxControl.SelectionRange : (object)NumberBoxControl.SelectionFrom;

            StiVariableHelper.SetVariableValue(NumberBoxElement.Report, variable, varValue);

            if (variable.InitBy == StiVariableInitBy.Value) 
                variable.ValueObject = varValue;

            StiCacheCleaner.Clean(NumberBoxElement.Report.Key);
        }

        private void UpdateSelectionProps()
        {
            if (NumberBoxElement == null) return;

            if (NumberBoxElement.SelectionMode == StiNumberSelectionMode.Single)
            {
                NumberBoxElement.SelectedValue = NumberBoxControl.SelectionFrom;
                NumberBoxElement.SelectedKey = this.SelectionFromStr;
                NumberBoxElement.SelectedLabel = this.SelectionFromStr;
            }
            else
            {
                NumberBoxElement.SelectedValue = NumberBoxControl.SelectionRange;
                NumberBoxElement.SelectedKey = this.SelectionFromStr + " - " + this.SelectionToStr;
                NumberBoxElement.SelectedLabel = this.SelectionFromStr + " - " + this.SelectionToStr;
            }

            NumberBoxElement.SelectedIndex = -1;
        }
        #endregion

        #region Events
        private void NumberBoxControl_FromValueChanged(object sender, EventArgs e)
        {
            StartRefreshingFilter();
            UpdateSelectionProps();
        }

        private void NumberBoxControl_ToValueChanged(object sender, EventArgs e)
        {
            if (NumberBoxElement.SelectionMode == StiNumberSelectionMode.Single) return;

            StartRefreshingFilter();
            UpdateSelectionProps();
        }
        #endregion

        #region Constructors
        public StiWpfNumberBoxElementControl(StiWpfDashboardViewerControl viewer, IStiElement element)
            : base(viewer, element)
        {
        }
        #endregion
    }
    #endregion
}
#endif
