/*
 * Describes a dialog for a report variable that exposes each setting as a property and opens
 * through ShowDialog. Every member except IsVariableDefaultValueIgnored and the three methods can
 * be both read and written. The properties fall into groups: the columns that supply values,
 * general options, parameter switches, default values and sorting. Default values exist as a
 * single value and as From and To pairs for strings, DateTime and TimeSpan. DialogResult and the
 * nullable bool from ShowDialog carry the outcome.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using Stimulsoft.Base;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Data;

namespace ObtaFen.Dictionary
{
    public interface IStiVariableEditWindow
    {
        #region Properties

        StiDesignerControl DesignerControl { get; set; }
        /// <summary>
        /// Unlike the other properties, this one offers only read access, so callers cannot set it
        /// through this interface.
        /// </summary>
        bool IsVariableDefaultValueIgnored { get; }
        string Title { get; set; }

        #region Values

        string VariableKeysColumn { get; set; }
        string VariableValuesColumn { get; set; }
        string VariableCheckedColumn { get; set; }

        #endregion

        #region Options

        string VariableName { get; set; }
        string VariableAlias { get; set; }
        string VariableDescription { get; set; }
        Type VariableType { get; set; }
        StiItemsInitializationType VariableDataSourceInitializationType { get; set; }
        Image VariableImage { get; set; }
        StiSelectionMode VariableSelectionMode { get; set; }
        StiVariableInitBy VariableInitBy { get; set; }
        StiDateTimeType VariableDateTimeType { get; set; }
        string VariableInitByExpression { get; set; }
        string VariableInitByExpressionFrom { get; set; }
        string VariableInitByExpressionTo { get; set; }
        string VariableMask { get; set; }
        bool VariableBindingValue { get; set; }
        StiVariable VariableBindingVariable { get; set; }

        #endregion

        #region Parameters

        bool VariableAllowUsingAsSqlParameter { get; set; }
        bool VariableAllowNullableString { get; set; }
        bool VariableAllowUserValues { get; set; }
        bool VariableRememberSelection { get; set; }
        bool VariableReadOnly { get; set; }
        bool VariableRequestFromUser { get; set; }

        #endregion

        #region DefaultValue

        /// <summary>
        /// Not-assigned flags come as a plain set and a TimeSpan set, each with single, From and To
        /// forms; the DateTime defaults have no flags of their own here.
        /// </summary>
        bool VariableNotAssigned { get; set; }
        bool VariableNotAssignedFrom { get; set; }
        bool VariableNotAssignedTo { get; set; }
        bool VariableTimeSpanNotAssigned { get; set; }
        bool VariableTimeSpanNotAssignedFrom { get; set; }
        bool VariableTimeSpanNotAssignedTo { get; set; }
        string VariableDefaultValue { get; set; }
        string VariableDefaultValueFrom { get; set; }
        string VariableDefaultValueTo { get; set; }
        DateTime VariableDateTimeDefaultValue { get; set; }
        DateTime VariableDateTimeDefaultValueFrom { get; set; }
        DateTime VariableDateTimeDefaultValueTo { get; set; }
        TimeSpan VariableTimeSpanDefaultValue { get; set; }
        TimeSpan VariableTimeSpanDefaultValueFrom { get; set; }
        TimeSpan VariableTimeSpanDefaultValueTo { get; set; }
        bool VariableBoolDefaultValue { get; set; }
        string VariableBindingColumn { get; set; }

        #endregion

        #region Options

        StiVariableSortDirection VariableSortDirection { get; set; }
        StiVariableSortField VariableSortField { get; set; }

        #endregion

        List<StiDialogInfoItem> Items { get; set; }
        bool CopyModeActivated { get; set; }
        /// <summary>
        /// Nullable like WPF's Window.DialogResult, and of the same type that ShowDialog returns.
        /// </summary>
        bool? DialogResult { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Returns a list of StiVariable objects, the same type that VariableBindingVariable
        /// accepts.
        /// </summary>
        List<StiVariable> GetBindingVariables();

        bool? ShowDialog();

        void SetBaseName(string name);

        #endregion
    }
}
