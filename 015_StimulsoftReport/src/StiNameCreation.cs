using System;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report
{
    /// <summary>
    /// Makes the names of new objects of a report: a base name (localized or not, as the designer
    /// options say) followed by the first number that no other object of the report has.
    /// </summary>
    public static class StiNameCreation
    {
        #region Methods.Names
        /// <summary>
        /// Returns the base name of a new object: its localized name when the report generates
        /// localized names, else the default name.
        /// </summary>
        public static string GenerateName(StiReport report, string localizedName, string defaultName)
        {
            var useLocalized = report?.Info != null && report.Info.GenerateLocalizedName && !string.IsNullOrEmpty(localizedName);
            return StiNameValidator.CorrectName(useLocalized ? localizedName : defaultName);
        }

        /// <summary>
        /// Returns the base name of a new object of the type: the name of the type without its Sti prefix.
        /// </summary>
        public static string GenerateName(StiReport report, string localizedName, Type type)
        {
            var name = type.Name;
            if (name.StartsWith("Sti", StringComparison.Ordinal) && name.Length > 3) name = name.Substring(3);
            return GenerateName(report, localizedName, name);
        }

        /// <summary>
        /// Returns the base name of a new component: its localized name or the name of its type.
        /// </summary>
        public static string GenerateName(StiComponent component)
        {
            var type = component.GetType();
            return GenerateName(component.Report, StiLocalization.Get("Components", type.Name), type);
        }

        /// <summary>
        /// Returns the base name followed by the first number no object of the report is named with.
        /// </summary>
        public static string CreateName(StiReport report, string baseName)
        {
            return CreateName(report, baseName, true, true, true);
        }

        /// <summary>
        /// Returns a name for a new object. Without addOne the base name itself is taken when it is
        /// free; with removeIncorrectSymbols the symbols an identifier cannot hold are taken out;
        /// with checkReport the names of the report are checked, else the first number is taken.
        /// </summary>
        public static string CreateName(StiReport report, string baseName, bool addOne, bool removeIncorrectSymbols, bool checkReport)
        {
            var name = removeIncorrectSymbols ? StiNameValidator.CorrectName(baseName ?? string.Empty) : baseName ?? string.Empty;
            if (!addOne && (!checkReport || !Exists(report, name))) return name;

            for (var index = 1; ; index++)
            {
                var candidate = name + index;
                if (!checkReport || !Exists(report, candidate)) return candidate;
            }
        }

        /// <summary>
        /// Returns whether an object of the report (a page, a component, a data source, a relation,
        /// a variable, a business object, a resource, a connection or a function) has the name.
        /// </summary>
        public static bool Exists(StiReport report, string name)
        {
            if (report == null || string.IsNullOrEmpty(name)) return false;

            if (report.GetComponents().Cast<StiComponent>().Any(c => c.Name == name)) return true;
            if (report.Pages.Cast<StiPage>().Any(p => p.Name == name)) return true;

            var dictionary = report.Dictionary;
            if (dictionary == null) return false;

            return dictionary.DataSources.Cast<StiDataSource>().Any(d => d.Name == name) ||
                   dictionary.Relations.Cast<StiDataRelation>().Any(r => r.Name == name) ||
                   dictionary.Variables.Cast<StiVariable>().Any(v => v.Name == name) ||
                   dictionary.BusinessObjects.Cast<StiBusinessObject>().Any(b => b.Name == name) ||
                   IsResourceNameExists(report, name) ||
                   IsConnectionNameExists(report, name) ||
                   dictionary.UserFunctions.Cast<StiUserFunction>().Any(f => f.Name == name);
        }

        /// <summary>
        /// Returns true when no object of the report but the checked one has the name; otherwise false, and with
        /// showMessage a message tells that an object of that kind (objectTypeName) with the name exists.
        /// </summary>
        public static bool CheckName(object checkedObject, StiReport report, string name, string objectTypeName, bool showMessage)
        {
            if (checkedObject is StiComponent component && component.Name == name) return true;
            if (checkedObject is StiDataSource dataSource && dataSource.Name == name) return true;
            if (checkedObject is StiVariable variable && variable.Name == name) return true;
            if (checkedObject is StiBusinessObject businessObject && businessObject.Name == name) return true;
            if (checkedObject is StiDataRelation relation && relation.Name == name) return true;

            if (!Exists(report, name)) return true;

            if (showMessage)
                System.Windows.Forms.MessageBox.Show(string.Format(StiLocalization.Get("Errors", "NameExists"), objectTypeName));

            return false;
        }

        /// <summary>
        /// Returns the name of a new column of the data source: the given name when no column of the
        /// source has it, else the name with the first free number ("Column1" when none is given).
        /// </summary>
        public static string CreateColumnName(StiDataSource dataSource, string baseName = null)
        {
            var name = StiNameValidator.CorrectName(baseName ?? GenerateName(dataSource?.Dictionary?.Report, StiLocalization.Get("PropertyMain", "DataColumn"), "Column"));
            if (baseName != null && !dataSource.Columns.Contains(name)) return name;

            for (var index = 1; ; index++)
            {
                if (!dataSource.Columns.Contains(name + index)) return name + index;
            }
        }

        /// <summary>
        /// Returns the name of a new parameter of the SQL source: the given name when no parameter of the source has
        /// it, else the name with the first free number.
        /// </summary>
        public static string CreateParameterName(StiSqlSource sqlSource, string baseName)
        {
            var name = StiNameValidator.CorrectName(baseName);
            if (!sqlSource.Parameters.Contains(name)) return name;

            for (var index = 1; ; index++)
            {
                if (!sqlSource.Parameters.Contains(name + index)) return name + index;
            }
        }

        /// <summary>
        /// Returns the name of a new relation of the report.
        /// </summary>
        public static string CreateRelationName(StiReport report)
        {
            return CreateName(report, GenerateName(report, StiLocalization.Get("PropertyMain", "DataRelation"), "Relation"));
        }

        /// <summary>
        /// Returns the name of a new variable: the given name when it is free, else with a number.
        /// </summary>
        public static string CreateVariableName(StiReport report, string baseName)
        {
            return CreateNewName(report, baseName, StiLocalization.Get("PropertyMain", "Variable"), "Variable");
        }

        /// <summary>
        /// Returns the name of a new category of variables, which no category of the report has.
        /// </summary>
        public static string CreateCategoryOfVariableName(StiReport report, string baseName)
        {
            var name = baseName ?? GenerateName(report, StiLocalization.Get("PropertyMain", "Category"), "Category");
            bool Taken(string n) => report.Dictionary.Variables.Cast<StiVariable>().Any(v => v.Category == n);

            if (baseName != null && !Taken(name)) return name;

            for (var index = 1; ; index++)
            {
                if (!Taken(name + index)) return name + index;
            }
        }

        /// <summary>
        /// Returns the name of a new resource: the given name when it is free, else with a number.
        /// </summary>
        public static string CreateResourceName(StiReport report, string baseName)
        {
            return CreateNewName(report, baseName, StiLocalization.Get("PropertyMain", "Resource"), "Resource");
        }

        /// <summary>
        /// Returns the name of a new function of the report: the given name when it is free, else with a number.
        /// </summary>
        public static string CreateUserFunctionName(StiReport report, string baseName)
        {
            return CreateNewName(report, baseName, StiLocalization.Get("PropertyMain", "Function"), "Function");
        }

        /// <summary>
        /// Returns the name of a new connection: the given name when no connection of the report has it, else the
        /// name with the first free number.
        /// </summary>
        public static string CreateConnectionName(StiReport report, string baseName)
        {
            var name = string.IsNullOrEmpty(baseName) ? "Connection" : baseName;
            if (!IsConnectionNameExists(report, name)) return name;

            for (var index = 1; ; index++)
            {
                if (!IsConnectionNameExists(report, name + index)) return name + index;
            }
        }

        /// <summary>
        /// Returns the name of the data sources of a new connection (an apps database lists its tables under it): the
        /// given name when it is free, else with a number.
        /// </summary>
        public static string CreateDataSourcesName(StiReport report, string baseName)
        {
            return CreateNewName(report, baseName, StiLocalization.Get("PropertyMain", "DataSource"), "DataSource");
        }

        private static string CreateNewName(StiReport report, string baseName, string localizedName, string defaultName)
        {
            return baseName != null
                ? CreateName(report, baseName, false, true, true)
                : CreateName(report, GenerateName(report, localizedName, defaultName));
        }

        /// <summary>
        /// Returns whether a resource of the report has the name.
        /// </summary>
        public static bool IsResourceNameExists(StiReport report, string name)
        {
            return report?.Dictionary?.Resources != null && report.Dictionary.Resources.Cast<StiResource>().Any(r => r.Name == name);
        }

        /// <summary>
        /// Returns whether a connection of the report has the name.
        /// </summary>
        public static bool IsConnectionNameExists(StiReport report, string name)
        {
            return report?.Dictionary?.Databases != null && report.Dictionary.Databases.Cast<PriviVel>().Any(d => d.Name == name);
        }

        /// <summary>
        /// Returns whether the name is a valid identifier that no other object of the report has.
        /// </summary>
        public static bool IsValidName(StiReport report, string name)
        {
            return !string.IsNullOrEmpty(name) && StiNameValidator.CorrectName(name) == name && !Exists(report, name);
        }
        #endregion
    }
}
