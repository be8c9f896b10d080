#region Using Directives
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Services;
using Stimulsoft.Base.DraleBex;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Help;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Stimulsoft.Base.Drawing;
#endregion

namespace Stimulsoft.Report.Design.Dictionary
{
    public class StiVariableValidationEditor : StiForm, IStiValidationRegexEditorDraleBex
    {
        private Type variableType;
        private StiReport report;
        private StiVariableEditForm editor;

        #region Fields.Controls
        private System.ComponentModel.IContainer components = null;
        private StiButton buttonOk;
        private StiButton buttonCancel;
        private StiButton buttonReset;
        private StiCheckBox checkBoxRequired;
        private StiLabel labelMinimum;
        private StiEditBox textBoxMin;
        private StiEditBox textBoxMax;
        private StiLabel labelRangeMessage;
        private StiTextBox textBoxRangeMessage;
        private StiComboBox comboBoxRangeLevel;
        private StiLabel labelRegularExpression;
        private StiAIEditBox textBoxRegex;
        private StiLabel labelExpression;
        private StiEditBox textBoxExpression;
        private StiLabel labelExpressionMessage;
        private StiTextBox textBoxExpressionMessage;
        private StiComboBox comboBoxExpressionLevel;
        private StiLabel labelPatternType;
        private StiComboBox comboBoxPatternType;
        private StiLabel labelPatternMessage;
        private StiTextBox textBoxPatternMessage;
        private StiComboBox comboBoxPatternLevel;
        private StiHeaderPanel panelRange;
        private StiGroupPanel panelRequied;
        private StiHeaderPanel panelExpression;
        private StiHeaderPanel panelPattern;
        private StiButtonPanel groupButtons;
        private StiToolButton separatorButtons;
        private Panel panelRegex;
        private Panel panelPatternMessage;
        private StiLabel labelMaximum;
        public StiDateTimePicker dateTimePickerMax;
        public StiDateTimePicker dateTimePickerMin;
        private StiComboBox comboBoxRangeType;
        private StiLabel labelRangeType;
        private StiTimeSpanPicker timeSpanPickerMin;
        private StiTimeSpanPicker timeSpanPickerMax;
        private Panel panelRangeMessage;
        private Panel panelRangeType;
        private Panel panelRangeMinMax;
        private StiPanel panelMaxSelectedItems;
        private StiNumericUpDown numBoxMaxSelectedItems;
        private StiLabel labelMaxSelectedItems;
        #endregion

        #region Properties
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public StiValidationSettings ValidationSettings { get; set; }

        private string LocWarning => Loc.Get("Notices", "Warning");
        private string LocError => Loc.Get("Notices", "Error");
        private string LocExpression => Loc.GetEnum("StiFilterItemExpression");
        private string LocValue => Loc.GetEnum("StiFilterItemValue");
        private string LocNone => Loc.GetEnum("SelectionModeNone");

        private bool IsExpressionSelected
        {
            get
            {
                return (this.comboBoxRangeType.SelectedItem as string) == this.LocExpression;
            }
            set
            {
                this.comboBoxRangeType.SelectedItem = value ? this.LocExpression : this.LocValue;
            }
        }

        private bool IsValueSelected => (this.comboBoxRangeType.SelectedItem as string) == this.LocValue;

        private bool IsNoneSelected
        {
            get
            {
                return (this.comboBoxRangeType.SelectedItem as string) == this.LocNone;
            }
            set
            {
                this.comboBoxRangeType.SelectedItem = this.LocNone;
            }
        }
        #endregion

        public StiVariableValidationEditor(StiValidationSettings settings, StiVariableEditForm editor, Type variableType, StiReport report)
        {
            StiFormExt.InitializeNetCoreFont(this);

            this.DoubleBuffered = true;
            this.InitializeComponent();
            if (this.DesignMode) return;

            if (StiOptions.Appearance.ShowFormsHelp)
                this.HelpButton = true;

            this.ValidationSettings = settings ?? new StiValidationSettings();
            this.variableType = variableType;
            this.report = report;
            this.editor = editor;
            this.ShowIcon = false;

            this.groupButtons.DefaultPanelPadding = new Padding(StiScale.XXI(12));

            if (StiAIHelper.IsAIChatEnabled())
            {
                this.textBoxRegex.ShowButton = true;
                this.textBoxRegex.ButtonClick += this.TextBoxRegexAI_Click;
            }

            this.InitializeValidationTypeComboBox();
            this.InitializeValidationLevelComboBox();
            this.DoScaling();
            this.Localize();
            this.LoadSettings();
        }

        public string GetRegex()
        {
            return this.textBoxRegex.Text;
        }

        public Type GetVariableType()
        {
            return this.variableType;
        }

        public void ApplyValue(string text)
        {
            this.textBoxRegex.Text = text;
        }

        private void Localize()
        {
            this.Text = Loc.GetMain("Validation");

            this.buttonOk.Text = Loc.Get("Buttons", "Ok");
            this.buttonCancel.Text = Loc.Get("Buttons", "Cancel");
            this.buttonReset.Text = StiLocalization.Get("Wizards", "Reset").Replace("&", "");

            this.textBoxExpression.Hint = string.Join(", ", StiExpressionTipHelper.Get(StiExpressionTip.DialogFilterContentLocalizationExample).Take(3));
            this.labelRangeMessage.Text = this.labelExpressionMessage.Text = this.labelPatternMessage.Text = Loc.Get("Scheduler", "LabelMessage");
            this.labelMaxSelectedItems.Text = Loc.GetMain("MaxSelectedItems");
            this.labelExpression.Text = Loc.GetMain("Expression");
            this.labelPatternType.Text = Loc.GetMain("Type");
            this.labelRegularExpression.Text = Loc.GetMain("RegularExpression");
            this.labelRangeType.Text = Loc.GetMain("Type");
            this.labelMinimum.Text = Loc.GetEnum("StiDateTimeStepAggregationMin");
            this.labelMaximum.Text = Loc.GetEnum("StiDateTimeStepAggregationMax");
            this.checkBoxRequired.Text = Loc.GetMain("Required");
            this.panelRange.Text = Loc.GetMain("Range");
            this.panelExpression.Text = Loc.GetMain("Expression");
            this.panelPattern.Text = Loc.GetMain("Pattern");

            this.comboBoxRangeType.BeginUpdate();
            this.comboBoxRangeType.Items.Clear();
            this.comboBoxRangeType.Items.Add(this.LocNone);
            this.comboBoxRangeType.Items.Add(this.LocValue);
            this.comboBoxRangeType.Items.Add(this.LocExpression);
            this.comboBoxRangeType.EndUpdate();

            this.textBoxMin.Width = this.dateTimePickerMin.Width = this.timeSpanPickerMin.Width;
            this.textBoxMax.Width = this.dateTimePickerMax.Width = this.timeSpanPickerMax.Width;
        }

        private void DoScaling()
        {
            this.textBoxExpression.Image = this.textBoxMin.Image = this.textBoxMax.Image = StiReportDesignImages.Actions.EditSmall();
        }

        private bool IsDateOrTime()
        {
            return this.IsDateTimeType() || this.IsTimeSpanType();
        }

        private bool IsDateTimeType()
        {
            return
                this.variableType == typeof(DateTime) ||
                this.variableType == typeof(DateTime?) ||
#if NET8_0_OR_GREATER
                this.variableType == typeof(DateTimeOffset) ||
                this.variableType == typeof(DateTimeOffset?) ||
                this.variableType == typeof(DateOnly) ||
                this.variableType == typeof(DateOnly?);
#else
                false;
#endif
        }

        private bool IsTimeSpanType()
        {
            return
                this.variableType == typeof(TimeSpan) ||
                this.variableType == typeof(TimeSpan?) ||
#if NET8_0_OR_GREATER
                this.variableType == typeof(TimeOnly) ||
                this.variableType == typeof(TimeOnly?);
#else
                false;
#endif
        }

        private void SetDateTimeFormat(StiDateTimePicker picker)
        {
            switch (this.editor.VariableDateTimeType)
            {
                case StiDateTimeType.Date:
                    picker.CustomFormat = StiTimeFormatHelper.GetDateFormat();
                    break;

                case StiDateTimeType.Time:
                    picker.CustomFormat = string.IsNullOrWhiteSpace(editor.MO.TimeFormatString) ? StiTimeFormatHelper.ConvertTimeFormatToLocal(StiTimeFormatHelper.DaysHoursMinutesSecondsMilliseconds) : StiTimeFormatHelper.ConvertTimeFormatToLocal(editor.MO.TimeFormatString);
                    picker.Format = DateTimePickerFormat.Custom;
                    break;

                default:
                    picker.CustomFormat = StiTimeFormatHelper.GetDateFormat() + ", " + StiTimeFormatHelper.ConvertTimeFormatToLocal(editor.MO.TimeFormatString);
                    picker.Format = DateTimePickerFormat.Custom;
                    break;
            }
        }

        private void SetTimeSpanFormat(StiTimeSpanPicker picker)
        {
            picker.Format = StiTimeFormatHelper.ConvertStringToTimeFormat(editor.MO.TimeFormatString);
        }

        private DateTime? TryParseDateTime(string str, bool isMin)
        {
            if (string.IsNullOrWhiteSpace(str))
                return isMin ? new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1) : new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month));

            return StiValidationHelper.ConvertValidationDateFromString(str);
        }

        private TimeSpan? TryParseTimeSpan(string str, bool isMin)
        {
            if (string.IsNullOrWhiteSpace(str))
                return isMin ? TimeSpan.Zero : TimeSpan.FromHours(23).Add(TimeSpan.FromMinutes(59));

            return StiValidationHelper.ConvertValidationTimeSpanFromString(str);
        }

        private void LoadSettings()
        {
            this.checkBoxRequired.Checked = this.ValidationSettings.Required;
            this.textBoxRangeMessage.Text = this.ValidationSettings.RangeMessage;
            this.textBoxRegex.Text = this.ValidationSettings.PatternRegex;
            this.textBoxExpression.Text = this.ValidationSettings.Expression;
            this.textBoxExpressionMessage.Text = this.ValidationSettings.ExpressionMessage;
            this.comboBoxPatternType.SelectedIndex = (int)this.ValidationSettings.PatternType;
            this.textBoxPatternMessage.Text = this.ValidationSettings.PatternMessage;
            this.comboBoxRangeLevel.SelectedIndex = this.ValidationSettings.RangeLevel == StiValidationLevel.Error ? 0 : 1;
            this.comboBoxPatternLevel.SelectedIndex = this.ValidationSettings.PatternLevel == StiValidationLevel.Error ? 0 : 1;
            this.comboBoxExpressionLevel.SelectedIndex = this.ValidationSettings.ExpressionLevel == StiValidationLevel.Error ? 0 : 1;

            switch (this.ValidationSettings.PatternType)
            {
                case StiValidationPatternType.None:
                    this.comboBoxPatternType.SelectedIndex = 0;
                    break;

                case StiValidationPatternType.Pattern:
                    this.comboBoxPatternType.SelectedIndex = 1;
                    break;

                case StiValidationPatternType.Email:
                    this.comboBoxPatternType.SelectedIndex = 2;
                    break;

                case StiValidationPatternType.Phone:
                    this.comboBoxPatternType.SelectedIndex = 3;
                    break;

                case StiValidationPatternType.URL:
                    this.comboBoxPatternType.SelectedIndex = 4;
                    break;

                case StiValidationPatternType.AlphaNumeric:
                    this.comboBoxPatternType.SelectedIndex = 5;
                    break;

                case StiValidationPatternType.Alpha:
                    this.comboBoxPatternType.SelectedIndex = 6;
                    break;

                case StiValidationPatternType.Numeric:
                    this.comboBoxPatternType.SelectedIndex = 7;
                    break;

                case StiValidationPatternType.Snn:
                    this.comboBoxPatternType.SelectedIndex = 8;
                    break;

                case StiValidationPatternType.Tin:
                    this.comboBoxPatternType.SelectedIndex = 9;
                    break;

                case StiValidationPatternType.Ip:
                    this.comboBoxPatternType.SelectedIndex = 10;
                    break;

                case StiValidationPatternType.Iban:
                    this.comboBoxPatternType.SelectedIndex = 11;
                    break;

                case StiValidationPatternType.Isbn:
                    this.comboBoxPatternType.SelectedIndex = 12;
                    break;
            }

            this.SetDateTimeFormat(this.dateTimePickerMin);
            this.SetDateTimeFormat(this.dateTimePickerMax);

            this.SetTimeSpanFormat(this.timeSpanPickerMin);
            this.SetTimeSpanFormat(this.timeSpanPickerMax);

            this.IsExpressionSelected = this.ValidationSettings.Min.Contains("{") || this.ValidationSettings.Max.Contains("{");

            if (((string.IsNullOrWhiteSpace(this.ValidationSettings.Min) || string.IsNullOrWhiteSpace(this.ValidationSettings.Max)) && this.IsDateOrTime()))
                this.IsNoneSelected = true;
            else if (this.IsDateOrTime() && this.IsExpressionSelected)
            {
                this.textBoxMin.Text = this.UnPackExpression(this.ValidationSettings.Min);
                this.textBoxMax.Text = this.UnPackExpression(this.ValidationSettings.Max);
            }
            else if (IsDateTimeType())
            {
                var minDate = this.TryParseDateTime(this.ValidationSettings.Min, true);
                var maxDate = this.TryParseDateTime(this.ValidationSettings.Max, false);

                if (minDate != null && maxDate != null)
                {
                    this.dateTimePickerMin.Value = minDate.Value;
                    this.dateTimePickerMax.Value = maxDate.Value;
                }
            }
            else if (this.IsTimeSpanType())
            {
                var minTime = this.TryParseTimeSpan(this.ValidationSettings.Min, true);
                var maxTime = this.TryParseTimeSpan(this.ValidationSettings.Max, false);

                if (minTime != null && maxTime != null)
                {
                    this.timeSpanPickerMin.Value = minTime.Value;
                    this.timeSpanPickerMax.Value = maxTime.Value;
                }
            }
            else
            {
                this.textBoxMin.Text = this.ValidationSettings.Min;
                this.textBoxMax.Text = this.ValidationSettings.Max;
            }

            this.numBoxMaxSelectedItems.Value = ValidationSettings.MaxSelectedItems;

            this.UpdateState();
        }

        private void SaveSettings()
        {
            this.ValidationSettings.Required = this.checkBoxRequired.Checked;

            this.ValidationSettings.Min = this.IsNoneSelected && this.IsDateOrTime() ? string.Empty : this.textBoxMin.Text;
            this.ValidationSettings.Max = this.IsNoneSelected && this.IsDateOrTime() ? string.Empty : this.textBoxMax.Text;
            this.ValidationSettings.RangeMessage = this.textBoxRangeMessage.Text;
            this.ValidationSettings.PatternRegex = this.textBoxRegex.Text;
            this.ValidationSettings.Expression = this.textBoxExpression.Text;
            this.ValidationSettings.ExpressionMessage = this.textBoxExpressionMessage.Text;
            this.ValidationSettings.PatternMessage = this.textBoxPatternMessage.Text;
            this.ValidationSettings.RangeLevel = this.comboBoxRangeLevel.SelectedIndex == 0 ? StiValidationLevel.Error : StiValidationLevel.Warning;
            this.ValidationSettings.PatternLevel = this.comboBoxPatternLevel.SelectedIndex == 0 ? StiValidationLevel.Error : StiValidationLevel.Warning;
            this.ValidationSettings.ExpressionLevel = this.comboBoxExpressionLevel.SelectedIndex == 0 ? StiValidationLevel.Error : StiValidationLevel.Warning;

            switch(this.comboBoxPatternType.SelectedIndex)
            {
                case 0:
                    this.ValidationSettings.PatternType = StiValidationPatternType.None;
                    break;

                case 1:
                    this.ValidationSettings.PatternType = StiValidationPatternType.Pattern;
                    break;

                case 2:
                    this.ValidationSettings.PatternType = StiValidationPatternType.Email;
                    break;

                case 3:
                    this.ValidationSettings.PatternType = StiValidationPatternType.Phone;
                    break;

                case 4:
                    this.ValidationSettings.PatternType = StiValidationPatternType.URL;
                    break;

                case 5:
                    this.ValidationSettings.PatternType = StiValidationPatternType.AlphaNumeric;
                    break;

                case 6:
                    this.ValidationSettings.PatternType = StiValidationPatternType.Alpha;
                    break;

                case 7:
                    this.ValidationSettings.PatternType = StiValidationPatternType.Numeric;
                    break;

                case 8:
                    this.ValidationSettings.PatternType = StiValidationPatternType.Snn;
                    break;

                case 9:
                    this.ValidationSettings.PatternType = StiValidationPatternType.Tin;
                    break;

                case 10:
                    this.ValidationSettings.PatternType = StiValidationPatternType.Ip;
                    break;

                case 11:
                    this.ValidationSettings.PatternType = StiValidationPatternType.Iban;
                    break;

                case 12:
                    this.ValidationSettings.PatternType = StiValidationPatternType.Isbn;
                    break;
            }

            if (this.IsNoneSelected && this.IsDateOrTime())
            {
                this.ValidationSettings.Min = string.Empty;
                this.ValidationSettings.Max = string.Empty;
            }
            else if (this.IsExpressionSelected)
            {
                this.ValidationSettings.Min = this.IsDateOrTime() ? this.PackExpression(this.textBoxMin.Text) : this.textBoxMin.Text;
                this.ValidationSettings.Max = this.IsDateOrTime() ? this.PackExpression(this.textBoxMax.Text) : this.textBoxMax.Text;
            }
            else if (IsDateTimeType())
            {
                this.ValidationSettings.Min = StiValidationHelper.ConvertValidationDateToString(this.dateTimePickerMin.Value);
                this.ValidationSettings.Max = StiValidationHelper.ConvertValidationDateToString(this.dateTimePickerMax.Value);
            }
            else if (this.IsTimeSpanType())
            {
                this.ValidationSettings.Min = StiValidationHelper.ConvertValidationTimeSpanToString(this.timeSpanPickerMin.Value);
                this.ValidationSettings.Max = StiValidationHelper.ConvertValidationTimeSpanToString(this.timeSpanPickerMax.Value);
            }

            this.ValidationSettings.MaxSelectedItems = (int)this.numBoxMaxSelectedItems.Value;
        }

        private string PackExpression(string expression)
        {
            return expression.Contains("{") ? expression : "{" + expression + "}";
        }

        private string UnPackExpression(string expression)
        {
            return expression.StartsWith("{") && expression.EndsWith("}") ? expression.Substring(1, expression.Length - 2) : expression;
        }

        private void InitializeValidationTypeComboBox()
        {
            this.comboBoxPatternType.BeginUpdate();

            this.comboBoxPatternType.Items.Clear();
            this.comboBoxPatternType.Items.Add(Loc.GetEnum("DialogResultNo"));
            this.comboBoxPatternType.Items.Add(Loc.GetMain("Pattern"));
            this.comboBoxPatternType.Items.Add(Loc.GetReport("Email"));
            this.comboBoxPatternType.Items.Add(Loc.GetReport("Phone"));
            this.comboBoxPatternType.Items.Add(Loc.GetMain("URL"));
            this.comboBoxPatternType.Items.Add(Loc.GetReport("AlphaNumeric"));
            this.comboBoxPatternType.Items.Add(Loc.GetReport("Alpha"));
            this.comboBoxPatternType.Items.Add(Loc.GetEnum("StiFilterDataTypeNumeric"));
            this.comboBoxPatternType.Items.Add("SSN");
            this.comboBoxPatternType.Items.Add("TIN");
            this.comboBoxPatternType.Items.Add(Loc.GetReport("IpAddress"));
            this.comboBoxPatternType.Items.Add("IBAN");
            this.comboBoxPatternType.Items.Add("ISBN");

            this.comboBoxPatternType.SelectedIndex = 0;

            this.comboBoxPatternType.EndUpdate();
        }

        private void InitializeValidationLevelComboBox()
        {
            this.comboBoxRangeLevel.BeginUpdate();

            this.comboBoxRangeLevel.Items.Clear();
            this.comboBoxRangeLevel.Items.Add(this.LocError);
            this.comboBoxRangeLevel.Items.Add(this.LocWarning);

            this.comboBoxRangeLevel.SelectedIndex = 0;
            this.comboBoxRangeLevel.EndUpdate();


            this.comboBoxPatternLevel.BeginUpdate();

            this.comboBoxPatternLevel.Items.Clear();
            this.comboBoxPatternLevel.Items.Add(this.LocError);
            this.comboBoxPatternLevel.Items.Add(this.LocWarning);

            this.comboBoxPatternLevel.SelectedIndex = 0;
            this.comboBoxPatternLevel.EndUpdate();


            this.comboBoxExpressionLevel.BeginUpdate();

            this.comboBoxExpressionLevel.Items.Clear();
            this.comboBoxExpressionLevel.Items.Add(this.LocError);
            this.comboBoxExpressionLevel.Items.Add(this.LocWarning);

            this.comboBoxExpressionLevel.SelectedIndex = 0;
            this.comboBoxExpressionLevel.EndUpdate();
        }

        private void UpdateState()
        {
            this.SuspendLayout();

            bool minFilled = !string.IsNullOrWhiteSpace(this.textBoxMin.Text);
            bool maxFilled = !string.IsNullOrWhiteSpace(this.textBoxMax.Text);

            this.textBoxRangeMessage.Enabled = this.labelRangeMessage.Enabled = this.comboBoxRangeLevel.Enabled = minFilled || maxFilled;
            this.textBoxExpressionMessage.Enabled = this.labelExpressionMessage.Enabled = this.comboBoxExpressionLevel.Enabled = !string.IsNullOrWhiteSpace(this.textBoxExpression.Text);
            this.timeSpanPickerMax.Enabled = this.dateTimePickerMax.Enabled = this.labelMaximum.Enabled = this.timeSpanPickerMin.Enabled = this.dateTimePickerMin.Enabled = this.labelMinimum.Enabled = !this.IsNoneSelected;

            if (this.IsDateOrTime())
            {
                if (IsTimeSpanType())
                {
                    this.textBoxMin.Hint = "TimeSerial(0, 0, 0)";
                    this.textBoxMax.Hint = "TimeSerial(23, 59, 59)";
                }
                else
                {
                    this.textBoxMin.Hint = $"DateSerial({DateTime.Now.Year}, 1, 1)";
                    this.textBoxMax.Hint = "Today";
                }

                if (this.IsValueSelected)
                {
                    this.textBoxRangeMessage.Enabled = this.labelRangeMessage.Enabled = this.comboBoxRangeLevel.Enabled = true;
                }
                else if (this.IsExpressionSelected)
                {
                    this.textBoxRangeMessage.Enabled = this.labelRangeMessage.Enabled = this.comboBoxRangeLevel.Enabled = minFilled || maxFilled;
                }
                else
                {
                    this.textBoxRangeMessage.Enabled = this.labelRangeMessage.Enabled = this.comboBoxRangeLevel.Enabled = false;
                }
            }
            else
            {
                this.textBoxMin.Hint = StiExpressionTipHelper.Get(StiExpressionTip.ForecastStart).FirstOrDefault();
                this.textBoxMax.Hint = StiExpressionTipHelper.Get(StiExpressionTip.ForecastStart).Skip(1).FirstOrDefault();
                this.textBoxRangeMessage.Enabled = this.labelRangeMessage.Enabled = this.comboBoxRangeLevel.Enabled = minFilled || maxFilled;
            }

            this.textBoxMin.Visible = this.textBoxMax.Visible = (this.IsExpressionSelected || !this.IsDateOrTime());
            this.dateTimePickerMin.Visible = this.dateTimePickerMax.Visible = (!this.IsExpressionSelected && this.IsDateTimeType());
            this.timeSpanPickerMin.Visible = this.timeSpanPickerMax.Visible = (!this.IsExpressionSelected && this.IsTimeSpanType());

            if (this.comboBoxPatternType.SelectedIndex == 1)
                this.textBoxPatternMessage.Enabled = this.labelPatternMessage.Enabled = this.comboBoxPatternLevel.Enabled = !string.IsNullOrWhiteSpace(this.textBoxRegex.Text);
            else
                this.textBoxPatternMessage.Enabled = this.labelPatternMessage.Enabled = this.comboBoxPatternLevel.Enabled = this.comboBoxPatternType.SelectedIndex > 0;



            if (editor.VariableTypeMode == StiTypeMode.Array && !editor.VariableAllowUserValues)
            {
                this.panelMaxSelectedItems.Visible = true;
                this.panelRange.Visible = false;
                this.panelRangeType.Visible = false;
                this.panelRangeMinMax.Visible = false;
                this.panelRangeMessage.Visible = false;
                this.panelExpression.Visible = false;
                this.panelPattern.Visible = false;
                this.panelRegex.Visible = false;
                this.panelPatternMessage.Visible = false;
            }
            else
            {
                this.panelMaxSelectedItems.Visible = false;
                this.panelRange.Visible = true;
                this.panelRangeType.Visible = this.IsDateOrTime();
                this.panelRangeMinMax.Visible = true;
                this.panelRangeMessage.Visible = true;
                this.panelExpression.Visible = true;
                this.panelPattern.Visible = this.panelPatternMessage.Visible = this.panelRegex.Visible = !this.IsDateOrTime();
                this.panelRegex.Visible = this.comboBoxPatternType.SelectedIndex == 1 && this.panelPattern.Visible;

                this.panelPatternMessage.BringToFront();
                this.panelRequied.BringToFront();
                this.panelRangeMinMax.SendToBack();
                this.panelRangeType.SendToBack();
                this.panelRange.SendToBack();
            }

            this.UpdateMinMaxHint();
            this.UpdateExpressionHint();
            this.UpdatePatternHint();
            this.UpdateFormHeight();

            this.ResumeLayout();
        }

        private void UpdateFormHeight()
        {
            int formHeight = this.panelRequied.Height + this.groupButtons.Height + StiScale.I4; //4 top space

            if (this.panelRange.Visible)
                formHeight += this.panelRange.Height;
            if (this.panelRangeMinMax.Visible)
                formHeight += this.panelRangeMinMax.Height;
            if (this.panelRangeMessage.Visible)
                formHeight += this.panelRangeMessage.Height;
            if (this.panelExpression.Visible)
                formHeight += this.panelExpression.Height;
            if (this.panelRangeType.Visible)
                formHeight += this.panelRangeType.Height;
            if (this.panelPattern.Visible)
                formHeight += this.panelPattern.Height;
            if (this.panelPatternMessage.Visible)
                formHeight += this.panelPatternMessage.Height;
            if (this.panelRegex.Visible)
                formHeight += this.panelRegex.Height;
            if (this.panelMaxSelectedItems.Visible)
                formHeight += this.panelMaxSelectedItems.Height;

            this.ClientSize = new Size(this.ClientSize.Width, formHeight);
        }

        private void UpdateExpressionHint()
        {
            this.textBoxExpressionMessage.Hint = string.IsNullOrWhiteSpace(this.textBoxExpression.Text) ? string.Empty : StiValidationMessages.ExpressionValidationFailed();
        }

        private void UpdateMinMaxHint()
        {
            var min = this.textBoxMin.Text;
            var max = this.textBoxMax.Text;

            if (this.IsTimeSpanType() && !this.IsExpressionSelected)
            {
                min = StiValidationHelper.ConvertValidationTimeSpanToString(this.timeSpanPickerMin.Value);
                max = StiValidationHelper.ConvertValidationTimeSpanToString(this.timeSpanPickerMax.Value);
            }

            var minFilled = !string.IsNullOrWhiteSpace(min);
            var maxFilled = !string.IsNullOrWhiteSpace(max);

            if (!minFilled && !maxFilled)
            {
                this.textBoxRangeMessage.Hint = string.Empty;
                return;
            }

            var isStringType = this.variableType == typeof(string);

            if (minFilled && maxFilled)
                this.textBoxRangeMessage.Hint = isStringType ? StiValidationMessages.RangeStringLength(min, max) : StiValidationMessages.RangeValue(min, max);
            else if (minFilled)
                this.textBoxRangeMessage.Hint = isStringType ? StiValidationMessages.MinStringLength(min) : StiValidationMessages.MinValue(min);
            else if (maxFilled)
                this.textBoxRangeMessage.Hint = isStringType ? StiValidationMessages.MaxStringLength(max) : StiValidationMessages.MaxValue(max);
        }

        private void UpdatePatternHint()
        {
            var selectedIndex = this.comboBoxPatternType.SelectedIndex;

            if (selectedIndex <= 0)
            {
                this.textBoxPatternMessage.Hint = string.Empty;
                return;
            }

            switch ((StiValidationPatternType)selectedIndex)
            {
                case StiValidationPatternType.Pattern:
                    this.textBoxPatternMessage.Hint = StiValidationMessages.IsNotCorrect(Loc.GetMain("Pattern"));
                    break;

                case StiValidationPatternType.Email:
                    this.textBoxPatternMessage.Hint = StiValidationMessages.IsNotCorrect(Loc.GetReport("Email"));
                    break;

                case StiValidationPatternType.Phone:
                    this.textBoxPatternMessage.Hint = StiValidationMessages.IsNotCorrect(Loc.GetReport("Phone"));
                    break;

                case StiValidationPatternType.URL:
                    this.textBoxPatternMessage.Hint = StiValidationMessages.IsNotCorrect(Loc.GetMain("URL"));
                    break;

                case StiValidationPatternType.AlphaNumeric:
                    this.textBoxPatternMessage.Hint = StiValidationMessages.OnlyLettersAndDigitsAllowed();
                    break;

                case StiValidationPatternType.Alpha:
                    this.textBoxPatternMessage.Hint = StiValidationMessages.OnlyLettersAllowed();
                    break;

                case StiValidationPatternType.Numeric:
                    this.textBoxPatternMessage.Hint = StiValidationMessages.OnlyDigitsAllowed();
                    break;

                case StiValidationPatternType.Snn:
                    this.textBoxPatternMessage.Hint = StiValidationMessages.IsNotCorrect("SSN");
                    break;

                case StiValidationPatternType.Tin:
                    this.textBoxPatternMessage.Hint = StiValidationMessages.IsNotCorrect("TIN");
                    break;

                case StiValidationPatternType.Ip:
                    this.textBoxPatternMessage.Hint = StiValidationMessages.IsNotCorrect(Loc.GetReport("IpAddress"));
                    break;

                case StiValidationPatternType.Iban:
                    this.textBoxPatternMessage.Hint = StiValidationMessages.IsNotCorrect("IBAN");
                    break;

                case StiValidationPatternType.Isbn:
                    this.textBoxPatternMessage.Hint = StiValidationMessages.IsNotCorrect("ISBN");
                    break;

                default:
                    this.textBoxPatternMessage.Hint = string.Empty;
                    break;
            }
        }

        #region Handlers
        private void TextBoxRegexAI_Click(object sender, EventArgs e)
        {
            StiAIAssistantCreator.CloseAI();

            if (!StiAIHelper.IsAIChatEnabled())
                return;

            var session = StiAIAssistantCreator.GetValidationRegexSession(this);
            if (session == null)
                return;

            StiAIAssistantCreator.ShowAI(session, this);
        }
        private void TextBox_ButtonClick(object sender, EventArgs e)
        {
            StiTextEditor.EditTextExpression(this.report, sender as StiEditBox, StiExpressionTip.ForecastStart);
        }

        private void TextBoxExpression_ButtonClick(object sender, EventArgs e)
        {
            StiTextEditor.EditExpression(this.report, sender as StiEditBox, StiExpressionTip.DialogFilterContent);
        }

        private void TextBoxPattern_TextChanged(object sender, EventArgs e)
        {
            this.UpdateState();
        }

        private void TextBoxMin_TextChanged(object sender, EventArgs e)
        {
            this.UpdateState();
        }

        private void TextBoxMax_TextChanged(object sender, EventArgs e)
        {
            this.UpdateState();
        }

        private void TextBoxExpression_TextChanged(object sender, EventArgs e)
        {
            this.UpdateState();
        }

        private void ComboBoxValidationType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateState();
        }

        private void ButtonReset_Click(object sender, EventArgs e)
        {
            this.ValidationSettings = new StiValidationSettings();
            this.LoadSettings();
        }

        private void ComboBoxType_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.UpdateState();
        }

        private void This_OkClick(object sender, EventArgs e)
        {
            this.SaveSettings();
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void This_CancelClick(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Designer.DictionaryVariablesValidations);
        }
        #endregion

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            this.UpdateState();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            base.OnFormClosed(e);

            StiAIAssistantCreator.CloseAI();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        private void InitializeComponent()
        {
            this.buttonOk = new StiButton();
            this.buttonCancel = new StiButton();
            this.buttonReset = new StiButton();
            this.checkBoxRequired = new StiCheckBox();
            this.labelMinimum = new StiLabel();
            this.textBoxMin = new StiEditBox();
            this.textBoxMax = new StiEditBox();
            this.labelRangeMessage = new StiLabel();
            this.textBoxRangeMessage = new StiTextBox();
            this.comboBoxRangeLevel = new StiComboBox();
            this.labelRegularExpression = new StiLabel();
            this.textBoxRegex = new StiAIEditBox();
            this.labelExpression = new StiLabel();
            this.textBoxExpression = new StiEditBox();
            this.labelExpressionMessage = new StiLabel();
            this.textBoxExpressionMessage = new StiTextBox();
            this.comboBoxExpressionLevel = new StiComboBox();
            this.labelPatternType = new StiLabel();
            this.comboBoxPatternType = new StiComboBox();
            this.labelPatternMessage = new StiLabel();
            this.textBoxPatternMessage = new StiTextBox();
            this.comboBoxPatternLevel = new StiComboBox();
            this.panelRange = new StiHeaderPanel();
            this.labelMaximum = new StiLabel();
            this.dateTimePickerMax = new StiDateTimePicker();
            this.dateTimePickerMin = new StiDateTimePicker();
            this.timeSpanPickerMin = new StiTimeSpanPicker();
            this.timeSpanPickerMax = new StiTimeSpanPicker();
            this.labelRangeType = new StiLabel();
            this.comboBoxRangeType = new StiComboBox();
            this.panelRequied = new StiGroupPanel();
            this.panelExpression = new StiHeaderPanel();
            this.panelPattern = new StiHeaderPanel();
            this.groupButtons = new StiButtonPanel();
            this.separatorButtons = new StiToolButton();
            this.panelRegex = new Panel();
            this.panelPatternMessage = new Panel();
            this.panelRangeMessage = new Panel();
            this.panelRangeType = new Panel();
            this.panelRangeMinMax = new Panel();
            this.panelMaxSelectedItems = new StiPanel();
            this.numBoxMaxSelectedItems = new StiNumericUpDown();
            this.labelMaxSelectedItems = new StiLabel();
            ((ISupportInitialize)(this.dateTimePickerMax)).BeginInit();
            ((ISupportInitialize)(this.dateTimePickerMin)).BeginInit();
            this.panelRequied.SuspendLayout();
            this.panelExpression.SuspendLayout();
            this.panelPattern.SuspendLayout();
            this.groupButtons.SuspendLayout();
            this.panelRegex.SuspendLayout();
            this.panelPatternMessage.SuspendLayout();
            this.panelRangeMessage.SuspendLayout();
            this.panelRangeType.SuspendLayout();
            this.panelRangeMinMax.SuspendLayout();
            this.panelMaxSelectedItems.SuspendLayout();
            ((ISupportInitialize)(this.numBoxMaxSelectedItems)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonOk
            // 
            this.buttonOk.Dock = DockStyle.Right;
            this.buttonOk.IsDefaultState = true;
            this.buttonOk.Location = new Point(301, 12);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new Size(75, 26);
            this.buttonOk.TabIndex = 1;
            this.buttonOk.Text = "OK";
            this.buttonOk.Click += new EventHandler(this.This_OkClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Dock = DockStyle.Right;
            this.buttonCancel.Location = new Point(384, 12);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 26);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.Click += new EventHandler(this.This_CancelClick);
            // 
            // buttonReset
            // 
            this.buttonReset.Dock = DockStyle.Left;
            this.buttonReset.Location = new Point(12, 12);
            this.buttonReset.Name = "buttonReset";
            this.buttonReset.Size = new Size(75, 26);
            this.buttonReset.TabIndex = 0;
            this.buttonReset.Text = "Reset";
            this.buttonReset.Click += new EventHandler(this.ButtonReset_Click);
            // 
            // checkBoxRequired
            // 
            this.checkBoxRequired.AutoWidth = true;
            this.checkBoxRequired.Location = new Point(132, 8);
            this.checkBoxRequired.Name = "checkBoxRequired";
            this.checkBoxRequired.Size = new Size(69, 24);
            this.checkBoxRequired.TabIndex = 0;
            this.checkBoxRequired.Text = "Required";
            // 
            // labelMinimum
            // 
            this.labelMinimum.Location = new Point(12, 8);
            this.labelMinimum.Name = "labelMinimum";
            this.labelMinimum.Size = new Size(120, 25);
            this.labelMinimum.TabIndex = 6;
            this.labelMinimum.Text = "Minimum";
            this.labelMinimum.TextAlign = ContentAlignment.MiddleLeft;
            this.labelMinimum.UseCompatibleTextRendering = true;
            // 
            // textBoxMin
            // 
            this.textBoxMin.Location = new Point(132, 8);
            this.textBoxMin.Name = "textBoxMin";
            this.textBoxMin.Size = new Size(88, 24);
            this.textBoxMin.TabIndex = 0;
            this.textBoxMin.ButtonClick += new EventHandler(this.TextBox_ButtonClick);
            this.textBoxMin.TextChanged += new EventHandler(this.TextBoxMin_TextChanged);
            // 
            // textBoxMax
            // 
            this.textBoxMax.Location = new Point(132, 42);
            this.textBoxMax.Name = "textBoxMax";
            this.textBoxMax.Size = new Size(88, 24);
            this.textBoxMax.TabIndex = 4;
            this.textBoxMax.ButtonClick += new EventHandler(this.TextBox_ButtonClick);
            this.textBoxMax.TextChanged += new EventHandler(this.TextBoxMax_TextChanged);
            // 
            // labelRangeMessage
            // 
            this.labelRangeMessage.Location = new Point(12, 8);
            this.labelRangeMessage.Name = "labelRangeMessage";
            this.labelRangeMessage.Size = new Size(114, 25);
            this.labelRangeMessage.TabIndex = 10;
            this.labelRangeMessage.Text = "Message";
            this.labelRangeMessage.TextAlign = ContentAlignment.MiddleLeft;
            this.labelRangeMessage.UseCompatibleTextRendering = true;
            // 
            // textBoxRangeMessage
            // 
            this.textBoxRangeMessage.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.textBoxRangeMessage.Location = new Point(132, 8);
            this.textBoxRangeMessage.Name = "textBoxRangeMessage";
            this.textBoxRangeMessage.Size = new Size(326, 24);
            this.textBoxRangeMessage.TabIndex = 0;
            // 
            // comboBoxRangeLevel
            // 
            this.comboBoxRangeLevel.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            this.comboBoxRangeLevel.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxRangeLevel.Location = new Point(356, 8);
            this.comboBoxRangeLevel.Name = "comboBoxRangeLevel";
            this.comboBoxRangeLevel.Size = new Size(103, 24);
            this.comboBoxRangeLevel.TabIndex = 3;
            // 
            // labelRegularExpression
            // 
            this.labelRegularExpression.Location = new Point(12, 8);
            this.labelRegularExpression.Name = "labelRegularExpression";
            this.labelRegularExpression.Size = new Size(114, 24);
            this.labelRegularExpression.TabIndex = 14;
            this.labelRegularExpression.Text = "Regular Expression";
            this.labelRegularExpression.TextAlign = ContentAlignment.MiddleLeft;
            this.labelRegularExpression.UseCompatibleTextRendering = true;
            // 
            // textBoxRegex
            // 
            this.textBoxRegex.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.textBoxRegex.Location = new Point(132, 8);
            this.textBoxRegex.Name = "textBoxRegex";
            this.textBoxRegex.Size = new Size(326, 24);
            this.textBoxRegex.TabIndex = 0;
            this.textBoxRegex.TextChanged += new EventHandler(this.TextBoxPattern_TextChanged);
            // 
            // labelExpression
            // 
            this.labelExpression.Location = new Point(12, 34);
            this.labelExpression.Name = "labelExpression";
            this.labelExpression.Size = new Size(114, 25);
            this.labelExpression.TabIndex = 20;
            this.labelExpression.Text = "Expression";
            this.labelExpression.TextAlign = ContentAlignment.MiddleLeft;
            this.labelExpression.UseCompatibleTextRendering = true;
            // 
            // textBoxExpression
            // 
            this.textBoxExpression.Location = new Point(132, 34);
            this.textBoxExpression.Name = "textBoxExpression";
            this.textBoxExpression.Size = new Size(186, 24);
            this.textBoxExpression.TabIndex = 0;
            this.textBoxExpression.ButtonClick += new EventHandler(this.TextBoxExpression_ButtonClick);
            this.textBoxExpression.TextChanged += new EventHandler(this.TextBoxExpression_TextChanged);
            // 
            // labelExpressionMessage
            // 
            this.labelExpressionMessage.Location = new Point(12, 68);
            this.labelExpressionMessage.Name = "labelExpressionMessage";
            this.labelExpressionMessage.Size = new Size(114, 25);
            this.labelExpressionMessage.TabIndex = 22;
            this.labelExpressionMessage.Text = "Message";
            this.labelExpressionMessage.TextAlign = ContentAlignment.MiddleLeft;
            this.labelExpressionMessage.UseCompatibleTextRendering = true;
            // 
            // textBoxExpressionMessage
            // 
            this.textBoxExpressionMessage.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.textBoxExpressionMessage.Location = new Point(132, 68);
            this.textBoxExpressionMessage.Name = "textBoxExpressionMessage";
            this.textBoxExpressionMessage.Size = new Size(326, 24);
            this.textBoxExpressionMessage.TabIndex = 2;
            // 
            // comboBoxExpressionLevel
            // 
            this.comboBoxExpressionLevel.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            this.comboBoxExpressionLevel.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxExpressionLevel.Location = new Point(356, 34);
            this.comboBoxExpressionLevel.Name = "comboBoxExpressionLevel";
            this.comboBoxExpressionLevel.Size = new Size(103, 24);
            this.comboBoxExpressionLevel.TabIndex = 1;
            // 
            // labelPatternType
            // 
            this.labelPatternType.Location = new Point(12, 34);
            this.labelPatternType.Name = "labelPatternType";
            this.labelPatternType.Size = new Size(114, 25);
            this.labelPatternType.TabIndex = 24;
            this.labelPatternType.Text = "Type";
            this.labelPatternType.TextAlign = ContentAlignment.MiddleLeft;
            this.labelPatternType.UseCompatibleTextRendering = true;
            // 
            // comboBoxPatternType
            // 
            this.comboBoxPatternType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPatternType.Location = new Point(132, 34);
            this.comboBoxPatternType.Name = "comboBoxPatternType";
            this.comboBoxPatternType.Size = new Size(186, 24);
            this.comboBoxPatternType.TabIndex = 0;
            this.comboBoxPatternType.SelectedIndexChanged += new EventHandler(this.ComboBoxValidationType_SelectedIndexChanged);
            // 
            // labelPatternMessage
            // 
            this.labelPatternMessage.Location = new Point(12, 8);
            this.labelPatternMessage.Name = "labelPatternMessage";
            this.labelPatternMessage.Size = new Size(114, 25);
            this.labelPatternMessage.TabIndex = 26;
            this.labelPatternMessage.Text = "Message";
            this.labelPatternMessage.TextAlign = ContentAlignment.MiddleLeft;
            this.labelPatternMessage.UseCompatibleTextRendering = true;
            // 
            // textBoxPatternMessage
            // 
            this.textBoxPatternMessage.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.textBoxPatternMessage.Location = new Point(132, 8);
            this.textBoxPatternMessage.Name = "textBoxPatternMessage";
            this.textBoxPatternMessage.Size = new Size(326, 24);
            this.textBoxPatternMessage.TabIndex = 0;
            // 
            // comboBoxPatternLevel
            // 
            this.comboBoxPatternLevel.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            this.comboBoxPatternLevel.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPatternLevel.Location = new Point(356, 34);
            this.comboBoxPatternLevel.Name = "comboBoxPatternLevel";
            this.comboBoxPatternLevel.Size = new Size(103, 24);
            this.comboBoxPatternLevel.TabIndex = 1;
            // 
            // panelRange
            // 
            this.panelRange.Dock = DockStyle.Top;
            this.panelRange.Location = new Point(0, 0);
            this.panelRange.Margin = new Padding(2);
            this.panelRange.Name = "panelRange";
            this.panelRange.Size = new Size(471, 25);
            this.panelRange.TabIndex = 0;
            this.panelRange.Text = "Range";
            // 
            // labelMaximum
            // 
            this.labelMaximum.Location = new Point(12, 43);
            this.labelMaximum.Name = "labelMaximum";
            this.labelMaximum.Size = new Size(116, 24);
            this.labelMaximum.TabIndex = 11;
            this.labelMaximum.Text = "Minimum";
            this.labelMaximum.TextAlign = ContentAlignment.MiddleLeft;
            this.labelMaximum.UseCompatibleTextRendering = true;
            // 
            // dateTimePickerMax
            // 
            this.dateTimePickerMax.Format = DateTimePickerFormat.Short;
            this.dateTimePickerMax.Location = new Point(132, 42);
            this.dateTimePickerMax.Name = "dateTimePickerMax";
            this.dateTimePickerMax.Size = new Size(142, 24);
            this.dateTimePickerMax.TabIndex = 5;
            // 
            // dateTimePickerMin
            // 
            this.dateTimePickerMin.Format = DateTimePickerFormat.Short;
            this.dateTimePickerMin.Location = new Point(132, 8);
            this.dateTimePickerMin.Name = "dateTimePickerMin";
            this.dateTimePickerMin.Size = new Size(142, 24);
            this.dateTimePickerMin.TabIndex = 1;
            // 
            // timeSpanPickerMin
            // 
            this.timeSpanPickerMin.Location = new Point(132, 8);
            this.timeSpanPickerMin.Name = "timeSpanPickerMin";
            this.timeSpanPickerMin.Size = new Size(186, 24);
            this.timeSpanPickerMin.TabIndex = 2;
            this.timeSpanPickerMin.Text = "   .  :  :  .";
            this.timeSpanPickerMin.Value = TimeSpan.Parse("00:00:00");
            this.timeSpanPickerMin.Visible = false;
            // 
            // timeSpanPickerMax
            // 
            this.timeSpanPickerMax.Location = new Point(132, 42);
            this.timeSpanPickerMax.Name = "timeSpanPickerMax";
            this.timeSpanPickerMax.Size = new Size(186, 24);
            this.timeSpanPickerMax.TabIndex = 6;
            this.timeSpanPickerMax.Text = "   .  :  :  .";
            this.timeSpanPickerMax.Value = TimeSpan.Parse("00:00:00");
            this.timeSpanPickerMax.Visible = false;
            // 
            // labelRangeType
            // 
            this.labelRangeType.Location = new Point(12, 8);
            this.labelRangeType.Name = "labelRangeType";
            this.labelRangeType.Size = new Size(114, 25);
            this.labelRangeType.TabIndex = 14;
            this.labelRangeType.Text = "Type";
            this.labelRangeType.TextAlign = ContentAlignment.MiddleLeft;
            this.labelRangeType.UseCompatibleTextRendering = true;
            // 
            // comboBoxRangeType
            // 
            this.comboBoxRangeType.Anchor = ((AnchorStyles)(AnchorStyles.Top | AnchorStyles.Right));
            this.comboBoxRangeType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxRangeType.Location = new Point(132, 8);
            this.comboBoxRangeType.Name = "comboBoxRangeType";
            this.comboBoxRangeType.Size = new Size(186, 24);
            this.comboBoxRangeType.TabIndex = 0;
            this.comboBoxRangeType.SelectedIndexChanged += new EventHandler(this.ComboBoxType_SelectedIndexChanged);
            // 
            // panelRequied
            // 
            this.panelRequied.Controls.Add(this.checkBoxRequired);
            this.panelRequied.Dock = DockStyle.Top;
            this.panelRequied.Location = new Point(0, 454);
            this.panelRequied.Margin = new Padding(2, 3, 2, 3);
            this.panelRequied.Name = "panelRequied";
            this.panelRequied.Size = new Size(471, 41);
            this.panelRequied.TabIndex = 8;
            // 
            // panelExpression
            // 
            this.panelExpression.Controls.Add(this.comboBoxExpressionLevel);
            this.panelExpression.Controls.Add(this.textBoxExpression);
            this.panelExpression.Controls.Add(this.labelExpression);
            this.panelExpression.Controls.Add(this.labelExpressionMessage);
            this.panelExpression.Controls.Add(this.textBoxExpressionMessage);
            this.panelExpression.Dock = DockStyle.Top;
            this.panelExpression.Location = new Point(0, 169);
            this.panelExpression.Margin = new Padding(2);
            this.panelExpression.Name = "panelExpression";
            this.panelExpression.Size = new Size(471, 102);
            this.panelExpression.TabIndex = 4;
            this.panelExpression.Text = "Expression";
            // 
            // panelPattern
            // 
            this.panelPattern.Controls.Add(this.comboBoxPatternLevel);
            this.panelPattern.Controls.Add(this.comboBoxPatternType);
            this.panelPattern.Controls.Add(this.labelPatternType);
            this.panelPattern.Dock = DockStyle.Top;
            this.panelPattern.Location = new Point(0, 271);
            this.panelPattern.Margin = new Padding(2);
            this.panelPattern.Name = "panelPattern";
            this.panelPattern.Size = new Size(471, 59);
            this.panelPattern.TabIndex = 5;
            this.panelPattern.Text = "Pattern";
            // 
            // groupButtons
            // 
            this.groupButtons.Controls.Add(this.buttonReset);
            this.groupButtons.Controls.Add(this.buttonOk);
            this.groupButtons.Controls.Add(this.separatorButtons);
            this.groupButtons.Controls.Add(this.buttonCancel);
            this.groupButtons.DefaultPanelPadding = new Padding(12);
            this.groupButtons.Dock = DockStyle.Bottom;
            this.groupButtons.Location = new Point(0, 502);
            this.groupButtons.Margin = new Padding(2, 3, 2, 3);
            this.groupButtons.Name = "groupButtons";
            this.groupButtons.Size = new Size(471, 50);
            this.groupButtons.TabIndex = 9;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = DockStyle.Right;
            this.separatorButtons.Location = new Point(376, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new Size(8, 26);
            this.separatorButtons.Style = StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 11;
            // 
            // panelRegex
            // 
            this.panelRegex.Controls.Add(this.labelRegularExpression);
            this.panelRegex.Controls.Add(this.textBoxRegex);
            this.panelRegex.Dock = DockStyle.Top;
            this.panelRegex.Location = new Point(0, 330);
            this.panelRegex.Margin = new Padding(2);
            this.panelRegex.Name = "panelRegex";
            this.panelRegex.Size = new Size(471, 34);
            this.panelRegex.TabIndex = 6;
            // 
            // panelPatternMessage
            // 
            this.panelPatternMessage.Controls.Add(this.textBoxPatternMessage);
            this.panelPatternMessage.Controls.Add(this.labelPatternMessage);
            this.panelPatternMessage.Dock = DockStyle.Top;
            this.panelPatternMessage.Location = new Point(0, 364);
            this.panelPatternMessage.Margin = new Padding(2);
            this.panelPatternMessage.Name = "panelPatternMessage";
            this.panelPatternMessage.Size = new Size(471, 46);
            this.panelPatternMessage.TabIndex = 7;
            // 
            // panelRangeMessage
            // 
            this.panelRangeMessage.Controls.Add(this.textBoxRangeMessage);
            this.panelRangeMessage.Controls.Add(this.labelRangeMessage);
            this.panelRangeMessage.Dock = DockStyle.Top;
            this.panelRangeMessage.Location = new Point(0, 126);
            this.panelRangeMessage.Margin = new Padding(2);
            this.panelRangeMessage.Name = "panelRangeMessage";
            this.panelRangeMessage.Size = new Size(471, 43);
            this.panelRangeMessage.TabIndex = 3;
            // 
            // panelRangeType
            // 
            this.panelRangeType.Controls.Add(this.labelRangeType);
            this.panelRangeType.Controls.Add(this.comboBoxRangeType);
            this.panelRangeType.Dock = DockStyle.Top;
            this.panelRangeType.Location = new Point(0, 25);
            this.panelRangeType.Margin = new Padding(2);
            this.panelRangeType.Name = "panelRangeType";
            this.panelRangeType.Size = new Size(471, 34);
            this.panelRangeType.TabIndex = 1;
            // 
            // panelRangeMinMax
            // 
            this.panelRangeMinMax.Controls.Add(this.labelMaximum);
            this.panelRangeMinMax.Controls.Add(this.textBoxMin);
            this.panelRangeMinMax.Controls.Add(this.comboBoxRangeLevel);
            this.panelRangeMinMax.Controls.Add(this.labelMinimum);
            this.panelRangeMinMax.Controls.Add(this.dateTimePickerMin);
            this.panelRangeMinMax.Controls.Add(this.textBoxMax);
            this.panelRangeMinMax.Controls.Add(this.dateTimePickerMax);
            this.panelRangeMinMax.Controls.Add(this.timeSpanPickerMin);
            this.panelRangeMinMax.Controls.Add(this.timeSpanPickerMax);
            this.panelRangeMinMax.Dock = DockStyle.Top;
            this.panelRangeMinMax.Location = new Point(0, 59);
            this.panelRangeMinMax.Margin = new Padding(2);
            this.panelRangeMinMax.Name = "panelRangeMinMax";
            this.panelRangeMinMax.Size = new Size(471, 67);
            this.panelRangeMinMax.TabIndex = 2;
            // 
            // panelMaxSelectedItems
            // 
            this.panelMaxSelectedItems.Controls.Add(this.numBoxMaxSelectedItems);
            this.panelMaxSelectedItems.Controls.Add(this.labelMaxSelectedItems);
            this.panelMaxSelectedItems.Dock = DockStyle.Top;
            this.panelMaxSelectedItems.Location = new Point(0, 410);
            this.panelMaxSelectedItems.Name = "panelMaxSelectedItems";
            this.panelMaxSelectedItems.Size = new Size(471, 44);
            this.panelMaxSelectedItems.TabIndex = 10;
            // 
            // numBoxMaxSelectedItems
            // 
            this.numBoxMaxSelectedItems.Increment = new decimal(new int[] { 1, 0, 0, 0 });
            this.numBoxMaxSelectedItems.Location = new Point(132, 8);
            this.numBoxMaxSelectedItems.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
            this.numBoxMaxSelectedItems.Minimum = new decimal(new int[] { 0, 0, 0, 0 });
            this.numBoxMaxSelectedItems.Name = "numBoxMaxSelectedItems";
            this.numBoxMaxSelectedItems.Size = new Size(96, 24);
            this.numBoxMaxSelectedItems.TabIndex = 42;
            this.numBoxMaxSelectedItems.Value = new decimal(new int[] { 0, 0, 0, 0 });
            // 
            // labelMaxSelectedItems
            // 
            this.labelMaxSelectedItems.Location = new Point(12, 5);
            this.labelMaxSelectedItems.Name = "labelMaxSelectedItems";
            this.labelMaxSelectedItems.Size = new Size(119, 31);
            this.labelMaxSelectedItems.TabIndex = 41;
            this.labelMaxSelectedItems.Text = "Max Selected Items";
            this.labelMaxSelectedItems.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // StiVariableValidationEditor
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(471, 552);
            this.Controls.Add(this.panelRequied);
            this.Controls.Add(this.panelMaxSelectedItems);
            this.Controls.Add(this.panelPatternMessage);
            this.Controls.Add(this.panelRegex);
            this.Controls.Add(this.panelPattern);
            this.Controls.Add(this.panelExpression);
            this.Controls.Add(this.groupButtons);
            this.Controls.Add(this.panelRangeMessage);
            this.Controls.Add(this.panelRangeMinMax);
            this.Controls.Add(this.panelRangeType);
            this.Controls.Add(this.panelRange);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiVariableValidationEditor";
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Validation";
            this.HelpButtonClicked += new CancelEventHandler(this.This_HelpButtonClicked);
            ((ISupportInitialize)(this.dateTimePickerMax)).EndInit();
            ((ISupportInitialize)(this.dateTimePickerMin)).EndInit();
            this.panelRequied.ResumeLayout(false);
            this.panelExpression.ResumeLayout(false);
            this.panelPattern.ResumeLayout(false);
            this.groupButtons.ResumeLayout(false);
            this.groupButtons.PerformLayout();
            this.panelRegex.ResumeLayout(false);
            this.panelPatternMessage.ResumeLayout(false);
            this.panelRangeMessage.ResumeLayout(false);
            this.panelRangeType.ResumeLayout(false);
            this.panelRangeMinMax.ResumeLayout(false);
            this.panelMaxSelectedItems.ResumeLayout(false);
            ((ISupportInitialize)(this.numBoxMaxSelectedItems)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
