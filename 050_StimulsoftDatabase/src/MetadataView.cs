namespace Stimulsoft.Database
{
	/// <summary>
	///   View in the metadata database
	/// </summary>
	public class MetadataView : MetadataObject
	{
		// Subroutines

		#region Constructor

		public MetadataView(MetadataBase AParent) : base(AParent)
		{
		}

        #endregion

        // Subroutines

        #region Methods virtual

        /// <summary>
		///   Returns SQL statement which selects no rows but the view's columns.
		/// </summary>
		public override string GetFieldsSQL()
		{
			// The condition 0<>0 returns no rows but still gives the view's column layout.
			return "select * from " + FullName.GetQualifiedName() +
				" where 0<>0";
		} 
		#endregion

		#region Methods internal virtual override

		/// <summary>
		///   XML item name is a tag used in document
		/// 
		///   Returns an item name as a string.
		/// </summary>
		internal override string GetXMLItemName()
		{
			// This tag tells views apart from tables when saved.
			return Helpers.xmlViewTag;
		}
		#endregion
	}
}
