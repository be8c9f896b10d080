/*
 * Filters the data adapter services a designer may offer. When an account is signed in and the
 * designer runs in BI Creator mode, it drops four adapter types, read from a static list that is
 * built on first use.
 */
using System;
using System.Linq;
using Stimulsoft.Base.Server;
using System.Collections.Generic;
using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;

namespace Stimulsoft.Report.WpfDesign.Helpers
{
    internal class StiDesignerSpecificationHelper
    {
        /// <summary>
        /// Stays null until the first read of CreatorHideDatabase fills it.
        /// </summary>
        private static List<Type> creatorHideDatabase = null;
        public static List<Type> CreatorHideDatabase
        {
            get
            {
                // The list is built only once, and every later read returns that same instance, so
                // any change a caller makes to it alters the filter for all later calls.
                if (StiDesignerSpecificationHelper.creatorHideDatabase == null)
                {
                    var list = new List<Type>();
                    list.Add(typeof(StiBusinessObjectAdapterService));
                    list.Add(typeof(StiDataTableAdapterService));
                    list.Add(typeof(StiDataViewAdapterService));
                    list.Add(typeof(StiUserAdapterService));
                    StiDesignerSpecificationHelper.creatorHideDatabase = list;
                }
                return creatorHideDatabase;
            }
        }

        /// <summary>
        /// Returns mainList itself when no filter applies, and a new list otherwise. For example, a
        /// list holding a StiDataTableAdapterService and one adapter of another type comes back
        /// with only the other adapter.
        /// </summary>
        public static List<StiDataAdapterService> CheckShowDatabases(List<StiDataAdapterService> mainList)
        {
            if (StiAccountSettings.CurrentAccount == null) return mainList;

            if (Report.StiOptions.Designer.IsBICreatorDesigner)
            {
                // GetType matches the exact runtime type, so a subclass of a listed adapter is
                // kept.
                return mainList.Where(x => !CreatorHideDatabase.Contains(x.GetType())).ToList();
            }

            return mainList;
        }
    }
}
