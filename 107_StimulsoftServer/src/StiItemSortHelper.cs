/*
 * Orders items for listing by a chosen field and direction. Folders always come before other items
 * and are ordered by name among themselves. Other items are ordered by name, type, modification
 * date or creation date. Ties fall through a chain ending in creation date and then key, so items
 * that differ only in later fields still get a definite order. Direction is applied by multiplying
 * comparison results by -1.
 */
using System;
using System.Collections.Generic;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Server.Objects;
using StiItem = Stimulsoft.Server.Objects.StiItem;

namespace Stimulsoft.Server
{
    internal class StiItemSortHelper : IComparer<StiItem>
    {
        #region Fields
        private StiSortType sortType;
        private StiSortDirection sortDirection;
        #endregion

        #region IComparer
        public int Compare(StiItem item1, StiItem item2)
        {
            int directionIndex = 1;
            if (sortDirection == StiSortDirection.Descending) directionIndex = -1;

            if (item1 is StiFolderItem && item2 is StiFolderItem)
            {
                return SortByName(directionIndex, item1, item2);
            }

            // Folder placement ignores direction, so folders come first even in descending order.
            if (item1 is StiFolderItem) return -1;
            if (item2 is StiFolderItem) return 1;

            if (sortType == StiSortType.Name)
            {
                return SortByName(directionIndex, item1, item2);
            }
            else if (sortType == StiSortType.Type)
            {
                return SortByType(directionIndex, item1, item2);
            }
            else if (sortType == StiSortType.ModificationDate)
            {
                return SortByModificationDate(directionIndex, item1, item2);
            }
            else if (sortType == StiSortType.CreationDate)
            {
                return SortByCreationDate(directionIndex, item1, item2);
            }

            // Any other sort type leaves non-folder items equal.
            return 0;
        }
        #endregion

        #region Methods
        public int SortByName(int directionIndex, StiItem item1, StiItem item2)
        {
            if (item1 != null && item2 != null && item1.Name != null && item2.Name != null)
            {
                // Names are lowercased and then compared by ordinal. Example: descending "a"
                // against "b" gives a negative result times -1, so b comes first.
                var sortingValue = directionIndex * String.Compare(item1.Name.ToLowerInvariant(), item2.Name.ToLowerInvariant(), StringComparison.Ordinal);

                if (sortingValue != 0) return sortingValue;
            }

            // Equal names, or null items or names, fall through to creation date.
            return SortByCreationDate(directionIndex, item1, item2);
        }

        public int SortByType(int directionIndex, StiItem item1, StiItem item2)
        {
            if (item1 != null && item2 != null)
            {
                // File types and class names compare in ascending order whatever the direction;
                // only the name fallback uses directionIndex.
                var fileTypeResult = SortByFileItemType(item1, item2);
                if (fileTypeResult != 0) return fileTypeResult;

                var type1 = item1.GetType().ToString();
                var type2 = item2.GetType().ToString();

                var typeResult = String.Compare(type1, type2, StringComparison.Ordinal);
                if (typeResult != 0) return typeResult;
            }

            return SortByName(directionIndex, item1, item2);
        }

        private int SortByFileItemType(StiItem item1, StiItem item2)
        {
            var fileItem1 = item1 as StiFileItem;
            var fileItem2 = item2 as StiFileItem;
            // Non-file items, or equal file types, give 0, which hands the decision to the
            // class-name comparison.
            if (fileItem1 == null || fileItem2 == null || fileItem1.FileType == fileItem2.FileType) return 0;

            var type1 = fileItem1.FileType.ToString();
            var type2 = fileItem2.FileType.ToString();

            return String.Compare(type1, type2, StringComparison.Ordinal);
        }

        public int SortByModificationDate(int directionIndex, StiItem item1, StiItem item2)
        {
            if (item1 != null && item2 != null)
            {
                var sortingValue = directionIndex * item1.Modified.CompareTo(item2.Modified);

                if (sortingValue != 0) return sortingValue;
            }

            return SortByCreationDate(directionIndex, item1, item2);
        }

        public int SortByCreationDate(int directionIndex, StiItem item1, StiItem item2)
        {
            if (item1 != null && item2 != null)
            {
                var sortingValue = directionIndex * item1.Created.CompareTo(item2.Created);

                if (sortingValue != 0) return sortingValue;
            }

            // Key is the last tie-breaker.
            return SortByKey(directionIndex, item1, item2);
        }

        public int SortByKey(int directionIndex, StiItem item1, StiItem item2)
        {
            // Null items or keys give 0.
            if (item1 != null && item2 != null && item1.Key != null && item2.Key != null)
            {
                return directionIndex * String.Compare(item1.Key, item2.Key, StringComparison.Ordinal);
            }

            return 0;
        }
        #endregion

        #region Ctor
        public StiItemSortHelper(StiSortType sortType, StiSortDirection sortDirection)
        {
            this.sortType = sortType;
            this.sortDirection = sortDirection;
        }
        #endregion
    }

}
