/*
 * Shows tabular data for editing in virtual-mode grids, either one DataTable on its own or every
 * table of a DataSet as one tab per table. Tab grids are built lazily the first time their tab is
 * selected. All grids share the same handlers, which read and write DataRows by index, check typed
 * input, and insert, delete or move rows in the table before resyncing the grid's RowCount. After
 * the dialog closes, GetCsv serializes the table given to the table constructor, while GetXml and
 * GetJson serialize the DataSet given to the other constructor; each returns null for the other
 * case.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Controls;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Design.Images;
using System.Linq;
using System.Collections.Generic;
using Image = System.Drawing.Image;

namespace Stimulsoft.Report.Design.Dictionary
{
	/// <summary>
	/// The Edit Data form.
	/// </summary>
	public class StiEditDataForm : StiForm
	{
		#region Fields
		/// <summary>
		/// Set only by the DataSet constructor and null otherwise, so GetXml and GetJson return
		/// null for a form built from a single table.
		/// </summary>
		private DataSet ds;
		/// <summary>
		/// Set only by the DataTable constructor; GetCsv reads from it and returns null when it is
		/// unset.
		/// </summary>
		private DataTable csvTable;
		/// <summary>
		/// The most recently built grid. This_Shown focuses it once and then clears it, so a grid
		/// built later does not take focus automatically.
		/// </summary>
		private StiAppsDataGrid focusedDataGrid;
		/// <summary>
		/// Tables whose tab already holds a grid, compared by reference, so that InitializeTabGrid
		/// runs at most once per tab.
		/// </summary>
		private List<DataTable> initializedTabs = new List<DataTable>();
		#endregion

		#region Methods
		/// <summary>
		/// Replaces the designer's texts with localized strings; both constructors call it last.
		/// </summary>
		public void Localize()
		{
			this.Text = StiLocalization.Get("FormDictionaryDesigner", "EditData");
			this.buttonOk.Text = StiLocalization.Get("Buttons", "Ok");
			this.buttonCancel.Text = StiLocalization.Get("Buttons", "Cancel");
		}

		/// <summary>
		/// Single-table layout: the tab control is dropped and one grid is placed in a panel
		/// directly on the form.
		/// </summary>
		public StiEditDataForm(DataTable table)
		{
			#region Initialize NetCore font for compatibility, hack
			StiFormExt.InitializeNetCoreFont(this);
			#endregion

			this.DoubleBuffered = true;

			InitializeComponent();
			// In the designer, the form keeps only the controls from InitializeComponent and does
			// no data setup.
			if (DesignMode) return;
			StiSettings.Load();

            // Restores saved form settings; This_FormClosed saves them again.
            StiFormSettings.Load(this, false, false);

			this.csvTable = table;

			// The tab control is removed before AddDataGrid, so the grid panel alone fills the
			// area above the button panel.
			this.Controls.Remove(this.tabDataView);
			AddDataGrid(table);
			this.ShowIcon = false;

			if (StiOptions.Appearance.ShowFormsHelp) 
				this.HelpButton = true;

			Localize();
			// Focus can only be given once the form is visible, so it waits for the Shown event.
			this.Shown += This_Shown;
		}

		/// <summary>
		/// DataSet layout: one tab per table, with each grid created when its tab is first
		/// selected.
		/// </summary>
		public StiEditDataForm(DataSet ds)
		{
			#region Initialize NetCore font for compatibility
			StiFormExt.InitializeNetCoreFont(this);
			#endregion

			this.DoubleBuffered = true;

			InitializeComponent();
			if (DesignMode) return;
			StiSettings.Load();

			StiFormSettings.Load(this, false, false);

			this.ds = ds;

			// The handler is attached before the tabs are added and before the first tab is
			// selected, so selecting index 0 below can build the first grid through it.
			this.tabDataView.SelectedIndexChanged += TabDataView_SelectedIndexChanged;
			foreach (DataTable table in ds.Tables)
			{
				// The Tag carries the DataTable that TabDataView_SelectedIndexChanged reads back.
				var tabItem = new StiTabPage
				{
					Text = table.TableName,
					Tag = table
				};
				this.tabDataView.Controls.Add(tabItem);
			}

			// A DataSet with no tables selects nothing and builds no grid, so focusedDataGrid
			// stays null; This_Shown copes with that through its null check.
			if (this.tabDataView.Controls.Count > 0)
				this.tabDataView.SelectedIndex = 0;

			this.ShowIcon = false;

			if (StiOptions.Appearance.ShowFormsHelp)
				this.HelpButton = true;

			Localize();
			this.Shown += This_Shown;
		}

		/// <summary>
		/// Returns data grid view column width for given header text width.
		/// </summary>
		/// <param name="gridData">DataGridView</param>
		/// <param name="text">Header text</param>
		private int CalculateHeaderTextWidth(StiAppsDataGrid gridData, string text)
		{
			var table = (DataTable)gridData.Tag;

			// Measures the header text in pixels on a throwaway 1x1 bitmap, adds scaled padding of
			// 38 and never goes below scaled 70. With both scale calls returning their argument, a
			// text 20.7 pixels wide gives (int)20.7 + 38 = 58, which is raised to 70.
			using (var g = Graphics.FromImage(new Bitmap(1, 1)))
			{
				g.PageUnit = GraphicsUnit.Pixel;
				g.PageScale = 1;

				var sizeF = g.MeasureString(text, gridData.Font);
				return Math.Max((int)sizeF.Width + StiScale.XXI(38), StiScale.XXI(70));
			}
		}

		/// <summary>
		/// Converts a value pushed from an edited cell into the DataColumn's type, taking the
		/// column from the grid column's Tag set in CreateDataGridColumn. Numeric types follow one
		/// pattern: an empty string becomes zero, then TryParse runs with NumberStyles.Number in
		/// the current culture, then StiValueHelper converts the value, and any exception falls
		/// back to zero. Types with no branch are returned unchanged.
		/// </summary>
		private object GetColumnValue(StiAppsDataGrid gridData, DataGridViewCellValueEventArgs e)
		{
			var column = (DataColumn)gridData.Columns[e.ColumnIndex].Tag;

			// Strings are stored exactly as typed.
			if (column.DataType == typeof(string)) return e.Value;

            #region Integer
            if (column.DataType == typeof(int))
            {
                var str = e.Value as string;
                // Only an empty string counts here. A null value falls through to TryParse, which
                // fails, and then to the helper.
                if (str != null && string.IsNullOrEmpty(str)) return 0;

                int result;
                // NumberStyles.Number accepts group separators, so text shown with the "N0"
                // format, such as "1,234" in en-US, parses back to 1234.
                if (int.TryParse(e.Value as string, NumberStyles.Number, CultureInfo.CurrentCulture, out result)) return result;

                try
                {
                    // Reached when the value is not a string or does not parse. Any exception from
                    // the helper is swallowed and zero is stored instead.
                    return StiValueHelper.TryToInt(e.Value);
                }
                catch
                {
                    return 0;
                }
            }

            else if (column.DataType == typeof(byte))
            {
                var str = e.Value as string;
                if (str != null && string.IsNullOrEmpty(str)) return 0;

                byte result;
                if (byte.TryParse(e.Value as string, NumberStyles.Number, CultureInfo.CurrentCulture, out result)) return result;

                try
                {
                    return StiValueHelper.TryToByte(e.Value);
                }
                catch
                {
                    return (byte)0;
                }
            }

            else if (column.DataType == typeof(long))
            {
                var str = e.Value as string;
                if (str != null && string.IsNullOrEmpty(str)) return 0;

                long result;
                if (long.TryParse(e.Value as string, NumberStyles.Number, CultureInfo.CurrentCulture, out result)) return result;

                try
                {
                    return StiValueHelper.TryToLong(e.Value);
                }
                catch
                {
                    return 0L;
                }
            }

            else if (column.DataType == typeof(short))
            {
                var str = e.Value as string;
                if (str != null && string.IsNullOrEmpty(str)) return 0;

                short result;
                if (short.TryParse(e.Value as string, NumberStyles.Number, CultureInfo.CurrentCulture, out result)) return result;

                try
                {
                    return StiValueHelper.TryToShort(e.Value);
                }
                catch
                {
                    return (short)0;
                }
            }

            else if (column.DataType == typeof(uint))
            {
                var str = e.Value as string;
                if (str != null && string.IsNullOrEmpty(str)) return 0;

                uint result;
                if (uint.TryParse(e.Value as string, NumberStyles.Number, CultureInfo.CurrentCulture, out result)) return result;

                try
                {
                    return StiValueHelper.TryToUInt(e.Value);
                }
                catch
                {
                    return 0u;
                }
            }

            else if (column.DataType == typeof(ulong))
            {
                var str = e.Value as string;
                if (str != null && string.IsNullOrEmpty(str)) return 0;

                ulong result;
                if (ulong.TryParse(e.Value as string, NumberStyles.Number, CultureInfo.CurrentCulture, out result)) return result;

                try
                {
                    return StiValueHelper.TryToULong(e.Value);
                }
                catch
                {
                    return 0uL;
                }
            }
            #endregion

            #region Decimal
            else if (column.DataType == typeof(double))
            {
                var str = e.Value as string;
                if (str != null && string.IsNullOrEmpty(str)) return 0d;

                double result;
                // CorrectDecimalValue first maps both '.' and ',' to the culture's decimal
                // separator. In a culture using ',' the input "3.5" becomes "3,5" and parses as
                // 3.5.
                if (double.TryParse(CorrectDecimalValue(e.Value as string), NumberStyles.Number, CultureInfo.CurrentCulture, out result)) return result;

                try
                {
                    return StiValueHelper.TryToDouble(e.Value);
                }
                catch
                {
                    return 0d;
                }
            }

            else if (column.DataType == typeof(float))
            {
                var str = e.Value as string;
                if (str != null && string.IsNullOrEmpty(str)) return 0d;

                float result;
                if (float.TryParse(CorrectDecimalValue(e.Value as string), NumberStyles.Number, CultureInfo.CurrentCulture, out result)) return result;

                try
                {
                    return StiValueHelper.TryToFloat(e.Value);
                }
                catch
                {
                    return 0f;
                }
            }

            else if (column.DataType == typeof(decimal))
            {
                var str = e.Value as string;
                if (str != null && string.IsNullOrEmpty(str)) return decimal.Zero;

                decimal result;
                if (decimal.TryParse(CorrectDecimalValue(e.Value as string), NumberStyles.Number, CultureInfo.CurrentCulture, out result)) return result;

                try
                {
                    return StiValueHelper.TryToDecimal(e.Value);
                }
                catch
                {
                    return decimal.Zero;
                }
            }
            #endregion

            #region Other
            else if (column.DataType == typeof(DateTime))
            {
                // Dates are converted only through the helper; if it throws, the current time is
                // stored.
                try
                {
                    return StiValueHelper.TryToDateTime(e.Value);
                }
                catch
                {
                    return DateTime.Now;
                }
            }

            else if (column.DataType == typeof(bool))
            {
                // The checkbox column pushes values that the helper converts to bool; if it
                // throws, false is stored.
                try
                {
                    return StiValueHelper.TryToBool(e.Value);
                }
                catch
                {
                    return false;
                }
            }
            #endregion

            // Types with no branch, including the byte[] image column, are stored without
            // conversion.
            return e.Value;
        }

        /// <summary>
        /// Characters that force a field into quotes, together with the comma checked separately.
        /// </summary>
        private static readonly char[] needsQuoteChars = new char[] { '"', '\r', '\n' };

        /// <summary>
        /// Writes one CSV field. Null or empty writes nothing, so both appear as an empty field
        /// between commas. The text is normalized to composed form and NUL characters are removed.
        /// The field is quoted when it holds a comma, quote, CR, LF or whitespace at either end,
        /// and each inner quote is doubled: He said "hi" is written as "He said ""hi""".
        /// </summary>
        private void WriteCsvField(TextWriter writer, string value)
        {
            if (string.IsNullOrEmpty(value))
                return;
            // Composed form merges a base letter and a following combining mark into one character
            // where one exists, so equal-looking text is written with the same code points.
            value = value.Normalize(NormalizationForm.FormC);

            if (value.IndexOf('\0') >= 0)
            {
                value = value.Replace("\0", string.Empty);
            }
            // Edge whitespace also forces quotes, so " x" is written as " x" with the quotes and a
            // reader that trims unquoted fields keeps the space.
            bool bNeedQuotes = value.IndexOf(",") >= 0 || value.IndexOfAny(needsQuoteChars) >= 0 || HasEdgeWhitespace(value);

            if (!bNeedQuotes)
            {
                writer.Write(value);
                return;
            }

            writer.Write('"');

            for (int i = 0, length = value.Length; i < length; i++)
            {
                char c = value[i];

                if (c == '\"') writer.Write("\"\"");
                else writer.Write(c);
            }

            writer.Write('"');
        }

        /// <summary>
        /// True when the first or last character is whitespace; false for an empty string.
        /// </summary>
        bool HasEdgeWhitespace(string s)
        {
            if (s.Length == 0) return false;
            return char.IsWhiteSpace(s[0]) || char.IsWhiteSpace(s[s.Length - 1]);
        }
        /// <summary>
        /// Chooses the grid column kind, format and alignment from the DataColumn's type. Every
        /// kind stores the DataColumn in Tag, where GetColumnValue and GridData_CellValidating find
        /// it, and every kind disables sorting. All kinds except the final fallback get a scaled
        /// minimum width.
        /// </summary>
        private void CreateDataGridColumn(StiAppsDataGrid gridData, DataColumn column)
		{
			if (column.DataType == typeof(int) || column.DataType == typeof(byte) || column.DataType == typeof(long) || column.DataType == typeof(short) || column.DataType == typeof(uint) || column.DataType == typeof(ulong))
            {
                var col = new DataGridViewTextBoxColumn
				{
					Name = column.ColumnName,
					HeaderText = column.ColumnName, 
					Resizable = DataGridViewTriState.True,
					SortMode = DataGridViewColumnSortMode.NotSortable,
					MinimumWidth = StiScaleUI.I(30),
					Width = CalculateHeaderTextWidth(gridData, column.ColumnName),
					Tag = column
				};

				// "N0" shows integers with group separators, for example 1234567 as "1,234,567" in
				// en-US.
				col.DefaultCellStyle.Format = "N0";
                col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                gridData.Columns.Add(col);
            }

			else if (column.DataType == typeof(double) || column.DataType == typeof(float))
            {
                var col = new DataGridViewTextBoxColumn
                {
					Name = column.ColumnName,
					HeaderText = column.ColumnName,
                    Resizable = DataGridViewTriState.True,
                    SortMode = DataGridViewColumnSortMode.NotSortable,
					MinimumWidth = StiScaleUI.I(30),
					Width = CalculateHeaderTextWidth(gridData, column.ColumnName),
					Tag = column
                };

				// "G17" shows enough digits to round-trip a double, so 0.1 appears as
				// 0.10000000000000001.
				col.DefaultCellStyle.Format = "G17";
                col.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
                gridData.Columns.Add(col);
            }

			else if (column.DataType == typeof(decimal))
            {
                var col = new DataGridViewTextBoxColumn
                {
					Name = column.ColumnName,
					HeaderText = column.ColumnName,
                    Resizable = DataGridViewTriState.True,
                    SortMode = DataGridViewColumnSortMode.NotSortable,
					Width = CalculateHeaderTextWidth(gridData, column.ColumnName),
					MinimumWidth = StiScaleUI.I(30),
					Tag = column
                };

                // Decimals show two places and, unlike the other numeric kinds, keep the grid's
                // default left alignment.
                col.DefaultCellStyle.Format = "N2";
                gridData.Columns.Add(col);
            }

			else if (column.DataType == typeof(DateTime))
            {
                var col = new DataGridViewTextBoxColumn
                {
					Name = column.ColumnName,
					HeaderText = column.ColumnName,
                    Resizable = DataGridViewTriState.True,
                    SortMode = DataGridViewColumnSortMode.NotSortable, 
					MinimumWidth = StiScaleUI.I(30),
					Width = CalculateHeaderTextWidth(gridData, column.ColumnName),
					Tag = column
                };

                // Only the date part is displayed; the time of day stays in the row but is hidden.
                col.DefaultCellStyle.Format = "dd.MM.yyyy";
                gridData.Columns.Add(col);
            }

			else if (column.DataType == typeof(bool))
            {
                // Booleans are edited as checkboxes, so GridData_CellValidating has no bool
                // branch.
                var col = new DataGridViewCheckBoxColumn
                {
					Name = column.ColumnName,
					HeaderText = column.ColumnName,
                    Resizable = DataGridViewTriState.True,
                    SortMode = DataGridViewColumnSortMode.NotSortable, 
					MinimumWidth = StiScaleUI.I(30),
					Width = CalculateHeaderTextWidth(gridData, column.ColumnName),
					Tag = column
                };

				gridData.Columns.Add(col);
            }

			else if (column.DataType == typeof(byte[]))
            {
                // Byte arrays get an image column, which receives the raw array from
                // GridData_CellValueNeeded.
                var col = new DataGridViewImageColumn
                {
					Name = column.ColumnName,
					HeaderText = column.ColumnName,
                    Resizable = DataGridViewTriState.True,
                    SortMode = DataGridViewColumnSortMode.NotSortable, 
					MinimumWidth = StiScaleUI.I(30),
					Width = CalculateHeaderTextWidth(gridData, column.ColumnName),
					Tag = column
                };

				gridData.Columns.Add(col);
            }

			else
			{
                // Strings and any other type become a plain text column with no minimum width.
                var col = new DataGridViewTextBoxColumn
                {
					Name = column.ColumnName,
					HeaderText = column.ColumnName,
                    Resizable = DataGridViewTriState.True,
                    SortMode = DataGridViewColumnSortMode.NotSortable, 
					Width = CalculateHeaderTextWidth(gridData, column.ColumnName),
					Tag = column
                };

				gridData.Columns.Add(col);
			}
        }

		/// <summary>
		/// Used by the validation branches; the message text is not localized.
		/// </summary>
		private void ShowValidateError(string columnName)
		{
            StiMessageBox.Show(this, string.Format("The value entered in the '{0}' column is in an invalid format.", columnName),
                string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Builds CSV from csvTable: a header of column names, then one line per row, with comma
        /// separators and CRLF line ends. Returns null when the form was built from a DataSet or
        /// the table has no columns or no rows. While the rows are written, the thread culture is
        /// switched to en-US so that ToString gives stable number text, and the finally block
        /// restores it even if writing throws.
        /// </summary>
        internal byte[] GetCsv()
        {
            if (csvTable == null) return null;

            if (csvTable.Columns.Count == 0 || csvTable.Rows.Count == 0) return null;

            using (var ms = new MemoryStream())
            {
                var utf8Encoding = new UTF8Encoding(true);
				// UTF8Encoding(true) makes the writer emit the UTF-8 byte order mark before the
				// first character.
				using (var writer = new StreamWriter(ms, utf8Encoding))
				{
					for (int col = 0; col < csvTable.Columns.Count; col++)
					{
						if (col > 0) writer.Write(",");
						WriteCsvField(writer, csvTable.Columns[col].ColumnName);
					}
					writer.Write("\r\n");

					CultureInfo currentCulture = System.Threading.Thread.CurrentThread.CurrentCulture;
					// The second argument false ignores the user's overrides of en-US settings, so
					// the decimal separator is always '.'.
					System.Threading.Thread.CurrentThread.CurrentCulture = new CultureInfo("en-US", false);
					try
					{
						foreach (DataRow row in csvTable.Rows)
						{
							for (int i = 0; i < row.ItemArray.Length; i++)
							{
								var val = row.ItemArray[i];
								if (i > 0) writer.Write(",");
								string strValue = null;

								if (val is DateTime)
								{
									// Writes the date, a 'T', the time with milliseconds, and then
									// K: the offset for Local values, "Z" for Utc values, and
									// nothing for Unspecified values.
									strValue = ((DateTime)val).ToString("yyyy-MM-ddTHH:mm:ss.fffK", CultureInfo.CurrentCulture);
								}
								else strValue = val.ToString();

								WriteCsvField(writer, strValue);
							}

							writer.Write("\r\n");
						}
					}
					finally
					{
						System.Threading.Thread.CurrentThread.CurrentCulture = currentCulture;
					}

					// StreamWriter buffers its output, so it must be flushed before the stream is
					// copied or the final bytes would be missing.
					writer.Flush();
					return ms.ToArray();
				}
            }
        }

        /// <summary>
        /// DataSet path only; returns null when the form was built from a single table.
        /// </summary>
        internal byte[] GetXml()
        {
            if (ds == null) return null;

            return ds.WriteToArray();
        }

        /// <summary>
        /// JsonConvert writes the DataSet as one object with a property per table, each holding an
        /// array of row objects, indented for readability, and the text is then turned into bytes.
        /// </summary>
        internal byte[] GetJson()
        {
            if (ds == null) return null;

            var json = JsonConvert.SerializeObject(ds, Newtonsoft.Json.Formatting.Indented);

            return StiBytesToStringConverter.ConvertStringToBytes(json);
        }

        /// <summary>
        /// Builds the grid for one tab inside a filling panel. It uses the same handlers as
        /// AddDataGrid but its own colors and cell selection. Setting RowCount after the columns
        /// exist creates the virtual rows.
        /// </summary>
        private void InitializeTabGrid(StiTabPage tabItem, DataTable table)
        {
            var panel = new StiPanelBox
            {
                Dock = DockStyle.Fill,
				Padding = new Padding(StiScale.XXI(2))
            };

			#region StiAppsDataGrid
			var gridData = new StiAppsDataGrid
			{
                Tag = table,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToOrderColumns = true,
                AllowUserToResizeColumns = false,
                AllowUserToResizeRows = false,
                RowHeadersWidth = StiScaleUI.I(30),
                RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing,
                AlternatingRowsDefaultCellStyle = new DataGridViewCellStyle
                {
                    BackColor = Color.FromArgb(43, 43, 43)
                },
                BackgroundColor = Color.FromArgb(43, 43, 43),
                Location = new Point(0, 0),
                Width = 100,
                Height = 100,
                BorderStyle = BorderStyle.None,
                Dock = DockStyle.Fill,
                Name = "gridData",
                SelectionMode = DataGridViewSelectionMode.CellSelect
            };

            // In virtual mode the grid stores no values: GridData_CellValueNeeded supplies them by
            // row and column index, and GridData_CellValuePushed writes edits back.
            gridData.VirtualMode = true;

            gridData.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            gridData.DefaultCellStyle.BackColor = Color.FromArgb(43, 43, 43);
            gridData.DefaultCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(254)));
            gridData.DefaultCellStyle.ForeColor = Color.FromArgb(255, 255, 255);
            gridData.DefaultCellStyle.SelectionBackColor = Color.FromArgb(61, 107, 186);
            gridData.DefaultCellStyle.SelectionForeColor = Color.FromArgb(255, 255, 255);
            gridData.DefaultCellStyle.WrapMode = DataGridViewTriState.False;

            gridData.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            gridData.ColumnHeadersDefaultCellStyle.BackColor = SystemColors.Control;
            gridData.ColumnHeadersDefaultCellStyle.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            gridData.ColumnHeadersDefaultCellStyle.ForeColor = SystemColors.WindowText;
            gridData.ColumnHeadersDefaultCellStyle.Padding = new Padding(0, 2, 0, 2);
            gridData.ColumnHeadersDefaultCellStyle.SelectionBackColor = SystemColors.Highlight;
            gridData.ColumnHeadersDefaultCellStyle.SelectionForeColor = SystemColors.HighlightText;
            gridData.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;

			gridData.SelectionMode = DataGridViewSelectionMode.CellSelect;
			gridData.CellValueNeeded += GridData_CellValueNeeded;
            gridData.CellValidating += GridData_CellValidating;
			gridData.CellValuePushed += GridData_CellValuePushed;
			#endregion

			#region Columns
			gridData.InitGridColors();
			gridData.InsertRowAbove += GridData_InsertRowAbove;
            gridData.InsertRowBelow += GridData_InsertRowBelow;
            gridData.DeleteSelectedRows += GridData_DeleteSelectedRows;
            gridData.MoveSelectedRowUp += GridData_MoveSelectedRowUp;
            gridData.MoveSelectedRowDown += GridData_MoveSelectedRowDown;


            // Layout is suspended while columns are added. If column creation or RowCount throws,
            // the error is shown and the grid keeps whatever columns were already added.
            gridData.SuspendLayout();
            try
            {
                foreach (DataColumn column in table.Columns)
                {
                    CreateDataGridColumn(gridData, column);
                }
                gridData.RowCount = table.Rows.Count;
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }

			gridData.DoTheming();
            #endregion

            panel.Controls.Add(gridData);
			tabItem.Controls.Add(panel);
			// Only matters for a grid built before the form is first shown, because This_Shown
			// runs once.
			this.focusedDataGrid = gridData;

			gridData.ResumeLayout(false);

			gridData.DoScaling();
			gridData.InitContextMenuIcons(
				StiReportDesignImages.Actions.InsertRowAbove(),
				StiReportDesignImages.Actions.InsertRowBelow(),
				StiReportDesignImages.Actions.MoveUp(),
				StiReportDesignImages.Actions.MoveDown(),
				StiReportDesignImages.Actions.DeleteRow());
		}

        /// <summary>
        /// Rewrites both '.' and ',' to the culture's CurrencyDecimalSeparator when that separator
        /// is '.' or ','; with any other separator the text is returned unchanged. For example,
        /// with ',' the text "2.75" becomes "2,75". A null input returns null.
        /// </summary>
        private string CorrectDecimalValue(string value)
        {
            if (value == null) return null;

			if (CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator == ".")
			{
                return value.Replace(",", ".");
            }

			if (CultureInfo.CurrentCulture.NumberFormat.CurrencyDecimalSeparator == ",")
			{
				return value.Replace(".", ",");
			}

			return value;
        }

	    /// <summary>
	    /// Single-table layout: the grid sits in a panel anchored on all sides and placed directly
	    /// on the form. It shares the event handlers with the tab grids but uses different colors,
	    /// and it selects full rows.
	    /// </summary>
	    private void AddDataGrid(DataTable dataTable)
		{
			#region StiAppsDataGrid
			var gridData = new StiAppsDataGrid
			{
                Tag = dataTable,
                AllowUserToAddRows = false,
                AllowUserToDeleteRows = false,
                AllowUserToOrderColumns = true,
                AllowUserToResizeColumns = false,
                AllowUserToResizeRows = false,
				RowHeadersWidth = StiScaleUI.I(30),
                RowHeadersWidthSizeMode = DataGridViewRowHeadersWidthSizeMode.DisableResizing,
                AlternatingRowsDefaultCellStyle = new DataGridViewCellStyle
                {
                    BackColor = Color.FromArgb(241, 245, 249)
                },
                BackgroundColor = Color.FromArgb(248, 250, 252),
				SelectionMode = DataGridViewSelectionMode.CellSelect,
				Location = new Point(StiScale.XXI(3), StiScale.YYI(4)),
				Size = new Size(StiScale.XXI(594), StiScale.YYI(373)),
				Dock = DockStyle.Fill,
				VirtualMode = true
            };

            gridData.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            gridData.DefaultCellStyle.BackColor = Color.FromArgb(248, 250, 252);
            gridData.DefaultCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(254)));
            gridData.DefaultCellStyle.ForeColor = Color.FromArgb(17, 24, 39);
            gridData.DefaultCellStyle.SelectionBackColor = Color.FromArgb(240, 249, 255);
            gridData.DefaultCellStyle.SelectionForeColor = Color.FromArgb(2, 132, 199);
            gridData.DefaultCellStyle.WrapMode = DataGridViewTriState.False;

            gridData.ColumnHeadersDefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            gridData.ColumnHeadersDefaultCellStyle.BackColor = Color.FromArgb(241, 245, 249);
            gridData.ColumnHeadersDefaultCellStyle.Font = new Font("Arial", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(0)));
            gridData.ColumnHeadersDefaultCellStyle.ForeColor = Color.FromArgb(2, 132, 199);
            gridData.ColumnHeadersDefaultCellStyle.Padding = new Padding(0, 2, 0, 2);
            gridData.ColumnHeadersDefaultCellStyle.SelectionBackColor = Color.FromArgb(2, 132, 199);
            gridData.ColumnHeadersDefaultCellStyle.SelectionForeColor = Color.White;
            gridData.ColumnHeadersDefaultCellStyle.WrapMode = DataGridViewTriState.True;

            gridData.InitGridColors();
            // Overrides the CellSelect set in the initializer, so clicks select whole rows for the
            // row commands that read GetSelectedRows.
            gridData.SelectionMode = DataGridViewSelectionMode.FullRowSelect;

            gridData.CellValueNeeded += GridData_CellValueNeeded;
            gridData.CellValidating += GridData_CellValidating;
			gridData.CellValuePushed += GridData_CellValuePushed;

            gridData.InsertRowAbove += GridData_InsertRowAbove;
            gridData.InsertRowBelow += GridData_InsertRowBelow;
            gridData.DeleteSelectedRows += GridData_DeleteSelectedRows;
            gridData.MoveSelectedRowUp += GridData_MoveSelectedRowUp;
            gridData.MoveSelectedRowDown += GridData_MoveSelectedRowDown;
            #endregion

            #region Columns
            try
            {
                foreach (DataColumn column in dataTable.Columns)
                {
                    CreateDataGridColumn(gridData, column);
                }
                gridData.RowCount = dataTable.Rows.Count;
            }
            catch (Exception ex)
            {
                StiExceptionProvider.Show(ex);
            }
			
			gridData.DoTheming();
			#endregion

			#region StiPanelEx
			// The panel is sized from the client area: 12 on each side, 8 at the top, and the
			// button panel's height at the bottom. At unit scale, with the designer size of 624 by
			// 441 and a 50-high button panel, it is 600 by 383.
			var sdPanel = new StiPanelBox
			{
				Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
				Location = new Point(StiScale.XXI(12), StiScale.YYI(8)),
				Size = new Size(ClientSize.Width - StiScale.XXI(24), ClientSize.Height - StiScale.YYI(8) - panelButtons.Height),
				Padding = new Padding(StiScale.XXI(2))
			};
            #endregion

            sdPanel.Controls.Add(gridData);
			this.focusedDataGrid = gridData;
			this.Controls.Add(sdPanel);

			gridData.DoScaling();
			gridData.InitContextMenuIcons(
				StiReportDesignImages.Actions.InsertRowAbove(),
				StiReportDesignImages.Actions.InsertRowBelow(),
				StiReportDesignImages.Actions.MoveUp(),
				StiReportDesignImages.Actions.MoveDown(),
				StiReportDesignImages.Actions.DeleteRow());
		}

		/// <summary>
		/// Runs once, when the form first appears; the reference is cleared afterwards.
		/// </summary>
		void This_Shown(object sender, EventArgs e)
		{
			focusedDataGrid?.Focus();
			this.focusedDataGrid = null;
		}

		/// <summary>
		/// Setting DialogResult closes the modal dialog; Cancel closes it through
		/// buttonCancel.DialogResult.
		/// </summary>
		void This_OkClick(object sender, EventArgs e)
		{
			this.DialogResult = DialogResult.OK;
		}

        private void This_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            StiHelpProvider.ShowHelpInBrowser(StiHelpProvider.Report.DictionaryDatasources);
        }

        /// <summary>
        /// Persists the form's settings, matching the load in the constructors.
        /// </summary>
        private void This_FormClosed(object sender, FormClosedEventArgs e)
        {
            StiFormSettings.Save(this);
        }

        /// <summary>
        /// Builds a tab's grid the first time that tab is selected. The range check ignores -1 and
        /// any index outside the tab pages.
        /// </summary>
        private void TabDataView_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (this.tabDataView.SelectedIndex < 0 || this.tabDataView.SelectedIndex >= this.tabDataView.Controls.Count) return;

            var tabItem = this.tabDataView.Controls[this.tabDataView.SelectedIndex] as StiTabPage;
            var table = (DataTable)tabItem.Tag;

            // A table enters the list before its grid is built, so a re-entrant selection event
            // cannot build the same tab twice.
            if (!this.initializedTabs.Contains(table))
            {
                this.initializedTabs.Add(table);
                InitializeTabGrid(tabItem, table);
            }
        }

        /// <summary>
        /// Rejects edits to numeric columns whose text does not parse the same way GetColumnValue
        /// parses it. e.Cancel keeps the cell in edit mode and a message names the column. Empty
        /// text is allowed and becomes zero when pushed. Dates, bools and strings are not checked
        /// here.
        /// </summary>
        private void GridData_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            var dataGrid = (StiAppsDataGrid)sender;
            var cell = dataGrid.Rows[e.RowIndex].Cells[e.ColumnIndex];
            var column = (DataColumn)cell.OwningColumn.Tag;

            var valueString = e.FormattedValue.ToString();
            // Clears any earlier error mark before checking again.
            cell.ErrorText = string.Empty;

            if (column.DataType == typeof(int))
            {
                if (string.IsNullOrEmpty(valueString)) return;

                int value;
                if (!int.TryParse(valueString, NumberStyles.Number, CultureInfo.CurrentCulture, out value))
                {
                    e.Cancel = true;
                    ShowValidateError(column.ColumnName);
                }
            }

			#region Byte
			else if (column.DataType == typeof(byte))
			{
				if (string.IsNullOrEmpty(valueString)) return;

				byte value;
				if (!byte.TryParse(valueString, NumberStyles.Number, CultureInfo.CurrentCulture, out value))
				{
					e.Cancel = true;
                    ShowValidateError(column.ColumnName);
                }
            }
			#endregion

            else if (column.DataType == typeof(long))
            {
                if (string.IsNullOrEmpty(valueString)) return;

                long value;
                if (!long.TryParse(valueString, NumberStyles.Number, CultureInfo.CurrentCulture, out value))
                {
                    e.Cancel = true;
                    ShowValidateError(column.ColumnName);
                }
            }

			else if (column.DataType == typeof(short))
            {
                if (string.IsNullOrEmpty(valueString)) return;

                short value;
                if (!short.TryParse(valueString, NumberStyles.Number, CultureInfo.CurrentCulture, out value))
                {
                    e.Cancel = true;
                    ShowValidateError(column.ColumnName);
                }
            }

			else if (column.DataType == typeof(uint))
            {
                if (string.IsNullOrEmpty(valueString)) return;

                uint value;
                if (!uint.TryParse(valueString, NumberStyles.Number, CultureInfo.CurrentCulture, out value))
                {
                    e.Cancel = true;
                    ShowValidateError(column.ColumnName);
                }
            }

			else if (column.DataType == typeof(ulong))
            {
                if (string.IsNullOrEmpty(valueString)) return;

                ulong value;
                if (!ulong.TryParse(valueString, NumberStyles.Number, CultureInfo.CurrentCulture, out value))
                {
                    e.Cancel = true;
                    ShowValidateError(column.ColumnName);
                }
            }

            else if (column.DataType == typeof(double))
            {
                if (string.IsNullOrEmpty(valueString)) return;

                double value;
                if (!double.TryParse(CorrectDecimalValue(valueString), NumberStyles.Number, CultureInfo.CurrentCulture, out value))
                {
                    e.Cancel = true;
                    ShowValidateError(column.ColumnName);
                }
            }

			else if (column.DataType == typeof(float))
            {
                if (string.IsNullOrEmpty(valueString)) return;

                float value;
                if (!float.TryParse(CorrectDecimalValue(valueString), NumberStyles.Number, CultureInfo.CurrentCulture, out value))
                {
                    e.Cancel = true;
                    ShowValidateError(column.ColumnName);
                }
            }

			else if (column.DataType == typeof(decimal))
			{
				if (string.IsNullOrEmpty(valueString)) return;

				decimal value;
                if (!decimal.TryParse(CorrectDecimalValue(valueString), NumberStyles.Number, CultureInfo.CurrentCulture, out value))
                {
                    e.Cancel = true;
                    StiMessageBox.Show(this, string.Format("The value entered in the '{0}' column is in an invalid format.", column.ColumnName),
                        string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
		}

		/// <summary>
		/// Writes the converted value into the DataRow at the same indexes. ColumnIndex is the
		/// creation index, which follows the table's column order, so this stays correct even after
		/// the user drags columns into a new order.
		/// </summary>
		private void GridData_CellValuePushed(object sender, DataGridViewCellValueEventArgs e)
		{
			var gridData = (StiAppsDataGrid) sender;
			var table = (DataTable) gridData.Tag;
			var dataRow = table.Rows[e.RowIndex];

			if (dataRow != null)
			{
				dataRow[e.ColumnIndex] = GetColumnValue(gridData, e);
			}
		}

		/// <summary>
		/// Supplies a cell's value from the DataRow at the same indexes; the grid's RowCount must
		/// match the table's row count for these lookups to stay in range.
		/// </summary>
		private void GridData_CellValueNeeded(object sender, DataGridViewCellValueEventArgs e)
		{
			var gridData = (StiAppsDataGrid)sender;
            var table = (DataTable)gridData.Tag;

            if (table == null)
                return;
			var dataRow = table.Rows[e.RowIndex];
			if (dataRow != null)
			{
				e.Value = dataRow[e.ColumnIndex];
			}
		}

		/// <summary>
		/// Removes rows from the highest index down, so each removal leaves the lower pending
		/// indexes valid. With rows 2 and 5 selected, 5 goes first; going upward would remove 2 and
		/// then the row that was originally at 6.
		/// </summary>
		private void GridData_DeleteSelectedRows(object sender, EventArgs e)
		{
			var gridData = (StiAppsDataGrid) sender;
			var table = (DataTable) gridData.Tag;
			var selectedRows = gridData.GetSelectedRows();

			foreach (int rowIndex in selectedRows.OrderByDescending(x => x))
			{
				table.Rows.RemoveAt(rowIndex);
			}
			// The grid's row count is synced to the table's after every structural change.
			gridData.RowCount = table.Rows.Count;
			gridData.ClearSelection();
			gridData.Invalidate();
		}

		/// <summary>
		/// Inserts a blank row at the smallest selected index, which pushes the selected rows down,
		/// and then selects the new row.
		/// </summary>
		private void GridData_InsertRowAbove(object sender, EventArgs e)
		{
			var gridData = (StiAppsDataGrid)sender;
			var table = (DataTable)gridData.Tag;
			var selectedRows = gridData.GetSelectedRows();

			var firstSelectedRow = selectedRows.Min();
			var newRow = table.NewRow();
			table.Rows.InsertAt(newRow, firstSelectedRow);

			gridData.RowCount = table.Rows.Count;
			gridData.SelectFullRow(firstSelectedRow);
			gridData.Invalidate();
		}

		private void GridData_InsertRowBelow(object sender, EventArgs e)
		{
			var gridData = (StiAppsDataGrid)sender;
			var table = (DataTable)gridData.Tag;
			var selectedRows = gridData.GetSelectedRows();

			// With rows 1 and 3 selected, the new row goes to index 4. When that index equals the
			// row count, InsertAt appends.
			var firstSelectedRow = selectedRows.Max() + 1;
            var newRow = table.NewRow();
			table.Rows.InsertAt(newRow, firstSelectedRow);

			gridData.RowCount = table.Rows.Count;
            gridData.SelectFullRow(firstSelectedRow);
            gridData.Invalidate();
        }

        /// <summary>
        /// Moves each selected row up one place, working from the lowest index so that selected
        /// neighbours shift together: rows 1 and 2 end at 0 and 1. Row 0 is skipped and does not
        /// stay selected.
        /// </summary>
        private void GridData_MoveSelectedRowUp(object sender, EventArgs e)
        {
            var gridData = (StiAppsDataGrid)sender;
            var table = (DataTable)gridData.Tag;
            var selectedRows = gridData.GetSelectedRows().OrderBy(x => x).ToArray();
            var newSelectedRows = new List<int>();

            foreach (int rowIndex in selectedRows)
            {
                if (rowIndex == 0) continue;

                var dataRow = table.Rows[rowIndex];
                // The values are copied before RemoveAt and written back after InsertAt, so the
                // reinserted row keeps its data.
                var data = dataRow.ItemArray.ToList();
                table.Rows.RemoveAt(rowIndex);

                table.Rows.InsertAt(dataRow, rowIndex - 1);
                newSelectedRows.Add(rowIndex - 1);
                dataRow.ItemArray = data.ToArray();
            }

            gridData.SelectFullRows(newSelectedRows);
            gridData.Invalidate();
        }

        /// <summary>
        /// Mirror of the move-up handler: it works from the highest index and skips the last row,
        /// so rows 3 and 4 of 6 end at 4 and 5.
        /// </summary>
        private void GridData_MoveSelectedRowDown(object sender, EventArgs e)
        {
            var gridData = (StiAppsDataGrid)sender;
            var table = (DataTable)gridData.Tag;
            var selectedRows = gridData.GetSelectedRows().OrderByDescending(x => x).ToArray();
            var newSelectedRows = new List<int>();

            foreach (int rowIndex in selectedRows)
            {
                if (rowIndex == table.Rows.Count - 1) continue;

                var dataRow = table.Rows[rowIndex];
                var data = dataRow.ItemArray.ToList();
                table.Rows.RemoveAt(rowIndex);

                table.Rows.InsertAt(dataRow, rowIndex + 1);
                newSelectedRows.Add(rowIndex + 1);
                dataRow.ItemArray = data.ToArray();
            }

            gridData.SelectFullRows(newSelectedRows);
            gridData.Invalidate();
        }
		#endregion

		#region Methods.Override
		/// <summary>
		/// Disposes the components container, which holds the tooltip and the error provider.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout: an OK/Cancel button panel docked at the bottom, the tab control above
		/// it, and the OK, help and close handlers.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.buttonOk = new StiButton();
            this.buttonCancel = new StiButton();
            this.panelButtons = new StiButtonPanel();
            this.separatorButtons = new StiToolButton();
            this.tabDataView = new Stimulsoft.Controls.StiTabControl();
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // errorProvider
            // 
            this.errorProvider.ContainerControl = this;
            this.errorProvider.DataMember = "";
            // 
            // buttonOk
            // 
            this.buttonOk.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonOk.Location = new System.Drawing.Point(454, 12);
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.Size = new System.Drawing.Size(75, 26);
            this.buttonOk.TabIndex = 0;
            this.buttonOk.Text = "Ok";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(This_OkClick);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Dock = System.Windows.Forms.DockStyle.Right;
            this.buttonCancel.Location = new System.Drawing.Point(537, 12);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new System.Drawing.Size(75, 26);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "Cancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonOk);
            this.panelButtons.Controls.Add(this.separatorButtons);
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panelButtons.Location = new System.Drawing.Point(0, 391);
            this.panelButtons.Name = "panelButtons";
            this.panelButtons.Size = new System.Drawing.Size(624, 50);
            this.panelButtons.TabIndex = 1;
            // 
            // separatorButtons
            // 
            this.separatorButtons.Dock = System.Windows.Forms.DockStyle.Right;
            this.separatorButtons.Location = new System.Drawing.Point(529, 12);
            this.separatorButtons.Name = "separatorButtons";
            this.separatorButtons.Size = new System.Drawing.Size(8, 26);
            this.separatorButtons.Style = Stimulsoft.Controls.StiToolBarButtonStyle.Separator;
            this.separatorButtons.TabIndex = 1;
            // 
            // tabDataView
            // 
            this.tabDataView.AllowDrop = true;
            this.tabDataView.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right));
            this.tabDataView.Location = new System.Drawing.Point(12, 8);
            this.tabDataView.Margin = new System.Windows.Forms.Padding(6);
            this.tabDataView.Name = "tabDataView";
            this.tabDataView.Size = new System.Drawing.Size(600, 374);
            this.tabDataView.TabIndex = 0;
            // 
            // StiEditDataForm
            // 
            this.AcceptButton = this.buttonOk;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new System.Drawing.Size(624, 441);
            this.Controls.Add(this.tabDataView);
            this.Controls.Add(this.panelButtons);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "StiEditDataForm";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Edit Data";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.This_HelpButtonClicked);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.This_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.panelButtons.PerformLayout();
            this.ResumeLayout(false);
		}
        /// <summary>
        /// Owns the tooltip and the error provider, and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private StiButton buttonCancel;
        private StiButton buttonOk;
        private StiButtonPanel panelButtons;
        private ErrorProvider errorProvider;
        private StiTabControl tabDataView;
        private ToolTip toolTip;
        private StiToolButton separatorButtons;
        #endregion
    }
}
