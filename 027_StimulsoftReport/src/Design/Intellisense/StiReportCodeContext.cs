/*
 * Builds and caches code-completion items from a report: variables, data sources with their
 * columns and parent relations, nested business objects, report properties, methods and events,
 * user functions, components and resources. Each cached query first calls EnsureCache, which,
 * while the variable list is null, creates every cache empty and then fills them all from the
 * current report. Invalidate, which the Report setter calls, drops them so the next query
 * rebuilds. Dotted expressions are resolved through the name-keyed maps as a data source followed
 * by parent relation names, as a business object path, or as a component or variable followed by
 * public property or field names found by reflection. Report instance members and the members of
 * an arbitrary type are built by reflection on every call and are not cached.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using Stimulsoft.Report.Design.Toolbars;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components;

namespace Stimulsoft.Report.Design.Intellisense
{
    public sealed class StiReportCodeContext
    {
        #region Fields
        /// <summary>
        /// The item lists are the ones the getters hand out. A caller that changes a returned list
        /// changes what later callers see, until the next rebuild. cachedVariables doubles as the
        /// marker that the whole set has been built.
        /// </summary>
        private List<StiCompletionItem> cachedVariables;
        private List<StiCompletionItem> cachedDataSources;
        private List<StiCompletionItem> cachedBusinessObjects;
        private List<StiCompletionItem> cachedReportMembers;
        private List<StiCompletionItem> cachedUserFunctions;
        private List<StiCompletionItem> cachedComponents;
        private List<StiCompletionItem> cachedResources;
        /// <summary>
        /// Name-keyed lookups used to resolve dotted expressions. All of them use ordinal
        /// comparison, so "orders" does not match a source named "Orders". When two entries share a
        /// name, the later one overwrites the earlier.
        /// </summary>
        private Dictionary<string, List<StiCompletionItem>> cachedDataSourceMembers;
        private Dictionary<string, List<StiCompletionItem>> cachedBusinessObjectMembers;
        private Dictionary<string, StiBusinessObject> cachedBusinessObjectsByPath;
        private Dictionary<string, StiDataSource> cachedDataSourcesByName;
        private Dictionary<string, Type> cachedVariableTypes;
        private Dictionary<string, Type> cachedComponentTypes;
        #endregion Fields

        #region Properties
        private StiReport report;
        public StiReport Report
        {
            get
            {
                return report;
            }
            // Every assignment clears all caches, even when the same instance is assigned again,
            // so the next query rebuilds from the report's current dictionary and components.
            set
            {
                report = value;
                Invalidate();
            }
        }
        #endregion Properties

        #region Methods
        public List<StiCompletionItem> GetVariables()
        {
            EnsureCache();

            return cachedVariables;
        }

        public List<StiCompletionItem> GetDataSources()
        {
            EnsureCache();

            return cachedDataSources;
        }

        public List<StiCompletionItem> GetBusinessObjects()
        {
            EnsureCache();

            return cachedBusinessObjects;
        }

        public List<StiCompletionItem> GetReportMembers()
        {
            EnsureCache();

            return cachedReportMembers;
        }

        public List<StiCompletionItem> GetUserFunctions()
        {
            EnsureCache();

            return cachedUserFunctions;
        }

        public List<StiCompletionItem> GetComponents()
        {
            EnsureCache();

            return cachedComponents;
        }

        /// <summary>
        /// Exact display names hidden from GetReportInstanceMembers whatever their member kind. The
        /// match is ordinal and case-sensitive.
        /// </summary>
        private static readonly HashSet<string> hiddenReportInstanceMembers = new HashSet<string>(StringComparer.Ordinal)
        {
            // Properties
            "Progress",
            "About",
            "CompilerResults",
            "CompiledReport",
            "Container",
            "CookieContainer",
            "ExportSettings",
            "ExportSettingsString",
            "GlobalizationManager",
            "GlobalizationStrings",
            "GlobalRichTextMeasureGraphics",
            "HtmlPreviewMode",
            "HttpHeadersContainer",
            "ImageCachePath",
            "ParentReport",
            "Password",
            "Pointer",
            "RtfCachePath",
            "SaveReportInResources",
            "Script",
            "SubReports",
            "UseProgressInThread",
            "UsePlatformDependentScript",
            "ViewerControl",
            "ViewerForm",

            // Methods
            "AddAnchor",
            "ApplyStyles",
            "Clone",
            "Compile",
            "CreateInstance",
            "CreateObjRef",
            "Design",
            "Dispose",
            "UnloadReportAppDomain",
            "UpdateInheritedReport",
            "WriteToReportRenderingMessages"
        };

        /// <summary>
        /// Prefixes that hide members which are not methods or functions. Events and fields are
        /// checked against this list too. For example, "RenderedPages" is hidden.
        /// </summary>
        private static readonly string[] hiddenReportPropertyPrefixes = new string[]
        {
            "Preview",
            "Rendered",
            "Rendering"
        };

        /// <summary>
        /// Prefixes that hide methods and functions only. "ExportDocument" is hidden as a method,
        /// but a property starting with "Show" is kept, because properties use the other list.
        /// </summary>
        private static readonly string[] hiddenReportMethodPrefixes = new string[]
        {
            "Export",
            "Find",
            "Goto",
            "Load",
            "Show"
        };

        /// <summary>
        /// Not cached: the members are reflected from the runtime report type and filtered on every
        /// call. A null report gives an empty list, not null.
        /// </summary>
        public List<StiCompletionItem> GetReportInstanceMembers()
        {
            if (report == null)
                return new List<StiCompletionItem>();

            return StiTypeMembers.GetMembers(report.GetType(), false, false)
                .Where(item => !IsHiddenReportMember(item))
                .ToList();
        }

        /// <summary>
        /// The exact-name set is checked first. After that, the item kind picks the prefix list, so
        /// the same name can be hidden as a method but kept as a property.
        /// </summary>
        private static bool IsHiddenReportMember(StiCompletionItem item)
        {
            var displayText = item.DisplayText;

            if (hiddenReportInstanceMembers.Contains(displayText))
                return true;

            var isMethod = item.Kind == StiCompletionItemKind.Method || item.Kind == StiCompletionItemKind.Function;
            var prefixes = isMethod ? hiddenReportMethodPrefixes : hiddenReportPropertyPrefixes;

            foreach (var prefix in prefixes)
            {
                if (displayText.StartsWith(prefix, StringComparison.Ordinal))
                    return true;
            }

            return false;
        }

        public List<StiCompletionItem> GetResources()
        {
            EnsureCache();

            return cachedResources;
        }

        /// <summary>
        /// Lookup order: a data source name exactly, then a business object path such as
        /// "Company.Departments" exactly, then a data source followed by relation names. For
        /// example, with a parent relation "Customers" on source "Orders", the expression
        /// "Orders.Customers" yields the parent source's columns and relations. Null is returned
        /// when nothing resolves, and also for a null or empty expression.
        /// </summary>
        public List<StiCompletionItem> GetMembersOf(string expressionBeforeDot)
        {
            if (string.IsNullOrEmpty(expressionBeforeDot))
                return null;

            EnsureCache();

            if (cachedDataSourceMembers != null && cachedDataSourceMembers.TryGetValue(expressionBeforeDot, out var dsMembers))
                return dsMembers;

            if (cachedBusinessObjectMembers != null && cachedBusinessObjectMembers.TryGetValue(expressionBeforeDot, out var boMembers))
                return boMembers;

            return ResolveRelationChain(expressionBeforeDot);
        }

        private List<StiCompletionItem> ResolveRelationChain(string expressionBeforeDot)
        {
            // Each dotted part must be a name: the first a data source, each following one a
            // parent relation of the source reached so far.
            var parts = expressionBeforeDot.Split('.');

            if (!TryWalkDataSourcePath(parts, 0, parts.Length, out var dataSource))
                return null;

            // The members are looked up under the final source's own name, so a relation chain
            // yields the same list as naming that source directly.
            return cachedDataSourceMembers != null && cachedDataSourceMembers.TryGetValue(dataSource.Name, out var members)
                ? members
                : null;
        }

        /// <summary>
        /// The last part is the column and everything before it is the owner. For
        /// "Orders.Customers.Name", parts 0 and 1 walk from Orders through its relation Customers
        /// to the parent source, and "Name" is searched among that source's columns. A single name
        /// without a dot returns null.
        /// </summary>
        public Type GetColumnType(string expressionBeforeDot)
        {
            if (string.IsNullOrEmpty(expressionBeforeDot))
                return null;

            EnsureCache();

            var parts = expressionBeforeDot.Split('.');

            if (parts.Length < 2)
                return null;

            var columnName = parts[parts.Length - 1];

            // When the owner resolves as a data source path, a missing column returns null at
            // once, and no business object with the same path is tried.
            if (TryWalkDataSourcePath(parts, 0, parts.Length - 1, out var dataSource))
            {
                foreach (StiDataColumn column in dataSource.Columns)
                {
                    if (string.Equals(column.Name, columnName, StringComparison.Ordinal))
                        return column.Type;
                }

                return null;
            }

            // Otherwise the owner parts are joined back into a business object path, for example
            // "Company.Employees", and matched exactly against the paths recorded while walking
            // the business object tree.
            var businessObjectPath = string.Join(".", parts, 0, parts.Length - 1);

            if (cachedBusinessObjectsByPath != null
                && cachedBusinessObjectsByPath.TryGetValue(businessObjectPath, out var businessObject)
                && businessObject != null)
            {
                foreach (StiDataColumn column in businessObject.Columns)
                {
                    if (string.Equals(column.Name, columnName, StringComparison.Ordinal))
                        return column.Type;
                }
            }

            return null;
        }

        /// <summary>
        /// endIndex is exclusive. Only parent relations are followed, and within a source the first
        /// relation whose name matches ordinally wins. Any part that does not match fails the whole
        /// walk and leaves result null.
        /// </summary>
        private bool TryWalkDataSourcePath(string[] parts, int startIndex, int endIndex, out StiDataSource result)
        {
            result = null;

            if (cachedDataSourcesByName == null || startIndex >= endIndex)
                return false;

            if (!cachedDataSourcesByName.TryGetValue(parts[startIndex], out var current) || current == null)
                return false;

            // A relation chain may come back to a source already passed, as with a self-referencing
            // relation. Such a path is accepted, because the loop is bounded by the name parts.
            var visited = new HashSet<StiDataSource> { current };

            for (var index = startIndex + 1; index < endIndex; index++)
            {
                StiDataRelation match = null;

                foreach (StiDataRelation relation in current.GetParentRelations())
                {
                    if (relation != null && string.Equals(relation.Name, parts[index], StringComparison.Ordinal))
                    {
                        match = relation;

                        break;
                    }
                }

                // This test also catches a relation whose parent source is null, which fails the
                // walk just as a name with no match does.
                if (match?.ParentSource == null)
                    return false;

                current = match.ParentSource;

                // Add records each source reached. A source reached again does not end the walk.
                visited.Add(current);
            }

            result = current;

            return true;
        }

        /// <summary>
        /// Only variables with a non-null type and a non-empty name were recorded, so other
        /// variables return null here even though they still appear in GetVariables.
        /// </summary>
        public Type GetVariableType(string variableName)
        {
            if (string.IsNullOrEmpty(variableName))
                return null;

            EnsureCache();

            return cachedVariableTypes != null && cachedVariableTypes.TryGetValue(variableName, out var type)
                ? type
                : null;
        }

        /// <summary>
        /// Returns the runtime type of the named component, for example the concrete text component
        /// class, which is then walked by reflection in member chains.
        /// </summary>
        public Type GetComponentType(string componentName)
        {
            if (string.IsNullOrEmpty(componentName))
                return null;

            EnsureCache();

            return cachedComponentTypes != null && cachedComponentTypes.TryGetValue(componentName, out var type)
                ? type
                : null;
        }

        /// <summary>
        /// An expression needs at least one dot. The root is looked up as a component first and
        /// only then as a variable, so a component shadows a variable of the same name. For
        /// "Text1.Font.Size", Text1 gives the component's type, Font gives that type's property
        /// type, and Size gives the final type. An unknown root returns null.
        /// </summary>
        public Type GetMemberChainType(string expression)
        {
            if (string.IsNullOrEmpty(expression) || expression.IndexOf('.') < 0)
                return null;

            EnsureCache();

            var parts = expression.Split('.');
            var current = GetComponentType(parts[0]) ?? GetVariableType(parts[0]);

            return WalkMemberChain(current, parts, 1);
        }

        /// <summary>
        /// Resolves each part in turn from the previous type. The loop stops as soon as a step
        /// yields null, so one unknown name anywhere in the chain makes the result null.
        /// </summary>
        public Type WalkMemberChain(Type rootType, string[] parts, int startIndex)
        {
            var current = rootType;

            for (var index = startIndex; index < parts.Length && current != null; index++)
                current = GetPublicInstanceMemberType(current, parts[index]);

            return current;
        }

        /// <summary>
        /// Public instance properties take precedence over fields with the same name. Indexers are
        /// skipped, because a bare name cannot supply their arguments. Any reflection exception is
        /// turned into null, so a chain simply stops resolving.
        /// </summary>
        private static Type GetPublicInstanceMemberType(Type type, string name)
        {
            if (type == null || string.IsNullOrEmpty(name))
                return null;

            try
            {
                const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;

                var property = type.GetProperties(flags).FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0);

                if (property != null)
                    return property.PropertyType;

                var field = type.GetFields(flags).FirstOrDefault(f => f.Name == name);

                return field?.FieldType;
            }
            catch
            {
                return null;
            }
        }

        private void EnsureCache()
        {
            // The variable list is the only sentinel checked, so all caches are assumed to be
            // built or cleared together.
            if (cachedVariables != null)
                return;

            cachedVariables = new List<StiCompletionItem>();
            cachedDataSources = new List<StiCompletionItem>();
            cachedBusinessObjects = new List<StiCompletionItem>();
            cachedReportMembers = new List<StiCompletionItem>();
            cachedUserFunctions = new List<StiCompletionItem>();
            cachedComponents = new List<StiCompletionItem>();
            cachedResources = new List<StiCompletionItem>();
            cachedDataSourceMembers = new Dictionary<string, List<StiCompletionItem>>(StringComparer.Ordinal);
            cachedBusinessObjectMembers = new Dictionary<string, List<StiCompletionItem>>(StringComparer.Ordinal);
            cachedBusinessObjectsByPath = new Dictionary<string, StiBusinessObject>(StringComparer.Ordinal);
            cachedDataSourcesByName = new Dictionary<string, StiDataSource>(StringComparer.Ordinal);
            cachedVariableTypes = new Dictionary<string, Type>(StringComparer.Ordinal);
            cachedComponentTypes = new Dictionary<string, Type>(StringComparer.Ordinal);

            // With no report, every cache stays empty but non-null, so the getters return empty
            // lists and the lookups return null rather than failing.
            if (report == null)
                return;

            AddVariables();
            AddDataSources();
            AddBusinessObjects();
            // The three report member steps all append to one list, so it holds properties, then
            // methods, then events, each group sorted by name.
            AddReportProperties();
            AddReportMethods();
            AddReportEvents();
            AddUserFunctions();
            AddComponents();
            AddResources();
        }

        /// <summary>
        /// Not cached and independent of the report. It uses raw reflection Type.Name rather than
        /// friendly names, so a generic type shows as, for example, "List`1". Overloads each
        /// produce their own item. IsSpecialName removes property accessors, event add and remove
        /// methods, and operators, so they are not listed twice.
        /// </summary>
        public List<StiCompletionItem> GetMembersOf(Type type)
        {
            var items = new List<StiCompletionItem>();

            if (type == null)
                return items;

            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance;

            foreach (var property in type.GetProperties(flags).OrderBy(p => p.Name))
            {
                items.Add(new StiCompletionItem(property.Name, property.Name, StiCompletionItemKind.Property,
                    $"{property.PropertyType.Name} {type.Name}.{property.Name}", property.PropertyType.Name, null, false, StiCompletionCategory.None));
            }

            foreach (var method in type.GetMethods(flags).Where(m => !m.IsSpecialName).OrderBy(m => m.Name))
            {
                var parameters = string.Join(", ", method.GetParameters().Select(p => p.ParameterType.Name + " " + p.Name));

                items.Add(new StiCompletionItem(method.Name, method.Name, StiCompletionItemKind.Method,
                    $"{method.ReturnType.Name} {method.Name}({parameters})", method.ReturnType.Name, null, false, StiCompletionCategory.None));
            }

            foreach (var evt in type.GetEvents(flags).OrderBy(e => e.Name))
            {
                items.Add(new StiCompletionItem(evt.Name, evt.Name, StiCompletionItemKind.Event, "event " + evt.EventHandlerType.Name + " " + evt.Name,
                    null, null, false, StiCompletionCategory.None));
            }

            foreach (var field in type.GetFields(flags).OrderBy(f => f.Name))
            {
                items.Add(new StiCompletionItem(field.Name, field.Name, StiCompletionItemKind.Field, field.FieldType.Name + " " + field.Name, field.FieldType.Name,
                    null, false, StiCompletionCategory.None));
            }

            return items;
        }

        /// <summary>
        /// Only drops the references. Lists already handed out keep their contents, and the next
        /// query rebuilds fresh ones from the report.
        /// </summary>
        public void Invalidate()
        {
            cachedVariables = null;
            cachedDataSources = null;
            cachedBusinessObjects = null;
            cachedReportMembers = null;
            cachedUserFunctions = null;
            cachedComponents = null;
            cachedResources = null;
            cachedDataSourceMembers = null;
            cachedBusinessObjectMembers = null;
            cachedBusinessObjectsByPath = null;
            cachedDataSourcesByName = null;
            cachedVariableTypes = null;
            cachedComponentTypes = null;
        }

        /// <summary>
        /// Category entries in the variable collection are skipped. A variable with a null type is
        /// still listed for completion but gets no entry in the type map used for member chains.
        /// </summary>
        private void AddVariables()
        {
            if (report.Dictionary == null)
                return;

            foreach (StiVariable variable in report.Dictionary.Variables)
            {
                if (variable.IsCategory)
                    continue;

                var typeName = StiTypeMembers.FriendlyTypeName(variable.Type);

                cachedVariables.Add(new StiCompletionItem(variable.Name, variable.Name,
                    StiCompletionItemKind.Variable, "Variable: " + typeName + " " + variable.Name, typeName,
                    StiCompletionIcons.Variable(variable), false, StiCompletionCategory.UserVariable));

                if (variable.Type != null && !string.IsNullOrEmpty(variable.Name))
                    cachedVariableTypes[variable.Name] = variable.Type;
            }
        }

        /// <summary>
        /// Each source's member list holds its columns first, then its named parent relations, so
        /// that "Source." offers both columns and relations to navigate.
        /// </summary>
        private void AddDataSources()
        {
            if (report.Dictionary?.DataSources == null)
                return;

            var dataSourceImage = StiCompletionIcons.DataSource();
            var relationImage = StiCompletionIcons.DataRelation();

            foreach (StiDataSource dataSource in report.Dictionary.DataSources)
            {
                cachedDataSources.Add(new StiCompletionItem(dataSource.Name, dataSource.Name,
                    StiCompletionItemKind.Class, "DataSource: " + dataSource.Name, null, dataSourceImage,
                    false, StiCompletionCategory.DataSource));

                cachedDataSourcesByName[dataSource.Name] = dataSource;

                var items = new List<StiCompletionItem>(dataSource.Columns.Count);

                foreach (StiDataColumn column in dataSource.Columns)
                {
                    var typeName = StiTypeMembers.FriendlyTypeName(column.Type);

                    items.Add(new StiCompletionItem(column.Name, column.Name, StiCompletionItemKind.Property,
                        $"Column: {typeName} {dataSource.Name}.{column.Name}", typeName, StiCompletionIcons.Column(column),
                        false, StiCompletionCategory.None));
                }

                foreach (StiDataRelation relation in dataSource.GetParentRelations())
                {
                    if (relation == null || string.IsNullOrEmpty(relation.Name))
                        continue;

                    // A relation without a parent source keeps an empty type name and falls back
                    // to the "Relation: " description.
                    var parentSourceName = relation.ParentSource?.Name ?? string.Empty;

                    var description = string.IsNullOrEmpty(parentSourceName)
                        ? "Relation: " + relation.Name
                        : parentSourceName + " " + relation.Name;

                    // The join line is added only when both column arrays are non-empty. For
                    // example, child [CustomerID] and parent [ID] give "Join: CustomerID -> ID".
                    if (relation.ChildColumns != null && relation.ChildColumns.Length > 0
                        && relation.ParentColumns != null && relation.ParentColumns.Length > 0)
                    {
                        description += Environment.NewLine + "Join: " + string.Join(", ", relation.ChildColumns)
                            + " -> " + string.Join(", ", relation.ParentColumns);
                    }

                    items.Add(new StiCompletionItem(relation.Name, relation.Name, StiCompletionItemKind.Property,
                        description, parentSourceName, relationImage, false, StiCompletionCategory.None));
                }

                cachedDataSourceMembers[dataSource.Name] = items;
            }
        }

        private void AddBusinessObjects()
        {
            if (report.Dictionary?.BusinessObjects == null)
                return;

            // One visited set is shared across the whole tree, so each business object instance is
            // processed once even if it appears under several parents or refers back to an
            // ancestor.
            AddBusinessObjectsRecursive(report.Dictionary.BusinessObjects, null, StiCompletionIcons.BusinessObject(),
                new HashSet<StiBusinessObject>());
        }

        private void AddBusinessObjectsRecursive(StiBusinessObjectsCollection objects, string parentPath, Image businessObjectImage,
            HashSet<StiBusinessObject> visited)
        {
            if (objects == null)
                return;

            foreach (StiBusinessObject businessObject in objects)
            {
                // visited.Add returns false for an instance seen before. That skips it here and
                // also ends recursion on cycles.
                if (businessObject == null || string.IsNullOrEmpty(businessObject.Name) || !visited.Add(businessObject))
                    continue;

                // Paths are built from names, such as "Company" at the top level, then
                // "Company.Departments", then "Company.Departments.Employees".
                var path = parentPath == null ? businessObject.Name : parentPath + "." + businessObject.Name;

                // Only top-level objects are offered as roots. Nested ones are reached through
                // their parent's member list.
                if (parentPath == null)
                {
                    cachedBusinessObjects.Add(new StiCompletionItem(businessObject.Name, businessObject.Name,
                        StiCompletionItemKind.Class, "Business Object: " + businessObject.Name, null, businessObjectImage,
                        false, StiCompletionCategory.BusinessObject));
                }

                cachedBusinessObjectsByPath[path] = businessObject;

                var children = businessObject.BusinessObjects;
                var items = new List<StiCompletionItem>();

                if (businessObject.Columns != null)
                {
                    foreach (StiDataColumn column in businessObject.Columns)
                    {
                        var typeName = StiTypeMembers.FriendlyTypeName(column.Type);

                        items.Add(new StiCompletionItem(column.Name, column.Name, StiCompletionItemKind.Property,
                            $"Column: {typeName} {path}.{column.Name}", typeName, StiCompletionIcons.Column(column),
                            false, StiCompletionCategory.None));
                    }
                }

                if (children != null)
                {
                    // Children are listed under their parent before recursion. A child already
                    // visited elsewhere still appears here but gets no path or member list of its
                    // own under this parent.
                    foreach (StiBusinessObject child in children)
                    {
                        if (child == null || string.IsNullOrEmpty(child.Name))
                            continue;

                        items.Add(new StiCompletionItem(child.Name, child.Name, StiCompletionItemKind.Class, "Business Object: " + path + "." + child.Name,
                            null, businessObjectImage, false, StiCompletionCategory.None));
                    }
                }

                cachedBusinessObjectMembers[path] = items;

                AddBusinessObjectsRecursive(children, path, businessObjectImage, visited);
            }
        }

        private void AddReportProperties()
        {
            var reportType = report.GetType();
            // DeclaredOnly limits the members to those declared on the runtime report type itself,
            // not those inherited from its base classes.
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            var image = StiCompletionIcons.Property();

            foreach (var property in reportType.GetProperties(flags).OrderBy(p => p.Name))
            {
                // Collection-typed properties are left out of the report member list.
                if (IsCollectionType(property.PropertyType))
                    continue;

                var typeName = StiTypeMembers.FriendlyTypeName(property.PropertyType);
                var description = typeName + " " + property.Name;

                cachedReportMembers.Add(new StiCompletionItem(property.Name, property.Name, StiCompletionItemKind.Property,
                    StiTypeMembers.AppendDescription(description, StiTypeMembers.GetMemberDescription(property)), typeName, image,
                    false, StiCompletionCategory.None));
            }
        }

        private void AddReportMethods()
        {
            var reportType = report.GetType();
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            var image = StiCompletionIcons.Method();

            // A method is dropped if its return type or any parameter type is a collection.
            // Accessors and other special-name methods are excluded by the Where.
            foreach (var method in reportType.GetMethods(flags).Where(m => !m.IsSpecialName).OrderBy(m => m.Name))
            {
                if (IsCollectionType(method.ReturnType))
                    continue;

                if (method.GetParameters().Any(p => IsCollectionType(p.ParameterType)))
                    continue;

                var returnTypeName = StiTypeMembers.FriendlyTypeName(method.ReturnType);
                var parameters = string.Join(", ", method.GetParameters().Select(p => StiTypeMembers.FriendlyTypeName(p.ParameterType) + " " + p.Name));
                var description = $"{returnTypeName} {method.Name}({parameters})";

                cachedReportMembers.Add(new StiCompletionItem(method.Name, method.Name, StiCompletionItemKind.Method,
                    StiTypeMembers.AppendDescription(description, StiTypeMembers.GetMemberDescription(method)), returnTypeName, image,
                    false, StiCompletionCategory.None));
            }
        }

        /// <summary>
        /// String is excluded first because it implements IEnumerable and would otherwise count as
        /// a collection. A null type counts as not a collection.
        /// </summary>
        private static bool IsCollectionType(Type type)
        {
            if (type == null)
                return false;

            if (type == typeof(string))
                return false;

            if (type.IsArray)
                return true;

            if (typeof(System.Collections.IEnumerable).IsAssignableFrom(type))
                return true;

            return false;
        }

        private void AddReportEvents()
        {
            var reportType = report.GetType();
            const BindingFlags flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
            var image = StiCompletionIcons.Event();

            foreach (var evt in reportType.GetEvents(flags).OrderBy(e => e.Name))
            {
                // A null handler type is shown as "EventHandler" so that the description is always
                // complete.
                var handlerType = evt.EventHandlerType != null ? StiTypeMembers.FriendlyTypeName(evt.EventHandlerType) : "EventHandler";

                var description = "event " + handlerType + " " + evt.Name;

                cachedReportMembers.Add(new StiCompletionItem(evt.Name, evt.Name, StiCompletionItemKind.Event,
                    StiTypeMembers.AppendDescription(description, StiTypeMembers.GetMemberDescription(evt)), null, image,
                    false, StiCompletionCategory.None));
            }
        }

        private void AddUserFunctions()
        {
            if (report.Dictionary?.UserFunctions == null)
                return;

            var image = StiCompletionIcons.UserFunction();

            foreach (StiUserFunction function in report.Dictionary.UserFunctions)
            {
                if (string.IsNullOrEmpty(function.Name))
                    continue;

                var returnType = function.ReturnType.ToString();
                var parameters = BuildUserFunctionParameters(function);
                var signature = $"{returnType} {function.Name}({parameters})";
                // The function's description, when present, goes on a second line under the
                // signature, for example "Decimal Tax(Decimal amount)" followed by its text.
                var description = string.IsNullOrEmpty(function.Description) ? signature : signature + Environment.NewLine + function.Description;

                cachedUserFunctions.Add(new StiCompletionItem(function.Name, function.Name, StiCompletionItemKind.Function,
                    description, returnType, image, false, StiCompletionCategory.UserFunction));
            }
        }

        /// <summary>
        /// Produces "Type Name" pairs joined by ", ". No arguments, or a null argument list, give
        /// an empty string, so the signature ends in "()".
        /// </summary>
        private static string BuildUserFunctionParameters(StiUserFunction function)
        {
            if (function.Arguments == null || function.Arguments.Count == 0)
                return string.Empty;

            var parameters = new List<string>(function.Arguments.Count);

            foreach (StiUserFunctionArgumentValue argument in function.Arguments)
                parameters.Add($"{argument.Type} {argument.Name}");

            return string.Join(", ", parameters);
        }

        private void AddComponents()
        {
            var components = report.GetComponents();

            if (components == null)
                return;

            // The designer is needed only for toolbox images. Without a designer of this type,
            // components are listed with no image.
            var designer = report.Designer as StiDesignerControl;

            foreach (StiComponent component in components)
            {
                if (string.IsNullOrEmpty(component.Name))
                    continue;

                var type = component.GetType().Name;
                Image image = null;

                if (designer != null)
                {
                    // A failed image lookup is ignored and leaves the image null, so one component
                    // cannot stop the rest from being listed.
                    try
                    {
                        image = StiToolboxImageHelper.GetToolBoxImageType(designer, component.GetType());
                    }
                    catch
                    {
                    }
                }

                cachedComponents.Add(new StiCompletionItem(component.Name, component.Name,
                    StiCompletionItemKind.Field, type + ": " + component.Name, type, image, false, StiCompletionCategory.None));

                // Keyed by component name. A later component with the same name replaces the type
                // recorded for an earlier one, although both stay in the list.
                cachedComponentTypes[component.Name] = component.GetType();
            }
        }

        private void AddResources()
        {
            if (report.Dictionary?.Resources == null)
                return;

            foreach (StiResource resource in report.Dictionary.Resources)
            {
                if (string.IsNullOrEmpty(resource.Name))
                    continue;

                var typeName = resource.Type.ToString();
                var description = "Resource: " + typeName + " " + resource.Name;
                var alias = "resource://" + resource.Name;

                cachedResources.Add(new StiCompletionItem(resource.Name, alias, StiCompletionItemKind.Variable,
                    description, typeName, StiCompletionIcons.Resource(resource), false, StiCompletionCategory.Resource));
            }
        }
        #endregion Methods

        #region Constructors
        public StiReportCodeContext()
        {
        }

        /// <summary>
        /// The field is set directly without calling Invalidate. This is harmless here, because the
        /// caches start out null and the first query builds them.
        /// </summary>
        public StiReportCodeContext(StiReport report)
        {
            this.report = report;
        }
        #endregion Constructors
    }
}
