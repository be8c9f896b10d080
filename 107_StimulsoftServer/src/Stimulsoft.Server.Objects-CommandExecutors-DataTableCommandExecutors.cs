/*
 * Executors for data table items. GetData does no data work itself: it loads the table item,
 * derives a table name from its parent folder, and runs a data source GetData command for the same
 * key, copying back its data, next-page flag and version key. RetrieveSchema asks the connection
 * helper for the whole schema and returns only the table whose name matches the item's
 * NameInSource.
 */
using System;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
	internal static class StiDataTableCommandExecutors
	{
		internal class GetData : StiCommandExecutor
		{
			public override void RunCommand(StiCommandContext context)
			{
				var command = context.Command as StiDataTableCommands.GetData;

				try
				{
					if (command.MakeWrong().IsNotCorrectKey(command.DataTableItemKey).IsNotCorrect("DataTableItemKey")) return;
					if (command.MakeWrong().IsEmptyKey(command.DataTableItemKey).IsNotSpecified("DataTableItemKey")) return;

					//Get Data Table Item for this Item Key
					var item = StiItems.Table.Get(command.DataTableItemKey);
					if (command.MakeWrong().IsNull(item).WithSpecifiedKeyIsNotFound("DataTableItem")) return;
					if (command.MakeWrong().IsFalse(item is StiDataTableItem).SpecifiedItemIsNot("DataTableItem")) return;

					var dataTableItem = item as StiDataTableItem;

					// A folder is looked up only when FolderKey is a valid key. With no folder,
					// TableName stays null and the nested command resolves the name itself.
					StiItem folder = StiKeyHelper.IsKey(item.FolderKey) ? StiItems.Table.Get(item.FolderKey) : null;
					string folderName = folder != null ? StiDefaultTableNameFromItemHelper.GetTableName(folder, false, dataTableItem.NameInSource) : null;

					// Index, Count, format, version and session are passed through unchanged, so
					// the nested command applies its own range checks, workspace check and paging.
					var getData = new StiDataSourceCommands.GetData
					{
						ItemKey = command.DataTableItemKey,
						Index = command.Index,
						Count = command.Count,
						DataFormatType = command.DataFormatType,
						TableName = folderName,
						VersionKey = command.VersionKey,
						SessionKey = command.SessionKey,
					};

					// The nested command's failure notice is copied onto this command, so callers
					// see the original reason.
					context.Commands.Run(getData);
					if (!getData.ResultSuccess)
					{
						command.MakeWrong(getData.ResultNotice);
						return;
					}

					command.ResultData = getData.ResultData;
					command.ResultNextExists = getData.ResultNextExists;
					command.ResultVersionKey = getData.ResultVersionKey;
				}
				catch (Exception e)
				{
					command.MakeWrong(e);
					return;
				}

				command.MakeFine();
			}
		}

		internal class RetrieveSchema : StiCommandExecutor
		{
			public override void RunCommand(StiCommandContext context)
			{
				var command = context.Command as StiDataTableCommands.RetrieveSchema;

				try
				{
					if (command.MakeWrong().IsNotCorrectKey(command.DataTableItemKey).IsNotCorrect("DataTableItemKey")) return;
					if (command.MakeWrong().IsEmptyKey(command.DataTableItemKey).IsNotSpecified("DataTableItemKey")) return;

					//Get Data Table Item for this Item Key
					var item = StiItems.Table.Get(command.DataTableItemKey);
					if (command.MakeWrong().IsNull(item).WithSpecifiedKeyIsNotFound("DataTableItem")) return;
					if (command.MakeWrong().IsFalse(item is StiDataTableItem).SpecifiedItemIsNot("DataTableItem")) return;

					if (command.IsDenied(item, context.IsCore, "You can retrieve schema only from the item in your workspace!")) return;

					var dataTableItem = item as StiDataTableItem;

					//Get Data Source Connection Helper for this Item
					var helper = StiDataSourceConnectionHelper.GetDataSourceHelper(item);
					if (command.MakeWrong().IsNull(helper).IsNotFound(item.Ident + "Data Source Connection Helper")) return;

					//Set svhema to command
					var schema = helper.RetrieveSchema();

					// ResultSchema is null if the schema or its table list is null, or if no table
					// name matches NameInSource. The command still ends as fine in that case.
					command.ResultSchema = schema != null && schema.Tables != null
					? schema.Tables.FirstOrDefault(table => table.Name == dataTableItem.NameInSource)
					: null;
				}
				catch (Exception e)
				{
					command.MakeWrong(e);
					return;
				}

				command.MakeFine();
			}
		}
	}
}
