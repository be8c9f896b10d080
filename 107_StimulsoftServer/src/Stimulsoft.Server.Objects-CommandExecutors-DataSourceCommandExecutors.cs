/*
 * Executors for data source and related items. GetData returns one page of an item's snapshot
 * table. RetrieveSchema returns the schema reported by the item's connection helper. RunQuery runs
 * caller-supplied query text against a data source item and returns one page of the result. Each
 * executor validates the key, loads the item and checks workspace access before working with data,
 * and GetData and RunQuery also keep Count within 0..5000 and Index at zero or more. Failures are
 * recorded with MakeWrong and end the method, and exceptions are caught and recorded instead of
 * propagating.
 */
using System;
using System.Data;
using System.Linq;
using Stimulsoft.Base;
using Stimulsoft.Server.Objects;

namespace Stimulsoft.Server
{
	internal static class StiDataSourceCommandExecutors
	{
		internal class GetData : StiCommandExecutor
		{
			public override void RunCommand(StiCommandContext context)
			{
				var command = context.Command as StiDataSourceCommands.GetData;

				try
				{
					if (command.MakeWrong().IsNotCorrectKey(command.ItemKey).IsNotCorrect("ItemKey")) return;
					if (command.MakeWrong().IsEmptyKey(command.ItemKey).IsNotSpecified("ItemKey")) return;

					//Get item for this Item Key
					var item = StiItems.Table.Get(command.ItemKey);
					// GetData accepts any item type, not only data sources, as long as the item
					// exists and lies in the caller's workspace.
					if (command.MakeWrong().IsNull(item).IsNotRecognized("Item")) return;
					if (command.IsDenied(item, context.IsCore, "You can fetch data only from the item in your workspace!")) return;

					if (command.MakeWrong().IsTrue(command.Count < 0).OutOfRange("Count < 0")) return;
					if (command.MakeWrong().IsTrue(command.Count > 5000).OutOfRange("Count > " + 5000)) return;
					if (command.MakeWrong().IsTrue(command.Index < 0).OutOfRange("Index < 0")) return;

					// The table name is resolved from the item and the requested name before the
					// snapshot is built. It is written back to the command so that GetDataTable
					// sees the same name.
					command.TableName = StiDefaultTableNameFromItemHelper.GetTableName(item, true, command.TableName);

					var dataResult = StiDataWorker.Snapshot.CreateNewFromItem(null, item, command.TableName, null, SessionKey.Do(command).UserKey, command.VersionKey);
					// A null snapshot result and an unsuccessful one are reported separately; the
					// unsuccessful one carries the worker's notice.
					if (command.MakeWrong().IsNull(dataResult).IsNotRecognized("Data Snapshot")) return;
					if (command.MakeWrong().IsFalse(dataResult.ResultSuccess).Get(dataResult.ResultNotice)) return;

					var snapshotTable = GetDataTable(command, item, dataResult);
					// When no table is found, no data is set and the method falls through to the
					// success check below.
					if (snapshotTable != null)
					{
						//Move table to start data to index
						var pageIndex = command.Index < 0 ? 0 : command.Index;
						var pageCount = command.Count < 0 ? 0 : command.Count;
						// This is the same in-place paging as the other executors: on 6 rows,
						// Index 2 and Count 3 remove two rows from the front and one from the end,
						// setting ResultNextExists.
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

						command.ResultVersionKey = dataResult.VersionKey;
						command.ResultData = snapshotTable.WriteToString(command.DataFormatType);
					}

					// Returns before MakeFine whenever ResultSuccess is false at this point.
					if (!command.ResultSuccess) return;
				}
				catch (Exception e)
				{
					command.MakeWrong(e);
					return;
				}

				command.MakeFine();
			}

			/// <summary>
			/// Picks the snapshot table. Data table items are looked up by their NameInSource; all
			/// other items are looked up by the resolved command.TableName.
			/// </summary>
			private DataTable GetDataTable(StiDataSourceCommands.GetData command, StiItem item, StiDataSnapshotResult dataResult)
			{
				if (item is StiDataTableItem)
				{
					return dataResult.DataSnapshot.GetDataTable((item as StiDataTableItem).NameInSource);
				}

				return dataResult.DataSnapshot.GetDataTable(command.TableName);
			}
		}

		internal class RetrieveSchema : StiCommandExecutor
		{
			public override void RunCommand(StiCommandContext context)
			{
				var command = context.Command as StiDataSourceCommands.RetrieveSchema;

				try
				{
					if (command.MakeWrong().IsNotCorrectKey(command.DataSourceItemKey).IsNotCorrect("DataSourceItemKey")) return;
					if (command.MakeWrong().IsEmptyKey(command.DataSourceItemKey).IsNotSpecified("DataSourceItemKey")) return;

					//Get Data Source Item for this Item Key
					var item = StiItems.Table.Get(command.DataSourceItemKey);
					if (command.MakeWrong().IsNull(item).WithSpecifiedKeyIsNotFound("DataSourceItem")) return;
					if (command.MakeWrong().IsFalse(item is StiDataSourceItem).SpecifiedItemIsNot("DataSourceItem")) return;

					if (command.IsDenied(item, context.IsCore, "You can retrieve schema only from the item in your workspace!")) return;

					//Get Data Source Connection Helper for this Item
					var helper = StiDataSourceConnectionHelper.GetDataSourceHelper(item);
					// Only the helper's presence is required here, so any helper type may supply
					// the schema. Query runs, by contrast, need a SQL helper.
					if (command.MakeWrong().IsNull(helper).IsNotFound(item.Ident + "Data Source Connection Helper")) return;

					//Set svhema to command
					command.ResultSchema = helper.RetrieveSchema();
				}
				catch (Exception e)
				{
					command.MakeWrong(e);
					return;
				}

				command.MakeFine();
			}
		}

		internal class RunQuery : StiCommandExecutor
		{
			public override void RunCommand(StiCommandContext context)
			{
				var command = context.Command as StiDataSourceCommands.RunQuery;

				try
				{
					if (command.MakeWrong().IsNotCorrectKey(command.DataSourceItemKey).IsNotCorrect("DataSourceItemKey")) return;
					if (command.MakeWrong().IsEmptyKey(command.DataSourceItemKey).IsNotSpecified("DataSourceItemKey")) return;
					// The query text comes from the caller and must be non-empty. It is checked
					// before the item is loaded.
					if (command.MakeWrong().IsNullOrEmpty(command.QueryText).IsNotSpecified("QueryText")) return;

					//Get Data Source Item for this Item Key
					var item = StiItems.Table.Get(command.DataSourceItemKey);
					if (command.MakeWrong().IsNull(item).WithSpecifiedKeyIsNotFound("DataSourceItem")) return;
					if (command.MakeWrong().IsFalse(item is StiDataSourceItem).SpecifiedItemIsNot("DataSourceItem")) return;

					if (command.IsDenied(item, context.IsCore, "You can run query only in data source from your workspace!")) return;

					var dataSource = item as StiDataSourceItem;
					
					if (command.MakeWrong().IsTrue(command.Count < 0).OutOfRange("Count < 0")) return;
					if (command.MakeWrong().IsTrue(command.Count > 5000).OutOfRange("Count > " + 5000)) return;
					if (command.MakeWrong().IsTrue(command.Index < 0).OutOfRange("Index < 0")) return;

					// The caller's query text goes to the snapshot worker together with the data
					// source, the session's user key and the requested version key.
					var dataResult = StiDataWorker.Snapshot.CreateNewFromItem(null, dataSource, null, command.QueryText ,SessionKey.Do(command).UserKey, command.VersionKey);

					if (!dataResult.ResultSuccess)
					{
						command.MakeWrong(dataResult.ResultNotice);
						return;
					}

					var snapshotTable = dataResult.DataSnapshot.GetDataTable(null);

					//Move table to start data to index
					var pageIndex = command.Index < 0 ? 0 : command.Index;
					var pageCount = command.Count < 0 ? 0 : command.Count;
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

					// Unlike GetData, no version key is set on the result here.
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
