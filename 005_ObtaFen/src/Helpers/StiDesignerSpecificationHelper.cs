/*
 * Filters the data adapter services the designer offers. When a current account is set and the
 * designer runs in BI Creator mode, it removes the four adapter types held in a lazily built
 * static list. Otherwise the caller's list comes back unchanged.
 */
using Stimulsoft.Base.Server;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ObtaFen.Helpers
{
    internal class StiDesignerSpecificationHelper
    {
        #region Fields

        private static List<Type> creatorHideDatabase;

        #endregion Fields

        #region Properties

        public static List<Type> CreatorHideDatabase
        {
            get
            {
                // Built on first read and then reused by every later call.
                if (creatorHideDatabase == null)
                {
                    creatorHideDatabase = new List<Type>();
                    creatorHideDatabase.Add(typeof(StiBusinessObjectAdapterService));
                    creatorHideDatabase.Add(typeof(StiDataTableAdapterService));
                    creatorHideDatabase.Add(typeof(StiDataViewAdapterService));
                    creatorHideDatabase.Add(typeof(StiUserAdapterService));
                }
                return creatorHideDatabase;
            }
        }

        #endregion Properties        

        #region Methods

        public static List<StiDataAdapterService> CheckShowDatabases(List<StiDataAdapterService> mainList)
        {
            if (StiAccountSettings.CurrentAccount == null) return mainList;
            // Matches on exact runtime type, so subclasses of the listed adapters are kept. This
            // path returns a new list, while the other two return the caller's own list object.
            if (StiOptions.Designer.IsBICreatorDesigner) return mainList.Where(x => !CreatorHideDatabase.Contains(x.GetType())).ToList();

            return mainList;
        }
        #endregion
    }
}
