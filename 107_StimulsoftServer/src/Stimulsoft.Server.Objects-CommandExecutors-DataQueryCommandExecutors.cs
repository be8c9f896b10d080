/*
 * Executors for data query items. RetrieveSchema runs the item's query through its SQL connection
 * helper and returns the schema of the first result table. Run builds a data snapshot from the
 * item and returns one page of its rows, serialized in the requested format. Both follow the same
 * order: validate the key, load the item, confirm its type, check workspace access and require a
 * non-empty query, and only then touch data. Each failure is recorded on the command with
 * MakeWrong and ends the method, and any exception is caught and recorded the same way instead of
 * propagating.
 */
using System;
using System.Data;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
	internal static class StiDataQueryCommandExecutors
	{
		internal class RetrieveSchema : StiCommandExecutor
		{
			public override void RunCommand(StiCommandContext context)
			{
				var command = context.Command as StiDataQueryCommands.RetrieveSchema;

				try
				{
					// Each guard chain ends the method when it returns true. The key's form is
					// checked before its emptiness.
					if (command.MakeWrong().IsNotCorrectKey(command.DataQueryItemKey).IsNotCorrect("DataQueryItemKey")) return;
					if (command.MakeWrong().IsEmptyKey(command.DataQueryItemKey).IsNotSpecified("DataQueryItemKey")) return;

					//Get Data Query Item for this Item Key
					var item = StiItems.Table.Get(command.DataQueryItemKey);
					if (command.MakeWrong().IsNull(item).WithSpecifiedKeyIsNotFound("DataQueryItem")) return;
					if (command.MakeWrong().IsFalse(item is StiDataQueryItem).SpecifiedItemIsNot("DataQueryItem")) return;

					// Access is checked only after the item is known to be a data query item, so a
					// missing or mistyped item reports that first.
					if (command.IsDenied(item, context.IsCore, "You can run data query only from your workspace!")) return;

					//Get Sql Data Query Item for this Item Key
					var dataQueryItem = item as StiDataQueryItem;
					if (command.MakeWrong().IsNullOrEmpty(dataQueryItem.Query).IsNotSpecified("Query")) return;

					//Get Data Source Connection Helper for this Item
					var helper = StiDataSourceConnectionHelper.GetDataSourceHelper(item);
					if (command.MakeWrong().IsNull(helper).IsNotFound(item.Ident + "Data Source Connection Helper")) return;

					// Only a SQL connection helper can run the query here; any other helper type
					// gives a null cast and a failure.
					var dataHelper = helper as StiSqlConnectionHelper;
					if (command.MakeWrong().IsNull(dataHelper).IsNotEqual("SQL Query cannot be run for this ConnectionIdent!")) return;

					//Get DataTableSchema
					var dataResult = dataHelper.RunQuery(dataQueryItem.Query, dataQueryItem.Parameters, 0, 1, dataQueryItem.Type, StiQueryResultType.DataSet);
					if (!dataResult.ResultSuccess)
					{
						command.MakeWrong(dataResult.ResultNotice);
						return;
					}
					// A successful run can still return no tables. That case is reported as a
					// schema failure rather than indexing Tables[0]; only the first table then
					// feeds the schema.
					if (dataResult.ResultDataSet == null || dataResult.ResultDataSet.Tables.Count == 0)
					{
						command.MakeWrong("Retrieve Schema Failed!");
						return;
					}

					//Convert in serialized DataTableSchema
					command.ResultSchema = new StiDataTableSchema(dataResult.ResultDataSet.Tables[0]);

				}
				catch (Exception e)
				{
					command.MakeWrong(e);
					return;
				}

				command.MakeFine();
			}
		}

		internal class Run : StiCommandExecutor
		{
			public override void RunCommand(StiCommandContext context)
			{
				var command = context.Command as StiDataQueryCommands.Run;

				try
				{
					if (command.MakeWrong().IsNotCorrectKey(command.DataQueryItemKey).IsNotCorrect("DataQueryItemKey")) return;
					if (command.MakeWrong().IsEmptyKey(command.DataQueryItemKey).IsNotSpecified("DataQueryItemKey")) return;

					//Get Data Query Item for this Item Key
					var item = StiItems.Table.Get(command.DataQueryItemKey);
					if (command.MakeWrong().IsNull(item).WithSpecifiedKeyIsNotFound("DataQueryItem")) return;
					if (command.MakeWrong().IsFalse(item is StiDataQueryItem).SpecifiedItemIsNot("DataQueryItem")) return;

					if (command.IsDenied(item, context.IsCore, "You can run data query only from your workspace!")) return;

					//Get Sql Data Query Item for this Item Key
					var dataQueryItem = item as StiDataQueryItem;
					if (command.MakeWrong().IsNullOrEmpty(dataQueryItem.Query).IsNotSpecified("Query")) return;

					// Count must be within 0..5000 and Index must be zero or more. A Count of 0
					// passes and later empties the page.
					if (command.MakeWrong().IsTrue(command.Count < 0).OutOfRange("Count < 0")) return;
					if (command.MakeWrong().IsTrue(command.Count > 5000).OutOfRange("Count > " + 5000)) return;
					if (command.MakeWrong().IsTrue(command.Index < 0).OutOfRange("Index < 0")) return;

					// The snapshot is built from the item's stored query, tied to the session's
					// user key and the requested version key.
					var dataResult = StiDataWorker.Snapshot.CreateNewFromItem(null, dataQueryItem, null, null, SessionKey.Do(command).UserKey, command.VersionKey);
					if (!dataResult.ResultSuccess)
					{
						command.MakeWrong(dataResult.ResultNotice);
						return;
					}

					var snapshotTable = dataResult.DataSnapshot.GetDataTable(null);

					//Move table to start data to index
					var pageIndex = command.Index < 0 ? 0 : command.Index;
					var pageCount = command.Count < 0 ? 0 : command.Count;
					// Paging trims the table in place. With 10 rows, Index 3 and Count 2, three
					// rows go from the front, leaving 7, then five go from the end, leaving two
					// rows and setting ResultNextExists. An Index past the end empties the table.
					while (pageIndex > 0 && snapshotTable.Rows.Count > 0)
					{
						pageIndex--;
						snapshotTable.Rows.RemoveAt(0);
					}

					while (snapshotTable.Rows.Count > pageCount)
					{
						snapshotTable.Rows.RemoveAt(snapshotTable.Rows.Count - 1);
						command.ResultNextExists = true;
					}

					// The snapshot's version key is returned with the page, and requests pass a
					// version key in through command.VersionKey.
					command.ResultVersionKey = dataResult.VersionKey;
					command.ResultData = snapshotTable.WriteToString(command.DataFormatType);
					command.MakeFine();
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
