using System.Collections;

namespace Stimulsoft.Database
{
	/// <summary>
	/// A registry of metadata provider types, looked up by class name.
	/// </summary>
	public class MetadataProviderList
	{
        #region Fields
		private readonly System.Collections.Generic.List<System.Type> Items;
        #endregion

        #region Properties
		public int Count 
		{
			get
			{
				return GetCount();
			}
		}

		public System.Type this[int index]
		{
			get
			{
				return Items[index];
			}
		}
        #endregion
		
		#region Methods
		public MetadataProviderList()
		{
			Items = new System.Collections.Generic.List<System.Type>();
		}

		private int GetCount()
		{
			return Items.Count;
		}

		/// <summary>
		/// Duplicates are not checked. Lookup returns the first type registered under a name.
		/// </summary>
		public void RegisterMetadataProvider(System.Type AClass)
		{
			Items.Add(AClass);
		}


		/// <summary>
		/// The function finds a metadata provider based on the specified name.
		/// </summary>
		/// <param name="AClassName">A name for searching.</param>
		/// <returns>A found metadata provider or null if metadata provider is not found.</returns>
		public System.Type FindClassByClassName(string AClassName)
		{
			for (int i = 0; i < Count; i++)
			{
				// The match uses Type.Name only, without the namespace, and ignores case.
				if (string.Compare(AClassName, Items[i].Name, true) == 0)
				{
					return this[i];
				}
			}
			return null;
		}

        public System.Collections.IEnumerator GetEnumerator()
		{
			return Items.GetEnumerator();
		}
		#endregion
	}
}
