using System.Collections.Generic;

namespace Stimulsoft.Database
{
	/// <summary>
	/// An ordered list of filter rules. An object passes if it matches at least one include rule,
	/// when any include rules exist, and matches no exclude rule.
	/// </summary>
	public class MetadataFilter : List<MetadataFilterItem>
	{
        #region Methods
        /// <summary>
        /// Construct rules.
        /// </summary>
        public MetadataFilter()
		{
		}

		/// <summary>
		/// The function adds the data to the end of a filter.
		/// </summary>
		/// <returns></returns>
		public MetadataFilterItem Add()
		{
			var item = new MetadataFilterItem();
			Add(item);
			return item;
		}
		/// <summary>
		/// The function inserts the data at the specified position of a filter.
		/// </summary>
		/// <param name="AIndex"></param>
		/// <returns></returns>
		public MetadataFilterItem Insert(int AIndex)
		{
			var item = new MetadataFilterItem();
			this.Insert(AIndex, item);
			return item;
		}

		/// <summary>
		/// The function copies string between quotes to the current position of result.
		/// </summary>
		/// <param name="i">A current position. At the end of the parameter will have a current  value.</param>
		/// <param name="AString">An original filter string.</param>
		/// <param name="Result">A filter string to save.</param>
        /// <param name="AEndSymbol"></param>
		private void CopyQuotedString(ref int i, ref string AString, ref string Result, char AEndSymbol)
		{
			// Skips the opening quote and copies the text up to the closing symbol, without the
			// symbol itself. On return, i points at the closing symbol, and the caller's loop step
			// moves past it.
			i ++;
			while(i < AString.Length && AString[i] != AEndSymbol)
			{
				Result += AString[i];
				i ++;
			}
		}

		/// <summary>
		/// The function replaces wild characters.
		/// </summary>
		/// <param name="AStringWildCard">A replace character.</param>
		/// <param name="ACharWildCard">A replace character.</param>
		/// <param name="AString">A string.</param>
		/// <returns></returns>
		private string ReplaceWildCards(string AStringWildCard, string ACharWildCard, string AString)
		{
			// Turns a mask into the target dialect. "%" and "_" become the given wildcards, and
			// text inside [] or "" is copied literally. For example, with "*" and "?", the mask
			// "A_[%]%" gives "A?%*".
			var newString = "";
			for (int i = 0; i < AString.Length; i++)
			{
				if (AString[i] == '%')
					newString = newString + AStringWildCard;
				else if (AString[i] == '_')
					newString = newString + ACharWildCard;
				else if (AString[i] == '[') 
					CopyQuotedString(ref i, ref AString, ref newString, ']');
				else if (AString[i] == '"')
					CopyQuotedString(ref i, ref AString, ref newString, '"');
				else
					newString = newString + AString[i];
			}
			return newString;
		}

		/// <summary>
		/// The procedure create the fixed filter to minimize the count of fetching records.
		/// </summary>
		/// <param name="ASchemaFieldName">A schema field name.</param>
		/// <param name="AObjectFieldName">A object field name.</param>
		/// <param name="AForObjects">A bit mask for type of object this filter used for.</param>
		/// <param name="AStringWildCard">A wild card string.</param>
		/// <param name="ACharWildCard">A wild card character.</param>
		/// <returns></returns>
		public string CreatePrefilterCondition(string ASchemaFieldName, string AObjectFieldName, 
			MetadataFilterApplyFor AForObjects, string AStringWildCard, string ACharWildCard)
		{
			// Builds a SQL condition from the rules for AForObjects. Include rules are OR-ed
			// together, and exclude rules become "not like" terms, also OR-ed.
			string newFilter;
			MetadataFilterItem filterItem;
			string filter, schemaMask, objectMask;
			string includeMask = "";
			string excludeMask = "";
			for (int i = 0; i < Count; i++)
			{
				filterItem = this[i];
				// A rule is used only if it covers every kind in AForObjects, not just some of
				// them.
				if (((filterItem.ApplyFor & AForObjects) == AForObjects) && (!filterItem.Exclude))
				{
					schemaMask = "";
					if (filterItem.SchemaMask != "")
					{
						// A mask of "%" matches everything, so it adds no condition.
						if (filterItem.SchemaMask != "%")
							schemaMask = @"(" + ASchemaFieldName + " like \"" + 
								ReplaceWildCards(AStringWildCard, ACharWildCard, filterItem.SchemaMask) + @"""" + ")";
					}
					objectMask = "";
					if (filterItem.ObjectMask != "")
					{
						if (filterItem.ObjectMask != "%")
							objectMask = @"(" + AObjectFieldName + " like \"" + 
								ReplaceWildCards(AStringWildCard, ACharWildCard, filterItem.ObjectMask) + @"""" + ")";
					}
					if ((schemaMask != "") && (objectMask != ""))
						filter = "(" + schemaMask + ") and (" + objectMask + ")";
					else if (schemaMask != "") 
						filter = schemaMask;
					else if (objectMask != "")
						filter = objectMask;
					else filter = "";
					// A rule whose masks are both empty or "%" adds nothing. An empty result means
					// no prefilter.
					if (filter != "")
					{
						if (includeMask != "")
							includeMask = includeMask + "or";
						includeMask = includeMask + filter;
					}
				}
			}
			for (int i = 0; i < Count; i++)
			{
				filterItem = this[i];
				if (((filterItem.ApplyFor & AForObjects) == AForObjects) && (filterItem.Exclude))
				{
					schemaMask = "";
					if (filterItem.SchemaMask != "")
					{
						if (filterItem.SchemaMask != "%")
							schemaMask = @"(" + ASchemaFieldName + " not like \"" + 
								ReplaceWildCards(AStringWildCard, ACharWildCard, filterItem.SchemaMask) + @"""" + ")";
					}
					objectMask = "";
					if (filterItem.ObjectMask != "")
					{
						if (filterItem.ObjectMask != "%")
							objectMask = @"(" + AObjectFieldName + " not like \"" + 
								ReplaceWildCards(AStringWildCard, ACharWildCard, filterItem.ObjectMask) + @"""" + ")";
					}
					if ((schemaMask != "") && (objectMask != ""))
						filter = "(" + schemaMask + ") or (" + objectMask + ")";
					else if (schemaMask != "") 
						filter = schemaMask;
					else if (objectMask != "")
						filter = objectMask;
					else filter = "";
					if (filter != "")
					{
						if (excludeMask != "")
							excludeMask = excludeMask + "or";
						excludeMask = excludeMask + filter;
					}
				}
			}
			// When both parts are present they are joined with AND. An empty string means the
			// filter does not restrict the fetch.
			if ((includeMask != "") && (excludeMask != ""))
				newFilter = "(" + includeMask + ") and (" + excludeMask + ")";
			else if (includeMask != "")
				newFilter = includeMask;
			else if (excludeMask != "")
				newFilter = excludeMask;
			else newFilter = "";
			return newFilter;
		}

		/// <summary>
		/// The procedure creates a schema or table object filter.
		/// </summary>
		/// <param name="AObject">An object for which the filter is executed.</param>
		/// <returns>True if the object is in filter, otherwise - false.</returns>
		public bool FilterMetadataObject(MetadataObject AObject)
		{
			// An empty filter, or an object that is not a table, view or procedure, always passes.
			bool result = true;
			if (Count > 0)
			{
				MetadataFilterItem filterItem;
				MetadataFilterApplyFor forObjects;
				if (AObject is MetadataTable)
					forObjects = MetadataFilterApplyFor.Tables;
				else if (AObject is MetadataView)
					forObjects = MetadataFilterApplyFor.Views;
				else if (AObject is MetadataProcedure)
					forObjects = MetadataFilterApplyFor.Procedures;
				else 
					return result;
				bool includeResult = false, hasIncludeMask = false;
				hasIncludeMask = false;
				for (int i = 0; i < Count; i++)
				{
					filterItem = this[i];
					// Include rules: the first matching rule ends the search. A rule matches only
					// if both its schema mask and its object mask match, where an empty mask or
					// "%" matches anything.
					if ((!filterItem.Exclude) && ((filterItem.ApplyFor & forObjects) == forObjects))
					{
						hasIncludeMask = true;
						var checkmask = filterItem.SchemaMask;
						includeResult = (checkmask == "" || checkmask == "%");
						if (!includeResult) includeResult = Helpers.MatchesMask(checkmask, AObject.Schema.Token);
						if (includeResult)
						{					
							checkmask = filterItem.ObjectMask;
							includeResult = (checkmask == "" || checkmask == "%");
							if (!includeResult) includeResult = Helpers.MatchesMask(checkmask, AObject.Name.Token);
						}
						if (includeResult) 
							break;
					}
				}
				// If include rules exist for this kind and none of them matched, the object is
				// rejected before exclude rules are checked.
				if (hasIncludeMask && (!includeResult)) 
					return false;
				bool excludeResult = false;
				// This flag is reused to mean that exclude rules exist for this kind.
				hasIncludeMask = false;
				for (int i = 0; i < Count; i++)
				{
					filterItem = this[i];
					if ((filterItem.Exclude) && ((filterItem.ApplyFor & forObjects) == forObjects))
					{
						hasIncludeMask = true;
						var checkmask = filterItem.SchemaMask;
						excludeResult = (checkmask == "" || checkmask == "%");
						if (!excludeResult) excludeResult = Helpers.MatchesMask(checkmask, AObject.Schema.Token);
						if (excludeResult)
						{					
							checkmask = filterItem.ObjectMask;
							excludeResult = (checkmask == "" || checkmask == "%");
							if (!excludeResult) excludeResult = Helpers.MatchesMask(checkmask, AObject.Name.Token);
						}
						if (excludeResult) 
							break;
					}
				}
				result = !(hasIncludeMask && excludeResult);
			}
			return result;
		}
		#endregion
	}
}
