/*
 * Edits a user data source in a dialog. Its name, alias and name in source sit in text boxes,
 * while its columns and rows are held in a DataTable that a virtual-mode grid reads and writes
 * through CellValueNeeded and CellValuePushed. Three structures are kept in step by index: the
 * grid columns, the DataTable columns and the allColumns list of StiDataColumn, so each column
 * insert, delete or type change touches all three at the same position. Rows come from the
 * source's stored CSV text, from an imported CSV file or from an AI-generated table, and five
 * blank rows are added when a load or a row deletion leaves the table empty. On OK the columns are
 * copied back to the source and the rows are written out again as CSV by GetData.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.AppsDatabase;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.DraleBex;
using Stimulsoft.Controls;
using Stimulsoft.Controls.Menu;
using Stimulsoft.Report.App;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Design.Helpers;
using Stimulsoft.Report.Design.Images;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Dictionary.Design;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Helpers;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace Stimulsoft.Report.Design.Dictionary
{
	/// <summary>
	/// The source is changed only by the OK handler after validation, so closing with Cancel leaves
	/// its name, alias, columns and data as they were.
	/// </summary>
	public class StiDbUserSourceEditForm : StiForm
	{
		/// <summary>
		/// Name the source had when the dialog opened; the OK handler skips the duplicate-name
		/// check while the typed name still equals it.
		/// </summary>
		private string originalName;
		/// <summary>
		/// Name text captured when the name box gains focus, compared with the alias on leave to
		/// decide whether the alias should follow the name.
		/// </summary>
		private string oldValue;

		private StiDictionary dictionary;
		private StiDbUserAdapterService adapter;
		private StiDbUserSource dataSource;
		private StiReport report;
		/// <summary>
		/// Backing store of the virtual grid: row i and column ordinal j of this table supply grid
		/// cell (i, j), so its column order must match the grid's column indexes.
		/// </summary>
		private DataTable dataTable;
		/// <summary>
		/// One StiDataColumn per grid column, in the same index order; it decides how
		/// CellValueNeeded presents a cell and becomes the source's column list on OK.
		/// </summary>
		private List<StiDataColumn> allColumns = new List<StiDataColumn>();
		/// <summary>
		/// Cached types compared with the column type on each CellValueNeeded call.
		/// </summary>
		private Type boolType = typeof(bool);
		private Type byteArrayType = typeof(byte[]);

		/// <summary>
		/// Menu shown under a column header; its Tag holds the clicked column index, which the menu
		/// item handlers read back.
		/// </summary>
		private StiContextMenu columnHeaderContextMenu;
		private StiContextMenuItem itemActionEditColumn;
		private StiContextMenuItem itemActionInsertLeftColumn;
		private StiContextMenuItem itemActionInsertRightColumn;
		private StiContextMenuItem itemActionDeleteColumn;

		private StiContextMenuItem itemActionSort;
		private StiContextMenuItem itemActionSortAscending;
		private StiContextMenuItem itemActionSortDescending;

		private IContainer components;
		private StiButton buttonCancel;
		private StiButton buttonOk;
		public StiTextBox textBoxName;
		private StiButtonPanel panelButtons;
		private ErrorProvider errorProvider;
		private StiLabel labelName;
		private StiLabel labelAlias;
		public StiTextBox textBoxAlias;
		private StiPanelBox panelSample;
		private ToolTip toolTip1;
		private ToolTip toolTip;
		private StiToolButton separatorButtons;
		private StiPanel panelHeader;
		private StiToolBar toolBar;
		private StiAskAIToolButton buttonGenerateDataWithAI;
		private StiToolButton buttonImport;
		private StiPanel panel1;
		private StiAppsDataGrid gridData;
		private StiEditBox buttonEditNameInSource;
		private StiLabel labelNameInSource;
		private StiToolButton buttonAddDataColumn;

		/// <summary>
		/// Win32 SendMessage, used here only with WM_SETREDRAW to freeze grid painting while rows
		/// are deleted.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern IntPtr SendMessage(IntPtr hWnd, int msg, IntPtr wParam, IntPtr lParam);
		/// <summary>
		/// WM_SETREDRAW: a wParam of 0 stops redrawing and 1 resumes it.
		/// </summary>
		private const int WmSetRedraw = 0x000B;

		/// <summary>
		/// Order matters here: InitializeComponent must create the controls before anything touches
		/// them, and in design mode the constructor stops right after it, before the data source is
		/// dereferenced. BuildData runs once the virtual-mode handlers are attached, and Localize
		/// runs last because it sets texts on the context menu items created in between.
		/// </summary>
		public StiDbUserSourceEditForm(StiDictionary dictionary, StiDbUserAdapterService adapter, StiDbUserSource dataSource, string originalName)
		{
            StiFormExt.InitializeNetCoreFont(this);
            this.DoubleBuffered = true;

			this.InitializeComponent();
            if (this.DesignMode) return;

            this.DoTheming();
            this.DoScaling();

            this.dictionary = dictionary;
            this.adapter = adapter;
			this.report = dictionary.Report;
			this.dataSource = dataSource;
			this.originalName = originalName;

			this.textBoxName.Text = dataSource.Name;
			this.textBoxAlias.Text = dataSource.Alias;
            // Name in source falls back to the source name when it is null or empty, so the box
            // shows the name instead of nothing.
            this.buttonEditNameInSource.Text = string.IsNullOrEmpty(dataSource.NameInSource) ? dataSource.Name : dataSource.NameInSource;

			StiSettings.Load();
			StiFormSettings.Load(this);

            // The AI button is hidden when AI chat is disabled; its click handler checks the same
            // flag again.
            this.buttonGenerateDataWithAI.Visible = StiAIHelper.IsAIChatEnabled();

			// In virtual mode the grid stores no values; RowCount is kept equal to
			// dataTable.Rows.Count and each visible cell is requested through CellValueNeeded.
			this.gridData.VirtualMode = true;
			this.gridData.RowCount = 0;
			this.gridData.SelectionMode = DataGridViewSelectionMode.CellSelect;
			this.gridData.RowHeadersVisible = true;
            // Starting header width; it is recomputed from the row count once rows are loaded.
            this.gridData.RowHeadersWidth = StiScaleUI.XXI(55d);
            this.gridData.RowPostPaint += this.GridData_RowPostPaint;
			this.gridData.CellValueNeeded += this.GridData_CellValueNeeded;
			this.gridData.CellValidating += this.GridData_CellValidating;
			this.gridData.CellValuePushed += this.GridData_CellValuePushed;
            this.gridData.InitGridColors();
            // Row insert, delete and move commands raised by the grid are applied to dataTable,
            // and the grid only follows through RowCount and repaints.
            this.gridData.InsertRowAbove += this.GridData_InsertRowAbove;
			this.gridData.InsertRowBelow += this.GridData_InsertRowBelow;
			this.gridData.DeleteSelectedRows += this.GridData_DeleteSelectedRows;
			this.gridData.MoveSelectedRowUp += this.GridData_MoveSelectedRowUp;
			this.gridData.MoveSelectedRowDown += this.GridData_MoveSelectedRowDown;
			this.gridData.KeyDown += this.GridData_KeyDown;

			this.BuildData();

			// A click on a column header opens columnHeaderContextMenu with the column actions
			// built below.
			this.gridData.CellMouseClick += this.GridData_CellMouseClick;
			this.itemActionEditColumn = new StiContextMenuItem();
			this.itemActionEditColumn.Click += this.ItemActionEditColumn_Click;
			this.itemActionInsertLeftColumn = new StiContextMenuItem();
			this.itemActionInsertLeftColumn.Click += this.ItemActionInsertLeftColumn_Click;
			this.itemActionInsertRightColumn = new StiContextMenuItem();
			this.itemActionInsertRightColumn.Click += this.ItemActionInsertRightColumn_Click;
			this.itemActionDeleteColumn = new StiContextMenuItem();
			this.itemActionDeleteColumn.Click += this.ItemActionDeleteColumn_Click;

			this.itemActionSortAscending = new StiContextMenuItem();
			this.itemActionSortAscending.Click += this.ItemActionSortAscending_Click;
			this.itemActionSortDescending = new StiContextMenuItem();
			this.itemActionSortDescending.Click += this.ItemActionSortDescending_Click;
			// Sort is a parent item whose two drop-down entries sort by the clicked column.
			this.itemActionSort = new StiContextMenuItem();
			this.itemActionSort.DropDownItems.Add(this.itemActionSortAscending);
			this.itemActionSort.DropDownItems.Add(this.itemActionSortDescending);

			// The menu takes the dark or light mode current at construction time.
			this.columnHeaderContextMenu = new StiContextMenu { IsDarkMode = StiUX.IsDark };
			this.columnHeaderContextMenu.Items.Add(this.itemActionEditColumn);
			this.columnHeaderContextMenu.Items.Add(new StiSeparatorContextMenuItem());
			this.columnHeaderContextMenu.Items.Add(this.itemActionInsertLeftColumn);
			this.columnHeaderContextMenu.Items.Add(this.itemActionInsertRightColumn);
			this.columnHeaderContextMenu.Items.Add(new StiSeparatorContextMenuItem());
			this.columnHeaderContextMenu.Items.Add(this.itemActionDeleteColumn);
			this.columnHeaderContextMenu.Items.Add(new StiSeparatorContextMenuItem());
			this.columnHeaderContextMenu.Items.Add(this.itemActionSort);

			this.ShowIcon = false;
			// The help button, which opens the data source help page, appears only when the global
			// option for form help is on.
			if (StiOptions.Appearance.ShowFormsHelp)
				this.HelpButton = true;

            // Must come after the menu items are created, because Localize assigns their Text.
            this.Localize();
			// The first Load moves focus to the grid; the handler then unsubscribes itself.
			this.Load += this.This_Load;
		}

		/// <summary>
		/// Sets captions of labels, buttons and header-menu items from localization keys; the
		/// add-column tooltip is a fixed English string.
		/// </summary>
		public void Localize()
		{
			this.labelName.Text = Loc.GetCleaned("Report", "LabelName");
			this.labelAlias.Text = Loc.GetCleaned("Report", "LabelAlias");
            this.labelNameInSource.Text = Loc.GetCleaned("PropertyMain", "NameInSource");
            this.buttonGenerateDataWithAI.Text = StiLocalization.Get("Wizards", "GenerateDataWithAI");
            this.buttonImport.Text = StiLocalization.Get("ReportOpen", "Import");
            this.itemActionEditColumn.Text = StiLocalization.Get("FormDictionaryDesigner", "ColumnEdit");
			this.itemActionInsertLeftColumn.Text = StiLocalization.Get("FormDictionaryDesigner", "InsertColumnLeft");
			this.itemActionInsertRightColumn.Text = StiLocalization.Get("FormDictionaryDesigner", "InsertColumnRight");
			this.itemActionDeleteColumn.Text = StiLocalization.Get("MainMenu", "menuDeleteColumn");
			this.itemActionSort.Text = StiLocalization.Get("Wizards", "Sort");
			this.itemActionSortAscending.Text = StiLocalization.Get("FormBand", "Ascending");
			this.itemActionSortDescending.Text = StiLocalization.Get("FormBand", "Descending");
			this.toolTip1.SetToolTip(this.buttonAddDataColumn, "Add Data Column");

            this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
			this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
		}

		private void DoTheming()
		{
            this.gridData.DoTheming();
		}

		/// <summary>
		/// Assigns scaled images to the toolbar buttons and to the grid's row context menu; the
		/// controls must already exist from InitializeComponent.
		/// </summary>
		private void DoScaling()
		{
            this.buttonEditNameInSource.Image = StiReportDesignImages.Actions.EditSmall();
            this.gridData.DoScaling();
            this.buttonImport.Image = StiReportDesignImages.Actions.ImportXml2();
            this.buttonAddDataColumn.Image = StiReportDesignImages.Actions.AddDataColumn();
            this.gridData.InitContextMenuIcons(StiReportDesignImages.Actions.InsertRowAbove(), StiReportDesignImages.Actions.InsertRowBelow(), StiReportDesignImages.Actions.MoveUp(), StiReportDesignImages.Actions.MoveDown(), StiReportDesignImages.Actions.DeleteRow());
		}

		/// <summary>
		/// Replaces the grid and dataTable with a table described by a StiAppsTable plus example
		/// rows, used for AI-generated data. Column kinds map to .NET types as Int to int, Float to
		/// double, DateTime to DateTime, Boolean to bool, Money to decimal and any other kind to
		/// string, and the same type goes into allColumns and dataTable so grid and store agree. A
		/// null table or null row list leaves the current data untouched.
		/// </summary>
		private void CreateTable(StiAppsTable table, List<object[]> dataExample)
		{
			if (table == null || dataExample == null)
				return;

			try
			{
                this.gridData.Columns.Clear();
				this.allColumns.Clear();
				this.dataTable = new DataTable();

				for (int index = 0; index < table.Columns.Count; index++)
				{
					StiAppsColumn appColumn = table.Columns[index];
					StiDataColumn column;

					switch (appColumn.Type)
					{
						case StiAppsColumnType.Int:
							column = new StiDataColumn(appColumn.Name, typeof(int));
							this.allColumns.Add(column);
							this.dataTable.Columns.Add(appColumn.Name, typeof(int));
							break;

						case StiAppsColumnType.Float:
							column = new StiDataColumn(appColumn.Name, typeof(double));
							this.allColumns.Add(column);
							this.dataTable.Columns.Add(appColumn.Name, typeof(double));
							break;

						case StiAppsColumnType.DateTime:
							column = new StiDataColumn(appColumn.Name, typeof(DateTime));
							this.allColumns.Add(column);
							this.dataTable.Columns.Add(appColumn.Name, typeof(DateTime));
							break;

						case StiAppsColumnType.Boolean:
							column = new StiDataColumn(appColumn.Name, typeof(bool));
							this.allColumns.Add(column);
							this.dataTable.Columns.Add(appColumn.Name, typeof(bool));
							break;

						case StiAppsColumnType.Money:
							column = new StiDataColumn(appColumn.Name, typeof(decimal));
							this.allColumns.Add(column);
							this.dataTable.Columns.Add(appColumn.Name, typeof(decimal));
							break;

						default:
							column = new StiDataColumn(appColumn.Name, typeof(string));
							this.allColumns.Add(column);
							this.dataTable.Columns.Add(appColumn.Name, typeof(string));
							break;
					}

					// The grid column is inserted at the same index as the data column, so grid
					// index i keeps reading dataTable column i.
					this.InsertDataGridColumn(index, column);
				}

				// Item k of each example row is converted with the type of column k, so rows are
				// expected to be no longer than the column list.
				foreach (var itemExample in dataExample)
				{
					DataRow row = this.dataTable.NewRow();

					for (int index = 0; index < itemExample.Length; index++)
					{
						row[index] = StiAppColumnTypeHelper.ConvertToValue(itemExample[index], table.Columns[index].Type);
					}
					this.dataTable.Rows.Add(row);
				}

				// An empty example still yields five blank rows; RowCount is then synced so the
				// virtual grid asks for exactly these rows.
				this.AddEmptyRows();
                this.gridData.RowCount = this.dataTable.Rows.Count;
                this.UpdateGridRowHeadersWidth();
				// Brings the dialog back to the front; CreateTable is reached from the AI chat's
				// close callback.
				this.Activate();
			}
			catch (Exception e)
			{
				// A failure while building is shown to the user, and the grid then holds only the
				// columns created before it.
				StiExceptionProvider.Show(e);
			}
		}

		/// <summary>
		/// Sizes the row header to fit the largest row number: the text of RowCount (at least 1) is
		/// measured in the header font, 16 scaled pixels are added and the result is kept at no
		/// less than 30 scaled pixels. For 1250 rows the string "1250" is measured, so larger
		/// tables get a wider header. Any failure is ignored and the previous width stays.
		/// </summary>
		private void UpdateGridRowHeadersWidth()
		{
			try
			{
                int count = this.gridData.RowCount;
				if (count < 1) count = 1;

				string text = count.ToString(CultureInfo.InvariantCulture);

				using (var graphics = this.gridData.CreateGraphics())
				{
					Size size = TextRenderer.MeasureText(graphics, text, this.gridData.RowHeadersDefaultCellStyle.Font ?? this.gridData.Font);

					int width = size.Width + StiScaleUI.I(16);
					int minWidth = StiScaleUI.I(30);

					if (width < minWidth) width = minWidth;

                    this.gridData.RowHeadersWidth = width;
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Draws the 1-based row number inside the row header, right-aligned 6 scaled pixels from
		/// its right edge and centred vertically; row index 0 shows "1". Errors while painting are
		/// swallowed so a failed draw does not disturb the grid.
		/// </summary>
		private void GridData_RowPostPaint(object sender, DataGridViewRowPostPaintEventArgs e)
		{
			try
			{
				var text = (e.RowIndex + 1).ToString(CultureInfo.InvariantCulture);

				var grid = (DataGridView)sender;

				Size textSize = TextRenderer.MeasureText(e.Graphics, text, grid.RowHeadersDefaultCellStyle.Font ?? grid.Font);

				int x = e.RowBounds.Left + grid.RowHeadersWidth - textSize.Width - StiScaleUI.I(6);
				int y = e.RowBounds.Top + (e.RowBounds.Height - textSize.Height) / 2;

				TextRenderer.DrawText(e.Graphics, text, grid.RowHeadersDefaultCellStyle.Font ?? grid.Font, new Point(x, y), StiUX.GridForeground);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Measures header text in pixels with the grid font on a 1x1 bitmap's Graphics, adds 38
		/// scaled pixels of room and keeps at least 70 scaled pixels, so a short name such as Id
		/// gets the 70-pixel floor.
		/// </summary>
		private int CalculateHeaderTextWidth(string text)
		{
			using (Bitmap bmp = new Bitmap(1, 1))
			using (Graphics g = Graphics.FromImage(bmp))
			{
				g.PageUnit = GraphicsUnit.Pixel;
				g.PageScale = 1;

				SizeF size = g.MeasureString(text, this.gridData.Font);

				return Math.Max((int)size.Width + StiScale.XXI(38d), StiScale.XXI(70d));
			}
		}

		/// <summary>
		/// Loads a CSV file into the grid through StiCsvHelper.GetTable. Columns of int, float or
		/// double, string, DateTime, bool and decimal are kept, a float column getting a double
		/// StiDataColumn; a column of any other type is removed from the parsed table. A null
		/// result leaves the current data as it was.
		/// </summary>
		private void ImportFile(string fileName)
		{
			try
			{
				var table = StiCsvHelper.GetTable(fileName);
				if (table == null)
					return;

				this.gridData.Columns.Clear();
				this.allColumns.Clear();

				for (int index = 0; index < table.Columns.Count;)
				{
					var column = table.Columns[index];
					StiDataColumn dataColumn = null;

					if (column.DataType == typeof(int))
					{
						dataColumn = new StiDataColumn(column.ColumnName, column.DataType);
					}
					else if (column.DataType == typeof(float) || column.DataType == typeof(double))
					{
						dataColumn = new StiDataColumn(column.ColumnName, typeof(double));
					}
					else if (column.DataType == typeof(string))
					{
						dataColumn = new StiDataColumn(column.ColumnName, typeof(string));
					}
					else if (column.DataType == typeof(DateTime))
					{
						dataColumn = new StiDataColumn(column.ColumnName, typeof(DateTime));
					}
					else if (column.DataType == typeof(bool))
					{
						dataColumn = new StiDataColumn(column.ColumnName, typeof(bool));
					}
					else if (column.DataType == typeof(decimal))
					{
						dataColumn = new StiDataColumn(column.ColumnName, typeof(decimal));
					}
					else
					{
						// Removing shifts later columns left by one, so index is not advanced and
						// the column that moved into this slot is examined next.
						table.Columns.RemoveAt(index);
						continue;
					}

					this.allColumns.Add(dataColumn);
					this.InsertDataGridColumn(index, dataColumn);
					index++;
				}

				// The parsed table becomes the store directly, so its column order matches
				// allColumns and the grid columns built above.
				this.dataTable = table;
				this.AddEmptyRows();
                this.gridData.RowCount = table.Rows.Count;
                this.UpdateGridRowHeadersWidth();
            }
			catch (Exception e)
			{
				StiExceptionProvider.Show(e);
			}
		}

		/// <summary>
		/// Turns a value committed in a grid cell into the value stored in dataTable, using the
		/// StiDataColumn held in the grid column's Tag. For numbers an empty string maps to 0 for
		/// int, 0.0 for double and null for decimal; other text is parsed with the current culture
		/// and, if that fails, handed to StiValueHelper, whose exceptions become 0, 0.0 or 0M. When
		/// conversion throws, DateTime falls back to DateTime.Now and bool to false; strings and
		/// other types pass through unchanged.
		/// </summary>
		private object GetColumnValue(DataGridViewCellValueEventArgs e)
		{
			var column = (StiDataColumn)this.gridData.Columns[e.ColumnIndex].Tag;

			if (column.Type == typeof(string))
			{
				return e.Value;
			}
			else if (column.Type == typeof(int))
			{
				var strValue = e.Value as string;
				if (strValue != null && strValue.Length == 0)
					return 0;
				int intValue;
				// NumberStyles.Number allows sign, group separators and a decimal point, but int
				// parsing still rejects a non-zero fraction; in an en-US culture "1,200" gives
				// 1200 while "1.5" falls through to StiValueHelper.
				if (int.TryParse(e.Value as string, NumberStyles.Number, CultureInfo.CurrentCulture, out intValue))
					return intValue;

				try
				{
					return StiValueHelper.TryToInt(e.Value);
				}
				catch
				{
					return 0;
				}
			}
			else if (column.Type == typeof(double))
			{
				var strValue = e.Value as string;
				if (strValue != null && strValue.Length == 0)
					return 0.0;

				double doubleValue;
				// The separator is normalized first by CorrectDecimalValue, so in a culture using
				// "." the entry "2,5" is parsed as "2.5" and gives 2.5.
				if (double.TryParse(CorrectDecimalValue(e.Value as string),
					NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | 
					NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | 
					NumberStyles.AllowThousands | NumberStyles.AllowExponent, CultureInfo.CurrentCulture, out doubleValue))
					return doubleValue;

				try
				{
					return StiValueHelper.TryToDouble(e.Value);
				}
				catch
				{
					return 0.0;
				}
			}
			else if (column.Type == typeof(DateTime))
			{
				try
				{
					return StiValueHelper.TryToDateTime(e.Value);
				}
				catch
				{
					return DateTime.Now;
				}
			}
			else if (column.Type == typeof(bool))
			{
				try
				{
					return StiValueHelper.TryToBool(e.Value);
				}
				catch
				{
					return false;
				}
			}
			else if (column.Type == typeof(decimal))
			{
				var strValue = e.Value as string;
				if (strValue != null && strValue.Length == 0)
					return null;

				decimal decimalValue;
				// Same separator handling as for double, but NumberStyles.Number has no exponent
				// flag, so text such as "1e3" is left to StiValueHelper.
				if (decimal.TryParse(CorrectDecimalValue(e.Value as string), NumberStyles.Number, CultureInfo.CurrentCulture, out decimalValue))
					return decimalValue;

				try
				{
					return StiValueHelper.TryToDecimal(e.Value);
				}
				catch
				{
					return 0M;
				}
			}

			return e.Value;
        }

        /// <summary>
        /// Builds CSV text from a StiAppsTable schema and its example rows: a header line of column
        /// names, then one CRLF-terminated line per row. Returns null when there are no columns or
        /// no rows. Null items become empty fields and DateTime values use the pattern
        /// yyyy-MM-ddTHH:mm:ss.fffK with the invariant culture.
        /// </summary>
        internal static string ExportData(StiAppsTable table, List<object[]> dataExample)
        {
            if (table == null || table.Columns.Count == 0 || dataExample == null || dataExample.Count == 0)
                return null;

            using (var memoryStream = new MemoryStream())
            {
                // The writer emits a UTF-8 byte order mark at the start of the stream, and
                // Encoding.UTF8.GetString keeps it as a leading U+FEFF character in the returned
                // text.
                var encoding = new UTF8Encoding(encoderShouldEmitUTF8Identifier: true);

                using (var writer = new StreamWriter(memoryStream, encoding))
                {
                    for (int column = 0; column < table.Columns.Count; column++)
                    {
                        if (column > 0) writer.Write(',');
                        WriteCsvField(writer, table.Columns[column].Name);
                    }
                    writer.Write("\r\n");

                    // The thread culture is switched to en-US only around the row loop and
                    // restored in finally, so ToString on doubles and decimals writes "." as
                    // decimal separator, e.g. 1234.5 as "1234.5", whatever the user's culture.
                    var oldCulture = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);
                    try
                    {
                        foreach (object[] row in dataExample)
                        {
                            // An exception inside a row is swallowed and the loop continues with
                            // the next row.
                            try
                            {
                                for (int column = 0; column < row.Length; column++)
                                {
                                    object val = row[column];
                                    if (column > 0) writer.Write(',');

                                    string str = null;
                                    if (val != null)
                                    {
                                        if (val is DateTime)
                                            str = ((DateTime)val).ToString("yyyy-MM-ddTHH:mm:ss.fffK", CultureInfo.InvariantCulture);
                                        else
                                            str = val.ToString();
                                    }

                                    WriteCsvField(writer, str);
                                }
                                writer.Write("\r\n");
                            }
                            catch 
                            {
                            }
                        }
                    }
                    finally
                    {
                        Thread.CurrentThread.CurrentCulture = oldCulture;
                    }

                    writer.Flush();

                    // The writer is flushed first so the stream holds every byte before the whole
                    // buffer is decoded.
                    return Encoding.UTF8.GetString(memoryStream.ToArray(), 0, (int)memoryStream.Length);
                }
            }            
        }

        /// <summary>
        /// Serializes dataTable to CSV in the order the user sees the columns: grid columns are
        /// sorted by DisplayIndex, since the grid lets users drag columns, and each is mapped by
        /// name to its dataTable ordinal. For columns shown as B, A over a table stored as A, B,
        /// sourceIndexes is {1, 0} and every line is written B first. Returns null when there are
        /// no columns or no rows; DBNull cells write as empty fields because DBNull.ToString gives
        /// an empty string.
        /// </summary>
        public string GetData()
		{
			if (this.dataTable == null || this.dataTable.Columns.Count == 0 || this.dataTable.Rows.Count == 0)
				return null;

			List<StiDataColumn> columns = this.gridData.Columns.Cast<DataGridViewColumn>().OrderBy(x => x.DisplayIndex).Select(x => (StiDataColumn)x.Tag).ToList();

			int[] sourceIndexes = new int[columns.Count];

			for (int i = 0; i < columns.Count; i++)
			{
				// The lookup goes through the name in the grid column's Tag, so each tagged
				// StiDataColumn name must match a dataTable column name.
				var dataColumn = this.dataTable.Columns[columns[i].Name];
				sourceIndexes[i] = this.dataTable.Columns.IndexOf(dataColumn);
			}

			using (var memoryStream = new MemoryStream())
			{
				var encoding = new UTF8Encoding(encoderShouldEmitUTF8Identifier: true);

				using (var writer = new StreamWriter(memoryStream, encoding))
				{
					for (int i = 0; i < sourceIndexes.Length; i++)
					{
						if (i > 0) writer.Write(',');

						WriteCsvField(writer, this.dataTable.Columns[sourceIndexes[i]].ColumnName);
					}

					writer.Write("\r\n");

                    var oldCulture = Thread.CurrentThread.CurrentCulture;
                    Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);
                    try
                    {
                        foreach (DataRow row in this.dataTable.Rows)
                        {
                            try
                            {
                                // ItemArray is read once per row and then indexed through
                                // sourceIndexes.
                                object[] items = row.ItemArray;
                                for (int column = 0; column < sourceIndexes.Length; column++)
                                {
                                    object val = items[sourceIndexes[column]];
                                    if (column > 0) writer.Write(',');

                                    string str = null;
                                    if (val != null)
                                    {
                                        if (val is DateTime)
                                            str = ((DateTime)val).ToString("yyyy-MM-ddTHH:mm:ss.fffK", CultureInfo.InvariantCulture);
                                        else
                                            str = val.ToString();
                                    }

                                    WriteCsvField(writer, str);
                                }
                                writer.Write("\r\n");
                            }
                            catch
                            {
                            }
                        }
                    }
                    finally
                    {
                        Thread.CurrentThread.CurrentCulture = oldCulture;
                    }

                    writer.Flush();

					return Encoding.UTF8.GetString(memoryStream.ToArray(), 0, (int)memoryStream.Length);
				}
			}
		}

        /// <summary>
        /// Characters that force a field into quotes, besides the comma and edge whitespace checked
        /// separately.
        /// </summary>
        private static readonly char[] needsQuoteChars = new[] { '"', '\r', '\n' };

        /// <summary>
        /// Writes one CSV field: null or empty writes nothing, giving an empty field between
        /// commas. The text is normalized to Unicode form C and NUL characters are removed; a field
        /// with a comma, quote, CR or LF, or with whitespace at either end, is wrapped in quotes
        /// with inner quotes doubled, so He said "hi" is written as "He said ""hi""" and a value
        /// with a leading space keeps it inside quotes.
        /// </summary>
        private static void WriteCsvField(TextWriter writer, string value)
        {
            if (string.IsNullOrEmpty(value))
                return;

            value = value.Normalize(NormalizationForm.FormC);
            if (value.IndexOf('\0') >= 0)
                value = value.Replace("\0", string.Empty);

            bool needsQuotes =
                value.IndexOf(',') >= 0 ||
                value.IndexOfAny(needsQuoteChars) >= 0 ||
                HasEdgeWhitespace(value);

            if (!needsQuotes)
            {
                writer.Write(value);
                return;
            }

            writer.Write('"');
            const string dquote = "\"\"";
            for (int i = 0; i < value.Length; i++)
            {
                var c = value[i];
                if (c == '"') writer.Write(dquote);
                else writer.Write(c);
            }
            writer.Write('"');
        }

        /// <summary>
        /// True when the first or last character is whitespace. Empty input gives false, which
        /// matters when a field made only of NUL characters has been stripped to an empty string
        /// before this check.
        /// </summary>
        private static bool HasEdgeWhitespace(string s)
        {
            if (s.Length == 0) return false;

            return char.IsWhiteSpace(s[0]) || char.IsWhiteSpace(s[s.Length - 1]);
        }

        /// <summary>
        /// Creates the grid column for a StiDataColumn and keeps that StiDataColumn in Tag, where
        /// GetColumnValue and CellValidating read it. Numbers are right-aligned: int uses N0 (group
        /// separators, no decimals), double and decimal show up to 16 and 28 fractional digits
        /// without trailing zeros, DateTime uses a day.month.year pattern, bool gets a check box
        /// column and any other type a plain text column. Header clicks do not sort; sorting goes
        /// through the header menu.
        /// </summary>
        private DataGridViewColumn CreateDataGridViewColumn(StiDataColumn column)
		{
			if (column.Type == typeof(int))
			{
                var dataColumn = new DataGridViewTextBoxColumn
                {
					Name = column.Name,
					HeaderText = column.Name,
					SortMode = DataGridViewColumnSortMode.NotSortable,
					Resizable = DataGridViewTriState.True,
                    MinimumWidth = StiScaleUI.I(30),
					Width = CalculateHeaderTextWidth(column.Name),
					Tag = column
				};

				dataColumn.DefaultCellStyle.Format = "N0";
				dataColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

				return dataColumn;
			}
			else if (column.Type == typeof(double))
			{
                var dataColumn = new DataGridViewTextBoxColumn
                {
					Name = column.Name,
					HeaderText = column.Name,
					SortMode = DataGridViewColumnSortMode.NotSortable,
					Resizable = DataGridViewTriState.True,
                    MinimumWidth = StiScaleUI.I(30),
                    Width = CalculateHeaderTextWidth(column.Name),
					Tag = column
				};

                dataColumn.DefaultCellStyle.Format = "0.################";
                dataColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

                return dataColumn;
			}
			else if (column.Type == typeof(DateTime))
			{
                var dataColumn = new DataGridViewTextBoxColumn
                {
					Name = column.Name,
					HeaderText = column.Name,
					SortMode = DataGridViewColumnSortMode.NotSortable,
					Resizable = DataGridViewTriState.True,
                    MinimumWidth = StiScaleUI.I(30),
					Width = CalculateHeaderTextWidth(column.Name),
					Tag = column
				};

				dataColumn.DefaultCellStyle.Format = "dd.MM.yyyy";

				return dataColumn;
			}
			else if (column.Type == typeof(bool))
			{
				var dataColumn = new DataGridViewCheckBoxColumn
				{
					MinimumWidth = StiScaleUI.I(30),
					Name = column.Name,
					HeaderText = column.Name,
					SortMode = DataGridViewColumnSortMode.NotSortable,
					Resizable = DataGridViewTriState.True,
					Width = CalculateHeaderTextWidth(column.Name),
					Tag = column
				};

				return dataColumn;
			}
			else if (column.Type == typeof(decimal))
			{
				var dataColumn = new DataGridViewTextBoxColumn
				{
					Name = column.Name,
					HeaderText = column.Name,
					SortMode = DataGridViewColumnSortMode.NotSortable,
					Resizable = DataGridViewTriState.True,
					Width = CalculateHeaderTextWidth(column.Name),
					MinimumWidth = StiScaleUI.I(30),
					Tag = column
				};

				dataColumn.DefaultCellStyle.Format = "0.############################";
				dataColumn.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

				return dataColumn;
			}

			var textColumn = new DataGridViewTextBoxColumn
			{
				Name = column.Name,
				HeaderText = column.Name,
				SortMode = DataGridViewColumnSortMode.NotSortable,
				Resizable = DataGridViewTriState.True,
				Width = CalculateHeaderTextWidth(column.Name),
				MinimumWidth = StiScaleUI.I(30),
				Tag = column
			};

			return textColumn;
		}

		/// <summary>
		/// Inserts at a given index rather than appending, so callers can keep the grid, dataTable
		/// and allColumns aligned.
		/// </summary>
		private void InsertDataGridColumn(int columnIndex, StiDataColumn column)
		{
			DataGridViewColumn dataColumn = this.CreateDataGridViewColumn(column);
            this.gridData.Columns.Insert(columnIndex, dataColumn);
		}

		/// <summary>
		/// Fills dataTable and the grid from the source when the form opens. With no declared
		/// columns the table stays empty and no grid columns are made. Otherwise the stored CSV
		/// text is parsed; if that text is empty or parsing throws, a table with the declared
		/// columns is built instead, unwrapping Nullable types because DataColumn does not accept
		/// Nullable&lt;T&gt;. If parsing returns null, the method stops with dataTable still null
		/// and no grid columns.
		/// </summary>
		private void BuildData()
		{
			if (this.dataSource.Columns.Count == 0)
			{
				this.dataTable = new DataTable();
				return;
			}

			try
            {
                string encoded = this.dataSource.DataEncrypted;
                if (!string.IsNullOrEmpty(encoded))
				{
                    var table = StiCsvHelper.GetTable(Encoding.UTF8.GetBytes(encoded));
					if (table == null)
						return;

					this.dataTable = table;
				}
			}
			catch
			{
			}

			if (this.dataTable == null)
			{
				this.dataTable = new DataTable();
				foreach (StiDataColumn declared in this.dataSource.Columns)
					this.dataTable.Columns.Add(declared.Name, Nullable.GetUnderlyingType(declared.Type) ?? declared.Type);
			}

			int arrayIndex = 0;
			// Each table column takes the declared StiDataColumn of the same name; a CSV column
			// the source does not declare becomes a string column. Stored columns Id, Note with
			// only Id declared give allColumns of the declared Id plus a new string Note.
			foreach (DataColumn dataColumn in this.dataTable.Columns)
			{
				StiDataColumn column = null;
				if (this.dataSource.Columns.Contains(dataColumn.ColumnName))
					column = this.dataSource.Columns[dataColumn.ColumnName];
				else
					column = new StiDataColumn(dataColumn.ColumnName, typeof(string));

				this.allColumns.Add(column);

                this.InsertDataGridColumn(arrayIndex, column);

				arrayIndex++;
			}

			// A table without rows gets five blank rows to type into, as an empty import does.
			this.AddEmptyRows();
            this.gridData.RowCount = this.dataTable.Rows.Count;
            this.UpdateGridRowHeadersWidth();
        }

        /// <summary>
        /// Converts one column to a new type in place. A new column named with a _temp suffix, so
        /// it cannot clash with the old column when the name is unchanged, is inserted right after
        /// the old one, and each non-DBNull value is converted into it with StiValueHelper; DBNull
        /// cells stay DBNull. The old column is then removed, the new one takes the final name, and
        /// the grid column at the same index is replaced with one built for the new type.
        /// </summary>
        private void ChangeColumnType(DataTable table, int columnIndex, string newColumnName, Type newType)
		{
			int insertColumnIndex = columnIndex + 1;

			var newColumn = new DataColumn(newColumnName + "_temp", newType);
			table.Columns.Add(newColumn);
			newColumn.SetOrdinal(insertColumnIndex);

			foreach (DataRow row in table.Rows)
			{
				var val = row[columnIndex];
				if (val != DBNull.Value)
				{
					if (newType == typeof(int))
					{
						row[insertColumnIndex] = StiValueHelper.TryToInt(val);
					}
					else if (newType == typeof(double))
					{
						row[insertColumnIndex] = StiValueHelper.TryToDouble(val);
					}
					else if (newType == typeof(DateTime))
					{
						row[insertColumnIndex] = StiValueHelper.TryToDateTime(val);
					}
					else if (newType == typeof(bool))
					{
						row[insertColumnIndex] = StiValueHelper.TryToBool(val);
					}
					else if (newType == typeof(decimal))
					{
						row[insertColumnIndex] = StiValueHelper.TryToDecimal(val);
					}
					else
					{
						row[insertColumnIndex] = StiValueHelper.TryToString(val);
					}
				}
			}

			// For columnIndex 2 the new column sits at ordinal 3 while values are copied and drops
			// to 2 once the old column is removed.
			table.Columns.RemoveAt(columnIndex);
			newColumn.ColumnName = newColumnName;

			var newCol = this.CreateDataGridViewColumn(new StiDataColumn(newColumn.ColumnName, newColumn.DataType));
			this.gridData.Columns.RemoveAt(columnIndex);
			this.gridData.Columns.Insert(columnIndex, newCol);
		}

		/// <summary>
		/// Adds five blank rows only when the table has none, and syncs RowCount, so a table with
		/// columns but no rows still offers cells to type into.
		/// </summary>
		private void AddEmptyRows()
		{
			if (this.dataTable.Rows.Count == 0)
			{
				this.dataTable.Rows.Add(this.dataTable.NewRow());
				this.dataTable.Rows.Add(this.dataTable.NewRow());
				this.dataTable.Rows.Add(this.dataTable.NewRow());
				this.dataTable.Rows.Add(this.dataTable.NewRow());
				this.dataTable.Rows.Add(this.dataTable.NewRow());
                this.gridData.RowCount = this.dataTable.Rows.Count;
            }
		}

		/// <summary>
		/// Makes the given cell current and selected, clamping each index into range: (-1, 7) on a
		/// grid with five columns becomes (0, 4). BeginEdit followed at once by EndEdit enters and
		/// leaves edit mode on that cell. Nothing happens on a grid without rows or columns, and
		/// errors are swallowed.
		/// </summary>
		private void SetGridCurrentCell(int rowIndex, int columnIndex)
		{
			try
			{
                if (this.gridData.RowCount == 0)
                    return;
                if (this.gridData.ColumnCount == 0)
                    return;

                if (rowIndex < 0)
                    rowIndex = 0;
                if (columnIndex < 0)
                    columnIndex = 0;

                if (rowIndex >= this.gridData.RowCount)
                    rowIndex = this.gridData.RowCount - 1;
                if (columnIndex >= this.gridData.ColumnCount)
                    columnIndex = this.gridData.ColumnCount - 1;

                this.gridData.ClearSelection();

                this.gridData.CurrentCell = this.gridData.Rows[rowIndex].Cells[columnIndex];
                this.gridData.CurrentCell.Selected = true;
                this.gridData.BeginEdit(false);
                this.gridData.EndEdit();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Lets either "," or "." act as the decimal mark by replacing the other with the culture's
		/// currency decimal separator: under "." the text "3,75" becomes "3.75", under "," the text
		/// "3.75" becomes "3,75". Any other separator leaves the text as is, and null stays null.
		/// </summary>
		private string CorrectDecimalValue(string value)
		{
			if (value == null)
				return null;

			if (CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator == ".")
				return value.Replace(",", ".");

			if (CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator == ",")
				return value.Replace(".", ",");

			return value;
		}

		/// <summary>
		/// Quotes a column name for DataView.Sort: the name goes inside brackets, with backslash
		/// and closing bracket escaped by a backslash, so a]b becomes [a\]b].
		/// </summary>
		private static string GetSortColumnName(string name)
		{
			return "[" + name.Replace("\\", "\\\\").Replace("]", "\\]") + "]";
		}

		/// <summary>
		/// Validates and commits. The name must be non-blank and, when changed from originalName,
		/// not already used as a connection name in the report; otherwise an error icon is set on
		/// the name box and the dialog stays open. On success name, alias, name in source, columns
		/// and CSV rows are written to the source, and DialogResult OK closes the form.
		/// </summary>
		private void This_OkClick(object sender, System.EventArgs e)
		{
			// Leave has not fired yet while the name box has focus, so the alias sync is run by
			// hand before values are read.
			if (this.textBoxName.Focused)
				this.TextBoxName_Leave(null, null);

			if (this.textBoxName.Text.Trim().Length == 0)
			{
				this.errorProvider.SetError(this.textBoxName, StiFieldChecker.NameRequire);
				this.textBoxName.Focus();
				return;
			}

			if (this.textBoxName.Text != this.originalName)
			{
				if (StiNameCreation.IsConnectionNameExists(this.report, this.textBoxName.Text))
				{
					this.errorProvider.SetError(this.textBoxName, StiFieldChecker.NameExists(this.textBoxName.Text));
					this.textBoxName.Focus();
					return;
				}
			}

			this.dataSource.Name = this.textBoxName.Text;
			this.dataSource.Alias = this.textBoxAlias.Text;
            this.dataSource.NameInSource = this.buttonEditNameInSource.Text;

			// Columns are replaced, not merged: the source ends up with the StiDataColumn objects
			// in allColumns, in that list's order.
			this.dataSource.Columns.Clear();

			if (this.dataTable == null)
			{
                this.dataSource.DataEncrypted = null;
            }
            else
			{
				foreach (var column in this.allColumns)
				{
					this.dataSource.Columns.Add(column);
				}

                // GetData returns null for a table without columns or rows, which clears the
                // stored data.
                this.dataSource.DataEncrypted = this.GetData();
			}

			this.DialogResult = DialogResult.OK;
		}

		private void This_HelpButtonClicked(object sender, CancelEventArgs e)
		{
			StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.DictionaryDatasources);
		}

		private void This_Load(object sender, System.EventArgs e)
		{
			this.Load -= this.This_Load;

            this.gridData.Focus();
        }

		/// <summary>
		/// Saves the form settings on close, the counterpart of StiFormSettings.Load in the
		/// constructor.
		/// </summary>
		private void This_FormClosed(object sender, FormClosedEventArgs e)
		{
			StiFormSettings.Save(this);
		}

		private void TextBoxName_Enter(object sender, System.EventArgs e)
		{
			this.oldValue = this.textBoxName.Text;
		}

		/// <summary>
		/// The alias follows the name only if it equalled the name when editing began: with name
		/// and alias both Orders, renaming to Sales also sets the alias to Sales, while an alias of
		/// Order list is left alone.
		/// </summary>
		private void TextBoxName_Leave(object sender, System.EventArgs e)
		{
			if (this.oldValue == this.textBoxAlias.Text)
				this.textBoxAlias.Text = this.textBoxName.Text;
		}

		/// <summary>
		/// Lets the user pick a .csv file and replaces the grid contents with it through
		/// ImportFile; cancelling the dialog changes nothing.
		/// </summary>
		private void ButtonImport_Click(object sender, System.EventArgs e)
		{
			using (var dialog = new OpenFileDialog())
			{
				dialog.Filter = "All supported files (*.csv)|*.csv";
				dialog.Title = StiHint.CreateHint(StiLocalization.Get("FormStyleDesigner", "Open"));
				dialog.RestoreDirectory = true;

				if (dialog.ShowDialog() == DialogResult.OK)
				{
                    this.ImportFile(dialog.FileName);
				}
			}
		}

		/// <summary>
		/// Opens the AI chat for generating one table of example data; the result arrives later
		/// through Session_ChatClosed. Returns early when AI chat is off or no session can be
		/// created.
		/// </summary>
		private void ButtonGenerateDataWithAI_Click(object sender, EventArgs e)
		{
            if (!StiAIHelper.IsAIChatEnabled())
                return;

            var session = StiAIAssistantCreator.GetGenerateOneTableDataExampleSession();
            if (session == null)
                return;

            session.ChatClosed += this.Session_ChatClosed;

            StiAIAssistantCreator.ShowAI(session, this);
		}

        /// <summary>
        /// Runs when the chat window closes; after a 100 ms delay a generated table, if the session
        /// produced one, replaces the grid through CreateTable, and otherwise the data is left as
        /// it was.
        /// </summary>
        private async void Session_ChatClosed(IStiAIChatSession e)
        {
            await Task.Delay(100);

            var session = (IStiGenerateOneTableDataExampleSession)e;
            if (session.NewTable != null)
            {
                this.CreateTable(session.NewTable, session.NewDataExample);
            }
        }

        private void ButtonEditNameInSource_ButtonClick(object sender, EventArgs e)
        {
            // The dictionary is connected only while StiDataControlForm is open (its schema, with the databases).
            this.dataSource.Dictionary.Connect(false, null, true);
            
            // The picker starts from the current name in source, and on OK its choice replaces the
            // edit box text; the source itself is updated only by the OK handler.
            using (var form = new StiDataControlForm(this.dictionary, this.adapter, this.buttonEditNameInSource.Text))
            {
                if (form.ShowDialog(this) == DialogResult.OK)
                {
                    this.buttonEditNameInSource.Text = form.NameInSource;
                }
            }
           
            // Runs after the picker closes, whether or not a new name was chosen.
            this.dataSource.Dictionary.Disconnect();
		}

		/// <summary>
		/// Pressing Down while the lowest selected cell is on the last row appends a blank row, so
		/// arrowing past the end grows the table by one row each time.
		/// </summary>
		private void GridData_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Down)
			{
				if (this.gridData.SelectedCellsList.Any())
				{
					int bottomRowIndex = this.gridData.SelectedCellsList.Max(x => x.RowIndex);

					if (bottomRowIndex == this.gridData.RowCount - 1)
					{
						this.dataTable.Rows.Add(this.dataTable.NewRow());
						this.gridData.RowCount = this.dataTable.Rows.Count;
                    }
				}
			}
		}

		/// <summary>
		/// Checks typed text for int, double and decimal columns before it is pushed; other types
		/// and empty text pass. Text that fails to parse cancels the commit and shows an error,
		/// keeping the cell in edit mode. The parse rules match GetColumnValue, so text accepted
		/// here is parsed there by its first TryParse.
		/// </summary>
		private void GridData_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
		{
			var cell = this.gridData.Rows[e.RowIndex].Cells[e.ColumnIndex];
			var column = (StiDataColumn)cell.OwningColumn.Tag;
			var value = e.FormattedValue.ToString();

			cell.ErrorText = string.Empty;

			if (column.Type == typeof(int))
			{
				if (string.IsNullOrEmpty(value))
					return;

				int intValue;
				if (!int.TryParse(value, NumberStyles.Number, CultureInfo.CurrentCulture, out intValue))
				{
					e.Cancel = true;
					StiMessageBox.Show(
						this,
						$"The value entered in the '{column.Name}' column is in an invalid format.",
						string.Empty,
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
			}
			else if (column.Type == typeof(double))
			{
				if (string.IsNullOrEmpty(value))
					return;

				double doubleValue;
				if (!double.TryParse(CorrectDecimalValue(value),
					NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite | 
					NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint | 
					NumberStyles.AllowThousands | NumberStyles.AllowExponent, CultureInfo.CurrentCulture, out doubleValue))
				{
					e.Cancel = true;
					StiMessageBox.Show(
						this,
						$"The value entered in the '{column.Name}' column is in an invalid format.",
						string.Empty,
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
			}
			else if (column.Type == typeof(decimal))
			{
				if (string.IsNullOrEmpty(value))
					return;

				decimal decimalValue;
				if (!decimal.TryParse(CorrectDecimalValue(value), NumberStyles.Number, CultureInfo.CurrentCulture, out decimalValue))
				{
					e.Cancel = true;
					StiMessageBox.Show(
						this,
						$"The value entered in the '{column.Name}' column is in an invalid format.",
						string.Empty,
						MessageBoxButtons.OK,
						MessageBoxIcon.Error);
				}
			}
		}

		/// <summary>
		/// Stores a committed edit into dataTable at the same row and column index, after
		/// GetColumnValue converts it to the column's type.
		/// </summary>
		private void GridData_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
		{
            DataRow row = this.dataTable.Rows[e.RowIndex];
			if (row != null)
			{
				row[e.ColumnIndex] = this.GetColumnValue(e);
			}
		}

		/// <summary>
		/// Supplies cell values on demand from dataTable; columns beyond allColumns are skipped.
		/// Bool columns show null and DBNull as false. Byte-array columns decode a string as Base64
		/// only when its length is a multiple of 4, so a 6-character string shows null while a
		/// valid 8-character one gives 6 bytes; non-string values go through
		/// StiValueHelper.TryToByteArray. Any other type is passed through as stored.
		/// </summary>
		private void GridData_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
			if (this.dataTable == null)
                return;

			if (e.ColumnIndex >= this.allColumns.Count)
                return;

            DataRow row = this.dataTable.Rows[e.RowIndex];
			if (row != null)
			{
				if (this.allColumns[e.ColumnIndex].Type == boolType)
				{
					var val = row[e.ColumnIndex];
					if (val == null || val == DBNull.Value)
					{
						e.Value = false;
					}
					else if (val is bool)
					{
						e.Value = (bool)val;
					}
					else
					{
						e.Value = StiValueHelper.TryToBool(val);
					}
				}
				else if (this.allColumns[e.ColumnIndex].Type == byteArrayType)
				{
					var val = row[e.ColumnIndex];
					if (val == null || val == DBNull.Value)
					{
						e.Value = null;
						return;
					}

					var strVal = val as string;
					if (strVal != null)
					{
						try
						{
							if (string.IsNullOrEmpty(strVal))
							{
								e.Value = null;
							}
							else if ((strVal.Length % 4) != 0)
							{
								e.Value = null;
							}
							else
							{
								e.Value = Convert.FromBase64String(strVal);
							}
						}
						catch
						{
							e.Value = null;
						}
					}
					else
					{
                        e.Value = StiValueHelper.TryToByteArray(val);
                    }
                }
				else
				{
                    e.Value = row[e.ColumnIndex];
                }
			}
		}

		/// <summary>
		/// Removes the selected rows from dataTable with grid painting frozen: redraw is switched
		/// off, row numbering unhooked, and rows removed from the highest index down so earlier
		/// removals do not shift later ones, e.g. selected {2, 5} removes 5 and then 2. Indexes
		/// outside the table are skipped, removing every row refills five blank ones, and the
		/// finally block restores painting and repaints even when removal throws.
		/// </summary>
		private void GridData_DeleteSelectedRows(object sender, EventArgs e)
		{
			if (this.dataTable == null) 
                return;

			var selectedRows = this.gridData.GetSelectedRows();
			if (selectedRows == null || selectedRows.Count == 0)
				return;

			this.columnHeaderContextMenu.Close();

			SendMessage(this.gridData.Handle, WmSetRedraw, IntPtr.Zero, IntPtr.Zero);

			this.gridData.RowPostPaint -= this.GridData_RowPostPaint;

			try
			{
				this.gridData.ClearSelection();
				this.gridData.CurrentCell = null;

				foreach (int row in selectedRows.OrderByDescending(x => x))
				{
					if (row < 0 || row >= this.dataTable.Rows.Count)
						continue;

					this.dataTable.Rows.RemoveAt(row);
                }

                this.AddEmptyRows();
                this.gridData.RowCount = this.dataTable.Rows.Count;
            }
			finally
			{
				this.gridData.RowPostPaint += this.GridData_RowPostPaint;
                SendMessage(this.gridData.Handle, WmSetRedraw, new IntPtr(1), IntPtr.Zero);
                this.gridData.Invalidate();
                this.gridData.Update();
            }
		}

		/// <summary>
		/// Inserts a blank row at the smallest selected index, pushing the selection down by one,
		/// then selects the new row.
		/// </summary>
		private void GridData_InsertRowAbove(object sender, EventArgs e)
		{
            var selRows = this.gridData.GetSelectedRows();
			int row = selRows.Min();

			var newRow = this.dataTable.NewRow();
			this.dataTable.Rows.InsertAt(newRow, row);
            this.gridData.RowCount = this.dataTable.Rows.Count;

            this.gridData.SelectFullRow(row, 1);
			this.gridData.Invalidate();
		}

		/// <summary>
		/// Inserts a blank row just after the largest selected index: with rows 3 to 5 selected it
		/// goes in at 6.
		/// </summary>
		private void GridData_InsertRowBelow(object sender, EventArgs e)
		{
            var selRows = this.gridData.GetSelectedRows();
			int row = selRows.Max() + 1;

			var newRow = this.dataTable.NewRow();
			this.dataTable.Rows.InsertAt(newRow, row);
            this.gridData.RowCount = this.dataTable.Rows.Count;

            this.gridData.SelectFullRow(row, 1);
			this.gridData.Invalidate();
		}

		/// <summary>
		/// Moves each selected row up one, working from the top so a contiguous block shifts
		/// together: {2, 3} moves 2 to 1 and then 3 to 2, giving {1, 2}. A row already at index 0
		/// stays where it is.
		/// </summary>
		private void GridData_MoveSelectedRowUp(object sender, EventArgs e)
		{
            var sortedRows = this.gridData.GetSelectedRows().OrderBy(x => x);
			var newRows = new List<int>();

			foreach (var row in sortedRows)
			{
				if (row == 0)
				{
					newRows.Add(row);
					continue;
				}

				var table = this.dataTable.Rows[row];
				// Values are captured before RemoveAt and written back after InsertAt so the
				// reinserted row keeps its contents.
				var items = table.ItemArray;
				this.dataTable.Rows.RemoveAt(row);
				this.dataTable.Rows.InsertAt(table, row - 1);
				table.ItemArray = items;
				newRows.Add(row - 1);
			}
            
            this.gridData.SelectFullRows(newRows);
			this.gridData.Invalidate();
		}

		/// <summary>
		/// Mirror of the move up: rows are taken from the bottom, each moves down one and the last
		/// row stays, so {4, 5} in a ten-row table becomes {5, 6}.
		/// </summary>
		private void GridData_MoveSelectedRowDown(object sender, EventArgs e)
		{
            var sortedRows = this.gridData.GetSelectedRows().OrderByDescending(x => x);
			var newRows = new List<int>();

			foreach (var row in sortedRows)
			{
				if (row == this.dataTable.Rows.Count - 1)
				{
					newRows.Add(row);
					continue;
				}

				var table = this.dataTable.Rows[row];
				var items = table.ItemArray;
				this.dataTable.Rows.RemoveAt(row);
				this.dataTable.Rows.InsertAt(table, row + 1);
				table.ItemArray = items;
				newRows.Add(row + 1);
			}

            this.gridData.SelectFullRows(newRows);
			this.gridData.Invalidate();
		}

		/// <summary>
		/// Opens the column menu only for a click on a column header: RowIndex -1 is the header
		/// row, and ColumnIndex -1, the row-header column, is excluded. Any open edit is committed
		/// first, the column index goes into the menu's Tag, and the menu appears just below the
		/// header cell.
		/// </summary>
		private void GridData_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
		{
			try
			{
				if (e.RowIndex != -1)
					return;

				if (e.ColumnIndex == -1)
					return;

                this.gridData.EndEdit();

                var cellRect = this.gridData.GetCellDisplayRectangle(e.ColumnIndex, -1, false);
                var screenPos = this.gridData.PointToScreen(new Point(cellRect.X, cellRect.Bottom + 1));

				this.columnHeaderContextMenu.Tag = e.ColumnIndex;
				this.columnHeaderContextMenu.Show(screenPos);
			}
			catch
			{
			}
		}

		/// <summary>
		/// Edits the clicked column through StiEditColumnDbUserSourceForm, which changes the
		/// StiDataColumn taken from allColumns in place; the type captured beforehand tells whether
		/// the data must be converted. A rename alone renames the dataTable column, while a type
		/// change rebuilds it through ChangeColumnType, which also replaces the grid column.
		/// </summary>
		private void ItemActionEditColumn_Click(object sender, System.EventArgs e)
		{
			try
			{
				int columnIndex = (int)this.columnHeaderContextMenu.Tag;

				this.columnHeaderContextMenu.Close();

				var dataGridColumn = this.gridData.Columns[columnIndex];
				var column = this.allColumns[columnIndex];
				var oldType = column.Type;

				using (var form = new StiEditColumnDbUserSourceForm(this.allColumns, column))
				{
					form.Owner = this;
					form.Text = StiLocalization.Get("FormDictionaryDesigner", "ColumnEdit");
					if (form.ShowDialog() == DialogResult.OK)
					{
						dataGridColumn.Name = column.Name;
						dataGridColumn.HeaderText = column.Name;

						if (oldType != column.Type)
						{
							this.ChangeColumnType(this.dataTable, columnIndex, column.Name, column.Type);
                        }
						else
						{
							this.dataTable.Columns[columnIndex].ColumnName = column.Name;
                        }
						this.gridData.Invalidate();
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Adds a string column left of the clicked one after the user confirms it in the column
		/// form. The default name is the localized column word plus the first number not yet used,
		/// so when that word with 1 and 2 already exists, 3 is proposed.
		/// </summary>
		private void ItemActionInsertLeftColumn_Click(object sender, System.EventArgs e)
		{
			try
			{
				int columnIndex = (int)this.columnHeaderContextMenu.Tag;

				this.columnHeaderContextMenu.Close();

				string name = null;
				int index = 1;
				while (true)
				{
					string tempName = Loc.GetMain("Column") + index.ToString();
					if (!this.dataTable.Columns.Contains(tempName))
					{
						name = tempName;
						break;
					}
					index++;
				}

				StiDataColumn newColumn = new StiDataColumn
				{
					Name = name,
					Type = typeof(string)
				};

				using (var form = new StiEditColumnDbUserSourceForm(this.allColumns, newColumn))
				{
					form.Owner = this;
					form.Text = StiLocalization.Get("FormDictionaryDesigner", "ColumnNew");
					if (form.ShowDialog() == DialogResult.OK)
					{
						// The column is added at the end and moved with SetOrdinal, and the same
						// index is used for allColumns and the grid, keeping the three aligned.
						var column = new DataColumn(newColumn.Name, newColumn.Type);
						this.dataTable.Columns.Add(column);
						column.SetOrdinal(columnIndex);

						this.allColumns.Insert(columnIndex, newColumn);
						this.InsertDataGridColumn(columnIndex, newColumn);
						// Rows are added when the table had none, so the new column has cells to
						// select.
						this.AddEmptyRows();

                        this.gridData.FirstDisplayedScrollingRowIndex = 0;
                        this.gridData.SelectColumn(0, columnIndex);
						this.SetGridCurrentCell(0, columnIndex);
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Same as inserting on the left, but at the clicked index plus one.
		/// </summary>
		private void ItemActionInsertRightColumn_Click(object sender, System.EventArgs e)
		{
			try
			{
				int columnIndex = (int)this.columnHeaderContextMenu.Tag;

				this.columnHeaderContextMenu.Close();

				string name = null;
				int index = 1;
				while (true)
				{
					string tempName = Loc.GetMain("Column") + index.ToString();
					if (!this.dataTable.Columns.Contains(tempName))
					{
						name = tempName;
						break;
					}
					index++;
				}

				StiDataColumn newColumn = new StiDataColumn
				{
					Name = name,
					Type = typeof(string)
				};

				using (var form = new StiEditColumnDbUserSourceForm(this.allColumns, newColumn))
				{
					form.Owner = this;
					form.Text = StiLocalization.Get("FormDictionaryDesigner", "ColumnNew");
					if (form.ShowDialog() == DialogResult.OK)
					{
						var column = new DataColumn(newColumn.Name, newColumn.Type);
						this.dataTable.Columns.Add(column);
						column.SetOrdinal(columnIndex + 1);

						this.allColumns.Insert(columnIndex + 1, newColumn);
						this.InsertDataGridColumn(columnIndex + 1, newColumn);
						this.AddEmptyRows();

                        this.gridData.FirstDisplayedScrollingRowIndex = 0;
                        this.gridData.SelectColumn(0, columnIndex + 1);
						this.SetGridCurrentCell(0, columnIndex + 1);
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// After a Yes, removes the clicked column at the same index from allColumns, dataTable and
		/// the grid, inside BeginInit and EndInit on the grid. Removing the last column also clears
		/// all rows, so the table is left with neither columns nor rows.
		/// </summary>
		private void ItemActionDeleteColumn_Click(object sender, System.EventArgs e)
		{
			try
			{
				int columnIndex = (int)this.columnHeaderContextMenu.Tag;

				var columnName = this.gridData.Columns[columnIndex].Name;

				this.columnHeaderContextMenu.Close();

				if (StiMessageBox.Show(this, $"Are you sure you want to delete the selected column '{columnName}' ?",
					StiLocalization.Get("MainMenu", "menuDeleteColumn"),
					MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				{
					((ISupportInitialize)this.gridData).BeginInit();

					this.allColumns.RemoveAt(columnIndex);

					this.dataTable.Columns.RemoveAt(columnIndex);
					this.gridData.Columns.RemoveAt(columnIndex);

					if (this.dataTable.Columns.Count == 0)
					{
						this.dataTable.Rows.Clear();
					}

					((ISupportInitialize)this.gridData).EndInit();
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Sorts rows by the clicked column through the table's DefaultView and replaces dataTable
		/// with the sorted copy from ToTable; the virtual grid shows the new order on repaint. The
		/// name comes from the column's Tag and is escaped with GetSortColumnName.
		/// </summary>
		private void ItemActionSortAscending_Click(object sender, System.EventArgs e)
		{
			try
			{
				int columnIndex = (int)this.columnHeaderContextMenu.Tag;

				this.columnHeaderContextMenu.Close();

				var dataGridColumn = this.gridData.Columns[columnIndex];
				var column = (StiDataColumn)dataGridColumn.Tag;

				DataView view = this.dataTable.DefaultView;
				view.Sort = GetSortColumnName(column.Name) + " ASC";
				this.dataTable = view.ToTable();

				this.gridData.Invalidate();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Same as the ascending sort, with DESC.
		/// </summary>
		private void ItemActionSortDescending_Click(object sender, System.EventArgs e)
		{
			try
			{
				int columnIndex = (int)this.columnHeaderContextMenu.Tag;

				this.columnHeaderContextMenu.Close();

				var dataGridColumn = this.gridData.Columns[columnIndex];
				var column = (StiDataColumn)dataGridColumn.Tag;

				DataView view = this.dataTable.DefaultView;
				view.Sort = GetSortColumnName(column.Name) + " DESC";
				this.dataTable = view.ToTable();

				this.gridData.Invalidate();
			}
			catch
			{
			}
		}

		/// <summary>
		/// Appends a new column after the column form confirms it. SetOrdinal(allColumns.Count) is
		/// computed before the list grows, which is the last position because dataTable and
		/// allColumns hold the same number of columns. The grid then scrolls to the first row and
		/// to the new column and selects it.
		/// </summary>
		private void ButtonAddDataColumn_Click(object sender, EventArgs e)
		{
			try
			{
				string name = null;
				int index = 1;

				while (true)
				{
					string tempName = Loc.GetMain("Column") + index.ToString();
					if (!this.dataTable.Columns.Contains(tempName))
					{
						name = tempName;
						break;
					}
					index++;
				}

				StiDataColumn newColumn = new StiDataColumn
				{
					Name = name,
					Type = typeof(string)
				};

				using (var form = new StiEditColumnDbUserSourceForm(this.allColumns, newColumn))
				{
					form.Owner = this;
					form.Text = StiLocalization.Get("FormDictionaryDesigner", "ColumnNew");

					if (form.ShowDialog() == DialogResult.OK)
					{
						var column = new DataColumn(newColumn.Name, newColumn.Type);
						this.dataTable.Columns.Add(column);
						column.SetOrdinal(this.allColumns.Count);

						this.allColumns.Add(newColumn);
						this.InsertDataGridColumn(this.dataTable.Columns.Count - 1, newColumn);
						this.AddEmptyRows();

                        this.gridData.FirstDisplayedScrollingRowIndex = 0;
                        this.gridData.FirstDisplayedScrollingColumnIndex = this.dataTable.Columns.Count - 1;
                        this.gridData.SelectColumn(0, this.dataTable.Columns.Count - 1);
						this.SetGridCurrentCell(0, this.dataTable.Columns.Count - 1);
					}
				}
			}
			catch
			{
			}
		}

		/// <summary>
		/// Disposes the components container, which owns the two tooltips and the error provider,
		/// and then the form itself.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
				this.components.Dispose();

			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and lays out the controls: the header fields at the top, then the toolbar, the
		/// grid panel filling the middle and the OK and Cancel panel at the bottom. The grid does
		/// not let users add, delete or resize rows or resize columns, so rows change only through
		/// this form's handlers, but it does let them reorder columns, which GetData follows
		/// through DisplayIndex. Cancel carries DialogResult.Cancel and is the CancelButton, while
		/// OK sets DialogResult only after validation.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			DataGridViewCellStyle alternatingCellStyle = new DataGridViewCellStyle();
			this.labelName = new StiLabel();
			this.labelAlias = new StiLabel();
			this.toolTip = new ToolTip(this.components);
			this.errorProvider = new ErrorProvider(this.components);
			this.buttonOk = new StiButton();
			this.buttonCancel = new StiButton();
			this.textBoxAlias = new StiTextBox();
			this.panelButtons = new StiButtonPanel();
			this.separatorButtons = new StiToolButton();
			this.textBoxName = new StiTextBox();
			this.panelHeader = new StiPanel();
			this.buttonEditNameInSource = new StiEditBox();
			this.labelNameInSource = new StiLabel();
			this.toolBar = new StiToolBar();
			this.buttonAddDataColumn = new StiToolButton();
			this.buttonImport = new StiToolButton();
			this.buttonGenerateDataWithAI = new StiAskAIToolButton();
			this.panel1 = new StiPanel();
			this.panelSample = new StiPanelBox();
			this.gridData = new StiAppsDataGrid();
			this.toolTip1 = new ToolTip(this.components);
			((ISupportInitialize)this.errorProvider).BeginInit();
			this.panelButtons.SuspendLayout();
			this.panelHeader.SuspendLayout();
			this.toolBar.SuspendLayout();
			this.panel1.SuspendLayout();
			this.panelSample.SuspendLayout();
			((ISupportInitialize)this.gridData).BeginInit();
			this.SuspendLayout();
			// 
			// labelName
			// 
			this.labelName.Location = new Point(12, 46);
			this.labelName.Name = "labelName";
			this.labelName.Size = new Size(134, 24);
			this.labelName.TabIndex = 2;
			this.labelName.Text = "Name";
			this.labelName.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// labelAlias
			// 
			this.labelAlias.Location = new Point(12, 79);
			this.labelAlias.Name = "labelAlias";
			this.labelAlias.Size = new Size(134, 24);
			this.labelAlias.TabIndex = 4;
			this.labelAlias.Text = "Alias";
			this.labelAlias.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			this.errorProvider.DataMember = "";
			// 
			// buttonOk
			// 
			this.buttonOk.Dock = DockStyle.Right;
			this.buttonOk.Location = new Point(454, 12);
			this.buttonOk.Name = "buttonOk";
			this.buttonOk.Size = new Size(75, 26);
			this.buttonOk.TabIndex = 0;
			this.buttonOk.Text = "Ok";
			this.buttonOk.UseVisualStyleBackColor = true;
			this.buttonOk.Click += this.This_OkClick;
			// 
			// buttonCancel
			// 
			this.buttonCancel.DialogResult = DialogResult.Cancel;
			this.buttonCancel.Dock = DockStyle.Right;
			this.buttonCancel.Location = new Point(537, 12);
			this.buttonCancel.Name = "buttonCancel";
			this.buttonCancel.Size = new Size(75, 26);
			this.buttonCancel.TabIndex = 2;
			this.buttonCancel.Text = "Cancel";
			this.buttonCancel.UseVisualStyleBackColor = true;
			// 
			// textBoxAlias
			// 
			this.textBoxAlias.Location = new Point(160, 79);
			this.textBoxAlias.Name = "textBoxAlias";
			this.textBoxAlias.Size = new Size(200, 24);
			this.textBoxAlias.TabIndex = 5;
			// 
			// panelButtons
			// 
			this.panelButtons.Controls.Add(this.buttonOk);
			this.panelButtons.Controls.Add(this.separatorButtons);
			this.panelButtons.Controls.Add(this.buttonCancel);
			this.panelButtons.Dock = DockStyle.Bottom;
			this.panelButtons.Location = new Point(0, 391);
			this.panelButtons.Name = "panelButtons";
			this.panelButtons.Size = new Size(624, 50);
			this.panelButtons.TabIndex = 3;
			// 
			// separatorButtons
			// 
			this.separatorButtons.Dock = DockStyle.Right;
			this.separatorButtons.Location = new Point(529, 12);
			this.separatorButtons.Name = "separatorButtons";
			this.separatorButtons.Size = new Size(8, 26);
			this.separatorButtons.Style = StiToolBarButtonStyle.Separator;
			this.separatorButtons.TabIndex = 1;
			// 
			// textBoxName
			// 
			this.textBoxName.Location = new Point(160, 46);
			this.textBoxName.Name = "textBoxName";
			this.textBoxName.Size = new Size(200, 24);
			this.textBoxName.TabIndex = 3;
			this.textBoxName.Enter += this.TextBoxName_Enter;
			this.textBoxName.Leave += this.TextBoxName_Leave;
			// 
			// panelHeader
			// 
			this.panelHeader.Controls.Add(this.buttonEditNameInSource);
			this.panelHeader.Controls.Add(this.labelNameInSource);
			this.panelHeader.Controls.Add(this.labelAlias);
			this.panelHeader.Controls.Add(this.textBoxAlias);
			this.panelHeader.Controls.Add(this.labelName);
			this.panelHeader.Controls.Add(this.textBoxName);
			this.panelHeader.Dock = DockStyle.Top;
			this.panelHeader.Location = new Point(0, 0);
			this.panelHeader.Name = "panelHeader";
			this.panelHeader.Size = new Size(624, 112);
			this.panelHeader.TabIndex = 0;
			// 
			// buttonEditNameInSource
			// 
			this.buttonEditNameInSource.ButtonIconKind = StiButtonIconKind.Edit;
			this.buttonEditNameInSource.Location = new Point(160, 12);
			this.buttonEditNameInSource.Name = "buttonEditNameInSource";
			this.buttonEditNameInSource.Size = new Size(440, 24);
			this.buttonEditNameInSource.ShowButton = false;
			this.buttonEditNameInSource.TabIndex = 1;
			this.buttonEditNameInSource.ButtonClick += this.ButtonEditNameInSource_ButtonClick;
			// 
			// labelNameInSource
			// 
			this.labelNameInSource.Location = new Point(12, 12);
			this.labelNameInSource.Name = "labelNameInSource";
			this.labelNameInSource.Size = new Size(154, 24);
			this.labelNameInSource.TabIndex = 0;
			this.labelNameInSource.Text = "NameInSource";
			this.labelNameInSource.TextAlign = ContentAlignment.MiddleLeft;
			// 
			// toolBar
			// 
			this.toolBar.Controls.Add(this.buttonAddDataColumn);
			this.toolBar.Controls.Add(this.buttonImport);
			this.toolBar.Controls.Add(this.buttonGenerateDataWithAI);
			this.toolBar.Dock = DockStyle.Top;
			this.toolBar.LeftMargin = 12;
			this.toolBar.Location = new Point(0, 112);
			this.toolBar.Name = "toolBar";
			this.toolBar.RightMargin = 12;
			this.toolBar.Size = new Size(624, 32);
			this.toolBar.TabIndex = 1;
			// 
			// buttonAddDataColumn
			// 
			this.buttonAddDataColumn.AutoWidth = true;
			this.buttonAddDataColumn.Dock = DockStyle.Right;
			this.buttonAddDataColumn.Location = new Point(579, 3);
			this.buttonAddDataColumn.Name = "buttonAddDataColumn";
			this.buttonAddDataColumn.Size = new Size(33, 26);
			this.buttonAddDataColumn.TabIndex = 2;
			this.buttonAddDataColumn.Click += this.ButtonAddDataColumn_Click;
			// 
			// buttonImport
			// 
			this.buttonImport.AutoWidth = true;
			this.buttonImport.Dock = DockStyle.Left;
			this.buttonImport.Location = new Point(148, 3);
			this.buttonImport.Name = "buttonImport";
			this.buttonImport.Size = new Size(60, 26);
			this.buttonImport.TabIndex = 1;
			this.buttonImport.Text = "Import";
			this.buttonImport.Click += this.ButtonImport_Click;
			// 
			// buttonGenerateDataWithAI
			// 
			this.buttonGenerateDataWithAI.AutoWidth = true;
			this.buttonGenerateDataWithAI.Dock = DockStyle.Left;
			this.buttonGenerateDataWithAI.Location = new Point(12, 3);
			this.buttonGenerateDataWithAI.Name = "buttonGenerateDataWithAI";
			this.buttonGenerateDataWithAI.Size = new Size(136, 26);
			this.buttonGenerateDataWithAI.TabIndex = 0;
			this.buttonGenerateDataWithAI.Text = "Generate Data with AI";
			this.buttonGenerateDataWithAI.Click += this.ButtonGenerateDataWithAI_Click;
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.panelSample);
			this.panel1.Dock = DockStyle.Fill;
			this.panel1.Location = new Point(0, 144);
			this.panel1.Name = "panel1";
			this.panel1.Size = new Size(624, 247);
			this.panel1.TabIndex = 2;
			// 
			// panelSample
			// 
			this.panelSample.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.panelSample.Controls.Add(this.gridData);
			this.panelSample.Location = new Point(12, 0);
			this.panelSample.Margin = new Padding(2);
			this.panelSample.Name = "panelSample";
			this.panelSample.Padding = new Padding(2);
			this.panelSample.Size = new Size(600, 247);
			this.panelSample.TabIndex = 0;
			// 
			// gridData
			// 
			this.gridData.AllowUserToAddRows = false;
			this.gridData.AllowUserToDeleteRows = false;
			this.gridData.AllowUserToOrderColumns = true;
			this.gridData.AllowUserToResizeColumns = false;
			this.gridData.AllowUserToResizeRows = false;
			alternatingCellStyle.BackColor = Color.FromArgb(43, 43, 43);
			this.gridData.AlternatingRowsDefaultCellStyle = alternatingCellStyle;
			this.gridData.BackgroundColor = Color.FromArgb(43, 43, 43);
			this.gridData.BorderStyle = BorderStyle.None;
			this.gridData.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			this.gridData.ColumnHeadersDefaultCellStyle.BackColor = SystemColors.Control;
			this.gridData.ColumnHeadersDefaultCellStyle.Font = new Font("Arial", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
			this.gridData.ColumnHeadersDefaultCellStyle.ForeColor = SystemColors.WindowText;
			this.gridData.ColumnHeadersDefaultCellStyle.Padding = new Padding(0, 2, 0, 2);
			this.gridData.ColumnHeadersDefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
			this.gridData.ColumnHeadersDefaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
			this.gridData.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;
			this.gridData.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			this.gridData.DefaultCellStyle.BackColor = Color.FromArgb(43, 43, 43);
			this.gridData.DefaultCellStyle.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Regular, GraphicsUnit.Point, (byte)254);
			this.gridData.DefaultCellStyle.ForeColor = Color.FromArgb(255, 255, 255);
			this.gridData.DefaultCellStyle.SelectionBackColor = Color.FromArgb(61, 107, 186);
			this.gridData.DefaultCellStyle.SelectionForeColor = Color.FromArgb(255, 255, 255);
			this.gridData.DefaultCellStyle.WrapMode = DataGridViewTriState.False;
			this.gridData.Dock = DockStyle.Fill;
			this.gridData.Location = new Point(2, 2);
			this.gridData.Name = "gridData";
			this.gridData.SelectionMode = DataGridViewSelectionMode.CellSelect;
			this.gridData.Size = new Size(596, 243);
			this.gridData.TabIndex = 0;
			// 
			// StiDbUserSourceEditForm
			// 
			this.AcceptButton = this.buttonOk;
			this.AutoScaleDimensions = new SizeF(6f, 13f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.CancelButton = this.buttonCancel;
			this.ClientSize = new Size(624, 441);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.toolBar);
			this.Controls.Add(this.panelHeader);
			this.Controls.Add(this.panelButtons);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.MinimumSize = new Size(640, 480);
			this.Name = "StiDbUserSourceEditForm";
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterParent;
			this.Text = "Editable User Data Edit";
			this.HelpButtonClicked += this.This_HelpButtonClicked;
			this.FormClosed += this.This_FormClosed;
			((ISupportInitialize)this.errorProvider).EndInit();
			this.panelButtons.ResumeLayout(false);
			this.panelButtons.PerformLayout();
			this.panelHeader.ResumeLayout(false);
			this.toolBar.ResumeLayout(false);
			this.toolBar.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panelSample.ResumeLayout(false);
			((ISupportInitialize)this.gridData).EndInit();
			this.ResumeLayout(false);
		}
	}
}
