/*
 * Trims the list of data adapter services offered for new databases. The business object, data
 * table, data view and user adapters are removed only when an account is signed in and the
 * designer runs in BI Creator mode; otherwise the same list instance is returned unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Base.Server;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.Design.Helpers
{
    internal class StiDesignerSpecificationHelper
    {
        static List<Type> creatorHideDatabase;

        public static List<Type> CreatorHideDatabase
        {
            get
            {
                // The type list is built on first access and cached in the static field for later
                // calls.
                if (creatorHideDatabase == null)
                {
                    var list = new List<Type> 
                    {
                        typeof(StiBusinessObjectAdapterService),
                        typeof(StiDataTableAdapterService),
                        typeof(StiDataViewAdapterService),
                        typeof(StiUserAdapterService)
                    };

                    creatorHideDatabase = list;
                }

                return creatorHideDatabase;
            }

        }

        public static List<StiDataAdapterService> CheckShowDatabases(List<StiDataAdapterService> mainList)
        {
            if (StiAccountSettings.CurrentAccount == null)
                return mainList;

            if (StiOptions.Designer.IsBICreatorDesigner)
            {
                return mainList.Where(x => !CreatorHideDatabase.Contains(x.GetType())).ToList();
            }

            return mainList;
        }
    }
}
