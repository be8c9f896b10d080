/*
 * Each source is reduced to the same shape: name, return type text, and parameters with optional
 * descriptions. All types pass through StiTypeMembers.FriendlyTypeName except user-function types,
 * which use ToString, and a void method return, shown as "void". The list-returning methods yield
 * an empty list rather than null when input is missing or reflection throws. The help window
 * treats an empty list as nothing to show.
 */
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Stimulsoft.Report.Design.Intellisense
{
    /// <summary>
    /// Builds <see cref="StiSignatureItem"/> instances (the tooltip overloads) from the
    /// different sources used by the report formula context: function dictionaries,
    /// user functions, and .NET methods/constructors.
    /// </summary>
    internal static class StiSignatures
    {
        /// <summary>
        /// Argument names and descriptions are read by index and may be shorter arrays than
        /// ArgumentTypes. A missing name becomes "arg1", "arg2" and so on; a missing description
        /// becomes null, which is stored as empty.
        /// </summary>
        public static StiSignatureItem FromFunction(StiFunction function)
        {
            var parameters = new List<StiSignatureParameter>();

            if (function.ArgumentTypes != null)
            {
                for (var i = 0; i < function.ArgumentTypes.Length; i++)
                {
                    var name = function.ArgumentNames != null && i < function.ArgumentNames.Length
                        ? function.ArgumentNames[i]
                        : "arg" + (i + 1);

                    var typeName = StiTypeMembers.FriendlyTypeName(function.ArgumentTypes[i]);

                    var description = function.ArgumentDescriptions != null && i < function.ArgumentDescriptions.Length
                        ? function.ArgumentDescriptions[i]
                        : null;

                    parameters.Add(new StiSignatureParameter(name, typeName, description));
                }
            }

            // A null or void return type gives an empty return name, so the popup omits the return
            // segment. FromMethod shows "void" instead.
            var returnTypeName = function.ReturnType != null && function.ReturnType != typeof(void)
                ? StiTypeMembers.FriendlyTypeName(function.ReturnType)
                : string.Empty;

            return new StiSignatureItem(function.FunctionName, returnTypeName, parameters, function.Description);
        }

        public static StiSignatureItem FromUserFunction(StiUserFunction function)
        {
            var parameters = new List<StiSignatureParameter>();

            if (function.Arguments != null)
            {
                // Arguments is enumerated with an explicit element cast; parameter and return
                // types are shown via ToString.
                foreach (StiUserFunctionArgumentValue argument in function.Arguments)
                {
                    parameters.Add(new StiSignatureParameter(argument.Name, argument.Type.ToString(), argument.Description));
                }
            }

            return new StiSignatureItem(function.Name, function.ReturnType.ToString(), parameters, function.Description);
        }

        public static List<StiSignatureItem> FromMethods(Type type, string methodName, bool staticMembers, bool declaredOnly = false)
        {
            var result = new List<StiSignatureItem>();
            if (type == null || string.IsNullOrEmpty(methodName))
                return result;

            // Public members only, either static or instance, never both. DeclaredOnly drops
            // inherited overloads.
            var flags = BindingFlags.Public | (staticMembers ? BindingFlags.Static : BindingFlags.Instance);
            if (declaredOnly)
                flags |= BindingFlags.DeclaredOnly;

            try
            {
                foreach (var method in type.GetMethods(flags))
                {
                    // IsSpecialName skips compiler-generated members such as property accessors
                    // and operators. The name match is case-sensitive.
                    if (!method.IsSpecialName && string.Equals(method.Name, methodName, StringComparison.Ordinal))
                    {
                        result.Add(FromMethod(method));
                    }
                }
            }
            catch
            {
            }

            return result;
        }

        public static List<StiSignatureItem> FromConstructors(Type type)
        {
            var result = new List<StiSignatureItem>();
            if (type == null)
                return result;

            try
            {
                foreach (var constructor in type.GetConstructors(BindingFlags.Public | BindingFlags.Instance))
                {
                    var parameters = constructor.GetParameters()
                        .Select(p => new StiSignatureParameter(p.Name, StiTypeMembers.FriendlyTypeName(p.ParameterType)))
                        .ToList();

                    // Constructors are labelled with the type's Name and an empty return type, and
                    // carry no descriptions.
                    result.Add(new StiSignatureItem(type.Name, string.Empty, parameters));
                }
            }
            catch
            {
            }

            return result;
        }

        private static StiSignatureItem FromMethod(MethodInfo method)
        {
            var parameters = method.GetParameters()
                .Select(p => new StiSignatureParameter(p.Name, StiTypeMembers.FriendlyTypeName(p.ParameterType)))
                .ToList();

            // Unlike FromFunction, a void return is shown as the literal "void".
            var returnTypeName = method.ReturnType == typeof(void) ? "void" : StiTypeMembers.FriendlyTypeName(method.ReturnType);

            return new StiSignatureItem(method.Name, returnTypeName, parameters);
        }
    }
}
