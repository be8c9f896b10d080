using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Helpers
{
    /// <summary>
    /// Gives the dictionary of a new report what it takes from the report it replaces, as the designer's options say
    /// (StiOptions.Designer.NewReport): merged with the old dictionary, generated anew from the old report's data, or only
    /// the parts that the options allow.
    /// </summary>
    public static class StiDictionaryInitializer
    {
        #region Methods
        public static void Initialize(StiReport baseReport, StiReport report)
        {
            if (baseReport == null || report == null || baseReport == report) return;

            var oldDictionary = baseReport.Dictionary;
            var dictionary = report.Dictionary;

            switch (StiOptions.Designer.NewReport.DictionaryBehavior)
            {
                case StiNewReportDictionaryBehavior.MergeDictionary:
                    RegisterData(oldDictionary, dictionary);
                    foreach (PriviVel database in oldDictionary.Databases)
                        if (!dictionary.Databases.Contains(database.Name)) dictionary.Databases.Add(database);
                    foreach (StiDataSource dataSource in oldDictionary.DataSources)
                        if (!dictionary.DataSources.Contains(dataSource.Name)) dictionary.DataSources.Add(dataSource);
                    foreach (StiDataRelation relation in oldDictionary.Relations)
                        if (!dictionary.Relations.Contains(relation.Name)) dictionary.Relations.Add(relation);
                    foreach (StiVariable variable in oldDictionary.Variables)
                        if (!dictionary.Variables.Contains(variable.Name)) dictionary.Variables.Add(variable);
                    foreach (StiResource resource in oldDictionary.Resources)
                        if (!dictionary.Resources.Contains(resource.Name)) dictionary.Resources.Add(resource);
                    dictionary.Synchronize();
                    break;

                case StiNewReportDictionaryBehavior.NewDictionary:
                    RegisterData(oldDictionary, dictionary);
                    dictionary.Synchronize();
                    break;

                default:
                    if (StiOptions.Designer.NewReport.AllowRegisterDataStoreFromOldReportInNewReport)
                        RegisterData(oldDictionary, dictionary);
                    if (StiOptions.Designer.NewReport.AllowRegisterDatabasesFromOldReportInNewReport)
                        foreach (PriviVel database in oldDictionary.Databases) dictionary.Databases.Add(database);
                    if (StiOptions.Designer.NewReport.AllowRegisterDataSourcesFromOldReportInNewReport)
                        foreach (StiDataSource dataSource in oldDictionary.DataSources) dictionary.DataSources.Add(dataSource);
                    if (StiOptions.Designer.NewReport.AllowRegisterRelationsFromOldReportInNewReport)
                        foreach (StiDataRelation relation in oldDictionary.Relations) dictionary.Relations.Add(relation);
                    if (StiOptions.Designer.NewReport.AllowRegisterVariablesFromOldReportInNewReport)
                        foreach (StiVariable variable in oldDictionary.Variables) dictionary.Variables.Add(variable);
                    if (StiOptions.Designer.NewReport.AllowRegisterResourcesFromOldReportInNewReport)
                        foreach (StiResource resource in oldDictionary.Resources) dictionary.Resources.Add(resource);
                    if (StiOptions.Designer.NewReport.AllowRegisterRestrictionsFromOldReportInNewReport)
                        dictionary.Restrictions = oldDictionary.Restrictions;
                    break;
            }
        }

        private static void RegisterData(StiDictionary oldDictionary, StiDictionary dictionary)
        {
            foreach (StiData data in oldDictionary.DataStore)
                if (!dictionary.DataStore.Contains(data.Name)) dictionary.DataStore.Add(data);
        }
        #endregion
    }
}
