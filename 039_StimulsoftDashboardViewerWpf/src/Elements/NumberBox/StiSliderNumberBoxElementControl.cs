#if WPF
#region Using

using Stimulsoft.Base;
using Stimulsoft.Base.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Data.Engine;
using Stimulsoft.Dashboard.Components.NumberBox;
using Stimulsoft.Dashboard.Drawing.Wpf;
using Stimulsoft.Dashboard.Drawing.Wpf.Painters;
using Stimulsoft.Dashboard.Viewer.Wpf.Controls.NumberBox;
using Stimulsoft.Report;
using Stimulsoft.Report.Dashboard;
using Stimulsoft.Report.Dashboard.Styles;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Helpers;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
#endregion

namespace Stimulsoft.Dashboard.Viewer.Wpf.Elements.NumberBox
{
    [ToolboxItem(false)]
    #region StiSliderNumberBoxElementControl
    public class StiSliderNumberBoxElementControl : StiWpfFilterElementControl
    {
        #region Fields
        private decimal? reservedFrom;
        private decimal? reservedTo;

        private object oldVariableValue;
        private bool isOldVariableValueSet;
        #endregion

        #region Methods
        public override void RefreshControl(object sender, StiReportControlUpdateEventArgs e)
        {
            if (sender == Element && SliderControl != null)
                SliderControl.Colors = GetColorCollection();
        }

        #region Properties
        private StiSliderNumberBoxControl SliderControl => Child as StiSliderNumberBoxControl;

        protected StiNumberBoxElement NumberBoxElement => Element as StiNumberBoxElement;

        private string SelectionFromStr => StiNumberBoxElementWpfPainter.FormatValue(NumberBoxElement, SliderControl.SelectionFrom);

        private string SelectionToStr => StiNumberBoxElementWpfPainter.FormatValue(NumberBoxElement, SliderControl.SelectionTo.GetValueOrDefault());
        #endregion

        #region Methods.override
        public override void CreateChild()
        {
            var selType = NumberBoxElement.IsRange() ? StiNumberSelectionMode.Range : StiNumberSelectionMode.Single;
            var slider = new StiSliderNumberBoxControl(GetColorCollection(), NumberBoxElement)
            {
                SelectionMode = selType,
                Minimum = GetMinValue(),
                Maximum = GetMaxValue(),
                SelectionFrom = GetInitialFromValue(),
                SelectionTo = GetInitialToValue(),
                HorizontalAlignment = HorizontalAlignment.Stretch,
                VerticalAlignment = VerticalAlignment.Stretch,
                Margin = new Thickness(0)
            };

            CheckMinMaxValues(slider);

            if (!NumberBoxElement.IsVariableSpecifiedAsValue())
                slider.SetMinMaxRange(NumberBoxElement.GetMinMaxRange());

            Child = slider;

            #region Set custom fonts
            var line = Element as IStiControlElement;

            if (line != null)
            {
                var customFont = StiDashboardStyleHelper.GetFont(line);

                if (customFont != null)
                {
                    try
                    {
                        slider.FontFamily = new System.Windows.Media.FontFamily(customFont.FontFamily.Name);
                        slider.FontSize = customFont.Size;
                        slider.FontStyle = customFont.Italic ? FontStyles.Italic : FontStyles.Normal;
                        slider.FontWeight = customFont.Bold ? FontWeights.Bold : FontWeights.Normal;
                    }
                    catch
                    {
                    }
                }
            }
            #endregion

            slider.MouseEnter += (a, b) => RefreshActionButtons();
            slider.MouseLeave += (a, b) => RefreshActionButtons();

            #region Add to containers
            Content = Child;
            #endregion

            UpdateSelectionProps();
            StartRefreshingFilter();

            #region Events
            slider.FromValueChanged += Slider_FromValueChanged;
            slider.ToValueChanged += Slider_ToValueChanged;
            #endregion
        }

        public override void SetDefaultSelection(bool lockRefresh)
        {
            IsDefaultStateInit = true;
            if (lockRefresh) LockRefresh = true;

            if (this.reservedFrom.HasValue) SliderControl.SelectionFrom = this.reservedFrom.GetValueOrDefault();
            if (this.reservedTo.HasValue) SliderControl.SelectionTo = this.reservedTo.GetValueOrDefault();

            if (lockRefresh) LockRefresh = false;
            IsDefaultStateInit = false;
        }

        public override void Dispose()
        {
            base.Dispose();

            if (SliderControl != null)
            {
                SliderControl.FromValueChanged -= Slider_FromValueChanged;
                SliderControl.ToValueChanged -= Slider_ToValueChanged;
            }
        }

        public override void RefreshStatus(bool checkProgressStatus)
        {
            base.RefreshStatus(checkProgressStatus);

            var variableValue = NumberBoxElement.GetInitialValue();

            if (this.isOldVariableValueSet && NumberBoxElement.IsVariableSpecifiedAsValue() && this.oldVariableValue != variableValue)
                SetSelectionValue(variableValue);
        }

        public override void RefreshChild(StiDataTable dataTable)
        {
            base.RefreshChild(dataTable);

            Child.Visibility = Visibility.Visible;
            
            // Set initial value
            var initialValue = NumberBoxElement.GetInitialValue();

            SetSelectionValue(initialValue);

            this.oldVariableValue = initialValue;
            this.isOldVariableValueSet = true;

            this.reservedFrom = SliderControl.SelectionFrom;
            this.reservedTo = SliderControl.SelectionTo;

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
        #endregion

        private void ApplyToVariable(StiVariable variable)
        {
            var varValue = variable.Type.IsNumericRangeType() ? (object)SliderControl.SelectionRange : (object)SliderControl.SelectionFrom;

            StiVariableHelper.SetVariableValue(NumberBoxElement.Report, variable, varValue);

            if (variable.InitBy == StiVariableInitBy.Value) variable.ValueObject = varValue;

            StiCacheCleaner.Clean(NumberBoxElement.Report.Key);
        }

        private void UpdateSelectionProps()
        {
            if (NumberBoxElement == null) return;

            if (NumberBoxElement.SelectionMode == StiNumberSelectionMode.Single)
            {
                NumberBoxElement.SelectedValue = SliderControl.SelectionFrom;
                NumberBoxElement.SelectedKey = this.SelectionFromStr;
                NumberBoxElement.SelectedLabel = this.SelectionFromStr;
            }
            else
            {
                NumberBoxElement.SelectedValue = SliderControl.SelectionRange;
                NumberBoxElement.SelectedKey = this.SelectionFromStr + " - " + this.SelectionToStr;
                NumberBoxElement.SelectedLabel = this.SelectionFromStr + " - " + this.SelectionToStr;
            }

            NumberBoxElement.SelectedIndex = -1;
        }

        private void SetSelectionValue(object valueObj)
        {
            if (valueObj is DecimalRange range)
            {
                SliderControl.SelectionRange = range;
                SliderControl.SelectionMode = StiNumberSelectionMode.Range;
            }
            else if (valueObj != null && valueObj.GetType().IsNumericOrIntegerType())
            {
                SliderControl.SelectionFrom = valueObj.TryToDecimal();
                SliderControl.SelectionMode = StiNumberSelectionMode.Single;
            }
        }

        private decimal GetMinValue()
        {
            var value = default(decimal);
            decimal.TryParse(NumberBoxElement.Min, out value);
            return value;
        }

        private decimal GetMaxValue()
        {
            var value = new decimal(100);
            if (decimal.TryParse(NumberBoxElement.Max, out var parsedValue))
                value = parsedValue;
            return value;
        }

        private decimal GetInitialFromValue()
        {
            var value = GetMinValue();
            if (decimal.TryParse(NumberBoxElement.InitialValue, out var parsedValue))
                value = parsedValue;
            return value;
        }

        private decimal GetInitialToValue()
        {
            var value = GetMaxValue();
            if (decimal.TryParse(NumberBoxElement.InitialToValue, out var parsedValue))
                value = parsedValue;
            return value;
        }

        private void CheckMinMaxValues(StiSliderNumberBoxControl slider)
        {
            if (slider.Minimum > slider.Maximum)
            {
                var tempValue = slider.Minimum;
                slider.Minimum = slider.Maximum;
                slider.Maximum = tempValue;
            }
        }
        #endregion

        #region Events
        private void Slider_FromValueChanged(object sender, System.EventArgs e)
        {
            UpdateSelectionProps();
            StartRefreshingFilter();
        }

        private void Slider_ToValueChanged(object sender, System.EventArgs e)
        {
            if (NumberBoxElement.SelectionMode == StiNumberSelectionMode.Single) return;

            UpdateSelectionProps();
            StartRefreshingFilter();
        }
        #endregion

        #region Constructors
        public StiSliderNumberBoxElementControl(StiWpfDashboardViewerControl viewer, IStiElement element)
            : base(viewer, element)
        {
        }
        #endregion
    }
    #endregion
}
#endif
