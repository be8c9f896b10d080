/*
 * Filters the data adapters offered in the designer. When an account is signed in and the designer
 * runs as BI Creator, adapters of the business object, DataTable, DataView and user types are
 * removed. In every other case the list passed in is returned as it is. The list of hidden types
 * is built on first use and then reused.
 */
using Stimulsoft.Report.Dictionary;
using System.Collections.Generic;
using System.Linq;

namespace Stimulsoft.Report.Design
{
    internal class StiDesignerSpecificationHelper
    {
        /// <summary>
        /// Cache for the hidden adapter types, filled on the first read of CreatorHideDatabase.
        /// </summary>
        private static List<System.Type> creatorHideDatabase;

        public static List<System.Type> CreatorHideDatabase
        {
            get
            {
                if (creatorHideDatabase == null)
                {
                    var hideDataadapters = new List<System.Type>();
                    hideDataadapters.Add(typeof(StiBusinessObjectAdapterService));
                    hideDataadapters.Add(typeof(StiDataTableAdapterService));
                    hideDataadapters.Add(typeof(StiDataViewAdapterService));
                    hideDataadapters.Add(typeof(StiUserAdapterService));
                    creatorHideDatabase = hideDataadapters;
                }
                return creatorHideDatabase;
            }
        }

        /// <summary>
        /// Проверяет адаптеры, которое при определенной авторизации поьзователя - мы должны скрывать, даже в списке добавить
        /// </summary>
        public static List<StiDataAdapterService> CheckShowDatabases(List<StiDataAdapterService> mainList)
        {
            if (Base.Server.StiAccountSettings.CurrentAccount == null)
                return mainList;

            if (StiOptions.Designer.IsBICreatorDesigner)
            {
                // Matching is on the exact runtime type, so subclasses of the listed adapters
                // stay. This path returns a new list, while the others return the same instance
                // they received.
                var list = mainList.Where(x => !CreatorHideDatabase.Contains(x.GetType())).ToList();
                return list;
            }

            return mainList;
        }
    }
}
