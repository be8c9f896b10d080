/*
 * Describes one include or exclude rule of a metadata filter: a schema mask, an object mask and a
 * flag set of the object kinds it applies to. MetadataFilter reads these properties both when it
 * builds a SQL like/not like prefilter and when it tests a single table, view or procedure.
 */
using Stimulsoft.Base;

namespace Stimulsoft.Database
{
	public class MetadataFilterItem
	{
        #region Fields
        private MetadataFilterApplyFor fApplyFor;
		private string fSchemaMask;
		private string fObjectMask;
		private bool fExclude;
        #endregion

        #region Properties
		[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.EnumConverter))]
		[System.ComponentModel.DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Visible)]
		public MetadataFilterApplyFor ApplyFor
		{
			get { return fApplyFor; }
			set { fApplyFor = value; }
		}

		public MetadataFilterItem()
		{
			// A new item applies to tables, views and procedures and uses '%' for both masks.
			// Because MetadataFilter treats '%' like an empty mask, a default item matches every
			// object of those kinds.
			fApplyFor = MetadataFilterApplyFor.Tables | MetadataFilterApplyFor.Views | MetadataFilterApplyFor.Procedures;
			fSchemaMask = "%";
			fObjectMask = "%";
			fExclude = false;
		}

		public string SchemaMask
		{
			get { return fSchemaMask; }
			set { fSchemaMask = value; }
		}

		public string ObjectMask
		{
			get { return fObjectMask; }
			set { fObjectMask = value; }
		}

		public bool Exclude
		{
			get { return fExclude; }
			set { fExclude = value; }
		}
		#endregion

		#region Methods
		/// <summary>
		/// The procedure converts the filter item object to a string.
		/// </summary>
		/// <returns></returns>
		public override string ToString()
		{
			var result = new System.Text.StringBuilder();
			// For example, an include item with SchemaMask "sales", ObjectMask "" and all three
			// kinds prints incl:sales.%(TVP). An empty schema mask drops both the schema and its
			// dot.
			if (!Exclude) result.Append("incl:"); else result.Append("excl:");
			if (SchemaMask != "") result.Append(SchemaMask + "."); 
			if (ObjectMask != "") result.Append(ObjectMask); else result.Append("%");
			result.Append("(");
			if ((ApplyFor & MetadataFilterApplyFor.Tables) == MetadataFilterApplyFor.Tables) result.Append("T");
			if ((ApplyFor & MetadataFilterApplyFor.Views) == MetadataFilterApplyFor.Views) result.Append("V");
			if ((ApplyFor & MetadataFilterApplyFor.Procedures) == MetadataFilterApplyFor.Procedures) result.Append("P");
			result.Append(")");
			return result.ToString();
		}

		/// <summary>
		/// The procedure assigns the specified object to the given object.
		/// </summary>
		/// <param name="ASource">An object which should be assigned.</param>
		public void Assign(object ASource)
		{
			// A source of any other type, including null, is ignored and leaves this item
			// unchanged.
			if (ASource is MetadataFilterItem)
			{
				fApplyFor = ((MetadataFilterItem)ASource).ApplyFor;
				fSchemaMask = ((MetadataFilterItem)ASource).SchemaMask;
				fObjectMask = ((MetadataFilterItem)ASource).ObjectMask;
				fExclude = ((MetadataFilterItem)ASource).Exclude;
			}
		}
		#endregion
	}
}
