/*
 * Saves contact list items to the server. SaveAsync runs the blocking Save on a thread-pool thread
 * and returns the same instance.
 */
using Stimulsoft.Server.Objects;
using System.Threading.Tasks;

namespace Stimulsoft.Server.Connect
{
    public static class StiContactListItemExtension
    {
        #region Methods
        public static async Task<StiContactListItem> SaveAsync(this StiContactListItem item)
        {
            var resultItem = await Task.Run(() => item.Save());
            return resultItem;
        }

        public static StiContactListItem Save(this StiContactListItem item)
        {
            // Empty resources are saved only on a first save: an IsStored of null or false makes
            // SaveEmptyResources true.
            var command = new StiItemCommands.Save { SaveEmptyResources = !item.IsStored.GetValueOrDefault(false), Items = item.ToItems() };

            item.Connection().RunCommand(command);
            item.IsStored = true;
            return item;
        }
        #endregion
    }
}
