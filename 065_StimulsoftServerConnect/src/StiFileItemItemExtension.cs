/*
 * Creates a data table item under a stored file item that can serve as a data source. The table
 * sits in the file item's folder and in the account connection's current workspace. The new item
 * is passed to the connection's Keep and is not saved here.
 */
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Connect
{
    public static class StiFileItemItemExtension
    {
        #region SqlAdapterItem
        /// <summary>
        /// Create a new data table item.
        /// </summary>
        public static StiDataTableItem NewTable(this StiFileItem fileItem, string name, string nameInSource = null)
        {
            // A missing source name defaults to the display name, so NewTable("Orders") gets
            // NameInSource "Orders".
            if (nameInSource == null)
                nameInSource = name;

            fileItem.CheckIsStored();
            if (!fileItem.IsDataSource)
                throw new StiNotSupportedException("This item cannot be used as data source!");

            StiDataTableItem tableItem = new StiDataTableItem
            {
                NameInSource = nameInSource,
                FolderKey = fileItem.Key,
                Name = name,
                WorkspaceKey = fileItem.AccountConnection().Workspaces.Current.Key
            };

            fileItem.Connection().Keep(tableItem);

            return tableItem;
        }
        #endregion
    }
}
