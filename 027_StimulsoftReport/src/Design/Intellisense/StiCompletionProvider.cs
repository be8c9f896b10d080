using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Stimulsoft.Report.Dictionary;

#nullable disable

namespace Stimulsoft.Report.Design.Intellisense
{
    /// <summary>
    /// Gives the code editor the items of its completion list, the overloads of a call and the
    /// description of a name: the keywords of the language; the variables, data sources, business
    /// objects, components, functions and resources of the report (its code context); the members
    /// after a dot (of a data source, a business object, a component or variable chain, a type or a
    /// namespace). SQL offers its keywords only.
    /// </summary>
    public sealed class StiCompletionProvider
    {
        #region Fields
        private bool dashboardMode;
        #endregion

        #region Properties
        public StiCodeLanguage Language { get; set; }

        public StiReportCodeContext ReportContext { get; set; }
        #endregion

        #region Methods
        public void SetDashboardMode()
        {
            dashboardMode = true;
        }

        /// <summary>
        /// Returns the items for the position: after a dot the members of the qualifier, else every
        /// name the code can start with; a prefix keeps the items that start with it.
        /// </summary>
        public List<StiCompletionItem> GetCompletions(string prefix, bool afterDot, string qualifier)
        {
            var items = afterDot ? GetMembers(qualifier) : GetNames();

            if (!string.IsNullOrEmpty(prefix))
                items = items.Where(i => i.DisplayText.StartsWith(prefix, StringComparison.OrdinalIgnoreCase)).ToList();

            return items;
        }

        /// <summary>
        /// Returns the overloads of the method (or the constructors of the type) that is called.
        /// </summary>
        public List<StiSignatureItem> GetSignatures(string methodName, string qualifier, bool isConstructor)
        {
            var signatures = new List<StiSignatureItem>();
            if (string.IsNullOrEmpty(methodName) || IsSql) return signatures;

            if (isConstructor)
            {
                var type = ResolveType(qualifier == null ? methodName : qualifier + "." + methodName);
                if (type != null)
                {
                    foreach (var constructor in type.GetConstructors())
                        signatures.Add(new StiSignatureItem(type.Name, null, GetParameters(constructor)));
                }
                return signatures;
            }

            var isStatic = false;
            Type ownerType;
            if (qualifier == null)
                ownerType = ReportContext?.Report?.GetType();
            else
            {
                ownerType = ReportContext?.GetMemberChainType(qualifier) ?? ReportContext?.GetComponentType(qualifier) ?? ReportContext?.GetVariableType(qualifier);
                if (ownerType == null)
                {
                    ownerType = ResolveType(qualifier);
                    isStatic = true;
                }
            }

            if (ownerType != null)
            {
                var flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance | BindingFlags.Static);
                foreach (var method in ownerType.GetMethods(flags).Where(m => m.Name == methodName))
                {
                    signatures.Add(new StiSignatureItem(method.Name, StiTypeMembers.FriendlyTypeName(method.ReturnType),
                        GetParameters(method), StiTypeMembers.GetMemberDescription(method)));
                }
            }

            if (qualifier == null && ReportContext?.Report?.Dictionary?.UserFunctions != null)
            {
                foreach (StiUserFunction function in ReportContext.Report.Dictionary.UserFunctions)
                {
                    if (function.Name != methodName) continue;

                    var parameters = new List<StiSignatureParameter>();
                    if (function.Arguments != null)
                    {
                        foreach (StiUserFunctionArgumentValue argument in function.Arguments)
                            parameters.Add(new StiSignatureParameter(argument.Name, argument.Type.ToString()));
                    }
                    signatures.Add(new StiSignatureItem(function.Name, function.ReturnType.ToString(), parameters, function.Description));
                }
            }
            return signatures;
        }

        /// <summary>
        /// Returns the item of the name (after the qualifier when one is given), or null.
        /// </summary>
        public StiCompletionItem ResolveSymbol(string word, string qualifier)
        {
            if (string.IsNullOrEmpty(word)) return null;

            return GetCompletions(null, qualifier != null, qualifier).FirstOrDefault(i => i.DisplayText == word);
        }

        private bool IsSql => Language == StiCodeLanguage.SQL || Language == StiCodeLanguage.ConnectionString;

        private List<StiCompletionItem> GetNames()
        {
            var items = StiLexer.GetKeywords(Language)
                .OrderBy(k => k, StringComparer.OrdinalIgnoreCase)
                .Select(k => new StiCompletionItem(k, k, StiCompletionItemKind.Keyword))
                .ToList();

            if (IsSql) return items;

            var context = ReportContext;
            if (context?.Report != null)
            {
                items.AddRange(context.GetVariables());
                items.AddRange(context.GetDataSources());
                items.AddRange(context.GetBusinessObjects());
                items.AddRange(context.GetComponents());
                items.AddRange(context.GetReportMembers());
                items.AddRange(context.GetUserFunctions());
                items.AddRange(context.GetResources());
            }

            if (!dashboardMode)
            {
                foreach (var ns in StiNamespaceRegistry.RootNamespaces)
                    items.Add(new StiCompletionItem(ns, ns, StiCompletionItemKind.Namespace));
            }
            return items;
        }

        private List<StiCompletionItem> GetMembers(string qualifier)
        {
            var items = new List<StiCompletionItem>();
            if (string.IsNullOrEmpty(qualifier) || IsSql) return items;

            var context = ReportContext;
            if (context?.Report != null)
            {
                var members = context.GetMembersOf(qualifier);
                if (members != null) return members;

                if (qualifier == "this" || qualifier == "Me")
                    return context.GetReportInstanceMembers();

                var type = context.GetMemberChainType(qualifier) ?? context.GetComponentType(qualifier) ?? context.GetVariableType(qualifier);
                if (type != null) return context.GetMembersOf(type);
            }

            if (StiNamespaceRegistry.IsNamespace(qualifier))
            {
                var content = StiNamespaceRegistry.GetContent(qualifier);
                foreach (var ns in content.ChildNamespaces)
                {
                    var name = ns.Substring(qualifier.Length + 1);
                    items.Add(new StiCompletionItem(name, name, StiCompletionItemKind.Namespace, ns));
                }
                foreach (var type in content.Types)
                {
                    var kind = type.IsEnum ? StiCompletionItemKind.Enum : type.IsInterface ? StiCompletionItemKind.Interface
                        : type.IsValueType ? StiCompletionItemKind.Struct : StiCompletionItemKind.Class;
                    items.Add(new StiCompletionItem(type.Name, type.Name, kind, type.FullName));
                }
                return items;
            }

            var staticType = ResolveType(qualifier);
            return staticType != null ? StiTypeMembers.GetMembers(staticType, true, false) : items;
        }

        private static Type ResolveType(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;

            return StiNamespaceRegistry.ResolveType(name) ?? StiNamespaceRegistry.ResolveType("System." + name);
        }

        private static List<StiSignatureParameter> GetParameters(MethodBase method)
        {
            return method.GetParameters()
                .Select(p => new StiSignatureParameter(p.Name, StiTypeMembers.FriendlyTypeName(p.ParameterType)))
                .ToList();
        }
        #endregion

        public StiCompletionProvider(StiCodeLanguage language)
        {
            this.Language = language;
        }
    }
}
