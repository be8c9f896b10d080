/*
 * Maps an item identifier to a new, empty StiItem subclass. The string overload turns a name such
 * as "FolderItem" into a StiItemIdent, returning null for blank or unparsable names, then defers
 * to the enum overload, whose switch holds the mapping from identifier to concrete class.
 * StiItemJsonConverter calls the string overload to pick a type before the serializer fills in
 * properties, so a JSON item can be read only if its identifier has a case here.
 */
using System;
using System.Collections;

namespace Stimulsoft.Server.Objects
{
    internal static class StiItemCreator
    {
        /// <summary>
        /// Null, empty or unparsable names return null. A name that parses but has no case below
        /// still reaches the default branch and throws.
        /// </summary>
        public static StiItem New(string identName)
        {
            if (string.IsNullOrEmpty(identName))
                return null;

            // Parsing ignores case, so "folderitem" and "FolderItem" both give
            // StiItemIdent.FolderItem. Enum.TryParse also accepts numeric text, so "5" parses even
            // when no named member has that value.
            if (!Enum.TryParse(identName, true, out StiItemIdent ident))
                return null;

            return New(ident);
        }

        /// <summary>
        /// Returns a newly constructed object on every call, never a shared one; the caller owns it
        /// and may populate it.
        /// </summary>
        public static StiItem New(StiItemIdent ident)
        {
            // Nineteen identifiers have cases. The region blocks only group them by area and do
            // not affect dispatch.
            switch (ident)
            {
                #region Calendar

                case StiItemIdent.CalendarItem:
                    return new StiCalendarItem();

                #endregion

                #region ContactList

                case StiItemIdent.ContactListItem:
                    return new StiContactListItem();

                #endregion

                #region Dashboard

                case StiItemIdent.DashboardItem:
                    return new StiDashboardItem();

                #endregion

                #region File

                case StiItemIdent.CloudFileItem:
                    return new StiCloudFileItem();

                case StiItemIdent.CloudStorageItem:
                    return new StiCloudStorageItem();

                #endregion

                #region Data

                case StiItemIdent.DataQueryItem:
                    return new StiDataQueryItem();

                case StiItemIdent.DataSnapshotItem:
                    return new StiDataSnapshotItem();

                case StiItemIdent.DataRelationItem:
                    return new StiDataRelationItem();

                case StiItemIdent.DataSourceItem:
                    return new StiDataSourceItem();

                case StiItemIdent.DataTableItem:
                    return new StiDataTableItem();

                case StiItemIdent.ExcelTableItem:
                    return new StiExcelTableItem();
                #endregion

                #region FileStorage

                case StiItemIdent.FileStorageItem:
                    return new StiFileStorageItem();

                #endregion

                #region Folder

                case StiItemIdent.FileItem:
                    return new StiFileItem();

                case StiItemIdent.FolderItem:
                    return new StiFolderItem();

                #endregion  

                #region Report

                case StiItemIdent.ReportSnapshotItem:
                    return new StiReportSnapshotItem();

                case StiItemIdent.ReportTemplateItem:
                    return new StiReportTemplateItem();

                #endregion

                #region Item

                case StiItemIdent.LinkItem:
                    return new StiLinkItem();

                #endregion

                #region Mailing

                case StiItemIdent.MailingItem:
                    return new StiMailingItem();

                #endregion

                #region Scheduler

                case StiItemIdent.SchedulerItem:
                    return new StiSchedulerItem();

                #endregion

                default:
                    // Any StiItemIdent value without a case, including an undefined numeric value
                    // that TryParse let through, ends here as an exception instead of a null.
                    throw StiNotRecognizedException.Get(ident);
            }
        }

        private static string GetName(StiItemIdent ident)
        {
            return Enum.GetName(typeof(StiItemIdent), ident);
        }

        private static StiItem CreateItem(StiItemIdent ident, string assemblyName)
        {
            var type = typeToItemType[ident] as Type;

            if (type == null)
            {
                var assembly = Base.StiAssemblyFinder.GetAssembly($"{assemblyName}.dll", true);
                if (assembly == null) throw new StiAssemblyNotFoundException(assemblyName);

                var typeName = $"{assemblyName}.Sti{GetName(ident)}";
                type = assembly.GetType(typeName);
                if (type == null) throw new StiTypeNotFoundException(typeName);

                typeToItemType[ident] = type;
            }

            var item = Base.StiActivator.CreateObject(type) as StiItem;
            if (item == null) throw StiNotRecognizedException.Get(ident);

            return item;
        }

        #region Fields

        private static Hashtable typeToItemType = new Hashtable();

        #endregion
    }
}
