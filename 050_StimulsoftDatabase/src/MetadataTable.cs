namespace Stimulsoft.Database
{
	/// <summary>
	///   MetadataTable : object for save information about
	/// database table
	/// </summary>
	public class MetadataTable : MetadataObject
	{
		// Subroutines: methods

		#region Method-constructor

		public MetadataTable(MetadataBase AParent) : base(AParent)
		{
		}

        #endregion

        #region  Methods virtual overriden

        /// <summary>
		///   Returns SQL statement which selects no rows but the table's columns.
		/// </summary>
		public override string GetFieldsSQL()
		{
			// The condition 0<>0 is never true, so the query returns the table's columns without
			// reading any rows.
			return "select * from " + FullName.GetQualifiedName() +
				" where 0<>0";
		} 

		#endregion

		#region Method internal virtual

		/// <summary>
		///   XML item name is a tag used in document
		/// 
		///   Returns an item name as a string.
		/// </summary>
		internal override string GetXMLItemName()
		{
			// This tag decides which element name a table is saved under.
			return Helpers.xmlTableTag;
		}

        #endregion
    }
}
