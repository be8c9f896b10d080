using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Engine;
using Stimulsoft.Report.Events;

namespace Stimulsoft.Report.CodeDom
{
    /// <summary>
    /// Writes a report as code (CodeDom) for the compilation mode: the members of the generated region
    /// of the report's script. Each named component, each data source (a class with a property for each
    /// column) and each variable becomes a member of the report class; InitializeComponent builds the
    /// template in code from the properties that are serialized to code, in the order in which the XML
    /// of the template is read; the script of each event becomes the handler of that event.
    /// </summary>
    public partial class StiCodeDomSerializator
    {
        #region Consts
        /// <summary>
        /// The name of the region of the script that holds the generated code.
        /// </summary>
        public const string GeneratedCodeRegionName = "StiReport Designer generated code - do not modify";
        #endregion

        #region Fields
        /// <summary>
        /// The InitializeComponent method of the report class.
        /// </summary>
        internal CodeMemberMethod memberMethod;

        private StiReport report;
        private Dictionary<object, CodeExpression> expressions;
        private Dictionary<object, CodeExpression> fields;
        private Dictionary<object, CodeTypeReference> creationTypes;
        private List<Action> references;
        private HashSet<string> memberNames;
        private Dictionary<string, int> variableCounts;
        private Dictionary<Type, object> freshObjects;
        private readonly StiObjectStringConverter converter = new StiReportObjectStringConverter();
        #endregion

        #region Properties
        /// <summary>
        /// Gets the statements of InitializeComponent.
        /// </summary>
        internal CodeStatementCollection Statements => memberMethod.Statements;

        /// <summary>
        /// Gets the members of the report class that the serializator makes.
        /// </summary>
        internal CodeTypeMemberCollection Members { get; private set; }
        #endregion

        #region Methods.Serialize
        /// <summary>
        /// Returns the members of the generated region of the report class.
        /// </summary>
        public CodeTypeMemberCollection Serialize(StiReport report)
        {
            this.report = report;
            Members = new CodeTypeMemberCollection();
            memberMethod = new CodeMemberMethod
            {
                Name = "InitializeComponent",
                Attributes = MemberAttributes.Private | MemberAttributes.Final
            };
            expressions = new Dictionary<object, CodeExpression>(ReferenceComparer.Instance);
            fields = new Dictionary<object, CodeExpression>(ReferenceComparer.Instance);
            creationTypes = new Dictionary<object, CodeTypeReference>(ReferenceComparer.Instance);
            references = new List<Action>();
            variableCounts = new Dictionary<string, int>();
            freshObjects = new Dictionary<Type, object>();

            // The names of the report class's own members stay theirs.
            memberNames = new HashSet<string>(typeof(StiReport).GetMembers(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static)
                .Select(m => m.Name));
            memberNames.Add(memberMethod.Name);

            SerializeVariables();
            SerializeDataSources();
            SerializeComponentFields();

            // While the template is built, the report converts nothing (as while a template is loaded).
            Statements.Add(Assign(This("IsSerializing"), new CodePrimitiveExpression(true)));
            Statements.Add(Assign(This("NeedsCompiling"), new CodePrimitiveExpression(false)));

            expressions[report] = new CodeThisReferenceExpression();
            WriteProperties(new CodeThisReferenceExpression(), report);

            // A reference may make an object that sets references of its own.
            for (var index = 0; index < references.Count; index++)
            {
                references[index]();
            }

            StiCodeDomTotals.Serialize(this, report);

            Statements.Add(Assign(This("IsSerializing"), new CodePrimitiveExpression(false)));
            Members.Add(memberMethod);

            return Members;
        }

        /// <summary>
        /// Returns the code of the generated region (without the region lines), indented as members of
        /// a class in a namespace, in the language of the provider.
        /// </summary>
        public string Serialize(StiReport report, CodeDomProvider provider)
        {
            var members = Serialize(report);

            var options = new CodeGeneratorOptions
            {
                BracingStyle = "C",
                BlankLinesBetweenMembers = false,
                IndentString = "    "
            };

            using (var writer = new StringWriter())
            {
                var indentedWriter = new IndentedTextWriter(writer, options.IndentString) { Indent = 2 };
                foreach (CodeTypeMember member in members)
                {
                    indentedWriter.WriteLine();
                    provider.GenerateCodeFromMember(member, indentedWriter, options);
                }
                indentedWriter.Flush();
                return writer.ToString();
            }
        }
        #endregion

        #region Methods.Members
        private void SerializeComponentFields()
        {
            foreach (StiComponent comp in report.GetComponents())
            {
                var name = comp.Name;
                if (string.IsNullOrEmpty(name) || !CodeGenerator.IsValidLanguageIndependentIdentifier(name) ||
                    !comp.GetType().IsVisible || !memberNames.Add(name))
                    continue;

                Members.Add(new CodeMemberField(comp.GetType(), name) { Attributes = MemberAttributes.Public | MemberAttributes.Final });
                fields[comp] = This(name);
            }
        }

        /// <summary>
        /// Each variable is a property of the report class that gives the value of the variable as the
        /// report's expressions read it, and sets the value of the variable while the report runs.
        /// </summary>
        private void SerializeVariables()
        {
            foreach (StiVariable variable in report.Dictionary.Variables)
            {
                var name = StiNameValidator.CorrectName(variable.Name);
                if (string.IsNullOrEmpty(name) || !memberNames.Add(name)) continue;

                var type = variable.Type != null && variable.Type.IsVisible ? variable.Type : typeof(object);
                var value = new CodeMethodInvokeExpression(
                    new CodeTypeReferenceExpression(typeof(StiParser)), "ParseTextValue",
                    new CodeThisReferenceExpression(),
                    new CodeObjectCreateExpression(typeof(StiExpression), new CodePrimitiveExpression("{" + variable.Name + "}")));

                var property = new CodeMemberProperty
                {
                    Name = name,
                    Type = new CodeTypeReference(type),
                    Attributes = MemberAttributes.Public | MemberAttributes.Final
                };
                property.GetStatements.Add(new CodeMethodReturnStatement(ChangeType(value, type)));
                property.SetStatements.Add(Assign(
                    new CodeIndexerExpression(new CodeThisReferenceExpression(), new CodePrimitiveExpression(variable.Name)),
                    new CodePropertySetValueReferenceExpression()));
                Members.Add(property);
            }
        }

        /// <summary>
        /// Each data source is a field of the report class. Its object is of a class made for it, with a
        /// property for each column that gives the value of the column in the current row.
        /// </summary>
        private void SerializeDataSources()
        {
            foreach (StiDataSource dataSource in report.Dictionary.DataSources)
            {
                var name = StiNameValidator.CorrectName(dataSource.Name);
                var type = dataSource.GetType();
                if (string.IsNullOrEmpty(name) || !type.IsVisible || !memberNames.Add(name)) continue;

                var fieldType = new CodeTypeReference(type);
                var className = name + "DataSource";
                var ctor = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                var hidesMember = false;

                if (!type.IsSealed && ctor != null && (ctor.IsPublic || ctor.IsFamily) && memberNames.Add(className))
                {
                    var dataSourceClass = new CodeTypeDeclaration(className);
                    dataSourceClass.BaseTypes.Add(type);

                    var columnNames = new HashSet<string> { className };
                    foreach (StiDataColumn column in dataSource.Columns)
                    {
                        var columnName = StiNameValidator.CorrectName(column.Name);
                        if (string.IsNullOrEmpty(columnName) || columnName == "Item" || !columnNames.Add(columnName)) continue;

                        var columnType = column.Type != null && column.Type.IsVisible ? column.Type : typeof(object);
                        var hides = type.GetMember(columnName, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static).Length > 0;
                        hidesMember |= hides;

                        var property = new CodeMemberProperty
                        {
                            Name = columnName,
                            Type = new CodeTypeReference(columnType),
                            Attributes = MemberAttributes.Public | MemberAttributes.Final | (hides ? MemberAttributes.New : 0)
                        };
                        property.GetStatements.Add(new CodeMethodReturnStatement(ChangeType(
                            new CodeIndexerExpression(new CodeThisReferenceExpression(), new CodePrimitiveExpression(column.Name)), columnType)));
                        dataSourceClass.Members.Add(property);
                    }

                    Members.Add(dataSourceClass);
                    fieldType = new CodeTypeReference(className);
                    creationTypes[dataSource] = fieldType;
                }

                Members.Add(new CodeMemberField(fieldType, name) { Attributes = MemberAttributes.Public | MemberAttributes.Final });

                // Where a column hides a property of the data source, the properties are set through the type of the data source.
                fields[dataSource] = hidesMember
                    ? new CodeCastExpression(type, This(name))
                    : This(name);
            }
        }

        /// <summary>
        /// Adds the handler of an event that has a script: a method of the report class whose body is the script.
        /// </summary>
        private void SerializeEvent(CodeExpression target, object owner, string propertyName, StiEvent stiEvent)
        {
            if (string.IsNullOrWhiteSpace(stiEvent.Script) || !propertyName.EndsWith("Event")) return;

            var eventInfo = owner.GetType().GetEvent(propertyName.Substring(0, propertyName.Length - "Event".Length));
            if (eventInfo == null) return;

            var ownerName = owner is StiReport ? "Report" : (owner as StiComponent)?.Name;
            var handlerName = GetUniqueName(ReplaceSymbols(string.IsNullOrEmpty(ownerName) ? owner.GetType().Name : ownerName) + "_" + eventInfo.Name);

            var handler = new CodeMemberMethod
            {
                Name = handlerName,
                Attributes = MemberAttributes.Public | MemberAttributes.Final
            };
            foreach (var parameter in eventInfo.EventHandlerType.GetMethod("Invoke").GetParameters())
            {
                handler.Parameters.Add(new CodeParameterDeclarationExpression(parameter.ParameterType, parameter.Name));
            }
            handler.Statements.Add(new CodeSnippetStatement(stiEvent.Script));
            Members.Add(handler);

            Statements.Add(new CodeAttachEventStatement(target, eventInfo.Name,
                new CodeDelegateCreateExpression(new CodeTypeReference(eventInfo.EventHandlerType), new CodeThisReferenceExpression(), handlerName)));
        }

        private string GetUniqueName(string name)
        {
            var uniqueName = name;
            for (var index = 2; !memberNames.Add(uniqueName); index++)
            {
                uniqueName = name + index;
            }
            return uniqueName;
        }
        #endregion

        #region Methods.Properties
        private void WriteProperties(CodeExpression target, object obj)
        {
            var fresh = GetFreshObject(obj.GetType());

            foreach (var prop in GetProperties(obj.GetType()))
            {
                var attr = (StiSerializableAttribute)Attribute.GetCustomAttribute(prop, typeof(StiSerializableAttribute), true);
                if (!IsSerialized(prop, attr) || IsSkipped(obj, prop)) continue;

                var value = prop.GetValue(obj, null);
                if (value == null || IsDefault(prop, value)) continue;

                WriteProperty(target, obj, fresh, prop, attr.Visibility, value);

                if (value is StiEvent stiEvent)
                    SerializeEvent(target, obj, prop.Name, stiEvent);
            }
        }

        private void WriteProperty(CodeExpression target, object obj, object fresh, PropertyInfo prop, StiSerializationVisibility visibility, object value)
        {
            var propExpr = new CodePropertyReferenceExpression(target, prop.Name);

            // Other report objects are set once every object is made (as references of the XML are).
            if (visibility == StiSerializationVisibility.Reference ||
                (visibility != StiSerializationVisibility.List && (value is StiComponent || value is StiReport || value is StiDataSource)))
            {
                if (prop.CanWrite)
                {
                    references.Add(() =>
                    {
                        if (expressions.TryGetValue(value, out var reference))
                            Statements.Add(Assign(propExpr, reference));
                        // An object that only the reference holds (the meters of a dashboard element) is made in its place.
                        else if (visibility == StiSerializationVisibility.Reference && !(value is StiComponent || value is StiReport || value is StiDataSource))
                        {
                            var created = CreateObject(value);
                            if (created != null)
                                Statements.Add(Assign(propExpr, created));
                        }
                    });
                }
                return;
            }

            if (IsSimple(value.GetType()))
            {
                if (prop.CanWrite)
                    Statements.Add(Assign(propExpr, GetSimpleExpression(value)));
                return;
            }

            if ((visibility == StiSerializationVisibility.List || value is Array) && value is IEnumerable)
            {
                WriteList(propExpr, prop, fresh, ((IEnumerable)value).Cast<object>().ToList());
                return;
            }

            var freshValue = fresh != null ? prop.GetValue(fresh, null) : null;
            var inPlace = visibility == StiSerializationVisibility.Content
                ? fresh == null || freshValue != null
                : freshValue != null && freshValue.GetType() == value.GetType();

            if (inPlace && !value.GetType().IsValueType && value.GetType().IsVisible)
            {
                // An object of a derived type is reached through its own type.
                var objExpr = value.GetType() == prop.PropertyType ? (CodeExpression)propExpr : new CodeCastExpression(value.GetType(), propExpr);
                expressions[value] = objExpr;
                WriteProperties(objExpr, value);
            }
            else if (prop.CanWrite)
            {
                var created = CreateObject(value);
                if (created != null)
                    Statements.Add(Assign(propExpr, created));
            }
        }

        private void WriteList(CodeExpression listExpr, PropertyInfo prop, object fresh, List<object> items)
        {
            if (prop.PropertyType.IsArray)
            {
                if (!prop.CanWrite) return;

                var elementType = prop.PropertyType.GetElementType();
                var array = new CodeArrayCreateExpression(elementType, items.Select(item => item == null ? new CodePrimitiveExpression(null) : GetItemExpression(item)).ToArray());
                Statements.Add(Assign(listExpr, array));
                return;
            }

            var freshList = fresh != null ? prop.GetValue(fresh, null) as IList : null;
            if (fresh != null && freshList == null)
            {
                if (!prop.CanWrite || prop.PropertyType.IsAbstract || prop.PropertyType.GetConstructor(Type.EmptyTypes) == null) return;
                Statements.Add(Assign(listExpr, new CodeObjectCreateExpression(prop.PropertyType)));
            }
            else if (fresh == null || freshList.Count > 0)
            {
                Statements.Add(new CodeMethodInvokeExpression(listExpr, "Clear"));
            }

            foreach (var item in items.Where(i => i != null))
            {
                var itemExpr = GetItemExpression(item);
                if (itemExpr != null)
                    Statements.Add(new CodeMethodInvokeExpression(listExpr, "Add", itemExpr));
            }
        }

        private CodeExpression GetItemExpression(object item)
        {
            return IsSimple(item.GetType()) ? GetSimpleExpression(item) : CreateObject(item);
        }

        /// <summary>
        /// Makes the object in code (a field of the report class for components and data sources, else a
        /// local variable), sets its properties and returns the expression that stands for it.
        /// </summary>
        private CodeExpression CreateObject(object value)
        {
            if (expressions.TryGetValue(value, out var existing)) return existing;

            var type = value.GetType();
            if (!type.IsVisible) return null;

            var creation = GetCreateExpression(value);
            if (creation == null) return null;

            // A value without properties of its own is its constructor call.
            if (type.IsValueType && !GetProperties(type).Any(p => IsSerialized(p, (StiSerializableAttribute)Attribute.GetCustomAttribute(p, typeof(StiSerializableAttribute), true))))
                return creation;

            CodeExpression objExpr;
            if (fields.TryGetValue(value, out var field))
            {
                var fieldRef = field is CodeCastExpression cast ? cast.Expression : field;
                Statements.Add(Assign(fieldRef, creation));
                objExpr = field;
            }
            else
            {
                var variableName = GetVariableName(type);
                Statements.Add(new CodeVariableDeclarationStatement(type, variableName, creation));
                objExpr = new CodeVariableReferenceExpression(variableName);
            }

            expressions[value] = objExpr;
            WriteProperties(objExpr, value);
            return objExpr;
        }

        /// <summary>
        /// Returns the expression that makes an object of the type of the value: its parameterless
        /// constructor, else its instance descriptor, else the constructor whose parameters are named
        /// after its properties.
        /// </summary>
        private CodeExpression GetCreateExpression(object value)
        {
            var type = value.GetType();
            if (creationTypes.TryGetValue(value, out var creationType))
                return new CodeObjectCreateExpression(creationType);

            if (type.GetConstructor(Type.EmptyTypes) != null)
                return new CodeObjectCreateExpression(type);

            var descriptor = GetInstanceDescriptor(TypeDescriptor.GetConverter(type), value);
            if (descriptor != null)
                return GetDescriptorExpression(descriptor);

            return GetConstructorByPropertiesExpression(value, false);
        }
        #endregion

        #region Methods.Values
        /// <summary>
        /// Returns the arguments of the constructor that the type converter of the type gives for the object.
        /// </summary>
        internal CodeExpression[] GetArguments(Type type, object obj)
        {
            var descriptor = GetInstanceDescriptor(TypeDescriptor.GetConverter(type), obj);
            if (descriptor?.Arguments == null) return new CodeExpression[0];

            return descriptor.Arguments.Cast<object>().Select(GetSimpleExpression).ToArray();
        }

        /// <summary>
        /// Returns the expression of a value that the template saves as text.
        /// </summary>
        private CodeExpression GetSimpleExpression(object value)
        {
            if (value == null) return new CodePrimitiveExpression(null);

            var type = value.GetType();
            if (value is double d && (double.IsNaN(d) || double.IsInfinity(d)))
                return new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(typeof(double)),
                    double.IsNaN(d) ? "NaN" : d > 0 ? "PositiveInfinity" : "NegativeInfinity");

            if (value is float f && (float.IsNaN(f) || float.IsInfinity(f)))
                return new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(typeof(float)),
                    float.IsNaN(f) ? "NaN" : f > 0 ? "PositiveInfinity" : "NegativeInfinity");

            if (type.IsPrimitive || value is string || value is decimal)
                return new CodePrimitiveExpression(value);

            if (type.IsEnum)
                return GetEnumExpression(value);

            if (value is Type valueType)
            {
                if (valueType.IsVisible) return new CodeTypeOfExpression(valueType);
            }
            else if (value is DateTime dateTime)
            {
                return new CodeObjectCreateExpression(typeof(DateTime), new CodePrimitiveExpression(dateTime.Ticks), GetEnumExpression(dateTime.Kind));
            }
            else if (value is TimeSpan timeSpan)
            {
                return new CodeObjectCreateExpression(typeof(TimeSpan), new CodePrimitiveExpression(timeSpan.Ticks));
            }
            else if (value is Guid guid)
            {
                return new CodeObjectCreateExpression(typeof(Guid), new CodePrimitiveExpression(guid.ToString()));
            }
            else if (value is byte[] bytes)
            {
                return new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(typeof(Convert)), "FromBase64String",
                    new CodePrimitiveExpression(Convert.ToBase64String(bytes)));
            }
            else if (!(value is Image) && type.IsVisible)
            {
                var descriptor = GetInstanceDescriptor(TypeDescriptor.GetConverter(value), value);
                // A descriptor that makes another type (a base class's constructor) would lose the value's own properties.
                if (descriptor != null && descriptor.IsComplete && !(descriptor.MemberInfo is ConstructorInfo ctor && ctor.DeclaringType != type) &&
                    (descriptor.Arguments == null || descriptor.Arguments.Cast<object>().All(a => a == null || IsSimple(a.GetType()))))
                    return GetDescriptorExpression(descriptor);

                var ctorExpr = GetConstructorByPropertiesExpression(value, true);
                if (ctorExpr != null) return ctorExpr;
            }

            // Else the value is made from its text, as the template reads it.
            var declaredType = type.IsVisible ? type : typeof(object);
            return new CodeCastExpression(declaredType, new CodeMethodInvokeExpression(
                new CodeObjectCreateExpression(typeof(StiReportObjectStringConverter)), "StringToObject",
                new CodePrimitiveExpression(converter.ObjectToString(value)),
                new CodeTypeOfExpression(declaredType)));
        }

        private static CodeExpression GetEnumExpression(object value)
        {
            var type = value.GetType();
            var typeExpr = new CodeTypeReferenceExpression(type);
            if (Enum.IsDefined(type, value))
                return new CodeFieldReferenceExpression(typeExpr, value.ToString());

            var number = Convert.ToUInt64(value);
            if (type.IsDefined(typeof(FlagsAttribute), false) && number != 0)
            {
                CodeExpression result = null;
                var rest = number;
                foreach (var flag in Enum.GetValues(type).Cast<object>().OrderByDescending(Convert.ToUInt64))
                {
                    var flagNumber = Convert.ToUInt64(flag);
                    if (flagNumber == 0 || (rest & flagNumber) != flagNumber) continue;

                    rest &= ~flagNumber;
                    var flagExpr = new CodeFieldReferenceExpression(typeExpr, flag.ToString());
                    result = result == null ? flagExpr : new CodeBinaryOperatorExpression(result, CodeBinaryOperatorType.BitwiseOr, flagExpr);
                }
                if (rest == 0 && result != null) return result;
            }

            return new CodeCastExpression(type, new CodePrimitiveExpression(Convert.ChangeType(value, Enum.GetUnderlyingType(type))));
        }

        private static InstanceDescriptor GetInstanceDescriptor(TypeConverter typeConverter, object value)
        {
            try
            {
                if (typeConverter == null || !typeConverter.CanConvertTo(typeof(InstanceDescriptor))) return null;
                return typeConverter.ConvertTo(value, typeof(InstanceDescriptor)) as InstanceDescriptor;
            }
            catch
            {
                return null;
            }
        }

        private CodeExpression GetDescriptorExpression(InstanceDescriptor descriptor)
        {
            var args = descriptor.Arguments?.Cast<object>().Select(GetSimpleExpression).ToArray() ?? new CodeExpression[0];
            var member = descriptor.MemberInfo;

            switch (member)
            {
                case ConstructorInfo ctor:
                    return new CodeObjectCreateExpression(ctor.DeclaringType, args);

                case MethodInfo method:
                    return new CodeMethodInvokeExpression(new CodeTypeReferenceExpression(method.DeclaringType), method.Name, args);

                case FieldInfo field:
                    return new CodeFieldReferenceExpression(new CodeTypeReferenceExpression(field.DeclaringType), field.Name);

                case PropertyInfo property:
                    return new CodePropertyReferenceExpression(new CodeTypeReferenceExpression(property.DeclaringType), property.Name);
            }
            return null;
        }

        /// <summary>
        /// Returns the call of the public constructor with the most parameters that are all named after
        /// readable properties of the value. A simple value is checked: the object made must give the
        /// same text as the value.
        /// </summary>
        private CodeExpression GetConstructorByPropertiesExpression(object value, bool check)
        {
            var type = value.GetType();
            foreach (var ctor in type.GetConstructors().OrderByDescending(c => c.GetParameters().Length))
            {
                var parameters = ctor.GetParameters();
                if (parameters.Length == 0) continue;

                var props = parameters
                    .Select(p => type.GetProperty(p.Name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase))
                    .ToArray();
                if (props.Any(p => p == null || !p.CanRead || p.GetIndexParameters().Length > 0)) continue;

                var args = props.Select(p => p.GetValue(value, null)).ToArray();
                if (args.Any(a => a != null && !IsSimple(a.GetType()))) continue;
                if (parameters.Where((p, index) => args[index] != null && !p.ParameterType.IsInstanceOfType(args[index])).Any()) continue;

                if (check)
                {
                    try
                    {
                        if (converter.ObjectToString(ctor.Invoke(args)) != converter.ObjectToString(value)) continue;
                    }
                    catch
                    {
                        continue;
                    }
                }

                return new CodeObjectCreateExpression(type, args.Select(GetSimpleExpression).ToArray());
            }
            return null;
        }

        private static CodeExpression ChangeType(CodeExpression value, Type type)
        {
            return new CodeCastExpression(type, new CodeMethodInvokeExpression(
                new CodeTypeReferenceExpression(typeof(StiReport)), "ChangeType",
                value, new CodeTypeOfExpression(type), new CodePrimitiveExpression(true)));
        }
        #endregion

        #region Methods.Helpers
        /// <summary>
        /// The properties as the XML of the template writes them: public, readable, without index, by name.
        /// </summary>
        private static IEnumerable<PropertyInfo> GetProperties(Type type)
        {
            return type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0 && p.CanRead)
                .OrderBy(p => p.Name, StringComparer.Ordinal);
        }

        private static bool IsSerialized(PropertyInfo prop, StiSerializableAttribute attr)
        {
            if (attr == null || attr.Visibility == StiSerializationVisibility.None) return false;
            if ((attr.SerializeType & StiSerializeTypes.SerializeToCode) == 0) return false;

            var nonSerialized = (StiNonSerializedAttribute)Attribute.GetCustomAttribute(prop, typeof(StiNonSerializedAttribute), true);
            return nonSerialized == null || nonSerialized.Off;
        }

        /// <summary>
        /// The script is the code itself; the totals are written by StiCodeDomTotals.
        /// </summary>
        private static bool IsSkipped(object obj, PropertyInfo prop)
        {
            return (obj is StiReport && prop.Name == nameof(StiReport.Script)) ||
                (obj is StiDictionary && prop.Name == nameof(StiDictionary.Totals));
        }

        private static bool IsDefault(PropertyInfo prop, object value)
        {
            var defaultValue = (DefaultValueAttribute)Attribute.GetCustomAttribute(prop, typeof(DefaultValueAttribute), true);
            if (defaultValue != null) return Equals(defaultValue.Value, value);

            var defaultString = (StiDefaultStringValueAttribute)Attribute.GetCustomAttribute(prop, typeof(StiDefaultStringValueAttribute), true);
            return defaultString != null && Equals(defaultString.Value, value);
        }

        /// <summary>
        /// A value that the template saves as text (the same test as the XML serializer's).
        /// </summary>
        private static bool IsSimple(Type type)
        {
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal) || type == typeof(byte[]) ||
                type == typeof(DateTime) || type == typeof(TimeSpan) || type == typeof(Guid) || typeof(Type).IsAssignableFrom(type))
                return true;

            if (typeof(Image).IsAssignableFrom(type)) return true;

            if (typeof(IList).IsAssignableFrom(type)) return false;

            var typeConverter = TypeDescriptor.GetConverter(type);
            return typeConverter.CanConvertTo(typeof(string)) && typeConverter.CanConvertFrom(typeof(string));
        }

        /// <summary>
        /// Returns a new object of the type (to see which values its constructor gives), or null.
        /// </summary>
        private object GetFreshObject(Type type)
        {
            if (freshObjects.TryGetValue(type, out var fresh)) return fresh;

            try
            {
                fresh = type.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(type) : null;
            }
            catch
            {
                fresh = null;
            }
            freshObjects[type] = fresh;
            return fresh;
        }

        private string GetVariableName(Type type)
        {
            var name = type.Name;
            if (name.StartsWith("Sti") && name.Length > 3) name = name.Substring(3);
            name = char.ToLowerInvariant(name[0]) + ReplaceSymbols(name.Substring(1));

            variableCounts.TryGetValue(name, out var count);
            variableCounts[name] = ++count;
            return name + count;
        }

        private static CodeExpression This(string name)
        {
            return new CodeFieldReferenceExpression(new CodeThisReferenceExpression(), name);
        }

        private static CodeAssignStatement Assign(CodeExpression left, CodeExpression right)
        {
            return new CodeAssignStatement(left, right);
        }

        private sealed class ReferenceComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();

            public new bool Equals(object x, object y) => ReferenceEquals(x, y);

            public int GetHashCode(object obj) => System.Runtime.CompilerServices.RuntimeHelpers.GetHashCode(obj);
        }
        #endregion

        #region Methods.Static
        /// <summary>
        /// Turns a name into a valid identifier: every character that is not a letter, a digit or '_' becomes '_',
        /// and a name starting with a digit gets a leading '_'.
        /// </summary>
        public static string ReplaceSymbols(string name)
        {
            if (string.IsNullOrEmpty(name)) return name;

            var sb = new StringBuilder(name.Length + 1);
            if (char.IsDigit(name[0]))
                sb.Append('_');

            foreach (var ch in name)
            {
                sb.Append(char.IsLetterOrDigit(ch) || ch == '_' ? ch : '_');
            }
            return sb.ToString();
        }
        #endregion
    }
}
