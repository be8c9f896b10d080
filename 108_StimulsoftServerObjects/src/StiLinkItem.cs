/*
 * Item that points at another item by key, with a content category that defaults to Uncategorized.
 */
using Stimulsoft.Base;
using System.Collections.Generic;
using System.ComponentModel;

namespace Stimulsoft.Server.Objects
{
    public class StiLinkItem : StiItem
    {
        public override StiItemIdent Ident => StiItemIdent.LinkItem;

        [DefaultValue(null)]
        public string ItemKey { get; set; }

        [DefaultValue(StiItemContentType.Uncategorized)]
        public StiItemContentType ContentType { get; set; } = StiItemContentType.Uncategorized;

        /// <summary>
        /// The target key is reported as used only when StiKeyHelper.IsKey accepts it.
        /// </summary>
        public override List<string> GetUsed()
        {
            var used = base.GetUsed();

            if (StiKeyHelper.IsKey(ItemKey))
                used.Add(ItemKey);

            return used;
        }
    }
}
