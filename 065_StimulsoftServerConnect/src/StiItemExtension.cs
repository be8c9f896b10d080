using System.Threading.Tasks;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Connect
{
    /// <summary>
    /// Static class for Extension Methods for <see cref="Objects.StiItem"/> type of object.
    /// </summary>
    public static class StiItemExtension
    {
        #region Connection

        /// <summary>
        /// Returns the configured conection object for the current item.
        /// </summary>
        /// <param name="item">Item object.</param>
        /// <returns>Returns the connection object.</returns>
        public static StiServerConnection Connection(this StiItem item)
        {
            // The item is resolved through the connection it was kept with; items never passed to
            // Keep have no connection to return.
            return StiServerConnection.GetConnection(item);
        }
        #endregion

        #region AccountConnection

        /// <summary>
        /// Returns the account conection object for the current item.
        /// </summary>
        /// <param name="item">Item object.</param>
        /// <returns>Returns the account connection object.</returns>
        public static StiAccountConnection AccountConnection(this StiItem item)
        {
            // This shares the lookup with Connection() and returns its Accounts part.
            return StiServerConnection.GetConnection(item).Accounts;
        }
        #endregion

        #region DeleteAsync

        /// <summary>
        /// Deletes item from database by key. This item will get into recycle bin.
        /// </summary>
        /// <param name="item">Item object.</param>
        /// <param name="allowMoveToRecycleBin">Indicates whether item should be moved to recycle bin. <see langword="true"/> is moved to recycle bin, <see langword="false"/> not moved.</param>
        /// <param name="allowSkipUndeletable">Indicates that the operation will be continued even if some items could not be deleted. <see langword="true"/> is forced shipping deletion. <see langword="false"/> lock the deletion of the item when it can not be deleted.</param>
        public static Task DeleteAsync(this StiItem item, bool allowMoveToRecycleBin = true, bool allowSkipUndeletable = false)
        {
            // Unlike Delete, this skips CheckIsStored and leaves IsStored unchanged, so the item
            // still looks stored after an async delete.
            return item.Connection().Items.DeleteByKeyAsync(item.Key, allowMoveToRecycleBin, allowSkipUndeletable);
        }
        #endregion

        #region Delete

        /// <summary>
        /// Deletes item from database by key. This item will get into recycle bin.
        /// </summary>
        /// <param name="item">Item object.</param>
        /// <param name="allowMoveToRecycleBin">Indicates whether item should be moved to recycle bin. <see langword="true"/> is moved to recycle bin, <see langword="false"/> not moved.</param>
        /// <param name="allowSkipUndeletable">Indicates that the operation will be continued even if some items could not be deleted. <see langword="true"/> is forced shipping deletion. <see langword="false"/> lock the deletion of the item when it can not be deleted.</param>
        public static void Delete(this StiItem item, bool allowMoveToRecycleBin = true, bool allowSkipUndeletable = false)
        {
            // This stops deletion of an item that was never saved or was already deleted, before
            // any server call is made.
            item.CheckIsStored();

            item.Connection().Items.DeleteByKey(item.Key, allowMoveToRecycleBin, allowSkipUndeletable);

            // Clearing the flag makes a later Save treat the item as new, with SaveEmptyResources
            // true, and makes Refresh or a second Delete fail the stored check.
            item.IsStored = false;
        }
        #endregion

        #region RefreshAsync

        /// <summary>
        /// Refreshes item properties and info by object key.
        /// </summary>
        /// <param name="item">Item object.</param>
        /// <returns>Returns item object.</returns>
        public static async Task<StiItem> RefreshAsync(this StiItem item)
        {
            var result = await Task.Run(() => Refresh(item));
            return result;
        }
        #endregion

        #region Refresh

        /// <summary>
        /// Refreshes item properties and info by object key.
        /// </summary>
        /// <param name="item">Item object.</param>
        /// <returns>Returns item object.</returns>
        public static StiItem Refresh(this StiItem item)
        {
            item.CheckIsStored();

            // The server copy is fetched by key, so the local item keeps its object identity while
            // its contents are overwritten.
            var serverItem = item.Connection().Items.GetByKey(item.Key);
            // A missing server item is reported as NullReferenceException with a message, not as a
            // null return.
            if (serverItem == null) throw new System.NullReferenceException("This item is not found on the server!");

            // The server copy is turned into a string and loaded back into this instance, so
            // references the caller holds see the refreshed values.
            string itemJSON = serverItem.SaveToString();

            item.LoadFromString(itemJSON);

            return item;
        }
        #endregion

        #region SaveAsync

        /// <summary>
        /// Saves item to database.
        /// </summary>
        /// <param name="item">Item object.</param>
        /// <returns>Returns item object.</returns>
        public static async Task<StiItem> SaveAsync(this StiItem item)
        {
            var result = await Task.Run(() => Save(item));
            return result;
        }
        #endregion

        #region Save

        /// <summary>
        /// Saves item to database.
        /// </summary>
        /// <param name="item">Item object.</param>
        /// <returns>Returns item object.</returns>
        public static StiItem Save(this StiItem item)
        {
            var command = new Objects.StiItemCommands.Save()
            {
                SaveEmptyResources = !item.IsStored.GetValueOrDefault(false),
                Items = item.ToItems()
            };

            item.Connection().RunCommand(command);

            // This is set only after RunCommand returns without throwing.
            item.IsStored = true;

            return item;
        }
        #endregion

        #region SendByEmailAsync

        /// <summary>
        /// Sends this item to email messages with attachment. Supports sending one item.
        /// </summary>
        /// <param name="item">Item object.</param>
        /// <param name="to">Email or list of emails separated by comma.</param>
        /// <param name="subject">Subject of message.</param>
        /// <param name="message">Message Text of message.</param>
        public static async Task<StiItem> SendByEmailAsync(this StiItem item, string to, string subject, string message)
        {
            var result = await Task.Run(() => SendByEmail(item, to, subject, message));
            return result;
        }
        #endregion

        #region SendByEmail

        /// <summary>
        /// Sends this item to email messages with attachment. Supports sending one item.
        /// </summary>
        /// <param name="item">Item object.</param>
        /// <param name="to">Email or list of emails separated by comma.</param>
        /// <param name="subject">Subject of message.</param>
        /// <param name="message">Message Text of message.</param>
        public static StiItem SendByEmail(this StiItem item, string to, string subject, string message)
        {
            // The whole to string becomes one list entry, so a comma-separated list is passed
            // through as a single recipient string. Only this item is attached.
            var command = new Objects.StiItemCommands.SendByEmail() { To = new System.Collections.Generic.List<string>() { to }, Subject = subject, Message = message, AttachedItemKeys = new System.Collections.Generic.List<string>() { item.Key } };
            item.Connection().RunCommand(command);

            // After a send the item is marked stored even though nothing was saved here, so a
            // later Save sends SaveEmptyResources as false.
            item.IsStored = true;

            return item;
        }
        #endregion

        #region SetName

        /// <summary>
        /// Sets the name of the item.
        /// </summary>
        /// <param name="item">Item object.</param>
        /// <param name="name">Name.</param>
        /// <returns>Item object.</returns>
        public static StiItem SetName(this StiItem item, string name)
        {
            // This changes the local name only; the server keeps the old name until Save is
            // called.
            item.Name = name;
            return item;
        }
        #endregion
    }
}
