/*
 * Caches one cloud table's rows in pages of 25 records, loads pages on demand, and keeps the
 * cached columns and rows in step with local edits and pushed change notifications. Page requests
 * queue in pagesToLoad, which holds at most five entries and serves the newest first. A short
 * WinForms timer starts a loop that fetches each queued page through the connector until the queue
 * is empty. FullClear bumps cacheVersion so that a fetch begun before a clear drops its result.
 * FetchColumnsAsync builds the column list and connects the sync client; its handlers either patch
 * cached rows or clear the cache and reload around the page the grid shows.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using Stimulsoft.Base.AppsDatabase.SignalR.Event;
using Stimulsoft.Base.Server;
using Timer = System.Windows.Forms.Timer;

namespace Stimulsoft.Base.AppsDatabase;

public class StiAppsRecordsCache
{
   /// <summary>
   /// A row number n lives on page n / 25 at slot n % 25; for example, row 53 is on page 2 at slot
   /// 3.
   /// </summary>
   private const int recordsPerPage = 25;
   private readonly IStiAppDatabaseConnector dataSource;
   private readonly string cloudTableKey;

   /// <summary>
   /// True from the moment a timer is started until the fetch loop finds the queue empty, so that
   /// only one loop runs at a time.
   /// </summary>
   private bool isLoading;
   /// <summary>
   /// Makes a second FetchColumnsAsync call return early while the first is still awaiting the
   /// columns.
   /// </summary>
   private bool isInitializing;
   /// <summary>
   /// FetchDataAsync reads this before awaiting and compares it afterwards; any change means the
   /// cache was cleared meanwhile.
   /// </summary>
   private int cacheVersion;
   
   /// <summary>
   /// Maps a page index to its records; a missing key means the page was never fetched or has been
   /// dropped.
   /// </summary>
   private readonly Dictionary<int, List<StiAppsRecord>> recordPageCache = [];
   /// <summary>
   /// Also serves as the lock object for changes to the page lists.
   /// </summary>
   private readonly List<int> pagesToLoad = [];
   /// <summary>
   /// A page is added here when it is taken off the queue, before its data arrives, so that
   /// repeated requests for it are skipped until it is removed again.
   /// </summary>
   private readonly List<int> pageLoaded = [];
   
   /// <summary>
   /// A column's position in this list is used as the index into every record's Values list.
   /// </summary>
   private List<StiAppsColumnEx> columns = [];
   private List<StiAppsColumnSortRule> sortRoles = [];

   /// <summary>
   /// Stays null until FetchColumnsAsync creates it, or stays null when the connector returns no
   /// client.
   /// </summary>
   private IStiTableSyncSignalRClient signalRClient;

   public StiAppsRecordsCache(IStiAppDatabaseConnector dataSource, string cloudTableKey)
   {
      this.dataSource = dataSource;
      this.cloudTableKey = cloudTableKey;

      // Holds the saved widths and display order for this table key; FetchColumnsAsync applies
      // them and Save writes them back.
      ColumnDetails = StiAppDatabaseColumnSizes.Get(cloudTableKey);
   }

   ~StiAppsRecordsCache()
   {
      signalRClient?.Dispose();
   }
   
   #region Properties
   
   public long TotalCount { get; private set; }
   public bool IsInit { get; private set; }
   public StiAppDatabaseColumnSizes.TableDetails ColumnDetails { get; }
   
   public string SignalRConnectionId => signalRClient?.ConnectionId;
   
   /// <summary>
   /// Set only by SetNewCursor; Cursor is null when the row's page is not cached.
   /// </summary>
   public StiAppsRecord Cursor { get; private set; }
   public int Position { get; private set; }

   /// <summary>
   /// Exposes the live list, so the single-column SetSort overload changes whatever list a caller
   /// holds from here.
   /// </summary>
   public List<StiAppsColumnSortRule> SortRoles => sortRoles;

   #endregion

   #region Events

   public event EventHandler ShowLabelFetchingData;
   public event EventHandler HideLabelFetchingData;
   
   public event EventHandler TotalChanged;
   public event EventHandler InvalidateData;
   public event Action<List<StiAppsColumnEx>> InitColumns;
   /// <summary>
   /// Lets UpdateAllData ask for the page the grid shows; page 0 is used unless a handler sets
   /// Handled.
   /// </summary>
   public event StiGetCurrentPageAppsEventHandler GetCurrentPage;
   public event Action<string> ColumnDeleted;
   public event Action<StiAppsColumnEx> ColumnCreated;
   public event Action<string, StiAppsColumnEx, bool> ColumnUpdated;
   public event Action<StiAppsColumnEx, int> ColumnInsertedToTheLeft;
   public event Action<StiAppsColumnEx, int> ColumnInsertedToTheRight;
   public event Action CursorChange;
   public event Action SortChanged;
   
   #endregion

   #region Methods.Query
   
   /// <summary>
   /// Each page index is queued unless it is already queued or already taken for fetching. A null
   /// or empty list does nothing.
   /// </summary>
   public void AddPageToQuery(List<int> pageIndexes)
   {
      if (pageIndexes == null || pageIndexes.Count == 0)
         return;

      lock (pagesToLoad)
      {
         foreach (var index in pageIndexes)
         {
            if (pageLoaded.Contains(index) || pagesToLoad.Contains(index))
               continue;

            // Drops the oldest pending request to keep five at most; for example, the queue
            // [1,2,3,4,5] plus page 6 becomes [2,3,4,5,6].
            if (pagesToLoad.Count == 5)
               pagesToLoad.RemoveAt(0);

            pagesToLoad.Add(index);
         }

         // If a loop is already running, it picks up the new entries after its current fetch.
         if (!isLoading)
         {
            isLoading = true;
            var loadIndex = GetLoadingPage();
            // Null when every index was skipped and the queue is empty.
            if (!loadIndex.HasValue)
            {
               isLoading = false;
               return;
            }

            ShowLabelFetchingData?.Invoke(this, EventArgs.Empty);

            // A 5 ms one-shot timer defers the fetch to a later message-loop tick, so this call
            // returns at once; Tag hands the page index to LoadingTimer_Tick.
            var timer = new Timer { Tag = loadIndex.Value, Interval = 5 };
            timer.Tick += LoadingTimer_Tick;
            timer.Start();
         }
      }
   }

   public void AddPageToQuery(int pageIndex)
   {
      // -1 stands for no page and is ignored.
      if (pageIndex == -1)
         return;

      lock (pagesToLoad)
      {
         if (pageLoaded.Contains(pageIndex) || pagesToLoad.Contains(pageIndex))
            return;

         if (pagesToLoad.Count == 5)
            pagesToLoad.RemoveAt(0);

         pagesToLoad.Add(pageIndex);

         if (!isLoading)
         {
            isLoading = true;
            var loadIndex = GetLoadingPage();
            if (!loadIndex.HasValue)
            {
               isLoading = false;
               return;
            }

            ShowLabelFetchingData?.Invoke(this, EventArgs.Empty);

            var timer = new Timer { Tag = loadIndex.Value, Interval = 5 };
            timer.Tick += LoadingTimer_Tick;
            timer.Start();
         }
      }
   }

   /// <summary>
   /// Pops the most recently queued page and marks it taken; for example, the queue [2,7] yields 7
   /// and leaves [2]. Returns null when the queue is empty.
   /// </summary>
   public int? GetLoadingPage()
   {
      lock (pagesToLoad)
      {
         if (pagesToLoad.Count > 0)
         {
            var value = pagesToLoad[pagesToLoad.Count - 1];

            pagesToLoad.RemoveAt(pagesToLoad.Count - 1);

            if (!pageLoaded.Contains(value))
               pageLoaded.Add(value);

            return value;
         }
      }

      return null;
   }
   
   #endregion

   #region Methods
   
   public async Task FetchColumnsAsync(Font font)
   {
      // After the first run, a call only replays InitColumns with the existing list.
      if (IsInit)
      {
         InitColumns?.Invoke(columns);
         return;
      }

      if (isInitializing)
         return;

      isInitializing = true;

      try
      {
         // Empties the page cache and queues, and makes any in-flight fetch discard its result.
         FullClear();
         
         var columns = await dataSource.GetColumnsAsync(cloudTableKey);
         // Returning here still runs the finally block, so IsInit becomes true with no columns and
         // no sync client, and later calls replay an empty list.
         if (columns == null)
            return;

         foreach (var column in columns)
            this.columns.Add(new StiAppsColumnEx(column));

         // Columns named in the saved layout come first, in saved DisplayIndex order, and take the
         // saved width unless it is -1; saved names that match no column are skipped.
         var orderedColumns = new List<StiAppsColumnEx>();
         foreach (var column in ColumnDetails.Columns.OrderBy(x => x.DisplayIndex))
         {
            var dgColumn = this.columns.FirstOrDefault(x => x.Column.Name == column.Name);
            if (dgColumn != null)
            {
               if (column.Size != -1)
                  dgColumn.ColumnWidth = StiScale.XXI(column.Size);

               orderedColumns.Add(dgColumn);
            }
         }

         var index = 0;
         foreach (var column in orderedColumns)
         {
            column.DisplayIndex = index;
            index++;
         }
         
         // Any column whose width is still -1 gets its header width measured, and any whose
         // display index is still -1 goes after the saved ones. For example, with 3 saved columns,
         // two more columns at -1 get indexes 3 and 4.
         foreach (var column in this.columns)
         {
            if (column.ColumnWidth == -1)
               column.ColumnWidth = CalculateHeaderTextWidth(column.Column.Name, font);
            
            if (column.DisplayIndex == -1)
            {
               column.DisplayIndex = index;
               index++;
            }
         }
      }
      finally
      {
         // Also runs if the fetch throws, so this method never retries initialization.
         isInitializing = false;
         IsInit = true;
      }
      
      // The grid gets its columns before the sync connection is attempted.
      InitColumns?.Invoke(this.columns);

      // Any exception while creating, connecting or subscribing is swallowed; the cache then runs
      // without live updates.
      try
      {
         signalRClient = dataSource.CreateTableSyncSignalRClient();
         if (signalRClient != null)
         {
            // Record creates, deletes and moves trigger a reload, while record updates and column
            // changes patch the cache in place.
            signalRClient.RecordsDeleted += SignalRClient_RecordsDeleted;
            signalRClient.RecordCreated += SignalRClient_RecordCreated;
            signalRClient.RecordUpdated += SignalRClient_RecordUpdated;
            signalRClient.RecordMoved += SignalRClient_RecordMoved;
            
            signalRClient.ColumnDeleted += SignalRClient_ColumnDeleted;
            signalRClient.ColumnUpdated += SignalRClient_ColumnUpdated;
            signalRClient.ColumnCreated += SignalRClient_ColumnCreated;

            signalRClient.Error += SignalRClient_Error;

            await signalRClient.ConnectAsync();
            await signalRClient.SubscribeToTableAsync(cloudTableKey);
         }
      }
      catch (Exception)
      {
      }
   }

   /// <summary>
   /// The width is the measured header text in pixels, truncated to an int, plus StiScale.XXI(38).
   /// </summary>
   private int CalculateHeaderTextWidth(string text, Font font)
   {
      using var gp = Graphics.FromImage(new Bitmap(1, 1));
      gp.PageUnit = GraphicsUnit.Pixel;
      gp.PageScale = 1.0f;

      var size = gp.MeasureString(text, font);

      return (int)size.Width + StiScale.XXI(38d);
   }
   
   /// <summary>
   /// Leaves TotalCount, the columns and the sort rules untouched.
   /// </summary>
   public void FullClear()
   {
      cacheVersion++;
      recordPageCache.Clear();
      pagesToLoad.Clear();
      pageLoaded.Clear();
   }

   /// <summary>
   /// Returns null when the page is not cached or the slot lies past the end of a short page.
   /// </summary>
   public StiAppsRecord GetRecordByGridRowNumber(int rowNumber)
   {
      var pageIndex = rowNumber / recordsPerPage;
      var rowIndex = rowNumber - (recordsPerPage * pageIndex);

      if (recordPageCache.TryGetValue(pageIndex, out var page))
      {
         if (rowIndex < page.Count)
            return page[rowIndex];
      }
      
      return null;
   }
   
   /// <summary>
   /// Scans every cached record for a matching Index, which is a separate value from the grid row
   /// number; returns null when none matches.
   /// </summary>
   public StiAppsRecord GetRecordByIndex(int index)
   {
      foreach (var pair in recordPageCache)
      {
         foreach (var record in pair.Value)
         {
            if (record.Index == index)
               return record;
         }
      }

      return null;
   }

   /// <summary>
   /// Appends the null at the end of each row, which matches a column appended to the end of
   /// columns.
   /// </summary>
   public void InsertNewDefaultValueInRows(StiAppsColumnEx column)
   {
      foreach (var page in recordPageCache)
      {
         foreach (var row in page.Value)
            row.Values.Add(null);
      }
   }

   /// <summary>
   /// Must receive the column's index taken before it was removed from columns.
   /// </summary>
   public void RemoveValueByColumnIndex(int columnIndex)
   {
      foreach (var page in recordPageCache)
      {
         foreach (var row in page.Value)
            row.Values.RemoveAt(columnIndex);
      }
   }

   /// <summary>
   /// Takes grid row numbers. Each deleted cached row is blanked in place and its page is
   /// forgotten. Cached pages between the lowest and highest touched pages that were not touched
   /// are dropped, and so is every cached page above the highest, since their rows shift. For
   /// example, rows 3 and 60 touch pages 0 and 2, so page 1 and pages above 2 are dropped and pages
   /// 0 and 2 are queued again. rows must not be empty, because Min throws on an empty list.
   /// </summary>
   public void DeleteRows(List<int> rows)
   {
      var modifiedPages = new List<int>();
      foreach (var gridRowNumber in rows)
      {
         var pageIndex = gridRowNumber / recordsPerPage;
         var rowIndex = gridRowNumber - (recordsPerPage * pageIndex);

         if (recordPageCache.TryGetValue(pageIndex, out var page))
         {
            var row = page[rowIndex];
            
            row.SetEmptyValues();
         }

         // Removing the page from pageLoaded lets AddPageToQuery queue it again.
         if (pageLoaded.Contains(pageIndex))
            pageLoaded.Remove(pageIndex);
         
         if (!modifiedPages.Contains(pageIndex))
            modifiedPages.Add(pageIndex);
      }
      
      var minPageIndex = modifiedPages.Min();
      var maxPageIndex = modifiedPages.Max();
      
      if (minPageIndex != maxPageIndex)
      {
         lock (pagesToLoad)
         {
            for (int i = minPageIndex + 1; i < maxPageIndex; i++)
            {
               if (!modifiedPages.Contains(i))
               {
                  if (recordPageCache.ContainsKey(i))
                     recordPageCache.Remove(i);
                  
                  if (pageLoaded.Contains(i))
                     pageLoaded.Remove(i);
               }
            }
         }
      }
      
      var pageKeysForDelete = recordPageCache.Keys.Where(x => x > maxPageIndex).ToArray();
      if (pageKeysForDelete != null && pageKeysForDelete.Length > 0)
      {
         lock (pagesToLoad)
         {
            foreach (var index in pageKeysForDelete)
            {
               if (recordPageCache.ContainsKey(index))
                  recordPageCache.Remove(index);
                  
               if (pageLoaded.Contains(index))
                  pageLoaded.Remove(index);
            }
         }
      }
      
      // Each entry counts once, so a repeated row number lowers the total twice.
      TotalCount -= rows.Count;
      TotalChanged?.Invoke(this, EventArgs.Empty);
      
      InvalidateData?.Invoke(this, EventArgs.Empty);
      
      // The blanked rows stay visible until the refetched pages arrive.
      AddPageToQuery(modifiedPages);
   }
   
   /// <summary>
   /// Appends to the page that holds the next row number, and only if that page is cached.
   /// </summary>
   public void AddEmptyRowToTheEnd(StiAppsRecord record)
   {
      // Example: TotalCount 30 gives page 1, which holds rows 25 to 29.
      var pageIndex = (int)this.TotalCount / recordsPerPage;

      if (recordPageCache.TryGetValue(pageIndex, out var page))
         page.Add(record);
      
      TotalCount++;

      TotalChanged?.Invoke(this, EventArgs.Empty);
      InvalidateData?.Invoke(this, EventArgs.Empty);
   }

   /// <summary>
   /// For example, rowIndex 30 goes to page 1 at slot 5. Later rows on that page get their Position
   /// shifted by one, and the page is trimmed back to 25, which drops its last record from the
   /// cache.
   /// </summary>
   public void InsertRow(StiAppsRecord record, int rowIndex)
   {
      var pageIndex = rowIndex / recordsPerPage;
      var position = rowIndex - (recordsPerPage * pageIndex);

      if (recordPageCache.TryGetValue(pageIndex, out var page))
      {
         page.Insert(position, record);
         
         for (var i = position + 1; i < page.Count; i++)
            page[i].Position += 1;
         
         if (page.Count > recordsPerPage)
            page.RemoveAt(page.Count - 1);
      }

      // Rows on later pages have shifted by one against the server's offsets, so those pages are
      // dropped and fetched again when requested.
      var pageKeysForDelete = recordPageCache.Keys.Where(x => x > pageIndex).ToArray();
      if (pageKeysForDelete != null && pageKeysForDelete.Length > 0)
      {
         lock (pagesToLoad)
         {
            foreach (var index in pageKeysForDelete)
            {
               if (recordPageCache.ContainsKey(index))
                  recordPageCache.Remove(index);
                  
               if (pageLoaded.Contains(index))
                  pageLoaded.Remove(index);
            }
         }
      }
      
      TotalCount++;

      TotalChanged?.Invoke(this, EventArgs.Empty);
      InvalidateData?.Invoke(this, EventArgs.Empty);
   }

   /// <summary>
   /// Swaps the record with the next row's record and exchanges their Position values, even across
   /// a page boundary (row 24 with row 25). Nothing happens when either page is not cached.
   /// </summary>
   public void MoveRecordDown(int rowIndex)
   {
      var pageIndex = rowIndex / recordsPerPage;
      var position = rowIndex - (recordsPerPage * pageIndex);

      if (!recordPageCache.TryGetValue(pageIndex, out var page))
         return;
      
      var newRowIndex = rowIndex + 1;
      var newPageIndex = newRowIndex / recordsPerPage;
      var newPosition = newRowIndex - (recordsPerPage * newPageIndex);

      if (!recordPageCache.TryGetValue(newPageIndex, out var newPage))
         return;

      var row = page[position];
      var newRow = newPage[newPosition];

      page[position] = newRow;
      newPage[newPosition] = row;

      (row.Position, newRow.Position) = (newRow.Position, row.Position);

      InvalidateData?.Invoke(this, EventArgs.Empty);
   }

   /// <summary>
   /// Mirrors MoveRecordDown toward the previous row; row 0 cannot move up.
   /// </summary>
   public void MoveRecordUp(int rowIndex)
   {
      if (rowIndex < 1)
         return;
      
      var pageIndex = rowIndex / recordsPerPage;
      var position = rowIndex - (recordsPerPage * pageIndex);
      
      if (!recordPageCache.TryGetValue(pageIndex, out var page))
         return;
      
      var newRowIndex = rowIndex - 1;
      var newPageIndex = newRowIndex / recordsPerPage;
      var newPosition = newRowIndex - (recordsPerPage * newPageIndex);

      if (!recordPageCache.TryGetValue(newPageIndex, out var newPage))
         return;

      var row = page[position];
      var newRow = newPage[newPosition];

      page[position] = newRow;
      newPage[newPosition] = row;

      (row.Position, newRow.Position) = (newRow.Position, row.Position);

      InvalidateData?.Invoke(this, EventArgs.Empty);
   }
   
   public void UpdateValue(StiAppsRecord record, int columnIndex, object newValue)
   {
      // columnIndex is the column's position in columns.
      record.Values[columnIndex] = newValue;

      InvalidateData?.Invoke(this, EventArgs.Empty);
   }

   internal List<StiAppsColumnEx> GetAllColumns()
   {
      // Returns a new list; the column objects in it are shared with the cache.
      return columns.ToList();
   }

   /// <summary>
   /// The cursor record can be null when the row's page is not cached yet. The event fires only
   /// when the row number or its record changes.
   /// </summary>
   public void SetNewCursor(int rowNumber)
   {
      var record = GetRecordByGridRowNumber(rowNumber);
      
      if (Position != rowNumber || Cursor != record)
      {
         Position = rowNumber;
         Cursor = record;
         
         CursorChange?.Invoke();
      }
   }
   
   public void Save()
   {
      StiAppDatabaseColumnSizes.SetAndSave(ColumnDetails);
   }

   /// <summary>
   /// Keeps the caller's list as the live sort rules. It raises SortChanged, reports a total of 0,
   /// clears the cache and queues page 0 to be fetched with the new order.
   /// </summary>
   public void SetSort(List<StiAppsColumnSortRule> sortRoles)
   {
      this.sortRoles = sortRoles;
      
      SortChanged?.Invoke();

      TotalCount = 0L;
      
      TotalChanged?.Invoke(this, EventArgs.Empty);

      FullClear();
      
      AddPageToQuery(0);
   }
   
   public void SetSort(string sortColumn, bool sortAscending)
   {
      // Clears and refills the existing list in place, so a list passed earlier to the other
      // overload changes too.
      sortRoles.Clear();
      sortRoles.Add(new StiAppsColumnSortRule(sortColumn, sortAscending ? StiAppsColumnSortDirection.Ascending : StiAppsColumnSortDirection.Descending));
      
      SortChanged?.Invoke();

      TotalCount = 0L;
      
      TotalChanged?.Invoke(this, EventArgs.Empty);

      FullClear();
      
      AddPageToQuery(0);
   }

   #endregion

   #region Methods.SignalR
   
   /// <summary>
   /// Fetches 25 records starting at offset page × 25, so page 3 starts at 75. The result replaces
   /// any cached copy of the page only if it is non-null and no clear happened during the await.
   /// TotalCount follows the server total, and TotalChanged fires only when that total changes.
   /// </summary>
   private async Task FetchDataAsync(int newPageIndex)
   {
      var version = cacheVersion;
      var records = await dataSource.GetRecordsAsync(cloudTableKey, newPageIndex * recordsPerPage, recordsPerPage, sortRoles.ToArray());
      if (records != null && version == cacheVersion)
      {
         if (recordPageCache.ContainsKey(newPageIndex))
            recordPageCache.Remove(newPageIndex);
         
         recordPageCache.Add(newPageIndex, records.Records);

         if (TotalCount != records.TotalCount)
         {
            TotalCount = records.TotalCount;
            TotalChanged?.Invoke(this, EventArgs.Empty);
         }
      }

      // Fires even when the result was null or discarded.
      InvalidateData?.Invoke(this, EventArgs.Empty);
   }
   
   public void DeleteColumn(string columnName)
   {
      // Removes the column from the saved layout even when it is not in the column list.
      ColumnDetails.DeleteColumn(columnName);

      var column = this.columns.FirstOrDefault(x => x.ColumnName == columnName);
      if (column == null)
         return;
      
      // The index is taken before removal so that the same value position is removed from each
      // cached row.
      var columnIndex = this.columns.IndexOf(column);
      this.columns.Remove(column);
      
      RemoveValueByColumnIndex(columnIndex);
      
      ColumnDeleted?.Invoke(columnName);

      InvalidateData?.Invoke(this, EventArgs.Empty);
   }

   /// <summary>
   /// Looks the column up by columnName first, then by the new column's name. typeChanged tells
   /// listeners whether the column type changed.
   /// </summary>
   public void UpdateColumn(string columnName, StiAppsColumn column)
   {
      var dgColumn = this.columns.FirstOrDefault(x => x.ColumnName == columnName) ?? this.columns.FirstOrDefault(x => x.ColumnName == column.Name);
      if (dgColumn == null)
         return;

      bool typeChanged = dgColumn.ColumnType != column.Type;
      
      dgColumn.Column = column;
      
      // Passes the name the caller supplied, which may differ from the column's new name.
      ColumnUpdated?.Invoke(columnName, dgColumn, typeChanged);

      InvalidateData?.Invoke(this, EventArgs.Empty);
   }

   /// <summary>
   /// Appends the new column to the end of columns, so padding the rows at the end keeps Values
   /// aligned; columnIndex only goes to listeners. The shift loop runs after the event, so the
   /// column's DisplayIndex at that point decides which other columns move right by one.
   /// </summary>
   public void InsertColumnToTheLeft(StiAppsColumn column, int columnIndex)
   {
      var columnEx = new StiAppsColumnEx(column);
      this.columns.Add(columnEx);
      
      InsertNewDefaultValueInRows(columnEx);
      
      ColumnInsertedToTheLeft?.Invoke(columnEx, columnIndex);

      foreach (var col in this.columns)
      {
         if (col != columnEx && col.DisplayIndex >= columnEx.DisplayIndex)
            col.DisplayIndex += 1;
      }

      InvalidateData?.Invoke(this, EventArgs.Empty);
   }

   /// <summary>
   /// Follows the same steps as InsertColumnToTheLeft; only the event raised differs.
   /// </summary>
   public void InsertColumnToTheRight(StiAppsColumn column, int columnIndex)
   {
      var columnEx = new StiAppsColumnEx(column);
      this.columns.Add(columnEx);
      
      InsertNewDefaultValueInRows(columnEx);
      
      ColumnInsertedToTheRight?.Invoke(columnEx, columnIndex);

      foreach (var col in this.columns)
      {
         if (col != columnEx && col.DisplayIndex >= columnEx.DisplayIndex)
            col.DisplayIndex += 1;
      }
      
      InvalidateData?.Invoke(this, EventArgs.Empty);
   }
   
   /// <summary>
   /// Clears everything, then queues the current page, the next page and, if one exists, the
   /// previous page. Because the newest entry is popped first, page 4 queues [4,5,3] and fetches 3,
   /// then 5, then 4.
   /// </summary>
   private void UpdateAllData()
   {
      var currentPage = 0;
      if (GetCurrentPage != null)
      {
         var e = new StiGetCurrentPageAppsEventArgs();
         GetCurrentPage(this, e);

         if (e.Handled)
            currentPage = e.CurrentPage;
      }
         
      var indexes = new List<int>();
      indexes.Add(currentPage);
      indexes.Add(currentPage + 1);
      if (currentPage > 0)
         indexes.Add(currentPage - 1);
         
      FullClear();

      AddPageToQuery(indexes);
   }

   #endregion

   #region Handlers.SignalR
   
   private void SignalRClient_Error(string obj)
   {
   }

   private void SignalRClient_RecordsDeleted(StiRecordsDeletedArg e)
   {
      UpdateAllData();
   }

   /// <summary>
   /// Ignores the update when the record is not cached; its page will bring fresh values when it
   /// loads. Names that match no column are skipped.
   /// </summary>
   private void SignalRClient_RecordUpdated(StiRecordUpdatedArg e)
   {
      if (e.ColumnNames == null || e.ColumnNames.Length == 0)
         return;
      
      if (e.Values == null || e.Values.Length == 0)
         return;

      var record = GetRecordByIndex(e.Index);
      if (record == null)
         return;

      for (var i = 0; i < e.ColumnNames.Length; i++)
      {
         string columnName = e.ColumnNames[i];
         var column = columns.FirstOrDefault(x => x.ColumnName == columnName);
         if (column != null)
         {
            int columnIndex = columns.IndexOf(column);
            record.Values[columnIndex] = e.Values[i];
         }
      }

      InvalidateData?.Invoke(this, EventArgs.Empty);
   }

   private void SignalRClient_RecordMoved(StiRecordMovedArg e)
   {
      UpdateAllData();
   }

   private void SignalRClient_RecordCreated(StiRecordCreatedArg e)
   {
      UpdateAllData();
   }

   private void SignalRClient_ColumnDeleted(StiColumnDeletedArg e)
   {
      DeleteColumn(e.ColumnName);
   }

   private void SignalRClient_ColumnCreated(StiColumnCreatedArg e)
   {
      var column = new StiAppsColumnEx(e.Column);
      // Uses the column count before adding, which places the new column last in display order.
      column.DisplayIndex = this.columns.Count;
      
      columns.Add(column);
      
      InsertNewDefaultValueInRows(column);
      
      ColumnCreated?.Invoke(column);

      InvalidateData?.Invoke(this, EventArgs.Empty);
   }

   private void SignalRClient_ColumnUpdated(StiColumnUpdatedArg e)
   {
      UpdateColumn(e.ColumnName, e.Column);
   }
   
   #endregion
   
   #region Handlers.Loading
   
   /// <summary>
   /// Stops and disposes the one-shot timer, then fetches pages one after another. Pages queued
   /// meanwhile are picked up because isLoading stays true until GetLoadingPage returns null.
   /// </summary>
   private async void LoadingTimer_Tick(object sender, EventArgs e)
   {
      var timer = (Timer)sender;
      timer.Stop();

      var loadIndex = (int)timer.Tag;
      
      timer.Dispose();
      
      while (true)
      {
         await FetchDataAsync(loadIndex);

         var newLoadingIndex = GetLoadingPage();
         if (!newLoadingIndex.HasValue)
         {
            isLoading = false;
            HideLabelFetchingData?.Invoke(this, EventArgs.Empty);
            return;
         }
         
         loadIndex = newLoadingIndex.Value;
      }
   }
    #endregion
   
}
