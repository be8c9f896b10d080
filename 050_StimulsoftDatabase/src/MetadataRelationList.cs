using System;

namespace Stimulsoft.Database
{
	/// <summary>
	///   The relation list
	/// </summary>
	public class MetadataRelationList : MetadataCollectionBase
	{
		#region Constructor

		/// <summary>
		///   Constructor of the relation list.
		/// </summary>
		public MetadataRelationList(MetadataBase AParent) : base(AParent, typeof(MetadataRelation))
		{
		}

		#endregion

		#region Properties

		/// <summary>
		///   Gets/sets a relation by its index.
		/// </summary>
		public MetadataRelation this[int AIndex]
		{
			get{return GetItem(AIndex);}
			set{SetItem(AIndex, value);}
		}

		#endregion


		// Subroutines

		#region Methods private

		private MetadataRelation GetItem(int AIndex)
		{
			return (MetadataRelation)fItems[AIndex];
		} 

		private void SetItem(int AIndex, MetadataRelation Value)
		{
			base[AIndex]= Value;
		} 

		#endregion

		#region Method.open.virtual internal

		/// <summary>
		/// Returns XML item name.
		/// </summary>
		/// <returns>
		/// Returns string value (System.String).
		/// </returns>
		protected override string GetXMLItemName()
		{
			// Each relation is written under this tag inside the relations section.
			return Helpers.xmlRelationTag;
		} 

		#endregion

		#region  Methods public.ahead

		/// <summary>
		/// Adds a new relation.
		/// </summary>
		/// <returns>
		/// Returns the new relation object.
		/// </returns>
        public MetadataRelation Add()
        {
            return (MetadataRelation)base.Add();
        }

        /// <summary>
		/// Returns a relation index.
		/// </summary>
		/// <param name="AItem">
		///   A relation to look up.
		/// </param>
		/// <returns>
		///   Returns an integer value.
		/// </returns>
        public int IndexOf(MetadataRelation AItem)
        {
            return base.IndexOf(AItem);
        }

        /// <summary>
		/// Inserts a new relation into the relation list.
		/// </summary>
		/// <param name="AIndex">
		/// An index of the new item in the relation collection.
		/// </param>
		/// <returns>
		/// New inserted relation item (MetadataRelation).
		/// </returns>
        public MetadataRelation Insert(int AIndex)
        {
            return (MetadataRelation)base.Insert(AIndex);
        }

        /// <summary>
		/// Removes an item from the relation list.
		/// </summary>
		/// <param name="AItem">
		/// A relation to be removed.
		/// </param>
		/// <returns>
		/// An index of the deleted relation.
		/// </returns>
        public int Remove(MetadataRelation AItem)
        {
            return base.Remove(AItem);
        }

        #endregion

        #region Methods.open

        /// <summary>
		/// Adds a new relation with the specified key fields and child object.
		/// </summary>
		public MetadataRelation AddRelation(MetadataFieldNameList AKeyFields, 
			AstTokenIdentifier AChildSchema, AstTokenIdentifier AChildName,
			MetadataFieldNameList AChildFields, SQLQualifiedName AChildDatabase)
		{
			// The setters below each raise NotifyUpdated, so grouping them in one update block
			// gives listeners a single notification.
			BeginUpdate();
			// Result is assigned inside the try block, so the method either returns a relation or
			// the exception propagates.
			MetadataRelation Result;
			try
			{
				Result = Add();
				// Each setter copies its argument, so the new relation does not share the caller's
				// objects. AChildDatabase may be null, which clears that part, but null schema or
				// name arguments are passed on to Assign.
				Result.KeyFields = AKeyFields;
				Result.ChildDatabase = AChildDatabase;
				Result.ChildSchema = AChildSchema;
				Result.ChildName = AChildName;
				Result.ChildFields = AChildFields;
			}
			finally
			{
				EndUpdate();
			}
			return Result;
		} 

		/// <summary>
		/// Returns an index of the relation matching the specified parameters, or -1.
		/// </summary>
		public int FindRelation(MetadataFieldNameList AKeyFields, 
			AstTokenIdentifier AChildSchema, AstTokenIdentifier AChildName,
			MetadataFieldNameList AChildFields, SQLQualifiedName AChildDatabase)
		{
			MetadataRelation AItem;
			bool AModified;
			for (int I= 0; I < Count; I++)
			{
				AItem = this[I];
				// Cheap checks on counts and names run first, so the field-by-field comparison
				// only runs for candidates that could match.
				if (AKeyFields.Count == AItem.KeyFields.Count && 
					AChildFields.Count == AItem.ChildFields.Count &&
					SyntaxProvider.IsIdentifiersEqual(AChildName, AItem.ChildName) &&
					SyntaxProvider.IsIdentifiersEqual(AChildSchema, AItem.ChildSchema) &&
					SyntaxProvider.IsQualifiedNamesEqual(AChildDatabase, AItem.ChildDatabase))
				{
					// all properties are equal
					AModified = false;
					// Fields are compared position by position, so the same fields in a different
					// order do not count as a match.
					for (int J = 0; J < AKeyFields.Count; J++)
						if (!SyntaxProvider.IsQualifiedNamesEqual(AKeyFields[J], 
							AItem.KeyFields[J]))
						{
							AModified = true;
							break;
						}
					if (!AModified)
					{
						for (int J = 0; J < AChildFields.Count; J++)
							if (!SyntaxProvider.IsQualifiedNamesEqual(AChildFields[J],
								AItem.ChildFields[J]))
							{
								AModified = true;
								break;
							}
						if (!AModified)
						{
							// all fields are matched
							return I;
						}
					}
				}
			}
			// Returns -1 when nothing matches or the list is empty.
			return -1;
		} 

		#endregion
	}
}
