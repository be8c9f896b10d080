using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;

#nullable disable

namespace Stimulsoft.Report.Design.Intellisense
{
    /// <summary>
    /// The members of a .NET type as completion items, and the names of types as code writes them
    /// ("int", "string", "List&lt;int&gt;", "int?", "int[]").
    /// </summary>
    internal static class StiTypeMembers
    {
        #region Fields
        private static readonly Dictionary<Type, string> aliases = new Dictionary<Type, string>
        {
            { typeof(bool), "bool" }, { typeof(byte), "byte" }, { typeof(sbyte), "sbyte" }, { typeof(char), "char" },
            { typeof(decimal), "decimal" }, { typeof(double), "double" }, { typeof(float), "float" }, { typeof(int), "int" },
            { typeof(uint), "uint" }, { typeof(long), "long" }, { typeof(ulong), "ulong" }, { typeof(short), "short" },
            { typeof(ushort), "ushort" }, { typeof(object), "object" }, { typeof(string), "string" }, { typeof(void), "void" }
        };
        #endregion

        #region Methods
        public static string FriendlyTypeName(Type type)
        {
            if (type == null) return string.Empty;

            if (aliases.TryGetValue(type, out var alias)) return alias;

            if (type.IsArray) return FriendlyTypeName(type.GetElementType()) + "[]";

            var underlying = Nullable.GetUnderlyingType(type);
            if (underlying != null) return FriendlyTypeName(underlying) + "?";

            if (type.IsGenericType)
            {
                var name = type.Name;
                var index = name.IndexOf('`');
                if (index > 0) name = name.Substring(0, index);
                return name + "<" + string.Join(", ", type.GetGenericArguments().Select(FriendlyTypeName)) + ">";
            }
            return type.Name;
        }

        public static string AppendDescription(string description, string memberDescription)
        {
            if (string.IsNullOrEmpty(memberDescription)) return description;
            if (string.IsNullOrEmpty(description)) return memberDescription;

            return description + Environment.NewLine + memberDescription;
        }

        /// <summary>
        /// Returns the text of the member's Description attribute, or null.
        /// </summary>
        public static string GetMemberDescription(MemberInfo member)
        {
            var attribute = member?.GetCustomAttributes(typeof(DescriptionAttribute), true).FirstOrDefault() as DescriptionAttribute;
            return string.IsNullOrEmpty(attribute?.Description) ? null : attribute.Description;
        }

        /// <summary>
        /// Lists the public properties, methods, events and fields of the type (static or instance
        /// ones; only those the type declares itself when declaredOnly), each group sorted by name,
        /// one item for the overloads of a method.
        /// </summary>
        public static List<StiCompletionItem> GetMembers(Type type, bool isStatic, bool declaredOnly)
        {
            var items = new List<StiCompletionItem>();
            if (type == null) return items;

            var flags = BindingFlags.Public | (isStatic ? BindingFlags.Static : BindingFlags.Instance);
            if (declaredOnly) flags |= BindingFlags.DeclaredOnly;

            foreach (var property in type.GetProperties(flags).Where(p => p.GetIndexParameters().Length == 0).GroupBy(p => p.Name).Select(g => g.First()).OrderBy(p => p.Name))
            {
                var typeName = FriendlyTypeName(property.PropertyType);
                items.Add(new StiCompletionItem(property.Name, property.Name, StiCompletionItemKind.Property,
                    AppendDescription($"{typeName} {property.Name}", GetMemberDescription(property)), typeName));
            }

            foreach (var group in type.GetMethods(flags).Where(m => !m.IsSpecialName).GroupBy(m => m.Name).OrderBy(g => g.Key))
            {
                var method = group.First();
                var returnTypeName = FriendlyTypeName(method.ReturnType);
                var parameters = string.Join(", ", method.GetParameters().Select(p => FriendlyTypeName(p.ParameterType) + " " + p.Name));
                items.Add(new StiCompletionItem(method.Name, method.Name, StiCompletionItemKind.Method,
                    AppendDescription($"{returnTypeName} {method.Name}({parameters})", GetMemberDescription(method)), returnTypeName));
            }

            foreach (var evt in type.GetEvents(flags).OrderBy(e => e.Name))
            {
                items.Add(new StiCompletionItem(evt.Name, evt.Name, StiCompletionItemKind.Event,
                    AppendDescription($"event {FriendlyTypeName(evt.EventHandlerType)} {evt.Name}", GetMemberDescription(evt))));
            }

            foreach (var field in type.GetFields(flags).Where(f => !f.IsSpecialName).OrderBy(f => f.Name))
            {
                var typeName = FriendlyTypeName(field.FieldType);
                var kind = field.IsLiteral && type.IsEnum ? StiCompletionItemKind.EnumMember : StiCompletionItemKind.Field;
                items.Add(new StiCompletionItem(field.Name, field.Name, kind,
                    AppendDescription($"{typeName} {field.Name}", GetMemberDescription(field)), typeName));
            }
            return items;
        }
        #endregion
    }
}
