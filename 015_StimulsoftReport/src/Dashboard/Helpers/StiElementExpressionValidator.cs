/*
 * Validates dashboard and report expressions and returns error text, or null when nothing is
 * wrong. Meter expressions go through three checks in turn: compilation, names missing from the
 * data dictionary, then a trial evaluation, and the first message found wins. Tooltips,
 * hyperlinks, drill-down parameters and report text are split into brace-delimited insertions, and
 * each insertion is checked by the report script parser. Parser errors about names that are only
 * bound at runtime are ignored. The class is stateless; the only shared data is the constant name
 * set and strings below.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Meters;
using Stimulsoft.Data;
using Stimulsoft.Data.Engine;
using Stimulsoft.Data.Functions;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Data.Expressions.NCalc;
using static Stimulsoft.Report.Engine.StiParser;

namespace Stimulsoft.Report.Dashboard.Helpers
{
	public static class StiElementExpressionValidator
	{
		#region Fields.static
		/// <summary>
		/// Names that exist only while an element is rendered; IsRuntimeName stops parser errors
		/// about these names from being reported. Lookups are case-sensitive.
		/// </summary>
		private static readonly HashSet<string> RuntimeNames = new HashSet<string>(new[]
			{
				"Argument", "Value", "EndValue", "Series", "Target", "Weight",
				"XValue", "YValue", "OpenValue", "CloseValue", "LowValue", "HighValue",
				"X", "Y", "SeriesIndex", "SeriesColor", "Ident", "SelectedKey",
				"SelectedLabel", "SelectedIndex", "TrackingKey", "TrackingLabel", "TrackingIndex"
			});
		/// <summary>
		/// Any name starting with this prefix is also treated as a runtime name, whatever follows
		/// the underscore.
		/// </summary>
		private const string RuntimeArgumentPrefix = "Argument_";

		private const string RuntimeCardName = "Card";

		private const string RuntimeRowName = "Row";

		/// <summary>
		/// GetParserMessage strips this prefix from parser exception messages so the text reads as
		/// a plain sentence.
		/// </summary>
		private const string ParserErrorPrefix = "Parser error: ";

		/// <summary>
		/// A dotted name ending with this suffix counts as resolved when the part before it is a
		/// dictionary variable.
		/// </summary>
		private const string VariableLabelSuffix = ".Label";
		#endregion

		#region Methods.Report Text
		/// <summary>
		/// Determines whether the text represents a report expression that needs a parser context.
		/// </summary>
		public static bool IsReportParserText(string text, StiReport report)
		{
			if (string.IsNullOrEmpty(text))
				return false;

			// In Auto mode every non-empty text is sent to the report parser, and the checks below
			// are skipped.
			if (StiOptions.Engine.DashboardTextElementExpressionParser == StiTextElementExpressionParserMode.Auto)
				return true;

			if (Stimulsoft.Data.Helpers.StiExpressionHelper.IsThisExpression(text) || Stimulsoft.Data.Helpers.StiExpressionHelper.IsTimeExpression(text))
				return true;

			// Fallback: the text needs the parser if it mentions a report variable.
			return ContainsVariableName(text, report);
		}

		private static bool ContainsVariableName(string text, StiReport report)
		{
			if (report == null || !Stimulsoft.Data.Helpers.StiExpressionHelper.IsExpression(text))
				return false;

			// The match is a case-insensitive substring test, so a variable named "Id" matches any
			// expression containing "id" anywhere.
			var value = text.ToLowerInvariant();
			if (report.Variables != null)
			{
				// Runtime variables are checked first by their keys, then the dictionary variables
				// by name.
				foreach (System.Collections.DictionaryEntry item in report.Variables)
				{
					if (value.Contains(item.Key.ToString().ToLowerInvariant()))
						return true;
				}
			}

			foreach (StiVariable variable in report.Dictionary.Variables)
			{
				if (value.Contains(variable.Name.ToLowerInvariant()))
					return true;
			}

			return false;
		}
		#endregion

		#region Methods.Meter
		/// <summary>
		/// Returns validation text for a legacy meter expression.
		/// </summary>
		public static string GetMeterError(IStiMeter meter, IStiAppDictionary dictionary)
		{
			var expression = meter?.Expression;
			if (string.IsNullOrWhiteSpace(expression))
				return null;
			// Expressions starting with "this[" are not validated here and always pass.
			if (expression.StartsWith("this["))
				return null;

			// The ?? chain stops at the first non-null message, so the dictionary lookup and the
			// trial evaluation run only when the earlier checks found nothing.
			var error = GetSyntaxError(expression)
				?? GetUnknownNameError(expression, dictionary)
				?? GetEvaluationError(meter, dictionary);

			return StiElementErrorHelper.NormalizeMessage(error);
		}

		/// <summary>
		/// Returns a syntax error message for a dashboard expression.
		/// </summary>
		public static string GetSyntaxError(string expression)
		{
			try
			{
				// Only compilation is attempted; the message of any exception it throws becomes
				// the error.
				Stimulsoft.Data.Helpers.StiExpressionHelper.Compile(expression);
				return null;
			}
			catch (Exception e)
			{
				return e.Message;
			}
		}

		/// <summary>
		/// Returns a message for an expression reference that is not found in the data dictionary.
		/// </summary>
		public static string GetUnknownNameError(string expression, IStiAppDictionary dictionary)
		{
			// Reports only the first unresolved argument, in the order GetArguments returns them.
			var name = Stimulsoft.Data.Helpers.StiExpressionHelper.GetArguments(expression).FirstOrDefault(
				n => IsUnknownName(n, dictionary));

			return name == null ? null : GetUnknownNameMessage(name);
		}

		/// <summary>
		/// Determines whether the reference cannot be resolved against the data dictionary.
		/// </summary>
		public static bool IsUnknownName(string name, IStiAppDictionary dictionary)
		{
			// Without a dictionary no name can be judged, so nothing is reported as unknown.
			if (dictionary == null || string.IsNullOrWhiteSpace(name))
				return false;

			// A name without a dot must be a dictionary variable or a system variable.
			if (!name.Contains("."))
				return dictionary.GetVariableByName(name) == null && !dictionary.IsSystemVariable(name);

			if (dictionary.GetVariableByName(name) != null || IsVariableLabel(name, dictionary))
				return false;

			// Both the target name and the source and column names go through ToDataName, so they
			// are compared in the same form.
			var targetName = Funcs.ToDataName(name);
			// Longest source names come first, so "Orders.Details.Id" is matched against a source
			// named "Orders.Details" before one named "Orders" can take it.
			var dataSources = dictionary.FetchDataSources()?
				.Where(d => d != null && !string.IsNullOrWhiteSpace(d.GetName()))
				.OrderByDescending(d => d.GetName().Length)
				.ToList() ?? new List<IStiAppDataSource>();

			foreach (var dataSource in dataSources)
			{
				var prefix = Funcs.ToDataName(dataSource.GetName()) + ".";
				if (!targetName.StartsWith(prefix))
					continue;

				var columnName = targetName.Substring(prefix.Length);
				// Deeper paths, such as relation chains, are not checked and count as known.
				if (columnName.Contains("."))
					return false;

				var columns = GetColumnNames(dataSource);
				// A source that reports no columns gives null here, so its column names are
				// accepted.
				return columns != null && !columns.Contains(columnName);
			}

			// No data source prefix matched the name, so it is unknown.
			return true;
		}

		private static bool IsVariableLabel(string name, IStiAppDictionary dictionary)
		{
			if (!name.EndsWithInvariant(VariableLabelSuffix))
				return false;

			var variableName = name.Substring(0, name.Length - VariableLabelSuffix.Length);
			return dictionary.GetVariableByName(variableName) != null;
		}

		private static HashSet<string> GetColumnNames(IStiAppDataSource dataSource)
		{
			var columns = dataSource.FetchColumns()?
				.Where(c => c != null)
				.Select(c => Funcs.ToDataName(c.GetName()))
				.ToList();

			// An empty column list is returned as null so that IsUnknownName does not flag every
			// column of that source.
			return columns == null || columns.Count == 0 ? null : new HashSet<string>(columns);
		}

		/// <summary>
		/// Returns the message used for an unresolved dashboard expression reference.
		/// </summary>
		public static string GetUnknownNameMessage(string name)
		{
			return $"The name '{name}' is not found in the data dictionary.";
		}
		#endregion
		#region Methods
		/// <summary>
		/// Returns validation text for a report markup insertion.
		/// </summary>
		public static string GetReportExpressionError(string value, StiComponent component)
		{
			if (string.IsNullOrWhiteSpace(value) || component == null)
				return null;

			var expression = value.Trim();
			// One outer pair of braces is removed and added back below, so "{X}" and "X" are
			// validated the same way.
			if (expression.StartsWith("{") && expression.EndsWith("}"))
				expression = expression.Substring(1, expression.Length - 2);

			if (string.IsNullOrWhiteSpace(expression))
				return null;

			// When the check passes the exception is null, GetParserMessage returns null, and that
			// null is passed to NormalizeMessage.
			var error = GetParserMessage(StiScriptHelper.CheckExpression("{" + expression + "}", component));
			return StiElementErrorHelper.NormalizeMessage(error);
		}

		/// <summary>
		/// Returns validation messages for dashboard interaction expressions.
		/// </summary>
		public static List<KeyValuePair<string, string>> GetInteractionErrors(IStiDashboardInteraction interaction, StiComponent component)
		{
			// Each pair holds the source expression as key and its error message as value; the
			// list is empty when nothing failed.
			var errors = new List<KeyValuePair<string, string>>();
			if (interaction == null || component == null)
				return errors;

			// The key is the tooltip with HTML stripped outside its insertions, so it can be shown
			// as plain text.
			AddInteractionError(errors, GetToolTipText(interaction.ToolTip), GetToolTipError(interaction, component));
			AddInteractionError(errors, interaction.Hyperlink, GetHyperlinkError(interaction, component));

			// A null parameter list is treated as empty; a null parameter gives a null error, so
			// nothing is added for it.
			foreach (var parameter in interaction.GetDrillDownParameters() ?? new List<IStiDashboardDrillDownParameter>())
				AddInteractionError(errors, parameter?.Expression, GetParameterError(interaction, parameter, component));

			return errors;
		}

		/// <summary>
		/// Returns validation text for a tooltip expression.
		/// </summary>
		public static string GetToolTipError(IStiDashboardInteraction interaction, StiComponent component)
		{
			// Tooltips are checked only when hovering shows them.
			if (interaction == null || interaction.OnHover != StiInteractionOnHover.ShowToolTip)
				return null;

			return GetTemplateExpressionError(interaction.ToolTip, component);
		}

		/// <summary>
		/// Returns validation text for a hyperlink expression.
		/// </summary>
		public static string GetHyperlinkError(IStiDashboardInteraction interaction, StiComponent component)
		{
			if (interaction == null)
				return null;

			// Hyperlinks are checked when either the hover or the click action uses them.
			if (interaction.OnHover != StiInteractionOnHover.ShowHyperlink && interaction.OnClick != StiInteractionOnClick.OpenHyperlink)
				return null;

			return GetTemplateExpressionError(interaction.Hyperlink, component);
		}

		/// <summary>
		/// Returns validation text for a drill-down parameter expression.
		/// </summary>
		public static string GetParameterError(IStiDashboardInteraction interaction, IStiDashboardDrillDownParameter parameter, StiComponent component)
		{
			if (interaction == null || parameter == null)
				return null;

			// Only these three click actions use drill-down parameters.
			if (interaction.OnClick != StiInteractionOnClick.ShowDashboard &&
				interaction.OnClick != StiInteractionOnClick.DrillDown &&
				interaction.OnClick != StiInteractionOnClick.ApplyFilter)
			{
				return null;
			}

			return GetInteractionParameterError(parameter.Expression, component);
		}

		private static void AddInteractionError(List<KeyValuePair<string, string>> errors, string expression, string message)
		{
			if (message != null)
				errors.Add(new KeyValuePair<string, string>(expression, message));
		}

		/// <summary>
		/// Returns validation text for a tooltip or hyperlink expression.
		/// </summary>
		public static string GetTemplateExpressionError(string text, StiComponent component)
		{
			if (string.IsNullOrWhiteSpace(text) || component == null)
				return null;

			// Literal text outside braces is never checked; the first failing insertion stops the
			// scan.
			foreach (var insertion in GetInsertions(text))
			{
				var error = GetInsertionError(insertion, component);
				if (error != null)
					return error;
			}

			return null;
		}

		private static string GetInsertionError(string insertion, StiComponent component)
		{
			var exception = StiScriptHelper.CheckExpression(insertion, component);
			// Runtime names are bound later, so an unresolved name in that set is not an error.
			if (exception == null || IsRuntimeName(exception, insertion))
				return null;

			// A clearer "function not found" message is preferred over the raw parser text.
			return StiElementErrorHelper.NormalizeMessage(GetUnknownFunctionMessage(exception, insertion) ?? GetParserMessage(exception));
		}

		private static List<string> GetInsertions(string text)
		{
			return GetSegments(text).Where(s => s.Value).Select(s => s.Key).ToList();
		}

		private static string GetToolTipText(string toolTip)
		{
			if (string.IsNullOrEmpty(toolTip))
				return toolTip;

			var sb = new StringBuilder();
			foreach (var segment in GetSegments(toolTip))
				sb.Append(segment.Value ? segment.Key : StiTextRenderer.GetPlainTextFromHtmlTags(segment.Key));

			// Line breaks become spaces so the key stays on one line.
			return sb.ToString().Replace("\r\n", " ").Replace('\n', ' ').Trim();
		}

		/// <summary>
		/// Splits text into (segment, isInsertion) pairs. Braces are counted, so "{a{b}c}" is a
		/// single insertion. A "}" at level zero is kept as literal text, and an unclosed "{"
		/// leaves the rest of the text as a literal segment. Example: "Sum: {Value} pcs" gives
		/// ("Sum: ", false), ("{Value}", true), (" pcs", false).
		/// </summary>
		private static List<KeyValuePair<string, bool>> GetSegments(string text)
		{
			var segments = new List<KeyValuePair<string, bool>>();
			var level = 0;
			var start = 0;

			for (var index = 0; index < text.Length; index++)
			{
				if (text[index] == '{')
				{
					if (level == 0)
					{
						// Text before an outer opening brace is flushed as a literal segment, and
						// the insertion starts at the brace.
						AddSegment(segments, text, start, index, false);
						start = index;
					}

					level++;
				}
				else if (text[index] == '}' && level > 0)
				{
					level--;
					if (level == 0)
					{
						// The insertion includes both of its braces, which the parser check
						// expects.
						AddSegment(segments, text, start, index + 1, true);
						start = index + 1;
					}
				}
			}

			AddSegment(segments, text, start, text.Length, false);
			return segments;
		}

		private static void AddSegment(List<KeyValuePair<string, bool>> segments, string text, int start, int end, bool isInsertion)
		{
			// Empty segments, such as those between two adjacent insertions, are skipped.
			if (end > start)
				segments.Add(new KeyValuePair<string, bool>(text.Substring(start, end - start), isInsertion));
		}

		private static string GetUnknownFunctionMessage(StiParserException exception, string text)
		{
			// Applies only to an unknown name that is directly followed by "(".
			if (exception.ParserErrorCode != ParserErrorCode.NameDoesNotExistInCurrentContext ||
				!IsCalledAsFunction(text, exception.Position, exception.Length))
			{
				return null;
			}

			return $"Function '{text.Substring(exception.Position, exception.Length)}' not found.";
		}

		/// <summary>
		/// Returns validation text for a drill-down parameter expression.
		/// </summary>
		public static string GetInteractionParameterError(string expression, StiComponent component)
		{
			if (string.IsNullOrWhiteSpace(expression))
				return null;

			var value = expression.Trim();
			// A bare expression is wrapped in braces; one that already starts with "{" is passed
			// through as a template.
			if (!value.StartsWith("{"))
				value = "{" + value + "}";

			return GetTemplateExpressionError(value, component);
		}

		private static bool IsRuntimeName(StiParserException exception, string text)
		{
			if (exception.ParserErrorCode != ParserErrorCode.NameDoesNotExistInCurrentContext &&
				exception.ParserErrorCode != ParserErrorCode.FieldMethodOrPropertyNotFound &&
				exception.ParserErrorCode != ParserErrorCode.ItemDoesNotContainDefinition)
			{
				return false;
			}

			var position = exception.Position;
			var length = exception.Length;
			// The error range from the parser is checked to lie inside the text before any
			// substring is taken.
			if (position < 0 || length <= 0 || position + length > text.Length)
				return false;

			// A runtime name used as a call, such as "Value(1)", is still reported.
			if (IsCalledAsFunction(text, position, length))
				return false;

			var name = text.Substring(position, length);
			return RuntimeNames.Contains(name) || name.StartsWith(RuntimeArgumentPrefix) || name == RuntimeCardName || name == RuntimeRowName;
		}

		private static bool IsCalledAsFunction(string text, int position, int length)
		{
			if (position < 0 || length <= 0 || position + length > text.Length)
				return false;

			var index = position + length;
			// Whitespace is skipped, so "Sum (x)" also counts as a call.
			while (index < text.Length && char.IsWhiteSpace(text[index]))
				index++;

			return index < text.Length && text[index] == '(';
		}

		private static string GetParserMessage(StiParserException exception)
		{
			var message = exception?.Message;
			if (message != null && message.StartsWith(ParserErrorPrefix))
				message = message.Substring(ParserErrorPrefix.Length);

			return message;
		}
		#endregion

		#region Methods.Evaluation
		/// <summary>
		/// Evaluates a single dashboard meter against the data dictionary and returns the error text, if any.
		/// </summary>
		public static string GetEvaluationError(IStiMeter meter, IStiAppDictionary dictionary)
		{
			if (dictionary == null || meter == null)
				return null;

			try
			{
				// Builds data for this single meter only to surface exceptions; the result is
				// discarded.
				StiDataCreator.Create(dictionary, new List<IStiMeter> { meter });
				return null;
			}
			catch (StiDataException e)
			{
				return e.Message;
			}
			catch (EvaluationException e)
			{
				return e.Message;
			}
			catch
			{
				return null;
			}
		}
		#endregion
	}
}
