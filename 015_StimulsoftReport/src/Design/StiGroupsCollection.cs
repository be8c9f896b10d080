/*
 * A typed list of StiGroup objects with lookup by index or by Name. The name indexer's setter
 * works as an upsert: it replaces the first group with that name or appends the value.
 */
#region Using
using System;
using System.Collections;
#endregion

namespace Stimulsoft.Report.Design
{
	public class StiGroupsCollection : System.Collections.CollectionBase
	{

		#region Methods

		public void  Add(StiGroup group)
		{
			List.Add(group);
		}

		public void  AddRange(StiGroup[] group)
		{
			// Both range adds write straight to InnerList, while Add and Insert go through List.
			this.InnerList.AddRange(group);
		}

		public void  AddRange(StiGroupsCollection group)
		{
			this.InnerList.AddRange(group.InnerList);
		}

		public bool  Contains(StiGroup group)
		{
			return List.Contains(group);
		}

		public int  IndexOf(StiGroup group)
		{
			return List.IndexOf(group);
		}

		public void  Insert(int index, StiGroup group)
		{
			List.Insert(index, group);    
		}

		public void  Remove(StiGroup group)
		{
			List.Remove(group);
		}
		#endregion

		#region Properies

		public StiGroup this[int index] 
		{
			get
			{
				return (StiGroup)List[index];
			}
			set
			{
				List[index] = value;
			}
		}

		public StiGroup this[string name] 
		{
			get
			{
				// Returns the first group with an exact Name match, or null if there is none.
				foreach (StiGroup group in this.List)
				{
					if (group.Name == name)return group;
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
				// If no group has that name, the value is appended.
				this.Add(value);
			}
		}

		/// <summary>
		/// Exposes the collection itself under this name, marked for serialization as a list.
		/// </summary>
		[Stimulsoft.Base.Serializing.StiSerializableAttribute(Stimulsoft.Base.Serializing.StiSerializationVisibility.List)]
		public StiGroupsCollection groups 
		{
			get
			{
				return this;
			}
		}
		#endregion

        #region .ctor
		public StiGroupsCollection()
		{
			
		}
		#endregion
	}
}
