namespace Stimulsoft.Database
{
	/// <summary>
	/// Ordered list of qualified field names owned by a metadata object. Items are held as clones,
	/// so later changes to a caller's name do not reach the list.
	/// </summary>
	public class MetadataFieldNameList : MetadataBase
	{
		#region Fields

		/// <summary>
		///   (Fields) Items are stored in internal field list.
		/// </summary>
		private FieldList fItems;

		#endregion

		#region Methods override

		/// <summary>
		///   No updated check
		/// </summary>
		protected override void SetSyntaxProvider(BaseSyntaxProvider Value)
		{
			base.SetSyntaxProvider(Value);
			// The inner list keeps its own provider reference, so it has to follow every change
			// made here.
			fItems.SyntaxProvider = SyntaxProvider;
		} 

		/// <summary>
		///   Returns XML element
		/// </summary>
		internal override System.Xml.XmlElement GetXMLNode(System.Xml.XmlDocument iDoc, 
			string ANodeName)
		{
			System.Xml.XmlElement res;
			System.Xml.XmlElement Result = iDoc.CreateElement(ANodeName);
			// fill result by metadata object name(s) from list as child element for each
			// element in list
			// Used sub-tag name defined in "Helpers"
			for (int I = 0; I < Count; I++)
			{
				// Each name becomes one field-name element, with its parts written as item
				// children.
				res = this[I].GetXMLNode(iDoc, Helpers.xmlFieldNameTag, Helpers.xmlItemTag);
				Result.AppendChild(res);
			}
			return Result;
		} 

		#endregion

		#region Method internal

		/// <summary>
		///   This method loads objects from section tags as a list of an element of
		///   the MetadataFieldNameList type.
		/// </summary>
		internal void LoadFromXMLNode(System.Xml.XmlElement iNode)
		{
			// Clear and each Add raise NotifyUpdated, so the whole load is wrapped in a single
			// update block.
			BeginUpdate();
			try
			{
				// clean all previous data to fill items newly
				Clear();
				System.Xml.XmlElement node;

				// One instance is reused for every element. This only works because Add stores a
				// clone rather than this instance.
				SQLQualifiedName name = new SQLQualifiedName(SyntaxProvider);

				// object type checking
				for (int I = 0; I < iNode.ChildNodes.Count; I++)
				{
					// The cast throws InvalidCastException on a non-element child, such as a
					// comment or whitespace node, before the null check is reached.
					node = (System.Xml.XmlElement)iNode.ChildNodes[I];
					// Children with any other tag are skipped silently, so an element with no
					// matching children loads as an empty list.
					if (node != null && 
						node.Name == Helpers.xmlFieldNameTag)
					{
						name.LoadFromXMLNode(node, Helpers.xmlItemTag);
						Add(name);
					}
				}
			}
			finally
			{
				EndUpdate();
			}
		} 

		#endregion

		#region Methods.override 

		/// <summary>
		/// Copies all information from another object of the MetadataBase type
		/// to current object. Is used for constructor and calls automatically.
		/// 
		/// Event "Changing" on the creating of new object does not generates and stored
		/// assigned values puts to new declared variables in the "Self".
		/// </summary>
		/// <param name="ASource">
		/// Source object of a metadata database set to be assigned to 
		/// the "Self.Object". Source object may be 
		/// a MetadataBase derivated class instance.
		/// </param>
        public override void Assign(object ASource)
		{
            // The base copy, Clear and the per-item Add calls are all wrapped in one update block.
            BeginUpdate();
            try
            {
                base.Assign(ASource);
                // A source of another MetadataBase type only gets the base part copied, and the
                // current items stay as they are.
                if (ASource is MetadataFieldNameList)
                {
                    Clear();

                    // Add clones each item, so the source and this list never share name
                    // instances.
                    for (int I = 0; I < ((MetadataFieldNameList) ASource).Count; I++)
                        Add(((MetadataFieldNameList) ASource)[I]);
                    NotifyUpdated();
                }
            }
            finally
            {
                EndUpdate();
            }
        }
		#endregion

		#region Methods

		/// <summary>
		///   Appends a new qualified name "AItem" to the end of list.
		/// </summary>
		/// <param name="AItem">
		/// An object to be added to list.
		/// </param>
		public int Add(SQLQualifiedName AItem)
		{
			// clone object to item that was cloned
			int Result = fItems.Add(AItem.Clone());
			// This sets the provider on the caller's object, not on the stored clone; the clone
			// keeps whatever provider AItem had at the time Clone was called.
			AItem.SyntaxProvider = SyntaxProvider;
			NotifyUpdated();
			return Result;
		} 

		/// <summary>
		///   Appends a new object SQLQualifiedName "AItem" to the end of list,
		/// the "AName" parameter-string is used to construct the new object 
		/// SQLQualifiedName.
		/// </summary>
		/// <param name="AName">
		/// Object name of the System.String type.
		/// </param>
		/// <param name="ACaseSensitive">
		/// Case sensitive flag of a boolean type.
		/// </param>
		public int AddField(string AName, bool ACaseSensitive)
		{
			// These overloads go straight to the inner list and do not call NotifyUpdated, unlike
			// Add.
			return fItems.AddField(AName, ACaseSensitive);
		} 

		/// <summary>
		///   Appends a new object SQLQualifiedName "AItem" to the end of list,
		/// the "AName" parameter-string is used to construct the new object 
		/// SQLQualifiedName.
		/// </summary>
		/// <param name="AName">
		/// Object name of the System.String type.
		/// </param>
		public int AddField(string AName)
		{
			return fItems.AddField(AName, false);
		} 

		/// <summary>
		///   Appends a new object SQLQualifiedName "AItem" to the end of list,
		/// the "AName"  parameter-object of AstTokenIdentifier is used to construct the new object 
		/// SQLQualifiedName.
		/// </summary>
		/// <param name="AName">
		/// AST token identifier object.
		/// </param>
		public int AddField(AstTokenIdentifier AName)
		{
			return fItems.AddField(AName);
		} 

		/// <summary>
		///   Clears old list and initiates new list. 
		/// </summary>
		public void Clear()
		{
			// Raises NotifyUpdated even when the list was already empty.
			fItems.Clear();
			NotifyUpdated();
		} 

		/// <summary>
		///   Deletes an owned object AIndex from list.
		/// </summary>
		/// <param name="AIndex">
		/// Object index of the System.Int32/integer type.
		/// </param>
		public void Delete(int AIndex)
		{
			fItems.RemoveAt(AIndex);
			NotifyUpdated();
		} 

		/// <summary>
		///   Searches and returns an index of object in the list "AItem", if object is 
		/// not found, return -1.
		/// </summary>
		/// <param name="AItem">
		/// Search object of a SQLQualifiedName type.
		/// </param>
		public int IndexOf(SQLQualifiedName AItem)
		{
			// Looks up AItem in the inner list. Because stored items are clones, the instance
			// passed to Add is not itself an element of the list.
			return fItems.IndexOf(AItem);
		} 

		/// <summary>
		///   Inserts a new object AItem into the list to the 
		/// position AIndex.
		/// </summary>
		/// <param name="AIndex">
		/// Object index of the System.Int32/integer type.
		/// </param>
		/// <param name="AItem">
		/// Object of a SQLQualifiedName type.
		/// </param>
		public void Insert(int AIndex, SQLQualifiedName AItem)
		{
			// The item is stored as a clone, but unlike Add no notification is raised and no
			// provider is set.
			fItems.Insert(AIndex, AItem.Clone());
		} 

		/// <summary>
		///   Moves an object from the position "ACurIndex" to the position "ANewIndex".
		/// </summary>
		/// <param name="ACurIndex">
		/// Object current index of the System.Int32/integer type.
		/// </param>
		/// <param name="ANewIndex">
		/// Object new index of the System.Int32/integer type.
		/// </param>
		public void Move(int ACurIndex, int ANewIndex)
		{
			fItems.Move(ACurIndex, ANewIndex);
		} 

		/// <summary>
		///   Searches for an item AItem in the list and deletes this, if found.
		/// </summary>
		/// <param name="AItem">
		/// Object of a SQLQualifiedName type.
		/// </param>
		public int Remove(SQLQualifiedName AItem)
		{
			// Goes straight to the inner list and raises no notification.
			return fItems.Remove(AItem);
		} 

		#endregion

		#region Properties

		/// <summary>
		///   Returns the count of objects in list.
		/// </summary>
		public int Count 
		{
			get{return GetCount();}
		}
		
		/// <summary>
		///   Gets/sets a qualified SQL name.
		/// </summary>
		/// <seealso cref="SQLQualifiedName"/> 
		public SQLQualifiedName this[int index] 
		{
			get{return GetItem(index);}
			set{SetItem(index, value);}
		}
		#endregion

		// Subroutines	

		#region Constructor

		public MetadataFieldNameList(MetadataBase AParent) : base(AParent)
		{
			// The list takes the provider resolved by the base constructor from AParent.
			fItems = new FieldList(SyntaxProvider);
		} 

		#endregion

		#region Methods private

		private int GetCount()
		{
			return fItems.Count;
		} 

		private SQLQualifiedName GetItem(int AIndex)
		{
			return fItems[AIndex];
		} 

		private void SetItem(int AIndex, SQLQualifiedName Value)
		{
			// Copies the value into the existing element instead of replacing it, so references to
			// that element that were handed out earlier stay valid.
			SQLQualifiedName Item = fItems[AIndex];
			Item.Assign(Value);
			Item.SyntaxProvider = SyntaxProvider;
		} 
		#endregion
	}
}
