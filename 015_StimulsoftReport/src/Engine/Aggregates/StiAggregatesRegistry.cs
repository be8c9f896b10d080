/*
 * Tracks aggregate items and hooks them to the render events of the bands and pages they depend
 * on, so each running total is reset when its scope starts, fed one row at a time and then written
 * to its delayed text owners when the scope ends. Add records an item in several lookup indexes
 * and subscribes handlers, and the subscription sets make sure each band or page gets those
 * handlers only once. Each event handler finds its items through the sender and calls Reset,
 * StartRows, AccumulateCurrentRow or AssignDelayed on them. Clear detaches every handler and
 * empties all indexes; until it runs, the subscribed components keep referencing this registry's
 * handlers.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;


namespace Stimulsoft.Report.Engine.Aggregates
{
    #region StiAggregatesRegistry
    public class StiAggregatesRegistry
    {
        #region Methods
        /// <summary>
        /// Registers one item in every index and then subscribes it. Because itemsByCommand is
        /// assigned with the indexer, a later item with the same command replaces the earlier one
        /// there. The list indexes are not checked for duplicates, so adding the same item twice
        /// makes its row accumulation run twice.
        /// </summary>
        public void Add(StiAggregateItem item)
        {
            item.Registry = this;

            items.Add(item);
            itemsByCommand[item.Command] = item;

            AddToIndex(itemsByAggregate, item.Aggregate, item);
            AddToIndex(itemsByDataBand, item.DataBand, item);

            // The item is also filed under its AssignBy component so that GroupHeader_EndRender,
            // which searches itemsByAggregate, can find items whose group header is not their
            // aggregate. The inequality check keeps the item from being listed twice under one
            // key.
            if (item.AssignBy != null && item.AssignBy != item.Aggregate)
                AddToIndex(itemsByAggregate, item.AssignBy, item);

            Subscribe(item);
        }

        /// <summary>
        /// Returns null for a command that was never registered.
        /// </summary>
        public StiAggregateItem GetItem(StiParser.StiAsmCommand command)
        {
            return itemsByCommand.TryGetValue(command, out var item) ? item : null;
        }

        /// <summary>
        /// Returns the stored list itself rather than a copy, or null when the component has no
        /// items. Changing the returned list changes the index.
        /// </summary>
        public List<StiAggregateItem> GetItems(StiComponent aggregate)
        {
            return itemsByAggregate.TryGetValue(aggregate, out var items) ? items : null;
        }

        /// <summary>
        /// Handlers are detached before the subscription sets are cleared, because those sets are
        /// the only record of what was subscribed.
        /// </summary>
        public void Clear()
        {
            foreach (var band in dataBands)
            {
                band.Rendering -= DataBand_Rendering;
                band.BeginRender -= DataBand_BeginRender;
                band.EndRender -= DataBand_EndRender;
            }

            foreach (var groupHeader in groupHeaders)
            {
                groupHeader.BeginRender -= GroupHeader_BeginRender;
                groupHeader.EndRender -= GroupHeader_EndRender;
            }

            foreach (var page in pages)
            {
                page.BeforePrint -= Page_BeforePrint;
                page.AfterPrint -= Page_AfterPrint;
            }

            foreach (var page in columnPages)
            {
                page.ColumnBeginRender -= Page_ColumnBeginRender;
                page.ColumnEndRender -= Page_ColumnEndRender;
            }

            foreach (var master in masters)
                master.BeforePrint -= Master_BeforePrint;

            dataBands.Clear();
            groupHeaders.Clear();
            pages.Clear();
            columnPages.Clear();
            masters.Clear();

            items.Clear();
            itemsByCommand.Clear();
            itemsByAggregate.Clear();
            itemsByDataBand.Clear();
            itemsByPageName.Clear();
            itemsByMaster.Clear();
        }
        #endregion

        #region Subscribe
        private void Subscribe(StiAggregateItem item)
        {
            SubscribeDataBand(item.DataBand);

            if (item.Aggregate is StiDataBand aggregateBand)
                SubscribeDataBand(aggregateBand);

            // HashSet.Add returns false for a header that is already present. This keeps the
            // handlers from being attached a second time when one header serves both as AssignBy
            // and as a GroupHeader-scoped aggregate.
            if (item.AssignBy is StiGroupHeaderBand assignGroup && groupHeaders.Add(assignGroup))
            {
                assignGroup.BeginRender += GroupHeader_BeginRender;
                assignGroup.EndRender += GroupHeader_EndRender;
            }

            switch (item.Scope)
            {
                case StiAggregateScope.GroupHeader:
                    if (item.Aggregate is StiGroupHeaderBand aggregateGroup && groupHeaders.Add(aggregateGroup))
                    {
                        aggregateGroup.BeginRender += GroupHeader_BeginRender;
                        aggregateGroup.EndRender += GroupHeader_EndRender;
                    }
                    break;

                case StiAggregateScope.Page:
                    // Page and column scopes use the page of the item's data band, not the page of
                    // its aggregate.
                    SubscribePage(item, pages, page =>
                    {
                        page.BeforePrint += Page_BeforePrint;
                        page.AfterPrint += Page_AfterPrint;
                    });
                    break;

                case StiAggregateScope.Column:
                    SubscribePage(item, columnPages, page =>
                    {
                        page.ColumnBeginRender += Page_ColumnBeginRender;
                        page.ColumnEndRender += Page_ColumnEndRender;
                    });
                    break;
            }

            SubscribeMaster(item);
        }

        private void SubscribeDataBand(StiDataBand band)
        {
            if (!dataBands.Add(band))
                return;

            band.Rendering += DataBand_Rendering;
            band.BeginRender += DataBand_BeginRender;
            band.EndRender += DataBand_EndRender;
        }

        /// <summary>
        /// The item is indexed by page name even when the page already has handlers, so every item
        /// on the page is reached. An item whose band has no page gets no page or column resets.
        /// </summary>
        private void SubscribePage(StiAggregateItem item, HashSet<StiPage> subscribedPages, Action<StiPage> subscribe)
        {
            var page = item.DataBand.Page;
            if (page == null)
                return;

            AddToIndex(itemsByPageName, page.Name, item);

            if (subscribedPages.Add(page))
                subscribe(page);
        }

        /// <summary>
        /// Finds the nearest data band around the owner. When that band is a different band and the
        /// item's band is its detail, the item is reset each time that master raises BeforePrint.
        /// As a result, a detail total restarts for every master row.
        /// </summary>
        private void SubscribeMaster(StiAggregateItem item)
        {
            var master = StiAggregatesHelper.GetNearestDataBand(item.Owner);

            if (master == null || master == item.DataBand || !StiAggregatesHelper.IsDetailOf(item.DataBand, master))
                return;

            AddToIndex(itemsByMaster, master, item);

            if (masters.Add(master))
                master.BeforePrint += Master_BeforePrint;
        }

        /// <summary>
        /// Creates the bucket for a key the first time it is needed and appends to it without
        /// checking for duplicates.
        /// </summary>
        private static void AddToIndex<TKey>(Dictionary<TKey, List<StiAggregateItem>> index, TKey key, StiAggregateItem item)
        {
            if (!index.TryGetValue(key, out var bucket))
            {
                bucket = new List<StiAggregateItem>();
                index[key] = bucket;
            }

            bucket.Add(item);
        }
        #endregion

        #region Assigning
        /// <summary>
        /// True only while AssignDelayed is assigning owners. The finally block clears it even when
        /// an assignment throws.
        /// </summary>
        public bool IsAssigning { get; private set; }

        /// <summary>
        /// Collects the distinct owners of delayed items that match the predicate. An owner that
        /// shows several aggregates is therefore assigned once, not once per item. If no owner is
        /// found, IsAssigning is never set.
        /// </summary>
        private void AssignDelayed(IEnumerable<StiAggregateItem> scopeItems, Func<StiAggregateItem, bool> belongs)
        {
            var owners = new HashSet<StiComponent>();

            foreach (var item in scopeItems)
            {
                if (item.IsDelayed && belongs(item))
                    owners.Add(item.Owner);
            }

            if (owners.Count == 0)
                return;

            IsAssigning = true;
            try
            {
                foreach (var owner in owners)
                    AssignDelayedText(owner);
            }
            finally
            {
                IsAssigning = false;
            }
        }

        /// <summary>
        /// Does nothing unless the report's Totals entry for the owner's name is a non-empty
        /// ArrayList. For an owner that is not a StiText, the cast of the clone gives null and
        /// SetText is skipped.
        /// </summary>
        private static void AssignDelayedText(StiComponent owner)
        {
            // only components with pending values
            if (!(owner.Report?.Totals[owner.Name] is ArrayList pending) || pending.Count == 0)
                return;

            (owner.Clone() as StiText)?.SetText(null, null, false, null, false);
        }
        #endregion

        #region Events
        /// <summary>
        /// Called for each row the band renders; adds that row to every item whose data band is
        /// this band.
        /// </summary>
        private void DataBand_Rendering(object sender, EventArgs e)
        {
            if (!(sender is StiDataBand band) || !itemsByDataBand.TryGetValue(band, out var bandItems))
                return;

            foreach (var item in bandItems)
                item.AccumulateCurrentRow();
        }

        /// <summary>
        /// Marks the band's items as rendering and starts their row tracking. It also resets the
        /// DataBand-scoped items whose aggregate is this band itself, so every render of the band
        /// begins from zero.
        /// </summary>
        private void DataBand_BeginRender(object sender, EventArgs e)
        {
            if (!(sender is StiDataBand band))
                return;

            if (itemsByDataBand.TryGetValue(band, out var bandItems))
            {
                foreach (var item in bandItems)
                {
                    item.IsBandRendering = true;
                    item.StartRows();
                }
            }

            // self-aggregate scope: each band render is a fresh scope
            if (itemsByAggregate.TryGetValue(band, out var aggregateItems))
            {
                foreach (var item in aggregateItems)
                {
                    if (item.Scope == StiAggregateScope.DataBand && item.Aggregate == band)
                        item.Reset();
                }
            }
        }

        /// <summary>
        /// Clears the rendering flag first, then assigns the band's self-aggregates. Items whose
        /// AssignBy is a group header are left out here; the matching GroupHeader_EndRender assigns
        /// them instead.
        /// </summary>
        private void DataBand_EndRender(object sender, EventArgs e)
        {
            if (!(sender is StiDataBand band))
                return;

            if (itemsByDataBand.TryGetValue(band, out var bandItems))
            {
                foreach (var item in bandItems)
                    item.IsBandRendering = false;
            }

            // self-aggregate scope: all rows are already accumulated, safe to assign
            if (itemsByAggregate.TryGetValue(band, out var aggregateItems))
            {
                AssignDelayed(aggregateItems, item => item.Scope == StiAggregateScope.DataBand
                                                      && item.Aggregate == band
                                                      && !(item.AssignBy is StiGroupHeaderBand));
            }
        }

        /// <summary>
        /// Resets only items whose scope is GroupHeader and whose aggregate is this header. Items
        /// listed under the header only through AssignBy keep their totals.
        /// </summary>
        private void GroupHeader_BeginRender(object sender, EventArgs e)
        {
            if (!(sender is StiGroupHeaderBand groupHeader))
                return;

            if (!itemsByAggregate.TryGetValue(groupHeader, out var items))
                return;

            foreach (var item in items)
            {
                if (item.Scope == StiAggregateScope.GroupHeader && item.Aggregate == groupHeader)
                    item.Reset();
            }
        }

        /// <summary>
        /// Assigns the items whose AssignBy is this header. For example, an item with scope
        /// DataBand, aggregate band D and AssignBy group G is skipped when D ends and is written
        /// when G ends.
        /// </summary>
        private void GroupHeader_EndRender(object sender, EventArgs e)
        {
            if (!(sender is StiGroupHeaderBand groupHeader))
                return;

            if (!itemsByAggregate.TryGetValue(groupHeader, out var items))
                return;

            AssignDelayed(items, item => item.AssignBy == groupHeader
                                          && (item.Scope == StiAggregateScope.GroupHeader || item.Scope == StiAggregateScope.DataBand));
        }

        /// <summary>
        /// Page scope uses the page's BeforePrint and AfterPrint events, while column scope below
        /// uses ColumnBeginRender and ColumnEndRender. Both use the same page-name index and are
        /// filtered by scope.
        /// </summary>
        private void Page_BeforePrint(object sender, EventArgs e)
        {
            ResetPageItems(sender, StiAggregateScope.Page);
        }

        private void Page_AfterPrint(object sender, EventArgs e)
        {
            AssignPageItems(sender, StiAggregateScope.Page);
        }

        private void Page_ColumnBeginRender(object sender, EventArgs e)
        {
            ResetPageItems(sender, StiAggregateScope.Column);
        }

        private void Page_ColumnEndRender(object sender, EventArgs e)
        {
            AssignPageItems(sender, StiAggregateScope.Column);
        }

        /// <summary>
        /// Resets every item registered under this master, whatever its scope.
        /// </summary>
        private void Master_BeforePrint(object sender, EventArgs e)
        {
            if (!(sender is StiDataBand master) || !itemsByMaster.TryGetValue(master, out var items))
                return;

            foreach (var item in items)
                item.Reset();
        }

        /// <summary>
        /// Items are looked up by page name, so pages that share a name also share items. A sender
        /// that is not a StiPage is ignored.
        /// </summary>
        private void ResetPageItems(object sender, StiAggregateScope scope)
        {
            var pageName = (sender as StiPage)?.Name;
            if (pageName == null || !itemsByPageName.TryGetValue(pageName, out var items))
                return;

            foreach (var item in items)
            {
                if (item.Scope == scope)
                    item.Reset();
            }
        }

        /// <summary>
        /// Assigns delayed owners for the items on this page that match the given scope.
        /// </summary>
        private void AssignPageItems(object sender, StiAggregateScope scope)
        {
            var pageName = (sender as StiPage)?.Name;
            if (pageName == null || !itemsByPageName.TryGetValue(pageName, out var items))
                return;

            AssignDelayed(items, item => item.Scope == scope);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gives read-only access to the internal list in the order items were added.
        /// </summary>
        public IReadOnlyList<StiAggregateItem> Items => items;
        #endregion

        #region Fields
        private readonly List<StiAggregateItem> items = new List<StiAggregateItem>();
        /// <summary>
        /// Indexes used by the event handlers. itemsByAggregate also holds AssignBy entries, and
        /// itemsByPageName holds only Page and Column scoped items whose band has a page.
        /// </summary>
        private readonly Dictionary<StiParser.StiAsmCommand, StiAggregateItem> itemsByCommand = new Dictionary<StiParser.StiAsmCommand, StiAggregateItem>();
        private readonly Dictionary<StiComponent, List<StiAggregateItem>> itemsByAggregate = new Dictionary<StiComponent, List<StiAggregateItem>>();
        private readonly Dictionary<StiDataBand, List<StiAggregateItem>> itemsByDataBand = new Dictionary<StiDataBand, List<StiAggregateItem>>();
        private readonly Dictionary<string, List<StiAggregateItem>> itemsByPageName = new Dictionary<string, List<StiAggregateItem>>();
        private readonly Dictionary<StiDataBand, List<StiAggregateItem>> itemsByMaster = new Dictionary<StiDataBand, List<StiAggregateItem>>();

        /// <summary>
        /// Components that already carry this registry's handlers. Subscribe uses them to avoid
        /// attaching twice, and Clear uses them to detach.
        /// </summary>
        private readonly HashSet<StiDataBand> dataBands = new HashSet<StiDataBand>();
        private readonly HashSet<StiGroupHeaderBand> groupHeaders = new HashSet<StiGroupHeaderBand>();
        private readonly HashSet<StiPage> pages = new HashSet<StiPage>();
        private readonly HashSet<StiPage> columnPages = new HashSet<StiPage>();
        private readonly HashSet<StiDataBand> masters = new HashSet<StiDataBand>();
        #endregion
    }
    #endregion
}
