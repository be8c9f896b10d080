/*
 * Copies a data source into the second report together with the database it reads from. Invoke
 * clones the source and derives a database name from its NameInSource property. It finds that
 * database in report1 and adds a clone to report2 only when report2 has no database of the same
 * name and type.
 */
#region Using
using System.ComponentModel;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Helper;
using Stimulsoft.Report.Dictionary;
#endregion Using

namespace Stimulsoft.Report.Compare
{
	public class StiCopyDataSourceAction : StiAction
	{
		#region Methods.StiAction
		public override string Name
		{
			get
			{
				return StiLocalizationExt.Get("ReportComparer", "Copy");
			}
		}

		public override string Description
		{
			get
			{
				return StiLocalizationExt.Get("ReportComparer", "StiCopyDataSourceActionDescription");
			}
		}
        #endregion

        #region Methods.
        /// <summary>
        /// Reads NameInSource by property name through TypeDescriptor, so any data source type that
        /// exposes it works; returns null when no such property exists or its value is not a
        /// string.
        /// </summary>
        private static string GetNameInSource(object dataSource)
        {
            foreach (PropertyDescriptor descriptor in TypeDescriptor.GetProperties(dataSource))
            {
                if (descriptor.Name == "NameInSource")
                {
                    return descriptor.GetValue(dataSource) as string;
                }
            }

            return null;
        }

        private static PriviVel GetDatabase(string name, StiReport report)
        {
            foreach (PriviVel db in report.Dictionary.Databases)
            {
                if (db.Name == name)
                    return db;
            }

            return null;
        }

        /// <summary>
        /// Requires both the name and the exact runtime type to match.
        /// </summary>
        private bool MatchDatabase(PriviVel database, StiReport report)
        {
            foreach (PriviVel db in report.Dictionary.Databases)
            {
                if ((database.Name == db.Name) && (database.GetType() == db.GetType()))
                    return true;
            }

            return false;
        }
        #endregion
		
	    public override void Invoke(StiReport report1, object element1, StiReport report2, object element2)
		{
			base.Invoke(report1, element1, report2, element2);

			StiDataSource sourceElement = (StiDataSource)element1;
			StiDataSource destElement = (StiDataSource)sourceElement.Clone();

            string nameInSource = GetNameInSource(sourceElement);
            // The database name is the text before the first dot: for Main.Orders it is Main.
            // Without a dot, the whole value is used, and a null NameInSource gives a null name.
            int dotIndex = nameInSource != null ? nameInSource.IndexOf(".") : -1;
            string databaseName = dotIndex >= 0 ? nameInSource.Substring(0, dotIndex) : nameInSource;

            PriviVel sourceDb = GetDatabase(databaseName, report1);

            // When report1 has no database by that name, only the data source is copied.
            if (sourceDb != null && !MatchDatabase(sourceDb, report2))
            {
                PriviVel destDb = sourceDb.Clone() as PriviVel;
                report2.Dictionary.Databases.Add(destDb);
            }

			report2.Dictionary.DataSources.Add(destElement);
		}
	}
}
