/*
 * Carries the outcome of deleting an item. Factory methods build either a success, optionally tied
 * to a workspace key, or a failure whose notice comes from a list of used items, a given notice or
 * an exception. Only the used-items failure fills a list, and the other lists stay null until a
 * caller sets them.
 */
using System.Collections.Generic;
using System.Text;
using Stimulsoft.Base;

namespace Stimulsoft.Server.Objects
{
    internal class StiDeleteItemResult : StiItemResult
    {
        #region Properties
        public List<string> DeletedItems { get; set; }

        public List<StiItem> MovedToRecycleBinItems { get; set; }

        public List<StiItem> UsedItems { get; set; }

        public List<StiItem> ChangedFolders { get; set; }
        #endregion Properties

        #region Methods
        internal static StiDeleteItemResult MakeFine()
        {
            return new StiDeleteItemResult
            {
                ResultSuccess = true
            };
        }

        /// <summary>
        /// Joins the item names with a comma and a space; for example, items named A, B and C give
        /// "A, B, C", which is wrapped in a UsedResource notice. An empty list yields an empty name
        /// string, and a null list throws.
        /// </summary>
        internal static StiDeleteItemResult MakeWrong(List<StiItem> usedItems)
        {
            var sb = new StringBuilder();
            usedItems.ForEach(item =>
            {
                // The first name is appended bare, so the text carries no leading separator.
                if (sb.Length == 0)
                    sb = sb.Append(item.Name);
                else
                    sb = sb.AppendFormat(", {0}", item.Name);
            });

            var notice = StiNotice.Create(StiNoticeIdent.UsedResource, sb.ToString());

            return new StiDeleteItemResult
            {
                ResultSuccess = false,
                ResultNotice = notice,
                UsedItems = usedItems
            };
        }
        #endregion


        internal static StiDeleteItemResult MakeFine(string workspaceKey)
        {
            return new StiDeleteItemResult
            {
                ResultSuccess = true,
                WorkspaceKey = workspaceKey
            };
        }

        internal static StiDeleteItemResult MakeWrong(StiNotice notice)
        {
            return new StiDeleteItemResult
            {
                ResultSuccess = false,
                ResultNotice = notice
            };
        }

        internal static StiDeleteItemResult MakeWrong(System.Exception exception)
        {
            return new StiDeleteItemResult
            {
                ResultSuccess = false,
                ResultNotice = StiNotice.Create(exception)
            };
        }
    }
}
