namespace Stimulsoft.Database
{
	/// <summary>
	/// Stored procedure.
	/// </summary>
	public class MetadataProcedure : MetadataObject
	{
		#region Constructor

		/// <summary>
		/// Procedures keep the empty base field query, because they cannot be selected from
		/// directly.
		/// </summary>
		public MetadataProcedure(MetadataBase AParent) : base(AParent)
		{
		}
		#endregion

		#region Method internal virtual

		/// <summary>
		/// XML item name is a tag used in document
		/// 
		/// Returns an item name as a string
		/// </summary>
		internal override string GetXMLItemName()
		{
			// This tag marks a saved object as a stored procedure.
			return Helpers.xmlProcedureTag;
		}

        #endregion
    }
}
