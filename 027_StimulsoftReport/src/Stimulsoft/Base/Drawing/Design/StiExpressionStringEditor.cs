/*
 * Edits string properties through the number editor's expression and binding workflow, overriding
 * only its hooks. The current text comes from the stored expression or binding when one exists,
 * otherwise from the value cast to string. Text expressions open with a string-expression hint.
 * The binding filter accepts only string-typed data columns and string-typed variables that are
 * not categories, and resetting yields an empty string.
 */
using System.ComponentModel;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Design.Editors;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components.Design;
using System;
using Stimulsoft.Report;

namespace Stimulsoft.Base.Drawing.Design
{
	public class StiExpressionStringEditor : StiExpressionNumberEditor
	{
		#region Methods.abstract

        protected override string GetCurrentExpression(bool isExpressionSpecified, string propName, object instance, object value)
        {
            return isExpressionSpecified 
                ? StiAppExpressionHelper.GetExpressionValue(instance, propName) 
                : value as string;
        }

        protected override string GetCurrentDataBinding(bool isDataBindingSpecified, string propName, object instance, object value)
        {
            return isDataBindingSpecified
                ? StiAppBindingHelper.GetBindingValue(instance, propName)
                : value as string;
        }

        protected override bool CallExpressionEditor(StiReport report, ref string str)
        {
            return StiTextEditor.EditTextExpression(report, ref str, StiExpressionTip.StringExpression);
        }

	    /// <summary>
	    /// Turns on the base editor's binding filter, which then asks IsBindingValueCompatible
	    /// about each candidate.
	    /// </summary>
	    internal override bool IsBindingCompatibilityFilterEnabled()
	    {
	        return true;
	    }

	    internal override bool IsBindingValueCompatible(object value)
	    {
            // Data columns pass on their type alone. Variables must also not be categories, and
            // anything else is rejected.
            var column = value as StiDataColumn;
            if (column != null)
                return IsStringType(column.Type);

            var variable = value as StiVariable;
            return variable != null && !variable.IsCategory && IsStringType(variable.Type);
        }

        protected override object DefaultValue(object value)
		{
			return string.Empty;
		}

        private static bool IsStringType(Type type)
        {
            // Nullable types are unwrapped first, so a nullable column type is judged by its
            // underlying type.
            var nullableUnderlyingType = Nullable.GetUnderlyingType(type);
            var typeToCheck = nullableUnderlyingType ?? type;
            return TypeExt.IsStringType(typeToCheck);
        }
		#endregion
    }
}
