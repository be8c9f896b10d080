#region Using directives

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Design;

#endregion

namespace Stimulsoft.Report.Design.Dictionary
{
    /// <summary>
    /// The variable form as the dictionary's form creator makes it (IStiVariableEditForm): the values are read from and
    /// written to the form's boxes; what the form has no box for passes through as it was set.
    /// </summary>
    public partial class StiVariableEditForm : IStiVariableEditForm
    {
        #region Methods
        /// <summary>
        /// The constructor StiDictionaryFormCreator calls; the form lists the variable types itself.
        /// </summary>
        public StiVariableEditForm(StiReport report, StiVariable variable, bool isEditMode) : this(report, variable)
        {
            this.cbType.Items.AddRange(StiType.GetTypes().Items);
        }

        public void SetBaseName(string name)
        {
            this.tbVariableName.Text = this.tbVariableAlias.Text = name;
        }

        public List<StiVariable> GetBindingVariables()
        {
            return report.Dictionary.Variables.Cast<StiVariable>().Where(v => v != variable && v.RequestFromUser).ToList();
        }
        #endregion

        #region Properties
        public bool IsVariableDefaultValueIgnored => false;

        public string VariableName
        {
            get => this.tbVariableName.Text;
            set => this.tbVariableName.Text = value;
        }

        public string VariableAlias
        {
            get => this.tbVariableAlias.Text;
            set => this.tbVariableAlias.Text = value;
        }

        public Type VariableType
        {
            get => (this.cbType.SelectedItem as StiType)?.Type;
            set => this.cbType.SelectedItem = this.cbType.Items.Cast<StiType>().FirstOrDefault(t => t.Type == value);
        }

        public StiVariableInitBy VariableInitBy
        {
            get => this.checkBoxFunction.Checked ? StiVariableInitBy.Expression : StiVariableInitBy.Value;
            set => this.checkBoxFunction.Checked = value == StiVariableInitBy.Expression;
        }

        public string VariableInitByExpression
        {
            get => this.buttonEditExpression.Text;
            set => this.buttonEditExpression.Text = value;
        }

        public string VariableDefaultValue
        {
            get => this.tbDefaultValue.Text;
            set => this.tbDefaultValue.Text = value;
        }

        public bool VariableBoolDefaultValue
        {
            get => bool.TryParse(this.tbDefaultValue.Text, out var value) && value;
            set => this.tbDefaultValue.Text = value.ToString();
        }

        public DateTime VariableDateTimeDefaultValue
        {
            get => this.dateTimePickerDefaultValue.Value;
            set => this.dateTimePickerDefaultValue.Value = value;
        }

        public TimeSpan VariableTimeSpanDefaultValue
        {
            get => this.dateTimePickerDefaultValue.Value.TimeOfDay;
            set => this.dateTimePickerDefaultValue.Value = DateTime.Today + value;
        }

        public bool VariableNotAssigned
        {
            get => this.checkBoxNotAssigned.Checked;
            set => this.checkBoxNotAssigned.Checked = value;
        }

        public bool VariableDateTimeNotAssigned
        {
            get => VariableNotAssigned;
            set => VariableNotAssigned = value;
        }

        public bool VariableTimeSpanNotAssigned
        {
            get => VariableNotAssigned;
            set => VariableNotAssigned = value;
        }

        public bool VariableReadOnly
        {
            get => this.cbReadOnly.Checked;
            set => this.cbReadOnly.Checked = value;
        }

        public Image VariableImage
        {
            get => this.pictureBox.Image;
            set => this.pictureBox.Image = value;
        }

        public string VariableDescription { get; set; } = string.Empty;

        public string VariableKeysColumn { get; set; }

        public string VariableValuesColumn { get; set; }

        public string VariableFilterExpression { get; set; }

        public string VariableCheckedColumn { get; set; }

        public StiItemsInitializationType VariableDataSourceInitializationType { get; set; }

        public StiSelectionMode VariableSelectionMode { get; set; }

        public StiDateTimeType VariableDateTimeType { get; set; }

        public string VariableTimeFormat { get; set; }

        public string VariableInitByExpressionFrom { get; set; }

        public string VariableInitByExpressionTo { get; set; }

        public string VariableMask { get; set; }

        public StiValidationSettings VariableValidationSettings { get; set; }

        public bool VariableBindingValue { get; set; }

        public StiVariable VariableBindingVariable { get; set; }

        public bool VariableAllowUsingAsSqlParameter { get; set; }

        public bool VariableAllowNullableString { get; set; }

        public bool VariableAllowUserValues { get; set; }

        public bool VariableRememberSelection { get; set; }

        public bool VariableRequestFromUser { get; set; }

        public bool VariableDateTimeNotAssignedFrom { get; set; }

        public bool VariableDateTimeNotAssignedTo { get; set; }

        public bool VariableBoolNotAssigned { get; set; }

        public string VariableDefaultValueFrom { get; set; }

        public string VariableDefaultValueTo { get; set; }

        public DateTime VariableDateTimeDefaultValueFrom { get; set; }

        public DateTime VariableDateTimeDefaultValueTo { get; set; }

        public TimeSpan VariableTimeSpanDefaultValueFrom { get; set; }

        public TimeSpan VariableTimeSpanDefaultValueTo { get; set; }

        public string VariableBindingColumn { get; set; }

        public StiVariableSortDirection VariableSortDirection { get; set; }

        public StiVariableSortField VariableSortField { get; set; }

        public List<StiDialogInfoItem> Items { get; set; }

        public bool CopyModeActivated { get; set; }
        #endregion
    }
}
