#region Using

using System;
using System.Collections;
using System.Globalization;
using System.Xml.Serialization;

using Stimulsoft.Base;
using Stimulsoft.Base.Design;
using Stimulsoft.Base.Serializing;
using Stimulsoft.Report.Units;
using Stimulsoft.Report.Design;

#endregion

namespace Stimulsoft.Report.Dictionary
{
	/// <summary>
	/// Represents the strong typed collection of StiTotals items.
	/// </summary>
    public class StiTotalsCollection : CollectionBase, ICloneable, IComparer
	{
        #region IComparer.Members
        /// <summary>
        /// Orders by alias or by name, depending on the designer option. The string comparison is
        /// culture-sensitive, and directionFactor flips the sign for descending order.
        /// </summary>
        int IComparer.Compare(object x, object y)
        {
            StiTotal variable1 = x as StiTotal;
            StiTotal variable2 = y as StiTotal;

            if (StiOptions.Designer.SortDictionaryByAliases)
                return variable1.Alias.CompareTo(variable2.Alias) * directionFactor;
            else
                return variable1.Name.CompareTo(variable2.Name) * directionFactor;
        }
        #endregion

        /// <summary>
        /// 1 for ascending and -1 for descending. Sort sets it before each InnerList.Sort call, so
        /// it only matters during that sort.
        /// </summary>
        private int directionFactor = 1;
        
        #region Methods

        public void Sort()
        {
            this.Sort(StiSortOrder.Asc);
        }

        public void Sort(StiSortOrder order)
        {
            if (order == StiSortOrder.Asc)
                this.directionFactor = 1;
            else
                this.directionFactor = -1;

            // Sorts InnerList directly, so CollectionBase change hooks are not raised.
            this.InnerList.Sort(this);
        }

        /// <summary>
        /// Adds a total to the end of the StiTotals collection.
        /// </summary>
        /// <param name="total">Total to be added.</param>
        public void Add(StiTotal total)
		{
            // Names are unique case-insensitively. A total with the same name is removed first, so
            // the new one is appended at the end rather than taking the old position. Empty names
            // never match, so several unnamed totals can coexist.
            if (total.Name.Length > 0 && this.Contains(total.Name)) this.Remove(total.Name);
            this.List.Add(total);
		}
		
        /// <summary>
        /// Adds a range of totals items to the end of the StiTotals collection.
        /// </summary>
        /// <param name="totals">Totals to be added.</param>
        public void AddRange(StiTotal[] totals)
		{
            // Removes existing totals that match the incoming names. Duplicates inside the array
            // itself are all kept, and InnerList.AddRange skips the CollectionBase hooks.
            foreach (StiTotal total in totals)
            {
                if (total.Name.Length > 0 && this.Contains(total.Name)) this.Remove(total.Name);
            }
            this.InnerList.AddRange(totals);
		}

        /// <summary>
        /// Adds a range of other totals to the end of this collection.
        /// </summary>
        /// <param name="totals">Totals to be added.</param>
        public void AddRange(StiTotalsCollection totals)
        {
            // Goes through Add, so the replace-by-name rule applies per item. The same total
            // objects are shared, not cloned.
            foreach (StiTotal total in totals)
                this.Add(total);
        }

        /// <summary>
        /// Determines whether a totals is in the collection.
        /// </summary>
        /// <param name="total">Totals to search for.</param>
        /// <returns>This method returns true if the total is in the collection; otherwise, false.</returns>
        public bool Contains(StiTotal total)
		{
			return this.List.Contains(total);
		}

        /// <summary>
        /// Determines whether a total with the specified name is in the collection.
        /// </summary>
        /// <param name="name">Name of total to search for.</param>
        /// <returns>This method returns true if the total is in the collection; otherwise, false.</returns>
        public bool Contains(string name)
		{
            // Lookup is case-insensitive through invariant lower-casing, so "Sum1" and "SUM1" name
            // the same total.
            name = name.ToLower(CultureInfo.InvariantCulture);
            foreach (StiTotal total in this)
                if (total.Name.ToLower(CultureInfo.InvariantCulture) == name) return true;

            return false;
		}

        /// <summary>
        /// Determines the index of a specific item in the collection.
        /// </summary>
        /// <param name="total">Total to search for.</param>
        /// <returns>Index of the total item.</returns>
        public int IndexOf(StiTotal total)
		{
            return this.List.IndexOf(total);
		}

        /// <summary>
        /// Determines the index of a total with the specified name in the collection.
        /// </summary>
        /// <param name="name">Name of total to search for.</param>
        /// <returns>Index of the total item.</returns>
        public int IndexOf(string name)
		{
            name = name.ToLower(CultureInfo.InvariantCulture);
            int index = 0;
            foreach (StiTotal total in this)
            {
                if (total.Name.ToLower(CultureInfo.InvariantCulture) == name) return index;
                index++;
            }
            // Returns -1 when no total has the name.
            return -1;
		}

        /// <summary>
        /// Inserts a total into the collection at the specified index. 
        /// </summary>
        /// <param name="index">Position for inserting total.</param>
        /// <param name="total">Total to be inserted.</param>
        public void Insert(int index, StiTotal total)
		{
            // No name check here, so Insert can create duplicate names.
            this.List.Insert(index, total);
		}

        /// <summary>
        /// Removes a specific total from the collection.
        /// </summary>
        /// <param name="total">Total to be removed.</param>
        public void Remove(StiTotal total)
		{
            this.List.Remove(total);
        }

        /// <summary>
        /// Removes a specific total from the collection.
        /// </summary>
        /// <param name="name">Name of total which should be removed.</param>
        public void Remove(string name)
        {
            // Removes every match, not just the first. The index advances only when nothing was
            // removed, so the item shifted into place is not skipped.
            name = name.ToLower(CultureInfo.InvariantCulture);
            int index = 0;
            while (index < this.List.Count)
            {
                StiTotal total = this.List[index] as StiTotal;
                if (total.Name.ToLower(CultureInfo.InvariantCulture) == name)
                    this.List.RemoveAt(index);
                else index++;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the total at the specified index.
        /// </summary>
        public StiTotal this[int index]
		{
            get
			{
                return (StiTotal)this.List[index];
			}

            set
			{
                this.List[index] = value;
			}
		}

        /// <summary>
        /// The getter returns the first match, or null when none exists.
        /// </summary>
        public StiTotal this[string name]
        {
            get
            {
                name = name.ToLower(CultureInfo.InvariantCulture);

                foreach (StiTotal total in this.List)
                {
                    if (total.Name.ToLower(CultureInfo.InvariantCulture) == name) return total;
                }

                return null;
            }

            // Replaces the first total with that name in place; otherwise it appends through Add.
            // The new value's own Name is not checked against the key.
            set
            {
                name = name.ToLower(CultureInfo.InvariantCulture);
                for (int index = 0; index < this.List.Count; index++)
                {
                    StiTotal total = this.List[index] as StiTotal;
                    if (total.Name.ToLower(CultureInfo.InvariantCulture) == name)
                    {
                        this.List[index] = value;
                        return;
                    }
                }
                this.Add(value);
            }
        }

        public StiTotal[] Items
        {
            get
            {
                // Returns a new array. Changing the array does not change the collection, but the
                // totals are the same objects.
                return (StiTotal[])this.InnerList.ToArray(typeof(StiTotal));
            }
        }
        #endregion

        #region ICloneable
        /// <summary>
        /// Clones collection items.
        /// </summary>
        /// <returns>New collection with cloned items.</returns>
        public object Clone()
        {
            // Each total is cloned memberwise, then added through Add. Source totals with the same
            // name collapse to the last one.
            StiTotalsCollection collection = new StiTotalsCollection();

            foreach (StiTotal variable in this.List)
            { 
                collection.Add((StiTotal)variable.Clone());
            }

            return collection;
        }
        #endregion
	}
}
