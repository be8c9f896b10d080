/*
 * Defines two serializable data-table commands, each identified by its own command ident and
 * carrying a data table item key. RetrieveSchema also requires Edit permission on item data
 * sources and returns the schema in ResultSchema.
 */
using System.Runtime.Serialization;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server.Data.Objects
{
	public static class StiDataTableCommands
    {
		[DataContract]
		public class GetData : StiDataRequestCommand
		{
			public override StiCommandIdent Ident { get { return StiCommandIdent.DataTableGetData; } }


			#region Parameters

			[DataMember]
			public string DataTableItemKey { get; set; }

			#endregion
		}

		[DataContract]
		public class RetrieveSchema : StiDataCommand
		{
			public override StiCommandIdent Ident { get { return StiCommandIdent.DataTableRetrieveSchema; } }

			public override StiCommandPermissions Permissions
			{
				get
				{
					// A new permissions object is built on every read, so changing the returned
					// instance does not change later results.
					return new StiCommandPermissions()
					{
						ItemDataSources = StiPermissions.Edit
					};
				}
			}

			#region Parameters

			[DataMember]
			public string DataTableItemKey { get; set; }

			#endregion


			#region Result

			/// <summary>
			/// Sits in the Result region, apart from the key parameter.
			/// </summary>
			[DataMember]
			public StiDataTableSchema ResultSchema { get; set; }

			#endregion
		}
	}
}
