/*
 * Typed list of StiGroup objects built on CollectionBase, with lookups by position or by Name.
 * Add, Insert, Remove and the indexers go through the List wrapper, while both AddRange overloads
 * append straight to InnerList and so skip CollectionBase's OnValidate and OnInsert hooks. The
 * Groups property exposes the collection itself so the serializer can write it as a list.
 */
#pragma warning disable CA1416

#region Using

using Stimulsoft.Base.Serializing;
using System.Collections;

#endregion Using

namespace Stimulsoft.Report.Design
{
    public class StiGroupsCollection : CollectionBase
    {
        #region Methods
        public void Add(StiGroup group)
        {
            this.List.Add(group);
        }

        public void AddRange(StiGroup[] group)
        {
            this.InnerList.AddRange(group);
        }

        public void AddRange(StiGroupsCollection group)
        {
            this.InnerList.AddRange(group.InnerList);
        }

        public bool Contains(StiGroup group)
        {
            return this.List.Contains(group);
        }

        public int IndexOf(StiGroup group)
        {
            return this.List.IndexOf(group);
        }

        public void Insert(int index, StiGroup group)
        {
            this.List.Insert(index, group);
        }

        public void Remove(StiGroup group)
        {
            this.List.Remove(group);
        }

        public new StiGroup this[int index]
        {
            get
            {
                return (StiGroup)this.List[index];
            }
            set
            {
                this.List[index] = value;
            }
        }

        /// <summary>
        /// The getter returns the first group whose Name equals the key, compared case-sensitively,
        /// or null when none does. The setter replaces the first group with that name in place, or
        /// appends the value when no name matches, so assigning to an unknown name adds a group.
        /// </summary>
        public StiGroup this[string name]
        {
            get
            {
                foreach (StiGroup item in this.List)
                {
                    if (item.Name == name)
                        return item;
                }

                return null;
            }
            set
            {
                for (int index = 0; index < this.List.Count; index++)
                {
                    StiGroup group = this.List[index] as StiGroup;

                    if (group.Name == name)
                    {
                        this.List[index] = value;
                        return;
                    }
                }

                this.Add(value);
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Returns this instance, so changes made through Groups act on the collection directly.
        /// </summary>
        [StiSerializable(StiSerializationVisibility.List)]
        public StiGroupsCollection Groups
        {
            get
            {
                return this;
            }
        }
        #endregion
    }
}
#pragma warning restore CA1416
