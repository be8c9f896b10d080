#region Using

using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

#endregion

namespace Stimulsoft.Report.Dictionary
{
    /// <summary>
    /// Represents the strong typed collection of variables of a dictionary.
    /// </summary>
    public class StiVariablesCollection : CollectionBase, ICloneable, IStiCollectionNameExists
    {
        #region IStiCollectionNameExists
        public bool ExistsName(string name)
        {
            return Contains(name);
        }
        #endregion

        #region ICloneable
        /// <summary>
        /// Creates a copy of the collection with copies of its items.
        /// </summary>
        public object Clone()
        {
            var collection = new StiVariablesCollection();
            foreach (StiVariable item in this)
                collection.Add((StiVariable)item.Clone());

            return collection;
        }
        #endregion

        #region Collection
        protected override void OnInsertComplete(int index, object value)
        {
            base.OnInsertComplete(index, value);
            SetOwner(value as StiVariable);
        }

        protected override void OnSetComplete(int index, object oldValue, object newValue)
        {
            base.OnSetComplete(index, oldValue, newValue);
            SetOwner(newValue as StiVariable);
        }

        private void SetOwner(StiVariable item)
        {
            if (item != null && Dictionary != null)
                item.Dictionary = Dictionary;
        }
        #endregion

        #region Methods
        public void Add(StiVariable item)
        {
            List.Add(item);
        }

        public void AddRange(StiVariable[] items)
        {
            foreach (var item in items)
                Add(item);
        }

        public void AddRange(StiVariablesCollection items)
        {
            foreach (StiVariable item in items)
                Add(item);
        }

        public bool Contains(StiVariable item)
        {
            return List.Contains(item);
        }

        public bool Contains(string name)
        {
            return IndexOf(name) != -1;
        }

        /// <summary>
        /// Returns true when a category of this name (case-insensitive) holds a variable or stands as a category item.
        /// </summary>
        public bool ContainsCategory(string name)
        {
            if (name == null) return false;

            foreach (StiVariable variable in List)
            {
                if (string.Equals(variable.Category, name, StringComparison.InvariantCultureIgnoreCase))
                    return true;
            }
            return false;
        }

        public int IndexOf(StiVariable item)
        {
            return List.IndexOf(item);
        }

        /// <summary>
        /// Returns the index of the item with the specified name (case-insensitive), or -1.
        /// </summary>
        public int IndexOf(string name)
        {
            if (name == null) return -1;

            name = name.ToLower(CultureInfo.InvariantCulture);
            for (var index = 0; index < List.Count; index++)
            {
                var itemName = ((StiVariable)List[index]).Name;
                if (itemName != null && itemName.ToLower(CultureInfo.InvariantCulture) == name)
                    return index;
            }
            return -1;
        }

        public void Insert(int index, StiVariable item)
        {
            List.Insert(index, item);
        }

        /// <summary>
        /// Removes the category with its variables.
        /// </summary>
        public void RemoveCategory(string category)
        {
            foreach (var variable in InnerList.Cast<StiVariable>().Where(v => v.Category == category).ToList())
                Remove(variable);
        }

        /// <summary>
        /// Gives the variables of the category (and the category itself) the new name of the category.
        /// </summary>
        public void RenameCategory(string oldCategory, string newCategory)
        {
            foreach (StiVariable variable in InnerList)
            {
                if (variable.Category == oldCategory)
                    variable.Category = newCategory;
            }
        }

        /// <summary>
        /// The index of the first variable of the category, or -1.
        /// </summary>
        public int GetFirstCategoryIndex(string category)
        {
            for (var index = 0; index < InnerList.Count; index++)
            {
                if (((StiVariable)InnerList[index]).Category == category)
                    return index;
            }
            return -1;
        }

        /// <summary>
        /// Moves the variables of a category, in their order, onto the target category (as a drag in the
        /// dictionary drops it): before the target category when that comes before them, after its last
        /// variable when it comes after them.
        /// </summary>
        public void MoveCategoryTo(string category, string targetCategory)
        {
            if (category == targetCategory) return;

            var fromIndex = GetFirstCategoryIndex(category);
            var toIndex = GetFirstCategoryIndex(targetCategory);
            if (fromIndex < 0 || toIndex < 0) return;

            var moved = InnerList.Cast<StiVariable>().Where(v => v.Category == category).ToList();
            foreach (var variable in moved)
                InnerList.Remove(variable);

            var insertAt = fromIndex < toIndex
                ? InnerList.Cast<StiVariable>().ToList().FindLastIndex(v => v.Category == targetCategory) + 1
                : GetFirstCategoryIndex(targetCategory);
            InnerList.InsertRange(insertAt, moved);
        }

        /// <summary>
        /// A category name that no variable uses yet: "Category", then "Category2", "Category3"…
        /// </summary>
        public string GenerateEmptyCategoryName()
        {
            var baseName = Stimulsoft.Base.Localization.StiLocalization.Get("PropertyMain", "Category");
            if (string.IsNullOrEmpty(baseName)) baseName = "Category";

            var name = baseName;
            var index = 2;
            while (ContainsCategory(name))
                name = baseName + index++;

            return name;
        }

        public void Remove(StiVariable item)
        {
            List.Remove(item);
        }

        public void Remove(string name)
        {
            var index = IndexOf(name);
            if (index != -1)
                List.RemoveAt(index);
        }

        /// <summary>
        /// The variables of the category (the category's own item left out).
        /// </summary>
        public List<StiVariable> GetAllVariablesOfCategory(string category)
        {
            return InnerList.Cast<StiVariable>().Where(v => v.Category == category && !v.IsCategory).ToList();
        }

        public List<StiVariable> ToList()
        {
            return InnerList.Cast<StiVariable>().ToList();
        }
        #endregion

        #region Properties
        public StiVariable this[int index]
        {
            get
            {
                return (StiVariable)List[index];
            }
            set
            {
                List[index] = value;
            }
        }

        public StiVariable this[string name]
        {
            get
            {
                var index = IndexOf(name);
                return index == -1 ? null : (StiVariable)List[index];
            }
            set
            {
                var index = IndexOf(name);
                if (index == -1)
                    Add(value);
                else
                    List[index] = value;
            }
        }

        public StiVariable[] Items => (StiVariable[])InnerList.ToArray(typeof(StiVariable));

        /// <summary>
        /// Gets the owner of the collection.
        /// </summary>
        public StiDictionary Dictionary { get; }
        #endregion

        #region Constructors
        public StiVariablesCollection() : this(null)
        {
        }

        public StiVariablesCollection(StiDictionary dictionary)
        {
            this.Dictionary = dictionary;
        }
        #endregion
    }
}
