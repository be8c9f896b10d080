using System.Collections;

namespace Stimulsoft.Database
{
	/// <summary>
	/// A registry of syntax provider types, looked up by class name.
	/// </summary>
	public class SyntaxProviderList
	{
        #region Fields
		internal readonly System.Collections.Generic.List<System.Type> Items;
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
		public SyntaxProviderList()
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
		public void RegisterSyntaxProvider(System.Type AClass)
		{
			Items.Add(AClass);
		}


		/// <summary>
		/// The function finds a syntax proider based on the specified name.
		/// </summary>
		/// <param name="AClassName">A name for searching.</param>
		/// <returns>A found syntax proider or null if provider is not found.</returns>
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
