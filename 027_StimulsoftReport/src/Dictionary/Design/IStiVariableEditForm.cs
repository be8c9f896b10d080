/*
 * Contract for a dialog that edits a report variable. Each setting is a get/set property, so a
 * caller can set them, call ShowDialog, check DialogResult and read the values back. Default
 * values come as strings and as typed DateTime, TimeSpan and bool values, with From and To pairs
 * for all but bool, and each has a matching NotAssigned flag. The form is IDisposable, so the
 * caller disposes it after use.
 */
using Stimulsoft.Base;
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Stimulsoft.Report.Dictionary.Design
{
	public interface IStiVariableEditForm : IDisposable
	{
		/// <summary>
		/// The only property without a setter: the form alone decides whether the default value is
		/// ignored.
		/// </summary>
		bool IsVariableDefaultValueIgnored { get; }

		string Text { get; set; }

		string VariableKeysColumn { get; set; }

		string VariableValuesColumn { get; set; }

		string VariableFilterExpression { get; set; }

		string VariableCheckedColumn { get; set; }

		string VariableName { get; set; }

		string VariableAlias { get; set; }

		string VariableDescription { get; set; }

		Type VariableType { get; set; }

		StiItemsInitializationType VariableDataSourceInitializationType { get; set; }

		Image VariableImage { get; set; }

		StiSelectionMode VariableSelectionMode { get; set; }

		StiVariableInitBy VariableInitBy { get; set; }

		StiDateTimeType VariableDateTimeType { get; set; }

		string VariableTimeFormat { get; set; }

		string VariableInitByExpression { get; set; }

		string VariableInitByExpressionFrom { get; set; }

		string VariableInitByExpressionTo { get; set; }

		string VariableMask { get; set; }

		StiValidationSettings VariableValidationSettings { get; set; }

		bool VariableBindingValue { get; set; }

		StiVariable VariableBindingVariable { get; set; }

		bool VariableAllowUsingAsSqlParameter { get; set; }

		bool VariableAllowNullableString { get; set; }

		bool VariableAllowUserValues { get; set; }

		bool VariableRememberSelection { get; set; }

		bool VariableReadOnly { get; set; }

		bool VariableRequestFromUser { get; set; }

		bool VariableDateTimeNotAssigned { get; set; }

		bool VariableDateTimeNotAssignedFrom { get; set; }

		bool VariableDateTimeNotAssignedTo { get; set; }

		bool VariableTimeSpanNotAssigned { get; set; }

		bool VariableBoolNotAssigned { get; set; }

		bool VariableNotAssigned { get; set; }

		/// <summary>
		/// The string default and its From and To pair; the typed DateTime, TimeSpan and bool
		/// defaults below sit beside these rather than replace them.
		/// </summary>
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

		StiVariableSortDirection VariableSortDirection { get; set; }

		StiVariableSortField VariableSortField { get; set; }

		List<StiDialogInfoItem> Items { get; set; }

		bool CopyModeActivated { get; set; }

		System.Windows.Forms.DialogResult DialogResult { get; set; }

		/// <summary>
		/// Returns variables of the same type as VariableBindingVariable, so one of them can be
		/// assigned to it.
		/// </summary>
		List<StiVariable> GetBindingVariables();

		void SetBaseName(string name);

		/// <summary>
		/// Returns the same WinForms DialogResult type that the DialogResult property holds.
		/// </summary>
		System.Windows.Forms.DialogResult ShowDialog();
	}
}
