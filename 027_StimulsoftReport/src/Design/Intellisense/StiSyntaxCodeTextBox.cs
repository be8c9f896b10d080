using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Win.DotNetBar;
using Stimulsoft.Controls.Win.DotNetBar.ScrollBar;
using Stimulsoft.Report.Design.Controls;
using Stimulsoft.Report.Design.Images;
using StiReportDesignImages = Stimulsoft.Report.Design.Images.StiReportDesignImages;

namespace Stimulsoft.Report.Design.Intellisense
{
	[ToolboxItem(false)]
	public sealed class StiSyntaxCodeTextBox : UserControl, IStiVisualThemeControl
    {
        #region Fields
        private bool useDefaultContextMenu = true;
        private StiSelectionCompat selection;
        private StiSourceCompat source;
        private bool modified;
        private bool wordWrap;
        private bool showLineNumbers = true;
        /// <summary>
        /// Wide glyph widths measured once per character and reused on every paint.
        /// </summary>
        private Dictionary<char, int> wideGlyphWidths = new();
        private StiContextMenuBarX contextMenuBarDefault;
        private StiButtonItemX contextMenuDefault;
        private StiButtonItemX menuItemUndo;
        private StiButtonItemX menuItemRedo;
        private StiButtonItemX menuItemCut;
        private StiButtonItemX menuItemCopy;
        private StiButtonItemX menuItemPaste;
        private StiButtonItemX menuItemDelete;
        private StiButtonItemX menuItemSelectAll;
        #endregion Fields

        #region Layout Constants
        private const int LineNumberGutterWidth = 50;
		private const int LeftPadding = 4;
		private const int CaretBlinkInterval = 530;
		private const int CaretWidth = 2;
		/// <summary>
		/// The indent unit for Tab, Shift+Tab, line shifting, auto-indent and indent stops.
		/// </summary>
		private const string IndentUnit = "    ";
        #endregion Fields
        #region Core Components
        private StiCodeDocument document;
		private StiSyntaxHighlighter highlighter;
		private StiCompletionProvider completionProvider;
		private StiCompletionWindow completionWindow;
		// report context shared by the completion provider
		private StiReportCodeContext reportContext;
        #endregion Core Components
        #region Scroll Bars
        private VScrollBarAdv vScrollBar;
		private HScrollBarAdv hScrollBar;
        #endregion Scroll Bars
        #region Timers
        private Timer caretTimer;
        #endregion Timers
        #region View State
        private bool caretVisible = false;
		private int scrollOffsetY = 0;
		private int scrollOffsetX = 0;
		private int lineHeight;
        private int charWidth;
		private Font codeFont;
		private string completionPrefix = string.Empty;
        #endregion View State
        #region Selection State
        /// <summary>
        /// The anchor is the fixed end of a shift or mouse selection. The sel* fields below are
        /// kept ordered, start before end.
        /// </summary>
        private int selAnchorLine = 0, selAnchorCol = 0;
		private bool isSelecting = false;
		private bool hasSelection = false;
		private int selStartLine, selStartCol, selEndLine, selEndCol;
		private bool selectingByWord = false;
		/// <summary>
		/// -1 until a double click sets the word anchors.
		/// </summary>
		private int wordAnchorStartLine = -1, wordAnchorStartCol = -1;
		private int wordAnchorEndLine = -1, wordAnchorEndCol = -1;
        #endregion Selection State
        // set in OnDragOver when a host handler has already decided the drop effect
        private bool dragPlacedByHost = false;
        #region Popup Windows
        private StiCompletionDismissFilter completionDismissFilter;
		private StiSearchForm searchForm;
		private StiSignatureHelpWindow signatureWindow;
		// signature-help popup, shown inside an open call argument list
		private bool sigHelpActive = false;
		// overload list built when the popup opened; reused while the caret stays
		// inside the call instead of rescanning the document on every key stroke
		private string sigHelpMethod;
		private string sigHelpQualifier;
		private int sigHelpOpenLine;
		private int sigHelpOpenColumn;

		// hover dwell: waits this long with the mouse still on a symbol before the
		// documentation popup appears
		private const int HoverDwellInterval = 500;

		private Timer hoverTimer;
		private StiCompletionDescriptionWindow hoverWindow;
		private Point hoverScreenPoint;
		private int hoverLine = -1;
		private int hoverCol = -1;
        #endregion Popup Windows
        #region Filter/Host State
        private Form hostForm;
		private bool expressionWithoutBraces;
		#endregion Filter/Host State
		#region Properties
		private bool isReadOnly;
		/// <summary>
		/// Empty space kept to the right of the text, so the last characters do not
		/// touch the control border. The horizontal scroll stop is computed with it.
		/// </summary>
		private int rightPadding = 0;
		// search scope (range-limited find & replace), in document coordinates
		private bool searchScopeActive = false;
		private int searchScopeStartLine, searchScopeStartCol;
		private int searchScopeEndLine, searchScopeEndCol;
        #endregion Properties
        #region Constants
		/// <summary>
		/// NoPrefix keeps '&amp;' from becoming a mnemonic, and NoPadding makes the glyph start
		/// exactly at the given x, which the cell grid needs.
		/// </summary>
		private const TextFormatFlags CodeTextFlags =
				TextFormatFlags.NoPrefix
			| TextFormatFlags.SingleLine
			| TextFormatFlags.NoPadding;
		#endregion Constants
        #region IME State
        private bool imeComposing = false;
        #endregion IME State
        #region Window Messages
        /// <summary>
        /// Raised after the document text changes.
		/// </summary>
		public event EventHandler TextModified;

		/// <summary>
		/// Raised after the selection or the caret position changes.
		/// </summary>
		public event EventHandler SelectionChanged;

		/// <summary>
		/// Raised after the vertical scroll bar is shown or hidden.
		/// </summary>
		public event EventHandler VerticalScrollBarVisibleChanged;
        #endregion Window Messages
        #region Constructor
		public StiSyntaxCodeTextBox()
		{
			SetStyle(
				ControlStyles.UserPaint
				| ControlStyles.ResizeRedraw
				| ControlStyles.Selectable
				| ControlStyles.AllPaintingInWmPaint
				| ControlStyles.DoubleBuffer, true);

			// If creating the Courier New font throws, Consolas is used instead.
			try
			{
				codeFont = new Font("Courier New", 10f, FontStyle.Regular);
			}
			catch
			{
				codeFont = new Font("Consolas", 10f, FontStyle.Regular);
			}

			// Drops are accepted as text. GetDragEffect refuses them when the control is read
			// only.
			AllowDrop = true;
			// NoControl leaves the IME state as it is. WM_SETFOCUS enables it for the window.
			ImeMode = ImeMode.NoControl;
			// Runs before the highlighter and the scroll bars exist. ApplyTheme uses ?. for them.
			ApplyTheme();

			using (Graphics g = CreateGraphics())
			{
				// The font height is rounded up plus 2 px of spacing. This is the height of every
				// row, so the hit testing, scrolling and painting all use it.
				lineHeight = (int)Math.Ceiling(codeFont.GetHeight(g)) + 2;
			}

			const string measureSample = "0123456789";
			Size sampleSize = TextRenderer.MeasureText(measureSample, codeFont,
				new Size(int.MaxValue, int.MaxValue), TextFormatFlags.NoPadding);
			// The average of ten digits, rounded, is the width of one cell. A sample of 81 px
			// gives 8. Every horizontal position is then cells times this width, so glyphs that
			// are not monospaced drift from the grid. At least 1 is kept because many paths divide
			// by it.
			charWidth = Math.Max(1, (int)Math.Round((double)sampleSize.Width / measureSample.Length));

			document = new StiCodeDocument();
			highlighter = new StiSyntaxHighlighter(StiCodeLanguage.CSharp);
			reportContext = new StiReportCodeContext();
			completionProvider = new StiCompletionProvider(StiCodeLanguage.CSharp)
			{
				ReportContext = reportContext
			};

			completionWindow = new StiCompletionWindow();
			completionWindow.ItemSelected += CompletionWindow_ItemSelected;

			signatureWindow = new StiSignatureHelpWindow();
			hoverWindow = new StiCompletionDescriptionWindow();

			hoverTimer = new Timer { Interval = HoverDwellInterval };
			hoverTimer.Tick += HoverTimer_Tick;

			vScrollBar = new VScrollBarAdv
			{
				Dock = DockStyle.Right,
				Cursor = Cursors.Default
			};
			vScrollBar.Scroll += (s, e) =>
			{
				scrollOffsetY = e.NewValue;
				HideHover();
				Invalidate();
			};
			vScrollBar.VisibleChanged += (s, e) => VerticalScrollBarVisibleChanged?.Invoke(this, EventArgs.Empty);
			Controls.Add(vScrollBar);

			hScrollBar = new HScrollBarAdv
			{
				Dock = DockStyle.Bottom,
				Cursor = Cursors.Default
			};
			hScrollBar.Scroll += (s, e) =>
			{
				scrollOffsetX = e.NewValue;
				HideHover();
				Invalidate();
			};
			Controls.Add(hScrollBar);

			caretTimer = new Timer { Interval = CaretBlinkInterval };
			caretTimer.Tick += (s, e) =>
			{
				caretVisible = !caretVisible;
				Invalidate();
			};

			document.TextChanged += (s, e) => UpdateScrollBars();
			document.TextChanged += (s, e) => modified = true;
			document.TextChanged += Document_TextChanged;

			completionDismissFilter = new StiCompletionDismissFilter(this);
			// The filter is added for the whole thread and removed in Dispose. Without that the
			// message loop would keep referencing this control.
			Application.AddMessageFilter(completionDismissFilter);

			BuildDefaultContextMenu();
			InitCompat();
		}

		/// <summary>
		/// Gets a value indicating whether the document has unsaved modifications.
		/// </summary>
        [Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool Modified
		{
			get
			{
				return modified;
			}
			set
			{
				modified = value;
			}
		}

		/// <summary>
		/// Enables or disables word wrapping (visual line wrapping).
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool WordWrap
		{
			get
			{
				return wordWrap;
			}
			set
			{
				if (wordWrap != value)
				{
					wordWrap = value;
					scrollOffsetX = 0;
					UpdateScrollBars();
					EnsureCaretVisible();
				}
			}
		}

		#region Compat Properties (migrated from old TextBox)

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public StiSelectionCompat Selection
		{
			get
			{
				return selection;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public StiSourceCompat Source
		{
			get
			{
				return source;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Point Position
		{
			get
			{
				// X is the column and Y is the line, the opposite argument order to SetCaret(line,
				// col).
				return new Point(document.CaretColumn, document.CaretLine);
			}
			set
			{
				SetCaret(value.Y, value.X);
			}
		}

		internal int SelectionStartOffset
		{
			get
			{
				if (!hasSelection)
					return GetAbsoluteOffset(document.CaretLine, document.CaretColumn);
				return GetAbsoluteOffset(selStartLine, selStartCol);
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string[] Strings
		{
			get
			{
				var result = new string[document.LineCount];
				for (int i = 0; i < document.LineCount; i++)
					result[i] = document.GetLine(i);
				return result;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public override string Text
		{
			get
			{
				if (document != null)
					return SourceCode;
				return string.Empty;
			}
			set
			{
				SourceCode = value;
			}
		}

		/// <summary>
		/// Converts a point in client coordinates into a point in text coordinates.
		/// X is the column and Y is the line.
		/// </summary>
		public Point ScreenToText(Point clientPoint)
		{
			HitTest(clientPoint.X, clientPoint.Y, out int line, out int col);
			return new Point(col, line);
		}

		/// <summary>
		/// Sets the caret by a linear character offset from the start of the text.
		/// Lines in the document are separated by two characters (CR and LF).
		/// </summary>
		internal void SetCaretOffset(int offset)
		{
			OffsetToPosition(offset, out int line, out int col);
			SetCaret(line, col);
		}

		/// <summary>
		/// Selects a range of text by linear character offsets and linear length.
		/// Lines in the document are separated by two characters (CR and LF).
		/// </summary>
		internal void SelectOffsets(int start, int length)
		{
			OffsetToPosition(start, out int aLine, out int aCol);
			// A negative length counts as 0, which gives an empty range at start.
			OffsetToPosition(start + Math.Max(0, length), out int endLine, out int endCol);

			selAnchorLine = aLine;
			selAnchorCol = aCol;
			document.CaretLine = endLine;
			document.CaretColumn = endCol;
			UpdateSelection();
			EnsureCaretVisible();
		}

		/// <summary>
		/// Converts a linear offset into a line, column pair.
		/// Lines in the document are separated by two characters (CR and LF).
		/// </summary>
		private void OffsetToPosition(int offset, out int line, out int col)
		{
			int remaining = Math.Max(0, offset);
			line = 0;
			while (line < document.LineCount - 1)
			{
				int lineLength = document.GetLine(line).Length;
				if (remaining <= lineLength + 1)
					break;
				remaining -= lineLength + 2;
				line++;
			}
			col = Math.Min(remaining, document.GetLine(line).Length);
		}

		/// <summary>
		/// Inserts text at the caret position, recording an undo snapshot first.
		/// Used by tooltip and description window targets to insert field references.
		/// </summary>
		internal void InsertAtCaret(string text)
		{
			if (isReadOnly || string.IsNullOrEmpty(text))
				return;

			// The snapshot is recorded before the text changes, so undo returns to the text before
			// the insert.
			document.RecordSnapshot("insert");
			ClearSelection();
			document.InsertText(document.CaretLine, document.CaretColumn, text);
			// Ends the history group so the next typed character is a separate undo step.
			document.BreakHistoryGroup();
			EnsureCaretVisible();
			UpdateScrollBars();
			TextModified?.Invoke(this, EventArgs.Empty);
			Invalidate();
		}

		private void InitCompat()
		{
			selection = new StiSelectionCompat(this);
			source = new StiSourceCompat(this);

			// document changes raise the control's TextChanged event
			document.TextChanged += (s, e) => OnTextChanged(System.EventArgs.Empty);
		}

		#endregion Compat Properties

		#region Context Menu

		/// <summary>
		/// Gets or sets whether the default context menu with the common edit commands
		/// is shown on right click. Set it to false to use a custom context menu.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(true)]
		public bool UseDefaultContextMenu
		{
			get
			{
				return useDefaultContextMenu;
			}
			set
			{
				if (useDefaultContextMenu == value)
					return;

				useDefaultContextMenu = value;

				// attach or detach the default context menu
				contextMenuBarDefault?.SetContextMenuEx(this, value ? (BaseItem)contextMenuDefault : null);
			}
		}

		/// <summary>
		/// Undoes the last change. Does nothing when there is no change to undo.
		/// </summary>
		public void Undo()
		{
			if (isReadOnly || !document.Undo())
				return;

			AfterHistoryChange();
		}

		/// <summary>
		/// Redoes the last undone change.
		/// </summary>
		public void Redo()
		{
			if (isReadOnly || !document.Redo())
				return;

			AfterHistoryChange();
		}

		/// <summary>
		/// Deletes the selected text. Does nothing when there is no selection.
		/// </summary>
		public void DeleteSelection()
		{
			if (isReadOnly || !hasSelection)
				return;

			document.RecordSnapshot("delete");
			DeleteSelectedText();
			document.BreakHistoryGroup();
			EnsureCaretVisible();
			UpdateScrollBars();
			TextModified?.Invoke(this, EventArgs.Empty);
			Invalidate();
		}

		/// <summary>
		/// Builds the default right click context menu with the common edit commands.
		/// The items are enabled and disabled for the current document and selection state.
		/// </summary>
		private void BuildDefaultContextMenu()
		{
				menuItemUndo = CreateDefaultMenuItem(
					"menuEditUndo",
					StiReportDesignImages.Editor.Undo(Base.StiImageSize.Small, true),
					MenuItemUndo_Click);

				menuItemRedo = CreateDefaultMenuItem(
					"menuEditRedo",
					StiReportDesignImages.Editor.Redo(Base.StiImageSize.Small, true),
					MenuItemRedo_Click);

				menuItemCut = CreateDefaultMenuItem(
					"menuEditCut",
					StiReportDesignImages.Editor.ClipboardCut(Base.StiImageSize.Small, true),
					MenuItemCut_Click);
				menuItemCut.BeginGroup = true;

				menuItemCopy = CreateDefaultMenuItem(
					"menuEditCopy",
					StiReportDesignImages.Editor.ClipboardCopy(Base.StiImageSize.Small, true),
					MenuItemCopy_Click);

				menuItemPaste = CreateDefaultMenuItem(
					"menuEditPaste",
					StiReportDesignImages.Editor.ClipboardPaste(Base.StiImageSize.Small, true),
					MenuItemPaste_Click);

				menuItemDelete = CreateDefaultMenuItem(
					"menuEditDelete",
					StiReportDesignImages.Actions.Remove(Base.StiImageSize.Small, true),
					MenuItemDelete_Click);

				menuItemSelectAll = CreateDefaultMenuItem(
					"menuEditSelectAll",
					StiReportDesignImages.Editor.SelectAll(Base.StiImageSize.Small, true),
					MenuItemSelectAll_Click);
				menuItemSelectAll.BeginGroup = true;

				// root item of the context menu popup
				contextMenuDefault = new StiButtonItemX
				{
					AutoExpandOnClick = true
				};
				contextMenuDefault.SubItems.AddRange(new BaseItem[]
				{
					menuItemUndo,
					menuItemRedo,
					menuItemCut,
					menuItemCopy,
					menuItemPaste,
					menuItemDelete,
					menuItemSelectAll
				});
				contextMenuDefault.PopupOpen += this.ContextMenuDefault_PopupOpen;

				contextMenuBarDefault = new StiContextMenuBarX
				{
					Style = eDotNetBarStyle.Metro
				};
				contextMenuBarDefault.Items.Add(contextMenuDefault);

				// registers the default context menu for the control right now,
				// unless UseDefaultContextMenu was set to false before it was attached
				if (useDefaultContextMenu)
					contextMenuBarDefault.SetContextMenuEx(this, contextMenuDefault);
		}

		private static StiButtonItemX CreateDefaultMenuItem(string localizationKey, Image image, EventHandler click)
		{
			var item = new StiButtonItemX
			{
				Text = StiLocalization.Get("MainMenu", localizationKey),
				Image = image
			};
			item.Click += click;
			return item;
		}

		private void DisposeDefaultContextMenu()
		{
			if (contextMenuBarDefault == null)
				return;

			contextMenuBarDefault.SetContextMenuEx(this, null);
			contextMenuBarDefault.Dispose();
			contextMenuBarDefault = null;
		}

		private void ContextMenuDefault_PopupOpen(object sender, PopupOpenEventArgs e)
		{
			menuItemUndo.Enabled = !isReadOnly && document.CanUndo;
			menuItemRedo.Enabled = !isReadOnly && document.CanRedo;
			menuItemCut.Enabled = !isReadOnly && hasSelection;
			menuItemCopy.Enabled = hasSelection;
			menuItemPaste.Enabled = !isReadOnly && Clipboard.ContainsText();
			menuItemDelete.Enabled = !isReadOnly && hasSelection;
			// Select All is enabled only when the document has some text. GetLine(0) expects at
			// least one line.
			menuItemSelectAll.Enabled = document.LineCount > 1 || document.GetLine(0).Length > 0;
		}

		private void MenuItemUndo_Click(object sender, EventArgs e)
		{
			Undo();
		}

		private void MenuItemRedo_Click(object sender, EventArgs e)
		{
			Redo();
		}

		private void MenuItemCut_Click(object sender, EventArgs e)
		{
			Cut();
		}

		private void MenuItemCopy_Click(object sender, EventArgs e)
		{
			Copy();
		}

		private void MenuItemPaste_Click(object sender, EventArgs e)
		{
			Paste();
		}

		private void MenuItemDelete_Click(object sender, EventArgs e)
		{
			DeleteSelection();
		}

		private void MenuItemSelectAll_Click(object sender, EventArgs e)
		{
			SelectAll();
		}

		#endregion Context Menu

		#endregion Properties
		#region Properties (Colors & stuff)
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public StiCodeDocument Document
		{
			get
			{
				return document;
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int VerticalScrollBarValue
		{
			get
			{
				return vScrollBar.Value;
			}
			set
			{
				// Clamped to the bar's range, so scrollOffsetY and the bar stay equal.
				scrollOffsetY = Math.Min(Math.Max(0, value), vScrollBar.Maximum);
				vScrollBar.Value = scrollOffsetY;
				Invalidate();
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int HorizontalScrollBarValue
		{
			get
			{
					return hScrollBar.Value;
			}
			set
			{
				// With word wrap any value is stored as 0.
				scrollOffsetX = wordWrap ? 0 : Math.Min(Math.Max(0, value), hScrollBar.Maximum);
				hScrollBar.Value = scrollOffsetX;
				Invalidate();
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string SourceCode
		{
			get
			{
				return document.Text;
			}
			set
			{
				document.Text = value;
				document.CaretLine = 0;
				document.CaretColumn = 0;
				ClearSelection();
				HideCompletion();
				HideSignatureHelp();
				document.ClearHistory();
				// Reset after the text is loaded. The document TextChanged handler sets modified,
				// so this order leaves freshly loaded text unmodified. The history is cleared as
				// well, so undo cannot go back past the load.
				modified = false;
				scrollOffsetY = 0;
				scrollOffsetX = 0;
				UpdateScrollBars();
				Invalidate();
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public StiCodeLanguage Language
		{
			get
			{
				return highlighter?.Language ?? StiCodeLanguage.CSharp;
			}
			set
			{
				highlighter.SetLanguage(value);
				completionProvider.Language = value;
			Invalidate();
			}
		}

		/// <summary>
		/// Gets or sets whether the editor operates in expression (text) mode but the
		/// engine expects the body without a leading <c>'='</c> marker and without
		/// the <c>{}</c> / <c>[]</c> wrapper. The caller resolves this per
		/// expression kind (expression, style-condition, valgroup, etc.); the
		/// editor itself only applies the rule. The
		/// language stays <see cref="StiCodeLanguage.Expression"/>/
		/// <see cref="StiCodeLanguage.ExpressionCollection"/> so the highlight palette and the
		/// completion provider keep their expression context — only braces are
		/// removed from the visual treatment.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool ExpressionWithoutBraces
		{
			get
			{
				return expressionWithoutBraces;
			}
			set
			{
				if (expressionWithoutBraces == value)
					return;
				expressionWithoutBraces = value;
				Invalidate();
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool IsReadOnly
		{
			get
			{
				return isReadOnly;
			}
			set
			{
				isReadOnly = value;
			}
		}

		/// <summary>
		/// Gets or sets whether the Tab key is handled by the editor.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AcceptTabs { get; set; } = true;

		/// <summary>
		/// Gets or sets whether the Enter key is handled by the editor.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public bool AcceptReturns { get; set; } = true;

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[DefaultValue(true)]
		public bool ShowLineNumbers
		{
			get
			{
				return showLineNumbers;
			}
			set
			{
				if (showLineNumbers == value)
					return;
				showLineNumbers = value;
				UpdateScrollBars();
				Invalidate();
			}
		}

		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Stimulsoft.Report.StiReport Report
		{
			get { return reportContext.Report; }
			set
			{
				reportContext.Report = value;
				// rebuild the completion items so Variables./DataSources./Styles./Functions.
				// members reflect the newly-bound report on the next popup
				completionProvider.ReportContext = reportContext;
			}
		}

		internal StiCompletionWindow CompletionWindow
		{
			get
			{
				return completionWindow;
			}
		}

		/// <summary>
		/// Gets the height of the visible area of the horizontal scroll bar, in device pixels.
		/// Zero while the horizontal scroll bar is hidden. Use this, and not
		/// <c>hScrollBar.Height</c>, for any geometry computation - the scroll bar keeps its
		/// height when it is hidden.
		/// </summary>
		private int EffectiveHScrollHeight
		{
			get
			{
				return hScrollBar.Visible ? hScrollBar.Height : 0;
			}
		}

		/// <summary>
		/// Gets the width of the visible area of the vertical scroll bar, in device pixels.
		/// Zero while the vertical scroll bar is hidden. Use this, and not
		/// <c>vScrollBar.Width</c>, for any geometry computation - the scroll bar keeps its
		/// width when it is hidden.
		/// </summary>
		private int EffectiveVScrollWidth
		{
			get
			{
				return vScrollBar.Visible ? vScrollBar.Width : 0;
			}
		}

		/// <summary>
		/// Gets the width of the visible area of the vertical scroll bar, in device pixels.
		/// Zero while the vertical scroll bar is hidden.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int VerticalScrollBarWidth
		{
			get
			{
				return EffectiveVScrollWidth;
			}
		}

		private int LineNumberWidth
		{
			get
			{
					if (!showLineNumbers)
						return 0;
				return LineNumberGutterWidth;
			}
		}

		/// <summary>
		/// Gets or sets the empty space, in device pixels, kept to the right of the
		/// text, so the last characters do not touch the control border. The
		/// horizontal scroll stop is computed accounting for it.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public int RightPadding
		{
			get
			{
				return rightPadding;
			}
			set
			{
				int newValue = Math.Max(0, value);
				if (rightPadding == newValue)
					return;
				rightPadding = newValue;
				UpdateScrollBars();
				EnsureCaretVisible();
				Invalidate();
			}
		}

		#endregion Properties (Colors & stuff)

		#region Methods

		public void SetLanguage(StiCodeLanguage language)
		{
			highlighter.SetLanguage(language);
			completionProvider.Language = language;
			Invalidate();
		}

		public void SetDashboardMode()
		{
			completionProvider.SetDashboardMode();
		}

		private void UpdateScrollBars()
		{
			int maxLineLength = 0;
			int totalLines = document.LineCount;

			for (int i = 0; i < totalLines; i++)
			{
				int w = LineCellCount(document.GetLine(i));
				if (w > maxLineLength)
					maxLineLength = w;
			}

			// The bars keep their size while hidden, so these are the sizes a bar would take if it
			// were shown, and not the visible ones.
			int hScrollH = hScrollBar.Height;
			int vScrollW = vScrollBar.Width;
			int charW = Math.Max(1, charWidth);
			int lh = Math.Max(1, lineHeight);

			if (wordWrap)
			{
				// With word wrapping a horizontal scroll makes no sense, so it is always
				// hidden, and lines are measured not in cells but in visual rows.
				int visibleRows = Math.Max(1, ClientSize.Height / lh);

				bool needsVScroll = false;
				// Two passes, because a shown vertical bar narrows the text and can wrap it into
				// more rows. The first pass assumes no bar. The second pass measures again with
				// the first pass's answer.
				for (int pass = 0; pass < 2; pass++)
				{
					int available = ClientSize.Width - LineNumberWidth - LeftPadding - (needsVScroll ? vScrollW : 0) - rightPadding;
					int wrapCells = Math.Max(1, available / charW);
					needsVScroll = VisualRowCountFor(wrapCells) > visibleRows;
				}

				if (vScrollBar.Visible != needsVScroll)
					vScrollBar.Visible = needsVScroll;
				if (hScrollBar.Visible)
					hScrollBar.Visible = false;

				// Visible area of the text being measured: it is shrunk by the right
				// padding, because the text wraps at that area and not at the edge
				int visibleWidth = ClientSize.Width - LineNumberWidth - LeftPadding - (needsVScroll ? vScrollW : 0) - rightPadding;
				int wrapCellsMax = Math.Max(1, visibleWidth / charW);
				int totalVisualRows = VisualRowCountFor(wrapCellsMax);

				vScrollBar.Maximum = Math.Max(0, totalVisualRows - 1);
				vScrollBar.LargeChange = Math.Max(1, ClientSize.Height / lh);
				vScrollBar.Value = Math.Min(Math.Max(0, scrollOffsetY), vScrollBar.Maximum);

				// keep the document anchored at the start while nothing scrolls
				if (scrollOffsetX != 0)
					scrollOffsetX = 0;
				if (!needsVScroll && scrollOffsetY != 0)
					scrollOffsetY = 0;

				return;
			}

			bool needsH = false;
			bool needsV = false;

			// Two passes, because showing one bar shrinks the area for the other. A line that just
			// fits can stop fitting once the vertical bar appears, and the horizontal bar then
			// takes height from the lines. The second pass uses the bars the first pass decided
			// on.
			for (int pass = 0; pass < 2; pass++)
			{
				int lineNumberW = LineNumberWidth;
				int availWidth = ClientSize.Width - lineNumberW - LeftPadding - (needsV ? vScrollW : 0) - rightPadding;
				int availHeight = ClientSize.Height - (needsH ? hScrollH : 0);
				int visibleCols = Math.Max(0, availWidth / charW);
				int visibleLines = Math.Max(0, availHeight / lh);

				needsH = maxLineLength > visibleCols;
				needsV = totalLines > visibleLines;
			}

			if (vScrollBar.Visible != needsV)
				vScrollBar.Visible = needsV;
			if (hScrollBar.Visible != needsH)
				hScrollBar.Visible = needsH;

			// The gutter, the content and the bottom are cut by the actually visible
			// scroll bar widths only, so the text fits the control.
			int visW = Math.Max(0, ClientSize.Width - LineNumberWidth - LeftPadding - EffectiveVScrollWidth - rightPadding);
			int visH = Math.Max(0, ClientSize.Height - EffectiveHScrollHeight);
			int visCols = Math.Max(1, visW / charW);
			int visLines = Math.Max(1, visH / lh);

			// Vertical units are lines here (visual rows with word wrap), and horizontal units are
			// cells, not pixels. Maximum is count - 1 because Value is the index of the first
			// visible unit.
			vScrollBar.Maximum = Math.Max(0, totalLines - 1);
			vScrollBar.LargeChange = visLines;
			vScrollBar.Value = Math.Min(Math.Max(0, scrollOffsetY), vScrollBar.Maximum);

			hScrollBar.Maximum = Math.Max(0, maxLineLength - 1);
			hScrollBar.LargeChange = visCols;
			hScrollBar.Value = Math.Min(Math.Max(0, scrollOffsetX), hScrollBar.Maximum);

			// keep the document anchored at the top-left while nothing scrolls or hides
			if (!needsH && scrollOffsetX != 0)
				scrollOffsetX = 0;
			if (!needsV && scrollOffsetY != 0)
				scrollOffsetY = 0;
		}

		private void EnsureCaretVisible()
		{
			// Moves the view by the smallest amount that puts the caret row on screen. With 20
			// visible rows, offset 10 and caret row 35, the offset becomes 16 and the caret sits
			// on the last visible row.
			int visibleRows = (ClientSize.Height - EffectiveHScrollHeight) / lineHeight;
			int caretRow = LineColToGlobalRow(document.CaretLine, document.CaretColumn, out _);

			if (caretRow < scrollOffsetY)
				scrollOffsetY = caretRow;
			else if (caretRow >= scrollOffsetY + visibleRows)
				scrollOffsetY = caretRow - visibleRows + 1;

			if (!wordWrap)
			{
				int charW = Math.Max(1, charWidth);
				int visibleCols = Math.Max(1, (ClientSize.Width - LineNumberWidth - LeftPadding - EffectiveVScrollWidth - rightPadding) / charW);
				// The horizontal check uses cells before the caret, not characters, so a line of
				// wide glyphs scrolls by their displayed width.
				int cells = CellsBetween(document.GetLine(document.CaretLine), 0, document.CaretColumn);
				if (cells < scrollOffsetX)
					scrollOffsetX = cells;
				else if (cells >= scrollOffsetX + visibleCols)
					scrollOffsetX = cells - visibleCols + 1;
			}
			else
			{
				scrollOffsetX = 0;
			}

			vScrollBar.Value = Math.Min(Math.Max(0, scrollOffsetY), vScrollBar.Maximum);
			hScrollBar.Value = Math.Min(Math.Max(0, scrollOffsetX), hScrollBar.Maximum);
			// Every path that ends here raises SelectionChanged, including plain caret moves and
			// edits.
			SelectionChanged?.Invoke(this, EventArgs.Empty);
			Invalidate();
		}

		/// <summary>
		/// Starts a new selection anchored at the current caret, unless a selection
		/// already exists. Used by the caret movement keys for the shift modifier.
		/// </summary>
		private void BeginSelectionIfNeeded(bool shift)
		{
			if (shift)
			{
				if (!hasSelection)
				{
					selAnchorLine = document.CaretLine;
					selAnchorCol = document.CaretColumn;
				}
			}
			else
			{
				ClearSelection();
			}
		}

		/// <summary>
		/// Updates the selection, keeps the caret visible and breaks the typing chain
		/// of the history. Common tail for the caret movement keys.
		/// </summary>
		private void FinishCaretMove(bool shift)
		{
			if (shift)
				UpdateSelection();
			document.BreakHistoryGroup();
			EnsureCaretVisible();
		}

		private int GetVisibleLinesCount()
		{
			return Math.Max(1, (ClientSize.Height - EffectiveHScrollHeight) / lineHeight);
		}

		#region Cell / wrapping measurement

		/// <summary>
		/// Indicates whether the symbol is rendered as a double-width glyph in the
		/// code font - CJK ideographs and Hangul syllables.
		/// </summary>
		private static bool IsWideChar(char ch)
		{
			// Fast path: nothing below this code point is wide, which covers ASCII and most Latin
			// text.
			if (ch < '\u1100')
				return false;

			return ch <= '\u115F'               // Hangul Jamo
				|| ch == '\u2329' || ch == '\u232A'
				|| (ch >= '\u2E80' && ch <= '\uA4CF' && ch != '\u303F')
				|| (ch >= '\uAC00' && ch <= '\uD7A3')
				|| (ch >= '\uF900' && ch <= '\uFAFF')
				|| (ch >= '\uFE10' && ch <= '\uFE19')
				|| (ch >= '\uFE30' && ch <= '\uFE6F')
				|| (ch >= '\uFF00' && ch <= '\uFF60')
				|| (ch >= '\uFFE0' && ch <= '\uFFE6');
		}

		/// <summary>
		/// Gets the number of fixed width cells a symbol occupies: 1 for a narrow
		/// symbol and 2 for a wide one (CJK, Hangul). A tab counts as a single cell.
		/// </summary>
		private static int CellCountOf(char ch)
		{
			return IsWideChar(ch) ? 2 : 1;
		}

		/// <summary>
		/// Gets the measured width of a wide symbol's glyph, cached per symbol.
		/// Used to center the glyph inside its slot of two cells.
		/// </summary>
		private int GetWideGlyphWidth(char ch)
		{
			if (wideGlyphWidths.TryGetValue(ch, out int width))
				return width;

			// Pad with zeros to dodge kerning and bearing quirks of the edge glyphs
			var measureSize = new Size(int.MaxValue, int.MaxValue);
			// The glyph is measured between two zeros and the width of "00" is subtracted, which
			// leaves only the glyph's advance. For example, 28 px minus 16 px gives 12 px. At
			// least 1 is kept so a zero result is not cached.
			width = TextRenderer.MeasureText("0" + ch + "0", codeFont, measureSize, CodeTextFlags).Width -
				TextRenderer.MeasureText("00", codeFont, measureSize, CodeTextFlags).Width;
			width = Math.Max(1, width);
			wideGlyphWidths[ch] = width;
			return width;
		}

		/// <summary>
		/// Gets the number of cells displayed between two caret columns of one line.
		/// Equals the number of characters when they are all narrow.
		/// </summary>
		private static int CellsBetween(string line, int startCol, int col)
		{
			int cells = 0;
			int end = Math.Min(col, line.Length);
			for (int i = startCol; i < end; i++)
				cells += CellCountOf(line[i]);
			// A column past the line end counts one cell per extra column. For line "ab", column 5
			// gives 2 + 3 = 5 cells.
			if (col > line.Length)
				cells += col - line.Length;
			return cells;
		}

		/// <summary>
		/// Gets the total number of cells needed to display the whole line.
		/// </summary>
		private static int LineCellCount(string line)
		{
			return CellsBetween(line, 0, line.Length);
		}

		/// <summary>
		/// Gets the column that starts the cell-th cell counting from rowStartCol.
		/// </summary>
		private static int ColumnAtCell(string line, int rowStartCol, int maxCol, int cellInRow)
		{
			int col = rowStartCol;
			int cells = 0;
			// A wide character that would cross cellInRow stops the scan before it. For "a", a
			// wide char and "b", cellInRow 2 gives column 1: a click on the right half of the wide
			// glyph puts the caret before it. A negative cellInRow returns rowStartCol.
			while (col < maxCol)
			{
				int width = col < line.Length ? CellCountOf(line[col]) : 1;
				if (cells + width > cellInRow)
					break;
				cells += width;
				col++;
			}
			return col;
		}

		#endregion Cell / wrapping measurement

		#region Word wrapping

		/// <summary>
		/// Number of fixed width cells that fit into one visual row.
		/// </summary>
		private int WrapCellCount()
		{
			int available = ClientSize.Width - LineNumberWidth - LeftPadding - EffectiveVScrollWidth - rightPadding;
			return Math.Max(1, available / Math.Max(1, charWidth));
		}

		/// <summary>
		/// Splits one logical line into visual rows that fit the visible width.
		/// Returns the start column of every visual row. The break goes after the
		/// last white space symbol, cell by cell, and if there is none - the row is
		/// cut where it does not fit. A wide symbol which does not fit the remainder
		/// of a row moves to the next one whole.
		/// </summary>
		private static List<int> ComputeWrapStarts(string line, int wrapCells)
		{
			// Every line has at least one row, starting at column 0. An empty line gives { 0 } and
			// still takes one visual row.
			var starts = new List<int> { 0 };

			if (wrapCells < 1)
				wrapCells = 1;

			int length = line.Length;
			int start = 0;

			while (true)
			{
				int col = start;
				int cells = 0;
				while (col < length)
				{
					cells += CellCountOf(line[col]);
					// The col > start check always puts at least one character on a row, even one
					// wider than wrapCells, such as a wide glyph with wrapCells 1. Without it the
					// outer loop would never advance.
					if (cells > wrapCells && col > start)
						break;
					col++;
				}

				if (col >= length)
					break;

				// 'col' is the first column that does not fit the row
				int breakAt = -1;
				// Looks back for whitespace, but never at the row's first character, so a row is
				// never empty. "foo bar baz" with wrapCells 8 fills "foo bar " (8 cells) and
				// overflows at col 8. line[7] is a space, so the rows start at { 0, 8 }. The space
				// stays at the end of the upper row.
				for (int j = col - 1; j > start; j--)
				{
					if (char.IsWhiteSpace(line[j]))
					{
						breakAt = j;
						break;
					}
				}

				int nextStart = breakAt >= 0 ? breakAt + 1 : col;
				starts.Add(nextStart);
				start = nextStart;
			}

			return starts;
		}

		/// <summary>
		/// Visual row start columns of one logical line.
		/// </summary>
		private List<int> LineWrapStarts(int lineIndex)
		{
			if (!wordWrap)
				return new List<int> { 0 };

			return ComputeWrapStarts(document.GetLine(lineIndex), WrapCellCount());
		}

		/// <summary>
		/// Total number of visual rows for the given wrap width in cells.
		/// </summary>
		private int VisualRowCountFor(int wrapCells)
		{
			int count = 0;
			for (int i = 0; i < document.LineCount; i++)
				count += ComputeWrapStarts(document.GetLine(i), wrapCells).Count;
			return count;
		}

		/// <summary>
		/// Total number of visual rows for the current layout.
		/// </summary>
		private int VisualRowCount()
		{
			if (!wordWrap)
				return document.LineCount;

			return VisualRowCountFor(WrapCellCount());
		}

		/// <summary>
		/// Global row index of the first visual row of one logical line.
		/// </summary>
		private int LineToFirstGlobalRow(int lineIndex)
		{
			if (!wordWrap)
				return lineIndex;

			int wrapCells = WrapCellCount();
			int row = 0;
			for (int i = 0; i < lineIndex && i < document.LineCount; i++)
				row += ComputeWrapStarts(document.GetLine(i), wrapCells).Count;
			return row;
		}

		/// <summary>
		/// Converts a global visual row into a logical line and a sub row index.
		/// </summary>
		private void GlobalRowToLine(int globalRow, out int line, out int subRow)
		{
			if (!wordWrap)
			{
				line = Math.Max(0, Math.Min(globalRow, Math.Max(0, document.LineCount - 1)));
				subRow = 0;
				return;
			}

			if (globalRow < 0)
			{
				line = 0;
				subRow = 0;
				return;
			}

			int wrapCells = WrapCellCount();
			int row = 0;
			for (int i = 0; i < document.LineCount; i++)
			{
				int count = ComputeWrapStarts(document.GetLine(i), wrapCells).Count;
				if (globalRow < row + count)
				{
					line = i;
					subRow = globalRow - row;
					return;
				}
				row += count;
			}

			line = Math.Max(0, document.LineCount - 1);
			subRow = Math.Max(0, LineWrapStarts(line).Count - 1);
		}

		/// <summary>
		/// Index of the visual row, within a logical line, which contains the column.
		/// </summary>
		private static int SubRowOf(List<int> starts, int col)
		{
			int subRow = 0;
			for (int i = 1; i < starts.Count; i++)
			{
				// A column equal to a row start belongs to the later row. With starts { 0, 8 },
				// column 8 is sub row 1, so a caret at a break position shows at the start of the
				// next row.
				if (starts[i] > col)
					break;
				subRow = i;
			}
			return subRow;
		}

		/// <summary>
		/// Global visual row and the column offset within that row for a caret position.
		/// </summary>
		private int LineColToGlobalRow(int line, int col, out int colInRow)
		{
			if (!wordWrap)
			{
				colInRow = col;
				return line;
			}

			List<int> starts = LineWrapStarts(line);
			int subRow = SubRowOf(starts, col);
			colInRow = col - starts[subRow];
			return LineToFirstGlobalRow(line) + subRow;
		}

		#endregion Word wrapping

		/// <summary>
		/// Converts a point in client coordinates into a logical line and column.
		/// </summary>
		private void HitTest(int clientX, int clientY, out int line, out int col)
		{
			int lh = Math.Max(1, lineHeight);
			int charW = Math.Max(1, charWidth);

			int clickedRow = scrollOffsetY + Math.Max(0, clientY) / lh;

			GlobalRowToLine(clickedRow, out line, out int subRow);

			List<int> starts = LineWrapStarts(line);
			if (subRow >= starts.Count)
				subRow = starts.Count - 1;

			string text = document.GetLine(line);
			int rowStart = starts[subRow];
			// In word wrap mode a click cannot pick a column past the end of its visual row.
			// Negative Y counts as row 0, and a click left of the text gives the row start.
			int rowEndExclusive = subRow + 1 < starts.Count ? starts[subRow + 1] : text.Length;
			int clientCell = scrollOffsetX + (clientX - LineNumberWidth - LeftPadding) / charW;

			// In word wrap mode the hit column stays inside its own visual row
			int rowMaxCol = wordWrap ? Math.Min(rowEndExclusive, text.Length) : text.Length;
			col = ColumnAtCell(text, rowStart, rowMaxCol, clientCell);
		}

		#region Caret navigation

		private void MoveCaretByRows(int deltaRows)
		{
			if (!wordWrap)
			{
				// Without word wrap a row is a logical line and the column is then clamped to the
				// target line.
				document.CaretLine = Math.Max(0, Math.Min(document.LineCount - 1, document.CaretLine + deltaRows));
				ClampCaretColumn();
				return;
			}

			int globalRow = LineColToGlobalRow(document.CaretLine, document.CaretColumn, out int visualCol);
			int newGlobalRow = Math.Max(0, Math.Min(VisualRowCount() - 1, globalRow + deltaRows));

			GlobalRowToLine(newGlobalRow, out int line, out int subRow);
			List<int> starts = LineWrapStarts(line);
			int rowStart = starts[subRow];
			int rowEndExclusive = subRow + 1 < starts.Count ? starts[subRow + 1] : document.GetLine(line).Length;

			document.CaretLine = line;
			// Keeps the character offset within the visual row, not the cell offset, and clamps it
			// to the target row. Moving from offset 10 onto a 6-character row lands at its end.
			document.CaretColumn = rowStart + Math.Min(visualCol, rowEndExclusive - rowStart - (subRow + 1 < starts.Count ? 1 : 0));
		}

		/// <summary>
		/// Moves the caret to the beginning of the previous word
		/// (VS Code ctrl + left arrow behavior).
		/// </summary>
		private void MoveCaretWordLeft()
		{
			if (document.CaretColumn == 0)
			{
				// at the beginning of a line - go to the end of the previous one
				if (document.CaretLine > 0)
				{
					document.CaretLine--;
					document.CaretColumn = document.GetLine(document.CaretLine).Length;
				}
				return;
			}

			string line = document.GetLine(document.CaretLine);
			int col = document.CaretColumn;

			// skip the whitespace before the caret
			while (col > 0 && char.IsWhiteSpace(line[col - 1]))
				col--;

			// skip the word (or the run of non word punctuation) to the left
			if (col > 0)
			{
				bool wordChar = IsWordChar(line[col - 1]);
				while (col > 0 && IsWordChar(line[col - 1]) == wordChar)
					col--;
			}

			document.CaretColumn = col;
		}

		/// <summary>
		/// Moves the caret to the end of the next word
		/// (VS Code ctrl + right arrow behavior).
		/// </summary>
		private void MoveCaretWordRight()
		{
			string line = document.GetLine(document.CaretLine);
			int col = document.CaretColumn;

			if (col >= line.Length)
			{
				// at the end of a line - go to the beginning of the next one
				if (document.CaretLine < document.LineCount - 1)
				{
					document.CaretLine++;
					document.CaretColumn = 0;
				}
				return;
			}

			// Skips the run under the caret, then the whitespace after it, so the caret stops at
			// the start of the next token. From column 0 of "foo  bar" it stops at column 5.
			bool wordChar = IsWordChar(line[col]);

			// skip the word (or the run of non word punctuation) to the right
			while (col < line.Length && IsWordChar(line[col]) == wordChar)
				col++;

			// skip the whitespace after it
			while (col < line.Length && char.IsWhiteSpace(line[col]))
				col++;

			document.CaretColumn = col;
		}

		private void ClampCaretColumn()
		{
			string line = document.GetLine(document.CaretLine);
			if (document.CaretColumn > line.Length)
				document.CaretColumn = line.Length;
		}

		#endregion Caret navigation

		#region Indentation and line editing

		/// <summary>
		/// Gets the indentation to use for a new line: the indentation of the current
		/// line plus one indent unit when the caret sits after an opening bracket.
		/// </summary>
		private string GetAutoIndent()
		{
			string line = document.GetLine(document.CaretLine);
			if (string.IsNullOrEmpty(line))
				return string.Empty;

			int indentEnd = 0;
			while (indentEnd < line.Length && (line[indentEnd] == ' ' || line[indentEnd] == '\t'))
				indentEnd++;

			string indent = line.Substring(0, indentEnd);

			// if there is text before the caret and it ends with an opening bracket,
			// indent one level deeper
			int caret = Math.Min(document.CaretColumn, line.Length);
			string textBeforeCaret = line.Substring(0, caret).TrimEnd();
			// Only a '{' as the last non-blank character before the caret adds a level. Leading
			// tabs and spaces are copied as they are. For "    if (x) {" the new line gets 8
			// spaces.
			bool opensBlock = textBeforeCaret.Length > 0 && textBeforeCaret[^1] == '{';

			if (!opensBlock)
				return indent;

			return indent + IndentUnit;
		}

		/// <summary>
		/// Adds or removes one indent unit from every line of the selection.
		/// </summary>
		private void ShiftSelectedLines(bool unindent)
		{
			if (isReadOnly || !hasSelection)
				return;

			int firstLine = selStartLine;
			int lastLine = selEndCol == 0 && selEndLine > selStartLine ? selEndLine - 1 : selEndLine;

			// One snapshot for the whole indent action, so it undoes in one step
			document.RecordSnapshot("indent");

			for (int i = firstLine; i <= lastLine; i++)
			{
				string line = document.GetLine(i);

				if (unindent)
				{
					int spaces = 0;
					// Unindent removes up to one indent unit of leading spaces or, when there are
					// none, a single leading tab. Lines with neither stay as they are.
					while (spaces < line.Length && spaces < IndentUnit.Length && line[spaces] == ' ')
						spaces++;

					if (spaces == 0 && line.Length > 0 && line[0] == '\t')
						spaces = 1;

					if (spaces > 0)
						document.SetLine(i, line.Substring(spaces));
				}
				else
				{
					// Empty lines stay empty, so indenting adds no trailing whitespace.
					if (line.Length > 0)
						document.SetLine(i, IndentUnit + line);
				}
			}

			// Next typed character starts a fresh undo group
			document.BreakHistoryGroup();

			// Afterwards the selection runs from column 0 of the first line to the end of the last
			// line, so another Tab or Shift+Tab covers the same lines.
			selAnchorLine = firstLine;
			selAnchorCol = 0;
			document.CaretLine = lastLine;
			document.CaretColumn = document.GetLine(lastLine).Length;
			UpdateSelection();
			EnsureCaretVisible();
			UpdateScrollBars();
			TextModified?.Invoke(this, EventArgs.Empty);
			Invalidate();
		}

		/// <summary>
		/// Opens a new empty line above (below = false) or under (below = true)
		/// the caret line, the caret moves to it.
		/// </summary>
		private void OpenLine(bool below)
		{
			int line = document.CaretLine;
			int lineLength = document.GetLine(line).Length;

			ClearSelection();

			// Above, the caret is put at column 0 first so GetAutoIndent sees no '{' before it and
			// copies the line's indentation only. Below, it is put at the line end so a trailing
			// '{' adds a level.
			document.CaretColumn = below ? lineLength : 0;
			string indent = GetAutoIndent();

			if (below)
			{
				document.InsertText(line, lineLength, "\n" + indent);
			}
			else
			{
				document.InsertText(line, 0, indent + "\n");
				document.CaretLine = line;
				document.CaretColumn = indent.Length;
			}
		}

		/// <summary>
		/// Moves the caret to the previous indent unit boundary on the current line
		/// and collapses the selection (VS Code shift+tab behavior).
		/// </summary>
		private void MoveCaretToPreviousIndentStop()
		{
			int col = document.CaretColumn;
			if (col == 0)
				return;

			// Rounds down to a multiple of the indent unit, and strictly to the left. Column 6
			// gives 4, column 4 gives 0, and column 1 gives 0.
			int stop = ((col - 1) / IndentUnit.Length) * IndentUnit.Length;
			SetCaret(document.CaretLine, stop);
		}

		#endregion Indentation and line editing

		/// <summary>
		/// Finishes an undo or redo step: drops the selection, refreshes the scroll
		/// bars, the caret visibility, the popups and notifies the subscribers.
		/// </summary>
		private void AfterHistoryChange()
		{
			// The selection is dropped because the restored text may no longer contain the old
			// range.
			ClearSelection();
			UpdateScrollBars();
			EnsureCaretVisible();
			HideCompletion();
			UpdateSignatureHelp();
			TextModified?.Invoke(this, EventArgs.Empty);
			Invalidate();
		}

		#region Search and replace

		/// <summary>
		/// Indicates whether the search form is currently shown.
		/// </summary>
		public bool IsSearchFormVisible()
		{
			return searchForm != null && !searchForm.IsDisposed;
		}

		/// <summary>
		/// Opens the floating search form.
		/// When there is a single line selection it is used as the initial search text.
		/// focusReplace moves the focus into the replace field.
		/// </summary>
		internal void OpenSearchForm(bool focusReplace)
		{
			if (searchForm != null)
			{
				// Any earlier form is closed first, so at most one search form exists.
				searchForm.Close();
				searchForm.Dispose();
				searchForm = null;
			}

			// Only a single-line selection becomes the initial search text.
			string initialSearch = hasSelection && selStartLine == selEndLine
				? GetSelectedText()
				: null;

			searchForm = new StiSearchForm(this)
			{
				Owner = FindForm()
			};
			searchForm.LocationChanged += SearchForm_LocationChanged;
			searchForm.ShowOrActivate(initialSearch, focusReplace);

			// The search form takes the focus, so the completion popup is closed
			HideCompletion();
		}

		private void SearchForm_LocationChanged(object sender, System.EventArgs e)
		{
			var form = (StiSearchForm)sender;
		}

		/// <summary>
		/// Closes the search form when it is open.
		/// </summary>
		internal void CloseSearchForm()
		{
			if (searchForm != null && !searchForm.IsDisposed)
			{
				searchForm.Close();
				searchForm.Dispose();
				searchForm = null;
			}
		}

		/// <summary>
		/// Gets a value indicating whether there is a non empty selection inside the
		/// current document. The "Search in Selection" toggle enables only then,
		/// an empty selection makes the search scope a single point.
		/// </summary>
		public bool HasNonEmptySelection
		{
			get
			{
				return hasSelection && (selStartLine != selEndLine || selStartCol != selEndCol);
			}
		}

		/// <summary>
		/// Limits the subsequent searches, replacements and match counting to the
		/// current non empty selection. The range is remembered even when the
		/// selection later changes, until ClearSearchScope is called.
		/// Does nothing when there is no non empty selection. Called by the search
		/// form's "Search in Selection" toggle when it switches on.
		/// </summary>
		public void SetSearchScopeToSelection()
		{
			if (!HasNonEmptySelection)
			{
				searchScopeActive = false;
				return;
			}

			searchScopeStartLine = selStartLine;
			searchScopeStartCol = selStartCol;
			searchScopeEndLine = selEndLine;
			searchScopeEndCol = selEndCol;
			searchScopeActive = true;
		}

		/// <summary>
		/// Removes the search range limit. Called by the search form's
		/// "Search in Selection" toggle when it switches off.
		/// </summary>
		public void ClearSearchScope()
		{
			searchScopeActive = false;
		}

		/// <summary>
		/// Moves the caret where the scoped search should start, the beginning of
		/// the range when a scope is active, the beginning of the document otherwise.
		/// Called by the search form on toggle, so the next search starts from the
		/// start of the scope and not from an external caret position.
		/// </summary>
		public void MoveCaretToSearchStart()
		{
			if (searchScopeActive)
				Goto(searchScopeStartLine, searchScopeStartCol);
			else
				Goto(0, 0);
		}

		/// <summary>
		/// Three way comparison of two document positions, negative when the first
		/// comes before the second.
		/// </summary>
		private static int ComparePos(int line1, int col1, int line2, int col2)
		{
			if (line1 != line2)
				return line1 < line2 ? -1 : 1;
			return col1.CompareTo(col2);
		}

		/// <summary>
		/// Gets a value indicating whether the result lies entirely inside the
		/// current search scope. Used when a scope is active so a find never selects
		/// text that starts before the scope or extends past its end.
		/// </summary>
		private bool MatchWithinScope(StiCodeSearch.Match match)
		{
			// Both the start and the end of the match are compared with the scope, so a match that
			// straddles either boundary is rejected. The end is Column + Length on the same line,
			// so a match is taken to lie on one line.
			return ComparePos(match.Line, match.Column, searchScopeStartLine, searchScopeStartCol) >= 0
				&& ComparePos(match.Line, match.Column + match.Length, searchScopeEndLine, searchScopeEndCol) <= 0;
		}

		/// <summary>
		/// Searches forward from the end of the current selection (or from the caret when
		/// there is no selection), selects the result and moves the caret after it.
		/// </summary>
		public bool FindNext(string searchText, bool matchCase, bool wholeWord)
		{
			return FindNext(searchText, matchCase, wholeWord, true);
		}

		/// <summary>
		/// Searches forward from the end of the current selection (or from the caret when
		/// there is no selection), selects the result and moves the caret after it.
		/// The wrap flag controls whether the search wraps to the start of the document
		/// when no match is found after the start position.
		/// </summary>
		public bool FindNext(string searchText, bool matchCase, bool wholeWord, bool wrap)
		{
			if (string.IsNullOrEmpty(searchText))
				return false;

			int line = document.CaretLine;
			int startCol = document.CaretColumn;

			// start guaranteed after the existing selection end so the same match is not selected twice
			if (hasSelection && selStartLine == selEndLine && selStartLine == line)
				startCol = Math.Max(startCol, selEndCol);

			StiCodeSearch.Match result = searchScopeActive
				? FindNextInScope(searchText, line, startCol, matchCase, wholeWord, wrap)
				: StiCodeSearch.FindNext(document, searchText, line, startCol, matchCase, wholeWord, wrap);

			ApplySearchMatch(result);
			return result.Found;
		}

		/// <summary>
		/// Searches backward from the start of the current selection (or from the caret when
		/// there is no selection), selects the result and moves the caret to its start.
		/// </summary>
		public bool FindPrevious(string searchText, bool matchCase, bool wholeWord)
		{
			if (string.IsNullOrEmpty(searchText))
				return false;

			int line = document.CaretLine;
			int startCol = document.CaretColumn;

			// start guaranteed before the existing selection start so the same match is not selected twice
			if (hasSelection && selStartLine == selEndLine && selStartLine == line)
				startCol = Math.Min(startCol, selStartCol);

			StiCodeSearch.Match result = searchScopeActive
				? FindPreviousInScope(searchText, line, startCol, matchCase, wholeWord)
				: StiCodeSearch.FindPrevious(document, searchText, line, startCol, matchCase, wholeWord, true);

			ApplySearchMatch(result);
			return result.Found;
		}

		/// <summary>
		/// Scoped forward search. Tries the document as is, then wraps to the scope
		/// start when allowed. Both candidates must lie inside the scope, a match
		/// that starts before the scope or extends past its end is ignored.
		/// </summary>
		private StiCodeSearch.Match FindNextInScope(string searchText, int startLine, int startCol,
			bool matchCase, bool wholeWord, bool wrap)
		{
			// the starting position is clamped to the scope start, otherwise a caret
			// placed before the scope would make the search miss a match inside it
			if (ComparePos(startLine, startCol, searchScopeStartLine, searchScopeStartCol) < 0)
			{
				startLine = searchScopeStartLine;
				startCol = searchScopeStartCol;
			}

			StiCodeSearch.Match match = StiCodeSearch.FindNext(document, searchText,
				startLine, startCol, matchCase, wholeWord, false);

			if (match.Found && MatchWithinScope(match))
				return match;

			// The first search does not wrap and may find a match past the scope end. Wrapping
			// searches again from the scope start, not the document start.
			if (wrap)
			{
				StiCodeSearch.Match wrapped = StiCodeSearch.FindNext(document, searchText,
					searchScopeStartLine, searchScopeStartCol, matchCase, wholeWord, false);

				if (wrapped.Found && MatchWithinScope(wrapped))
					return wrapped;
			}

			return default;
		}

		/// <summary>
		/// Scoped backward search. Tries the document as is (starting from the position
		/// clamped to the scope end), then wraps to the end of the scope.
		/// Both candidates must lie inside the scope.
		/// </summary>
		private StiCodeSearch.Match FindPreviousInScope(string searchText, int startLine, int startCol,
			bool matchCase, bool wholeWord)
		{
			// the starting position is clamped to the scope end, otherwise a caret
			// placed after the scope would make the search miss a match inside it
			if (ComparePos(startLine, startCol, searchScopeEndLine, searchScopeEndCol) > 0)
			{
				startLine = searchScopeEndLine;
				startCol = searchScopeEndCol;
			}

			StiCodeSearch.Match match = StiCodeSearch.FindPrevious(document, searchText,
				startLine, startCol, matchCase, wholeWord, false);

			if (match.Found && MatchWithinScope(match))
				return match;

			// This backward search always wraps to the scope end. It has no wrap parameter.
			StiCodeSearch.Match wrapped = StiCodeSearch.FindPrevious(document, searchText,
				searchScopeEndLine, searchScopeEndCol, matchCase, wholeWord, false);

			if (wrapped.Found && MatchWithinScope(wrapped))
				return wrapped;

			return default;
		}

		/// <summary>
		/// Replaces the current selection when it matches the search text, otherwise
		/// does nothing. Returns true when the replacement took place. Used by the
		/// Replace button.
		/// </summary>
		public bool ReplaceCurrentSelection(string searchText, string replaceText, bool matchCase)
		{
			if (isReadOnly || string.IsNullOrEmpty(searchText))
				return false;

			// The text is compared ordinally, with case folding unless matchCase. Whole word is
			// not checked here. A selection across lines never counts as a match.
			bool selectionMatches = hasSelection
				&& selStartLine == selEndLine
				&& string.Equals(GetSelectedText(), searchText, matchCase ? StringComparison.Ordinal : StringComparison.OrdinalIgnoreCase);

			if (!selectionMatches)
				return false;

			// a single line replacement stays inside the scope, its end shifts by the length delta
			if (searchScopeActive && selStartLine == searchScopeEndLine)
				searchScopeEndCol += (replaceText?.Length ?? 0) - searchText.Length;

			document.RecordSnapshot("replace");
			DeleteSelectedText();
			document.InsertText(document.CaretLine, document.CaretColumn, replaceText ?? string.Empty);
			document.BreakHistoryGroup();
			TextModified?.Invoke(this, EventArgs.Empty);
			Invalidate();

			return true;
		}

		/// <summary>
		/// Replaces all occurrences of the search text, returns the number of replacements.
		/// When a search scope is active only the occurrences inside it are replaced.
		/// </summary>
		public int ReplaceAllOccurrences(string searchText, string replaceText, bool matchCase, bool wholeWord)
		{
			if (isReadOnly || string.IsNullOrEmpty(searchText))
				return 0;

			int count;

			if (searchScopeActive)
			{
				count = ReplaceAllInScope(searchText, replaceText ?? string.Empty, matchCase, wholeWord);
			}
			else
			{
				document.RecordSnapshot("replace-all");
				count = StiCodeSearch.ReplaceAll(document, searchText, replaceText ?? string.Empty, matchCase, wholeWord);
				document.BreakHistoryGroup();
			}

			ClearSelection();
			TextModified?.Invoke(this, EventArgs.Empty);
			UpdateScrollBars();
			EnsureCaretVisible();
				Invalidate();

			return count;
		}

		/// <summary>
		/// Replaces all occurrences inside the search scope. The scope end is tracked so
		/// the range stays correct while matches grow or shrink it, replacements never
		/// move past the scope end and never land before the scope start.
		/// </summary>
		private int ReplaceAllInScope(string searchText, string replaceText, bool matchCase, bool wholeWord)
		{
			// One snapshot for the whole loop, so Replace All in a scope undoes in one step.
			document.RecordSnapshot("replace-all");

			int count = 0;
			int line = searchScopeStartLine;
			int col = searchScopeStartCol;

			while (true)
			{
				StiCodeSearch.Match match = StiCodeSearch.FindNext(document, searchText, line, col, matchCase, wholeWord, false);
				if (!match.Found || !MatchWithinScope(match))
					break;

				// the match lies inside one line, so the replacement stays on this line
				string content = document.GetLine(match.Line);
				string updated = content.Substring(0, match.Column) + replaceText + content.Substring(match.Column + match.Length);
				document.SetLine(match.Line, updated);

				// Keeps the scope end in step with the edited last line, so matches beyond the old
				// end are still rejected.
				if (match.Line == searchScopeEndLine)
					searchScopeEndCol += replaceText.Length - match.Length;

				count++;

				// continue right after the replacement, guard against an infinite loop on empty matches
				line = match.Line;
				// The next search starts after the inserted text, so a replacement that contains
				// the search text is not matched again. With "a" replaced by "aa", starting at the
				// match would otherwise loop forever.
				col = match.Column + replaceText.Length;

				// With an empty match and an empty replacement the position would not move, so the
				// loop stops.
				if (replaceText.Length == 0 && match.Length == 0)
					break;
			}

			document.BreakHistoryGroup();
			return count;
		}

		/// <summary>
		/// Applies a search result, sets the selection and the caret at the end of the match.
		/// </summary>
		private void ApplySearchMatch(StiCodeSearch.Match match)
		{
			if (!match.Found)
			{
				ClearSelection();
				Invalidate();
				return;
			}

			selAnchorLine = match.Line;
			selAnchorCol = match.Column;
			selStartLine = match.Line;
			selStartCol = match.Column;
			selEndLine = match.Line;
			selEndCol = match.Column + match.Length;
			// A zero-length match moves the caret but leaves no selection.
			hasSelection = match.Length > 0;

			document.CaretLine = match.Line;
			document.CaretColumn = selEndCol;

			EnsureCaretVisible();
			Invalidate();
		}

		/// <summary>
		/// Moves the caret to the given line and column (zero based), scrolls to it.
		/// Used by the public goto line API.
		/// </summary>
		public void Goto(int line, int column)
		{
			int lineCount = document.LineCount;

			if (line < 0)
				line = 0;
			if (line >= lineCount)
				line = lineCount - 1;

			var text = document.GetLine(line);
			var lineLength = text?.Length ?? 0;

			if (column < 0)
				column = 0;
			if (column > lineLength)
				column = lineLength;

			document.CaretLine = line;
			document.CaretColumn = column;

			EnsureCaretVisible();
		}

		/// <summary>
		/// Shows the goto line dialog for the current editor and jumps to the
		/// selected line. The public goto line API (Goto) does not open a dialog.
		/// </summary>
		public void OpenGotoForm()
		{
			using (var dialog = new StiGotoForm(document.CaretLine + 1, document.LineCount))
			{
				dialog.Owner = Form.ActiveForm;
				// The dialog counts lines from 1 and Goto from 0.
				if (dialog.ShowDialog(this) == DialogResult.OK && dialog.SelectedLine >= 1)
					Goto(dialog.SelectedLine - 1, 0);
			}
		}

		/// <summary>
		/// Shows the goto dialog and jumps to the selected line, same as OpenGotoForm.
		/// </summary>
		public void DisplayGotoLineDialog()
		{
			OpenGotoForm();
		}

		#endregion Search and replace

		/// <summary>
		/// Indicates the editor wraps an expression body - the 'Expression' and
		/// 'ExpressionCollection' languages without the
		/// <see cref="ExpressionWithoutBraces"/> opt-out. Such a body may carry a
		/// leading <c>'='</c> marker and only the parts inside its <c>{}</c> / <c>[]</c>
		/// wrapper are code.
		/// </summary>
		private bool UsesExpressionBraces
		{
			get
			{
				return StiSyntaxHighlighter.IsExpression(highlighter.Language)
					&& !expressionWithoutBraces;
			}
		}

		/// <summary>
		/// Indicates the caret position is editable code rather than expression
		/// text: the leading <c>'='</c>, the wrapper braces or a string literal
		/// inside the body. Always true outside of a <c>{}</c>/<c>[]</c>
		/// expression editor. Drives the suppression of code completion and of
		/// the signature help popup.
		/// </summary>
		private bool IsExpressionCodeAt(int lineIndex, int col)
		{
			if (!UsesExpressionBraces)
				return true;

			if (lineIndex < 0 || lineIndex >= document.LineCount)
				return false;

			// The scanner automaton is seeded by the preceding lines so a caret on a
			// continuation line of a multiline string is recognized as the text
			bool inString = false;
			// Every call scans all lines above the target, so the cost grows with the line index.
			for (int i = 0; i < lineIndex; i++)
				inString = StiExpressionScanner.Advance(document.GetLine(i), inString);

			return StiExpressionScanner.IsInCodeAt(
				document.GetLine(lineIndex), col, inString);
		}

		#region Navigation (Completion popup)

		private void ShowCompletion()
		{
			if (imeComposing)
			{
				HideCompletion();
				return;
			}
			// no completion for highlight-only languages
			if (StiSyntaxHighlighter.IsHighlightOnly(highlighter.Language))
			{
				HideCompletion();
				return;
			}
			// no completion outside the code part of an expression
			if (!IsExpressionCodeAt(document.CaretLine, document.CaretColumn))
			{
				HideCompletion();
				return;
			}
			completionPrefix = document.GetWordBeforeCaret();

			// check if we're after a member access (.)
			string line = document.GetLine(document.CaretLine);
			// The column just before the typed prefix. For "Report.Da|" the prefix is "Da" at
			// caret 9, so 9 - 2 - 1 = 6, which is the '.'.
			int wordStart = document.CaretColumn - completionPrefix.Length - 1;
			bool afterDot = wordStart >= 0 && wordStart < line.Length && line[wordStart] == '.';
			string qualifier = null;
			if (afterDot)
			{
				int qualifierEnd = wordStart;
				int qualifierStart = qualifierEnd;
				// The qualifier keeps inner dots. "a.b.c.x" with the caret after x gives qualifier
				// "a.b.c". A dot with no word before it leaves the qualifier null.
				while (qualifierStart > 0 && (IsWordChar(line[qualifierStart - 1]) || line[qualifierStart - 1] == '.'))
					qualifierStart--;
				if (qualifierStart < qualifierEnd)
					qualifier = line.Substring(qualifierStart, qualifierEnd - qualifierStart);
			}

			// the provider and the window filter the items by qualifier and prefix
			List<StiCompletionItem> items = completionProvider.GetCompletions(null, afterDot, qualifier);

			if (items.Count == 0)
			{
				completionWindow.HidePopup();
				return;
			}

			completionWindow.SetItems(items);
			completionWindow.Filter(completionPrefix);

			// filter removed everything - nothing to show, do not open an empty popup
			if (completionWindow.ItemCount == 0)
				return;

			// below the caret, and below an open signature-help popup so it is not covered
			Point caretPos = GetCaretScreenPosition();
			int popupY = caretPos.Y + lineHeight;
			if (signatureWindow.Visible)
			{
				int sigBottom = PointToClient(new Point(0, signatureWindow.Bounds.Bottom)).Y;
				// The signature popup's screen bottom is converted to client coordinates, the same
				// space as caretPos. 2 scaled pixels keep a gap.
				popupY = Math.Max(popupY, sigBottom + StiScale.YYI(2));
			}
			EnsureHostFormHooked();
			completionWindow.ShowAt(this, new Point(caretPos.X, popupY));
		}

		internal void HideCompletion()
		{
			completionWindow.HidePopup();
		}

		private void RefreshCompletionFilter()
		{
			if (completionWindow == null || !completionWindow.Visible)
				return;

			string newPrefix = document.GetWordBeforeCaret();
			if (newPrefix == completionPrefix)
				return;

			completionPrefix = newPrefix;
			completionWindow.Filter(completionPrefix);
		}

		/// <summary>
		/// The result is in client coordinates of this control. X counts cells from the start of
		/// the caret's visual row, minus the horizontal scroll. Y counts rows from the first
		/// visible row.
		/// </summary>
		private Point GetCaretScreenPosition()
		{
			int globalRow = LineColToGlobalRow(document.CaretLine, document.CaretColumn, out int visualCol);

			string lineText = document.GetLine(document.CaretLine);
			int rowStart = document.CaretColumn - visualCol;
			int cellCol = CellsBetween(lineText, rowStart, document.CaretColumn);

			int x = LineNumberWidth + LeftPadding + (cellCol - scrollOffsetX) * charWidth;
			int y = (globalRow - scrollOffsetY) * lineHeight;

			return new Point(x, y);
		}

		private bool ShouldTriggerCompletion(char c)
		{
			return c == '.' || char.IsLetter(c) || c == '_';
		}

		/// <summary>
		/// Returns true when the caret sits inside a string literal on the current line (scans the line and counts toggles).
		/// Used by the incremental handler to keep completions open while the user types string content.
		/// </summary>
		private bool IsInsideStringAtCaret()
		{
			string line = document.GetLine(document.CaretLine);
			int caretCol = document.CaretColumn;
			int scanLimit = Math.Min(caretCol, line.Length);

			bool inDQ = false;
			bool inSQ = false;
			bool escaped = false;
			for (int i = 0; i < scanLimit; i++)
			{
				char c = line[i];
				if (escaped)
				{
					escaped = false;
					continue;
				}
				if (c == '\\' && (inDQ || inSQ))
				{
					escaped = true;
					continue;
				}
				if (c == '"' && !inSQ)
					inDQ = !inDQ;
				else if (c == '\'' && !inDQ)
					inSQ = !inSQ;
			}
			return inDQ || inSQ;
		}

		#endregion Navigation (Completion popup)

		#region Signature help

		/// <summary>
		/// Re-examines the expression around the caret and keeps the signature
		/// help popup in sync - shows it while inside open parens of a known method,
		/// moves the active parameter on commas, hides it outside a call. Only a
		/// caret move that changes the open paren position or the method name
		/// rebuilds the popup.
		/// </summary>
		private void UpdateSignatureHelp()
		{
			if (imeComposing)
			{
				HideSignatureHelp();
				return;
			}
			// no signature help for highlight-only languages
			if (StiSyntaxHighlighter.IsHighlightOnly(highlighter.Language))
			{
				HideSignatureHelp();
				return;
			}
			// no signature help outside the code part of an expression
			if (!IsExpressionCodeAt(document.CaretLine, document.CaretColumn))
			{
				HideSignatureHelp();
				return;
			}

			CallContext ctx = AnalyzeCallContext();
			if (!ctx.InCall)
			{
				HideSignatureHelp();
				return;
			}

			// Same session means the same method and qualifier and the same open paren on the same
			// line. Then only the active parameter moves and the overloads are not fetched again.
			// Any change fetches them again and reopens the popup.
			bool sameSession = sigHelpActive
				&& sigHelpMethod == ctx.MethodName
				&& sigHelpQualifier == ctx.Qualifier
				&& sigHelpOpenLine == document.CaretLine
				&& sigHelpOpenColumn == ctx.OpenParenColumn;

			if (sameSession)
			{
				signatureWindow.SetActiveParameter(ctx.ActiveParameter);
				return;
			}

			var signatures = completionProvider.GetSignatures(ctx.MethodName, ctx.Qualifier, ctx.IsConstructor);
			if (signatures.Count == 0)
			{
				HideSignatureHelp();
				return;
			}

			// The popup takes screen coordinates, and GetCaretScreenPosition returns client ones.
			Point caretPos = PointToScreen(GetCaretScreenPosition());
			EnsureHostFormHooked();
			signatureWindow.ShowSignatures(this, caretPos, lineHeight, signatures, ctx.ActiveParameter);

			sigHelpActive = true;
			sigHelpMethod = ctx.MethodName;
			sigHelpQualifier = ctx.Qualifier;
			sigHelpOpenLine = document.CaretLine;
			sigHelpOpenColumn = ctx.OpenParenColumn;
		}

		private void HideSignatureHelp()
		{
			sigHelpActive = false;
			signatureWindow.HidePopup();
		}

		/// <summary>
		/// Up or Down arrow while only the signature popup is open and there are several
		/// overloads - switches the overload selection instead of moving the editor
		/// caret, which never leaves its row.
		/// </summary>
		private bool IsSignatureOverloadSwitch(KeyEventArgs e)
		{
			return signatureWindow.Visible
				&& !completionWindow.Visible
				&& signatureWindow.OverloadCount > 1
				&& !e.Shift && !e.Control && !e.Alt;
		}

		private CallContext AnalyzeCallContext()
		{
			CallContext empty = default;

			string line = document.GetLine(document.CaretLine);
			int col = Math.Min(document.CaretColumn, line.Length);
			if (col == 0)
				return empty;

			// Quote characters and everything between them are skipped, so "f(\"a,b\", |" counts
			// one comma, not two. The mask has no escape handling: a quote inside a literal closes
			// it.
			bool[] inString = ComputeStringMask(line, col);

			int depth = 0;
			int commaCount = 0;
			int openParen = -1;
			// Scans backward on the caret line only. Balanced parens are skipped, and commas count
			// only at depth 0. For "Format(a, Sum(b, c), |" the inner commas are ignored, the name
			// is Format and the active parameter is 2, the third argument.
			for (int i = col - 1; i >= 0; i--)
			{
				if (inString[i])
					continue;

				char c = line[i];
				if (c == ')')
				{
					depth++;
				}
				else if (c == '(')
				{
					if (depth == 0)
					{
						openParen = i;
						break;
					}
					depth--;
				}
				else if (c == ',' && depth == 0)
				{
					commaCount++;
				}
			}

			if (openParen < 0)
				return empty;

			// identifier directly before the open paren is the method name
			int nameEnd = openParen;
			while (nameEnd > 0 && char.IsWhiteSpace(line[nameEnd - 1]))
				nameEnd--;

			int nameStart = nameEnd;
			while (nameStart > 0 && IsWordChar(line[nameStart - 1]))
				nameStart--;

			if (nameStart == nameEnd)
				return empty;

			empty.MethodName = line.Substring(nameStart, nameEnd - nameStart);
			empty.OpenParenColumn = openParen;
			empty.ActiveParameter = commaCount;

			// a '.' directly before the name means an instance method qualified by
			// something - the identifier chain resolver takes the word before that dot
			int dotScan = nameStart;
			while (dotScan > 0 && char.IsWhiteSpace(line[dotScan - 1]))
				dotScan--;

			if (dotScan > 0 && line[dotScan - 1] == '.')
			{
				int qualifierEnd = dotScan - 1;
				while (qualifierEnd > 0 && char.IsWhiteSpace(line[qualifierEnd - 1]))
					qualifierEnd--;
				int qualifierStart = qualifierEnd;
				while (qualifierStart > 0 && IsWordChar(line[qualifierStart - 1]))
					qualifierStart--;

				if (qualifierStart < qualifierEnd)
					empty.Qualifier = line.Substring(qualifierStart, qualifierEnd - qualifierStart);
			}
			else
			{
				// no qualifier - check whether the name directly follows 'new'
				int wordEnd = dotScan;
				int wordStart = wordEnd;
				while (wordStart > 0 && IsWordChar(line[wordStart - 1]))
					wordStart--;

				// "new Foo(" marks a constructor call. A qualified call like "x.Foo(" never gets
				// this flag because the qualifier branch runs instead.
				if (wordStart < wordEnd && line.Substring(wordStart, wordEnd - wordStart) == "new")
					empty.IsConstructor = true;
			}

			empty.InCall = true;
			return empty;
		}

		/// <summary>
		/// Builds a per character mask - <c>true</c> for the chars that sit inside
		/// a string or a char literal, including a literal that is not closed yet.
		/// </summary>
		private static bool[] ComputeStringMask(string line, int length)
		{
			// The mask spans at least the whole line, so every index up to length - 1 is valid
			// even when length is past the line end.
			var inString = new bool[Math.Max(length, line.Length)];

			char openQuote = '\0';
			for (int i = 0; i < length && i < line.Length; i++)
			{
				char c = line[i];
				if (openQuote != '\0')
				{
					inString[i] = true;
					if (c == openQuote)
						openQuote = '\0';
				}
				else if (c == '"' || c == '\'')
				{
					openQuote = c;
					inString[i] = true;
				}
			}

			return inString;
		}

		#endregion Signature help

		#region Painting

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			Graphics g = e.Graphics;
			g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit;

			g.Clear(BackColor);

			int editorHeight = ClientSize.Height - EffectiveHScrollHeight;

			// In word wrap mode the visual rows are the painting unit, so the start
			// line and the block comment state are tracked in visual rows
			bool exprMode = UsesExpressionBraces;

			bool blockCommentState = false;
			bool exprInString = false;
			GlobalRowToLine(scrollOffsetY, out int startLine, out int startSubRow);

			// The lexer state of the first visible line depends on every line above it, so those
			// lines are scanned even though they are not drawn.
			for (int i = 0; i < startLine && i < document.LineCount; i++)
			{
				string scanLine = document.GetLine(i);
				if (exprMode)
					exprInString = StiExpressionScanner.Advance(scanLine, exprInString);
				else
					blockCommentState = highlighter.UpdateBlockCommentState(scanLine, blockCommentState);
			}

			int y = 0;
			for (int lineIndex = startLine; lineIndex < document.LineCount && y < editorHeight; lineIndex++)
			{
				string text = document.GetLine(lineIndex);
				List<StiSyntaxToken> tokens;

				if (exprMode)
				{
					tokens = highlighter.TokenizeExpressionLine(text, ref exprInString);
				}
				else
				{
					tokens = highlighter.TokenizeLine(text, blockCommentState);
				}

				List<int> wrapStarts = LineWrapStarts(lineIndex);
				int firstSubRow = lineIndex == startLine ? startSubRow : 0;

				for (int subRow = firstSubRow; subRow < wrapStarts.Count && y < editorHeight; subRow++)
				{
					int rowStartCol = wrapStarts[subRow];
					bool lastRow = subRow == wrapStarts.Count - 1;
					int rowEndCol = lastRow ? text.Length : wrapStarts[subRow + 1];

					// The selection is painted before the text so the glyphs stay on top of the
					// highlight.
					DrawSelectionRow(g, lineIndex, rowStartCol, rowEndCol, lastRow, y);

					// the number sits on the first visual row of the line
					if (subRow == 0)
						DrawLineNumber(g, lineIndex, y);

					DrawTokenRange(g, tokens, rowStartCol, rowEndCol, y);
					y += lineHeight;
				}

				if (!exprMode)
				{
					// Crude block comment tracking after the whole line is drawn,
					// does not depend on how many visual rows the line takes
					if (text.Contains("/*") && !text.Contains("*/"))
						blockCommentState = true;
					if (text.Contains("*/"))
						blockCommentState = false;
				}
			}

			// The caret is drawn only while the control has focus. OnLostFocus also sets
			// caretVisible to false.
			if (caretVisible && this.Focused)
				DrawCaret(e.Graphics);
		}

		protected override void OnResize(EventArgs e)
		{
			base.OnResize(e);
			UpdateScrollBars();
			Invalidate();
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
			caretVisible = true;
			caretTimer.Start();
			Invalidate();
		}

		protected override void OnLostFocus(EventArgs e)
		{
			base.OnLostFocus(e);
			// Mono focuses a form that is shown, though it asks to be shown without activation:
			// the focus that a popup of the editor takes comes back, and the popups stay open
			if (completionWindow.ContainsFocus || signatureWindow.ContainsFocus || hoverWindow.ContainsFocus)
			{
				Focus();
				return;
			}
			caretTimer.Stop();
			caretVisible = false;
			HideAllPopups();
			Invalidate();
		}

		/// <summary>
		/// Cursor left the document area. Forget the dwell position so a fresh hover
		/// has to sit still again before a description appears.
		/// </summary>
		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			hoverLine = -1;
			hoverCol = -1;
			HideHover();
		}

		private void HideAllPopups()
		{
			HideCompletion();
			HideSignatureHelp();
			HideHover();
		}

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			// track moves and resizes of the host form to close the popups
			SubscribeHostForm(FindForm());
		}

		protected override void OnHandleDestroyed(EventArgs e)
		{
			// release the host form subscription
			SubscribeHostForm(null);

			base.OnHandleDestroyed(e);
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			if (IsHandleCreated)
				SubscribeHostForm(FindForm());
		}

		private void SubscribeHostForm(Form form)
		{
			// The same form is not subscribed twice. null unsubscribes, which is used on handle
			// destruction and Dispose.
			if (ReferenceEquals(form, hostForm))
				return;

			if (hostForm != null)
			{
				hostForm.Move -= HostForm_MoveOrResize;
				hostForm.Resize -= HostForm_MoveOrResize;
			}

			hostForm = form;

			if (hostForm != null)
			{
				hostForm.Move += HostForm_MoveOrResize;
				hostForm.Resize += HostForm_MoveOrResize;
			}
		}

		/// <summary>
		/// The host window moved or was resized: the popups are anchored to client
		/// coordinates of the editor, so they cannot be repositioned - close them.
		/// </summary>
		private void HostForm_MoveOrResize(object sender, System.EventArgs e)
		{
			HideAllPopups();
		}

		// FindForm returns null while a Form is being shown modally before its handle
		// exists, so the popup can find its host at the moment it opens.
		private void EnsureHostFormHooked()
		{
			SubscribeHostForm(FindForm());
		}

		#endregion Painting

		#region Input

		protected override void OnDragEnter(DragEventArgs drgevent)
		{
			base.OnDragEnter(drgevent);
			drgevent.Effect = GetDragEffect(drgevent);
		}

		protected override void OnDragOver(DragEventArgs drgevent)
		{
			// clear first, so an effect set by a host DragOver handler can be detected
			drgevent.Effect = DragDropEffects.None;
			base.OnDragOver(drgevent);

			// A host handler has already decided the effect and placed the caret
			// itself, so neither answering here nor moving the caret is wanted
			dragPlacedByHost = drgevent.Effect != DragDropEffects.None;
			if (dragPlacedByHost)
				return;

			drgevent.Effect = GetDragEffect(drgevent);

			// place the caret at the hovered position while dragging over the control
			if (drgevent.Effect != DragDropEffects.None)
				MoveCaretToDragPoint(drgevent);
		}

		protected override void OnDragDrop(DragEventArgs drgevent)
		{
			base.OnDragDrop(drgevent);

			if (isReadOnly || drgevent.Effect == DragDropEffects.None)
				return;

			string text = GetDragText(drgevent);
			if (string.IsNullOrEmpty(text))
				return;

			// moves the caret to the drop point, unless a host handler
			// has already placed it
			if (!dragPlacedByHost)
			{
				MoveCaretToDragPoint(drgevent);
				// do not highlight the replaced text anymore
				ClearSelection();
			}

			Focus();
			HideCompletion();
			HideSignatureHelp();

			document.RecordSnapshot("drop");
			if (hasSelection)
				DeleteSelectedText();

			document.InsertText(document.CaretLine, document.CaretColumn, text);
			document.BreakHistoryGroup();

			TextModified?.Invoke(this, EventArgs.Empty);

			EnsureCaretVisible();
			UpdateScrollBars();
			Invalidate();
		}

		/// <summary>
		/// Picks the drop effect, editable controls move the text on a plain drag
		/// and copy it when Ctrl is held.
		/// </summary>
		private DragDropEffects GetDragEffect(DragEventArgs drgevent)
		{
			if (isReadOnly || drgevent.Data == null)
				return DragDropEffects.None;

			if (!drgevent.Data.GetDataPresent(DataFormats.UnicodeText) && !drgevent.Data.GetDataPresent(DataFormats.Text))
				return DragDropEffects.None;

			// The effect follows the current modifier state: Ctrl copies, and a plain drag moves.
			return (Control.ModifierKeys & Keys.Control) == 0
				? DragDropEffects.Move
				: DragDropEffects.Copy;
		}

		private static string GetDragText(DragEventArgs drgevent)
		{
			if (drgevent.Data == null)
				return null;

			// Unicode text is preferred. Plain text is the fallback.
			if (drgevent.Data.GetDataPresent(DataFormats.UnicodeText))
				return drgevent.Data.GetData(DataFormats.UnicodeText) as string;

			if (drgevent.Data.GetDataPresent(DataFormats.Text))
				return drgevent.Data.GetData(DataFormats.Text) as string;

			return null;
		}

		private void MoveCaretToDragPoint(DragEventArgs drgevent)
		{
			Point clientPoint = PointToClient(new Point(drgevent.X, drgevent.Y));
			HitTest(clientPoint.X, clientPoint.Y, out int line, out int col);

			document.CaretLine = line;
			document.CaretColumn = col;

			Invalidate();
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			Focus();
			HideHover();

			HitTest(e.X, e.Y, out int line, out int col);

			// A right click does not start a drag selection and does not break the history group.
			if (e.Button == MouseButtons.Right)
			{
				// Right click over the selected text keeps the selection so the
				// context menu shows clean (non greyed) Cut / Copy / Delete.
				// Right click anywhere else drops the selection first, then
				// moves the caret to the click point.
				HideCompletion();
				if (!hasSelection || !IsWithinSelection(line, col))
				{
					document.CaretLine = line;
					document.CaretColumn = col;
					ClearSelection();
					UpdateSignatureHelp();
					ResetCaretBlink();
					SelectionChanged?.Invoke(this, EventArgs.Empty);
					Invalidate();
				}
				return;
			}

			document.CaretLine = line;
			document.CaretColumn = col;

			// Exactly two clicks select a word and remember it as the anchor for extending by
			// word. A third click is handled as a single click.
			if (e.Clicks == 2)
			{
				SelectWord(line, col);
				wordAnchorStartLine = selStartLine;
				wordAnchorStartCol = selStartCol;
				wordAnchorEndLine = selEndLine;
				wordAnchorEndCol = selEndCol;
				isSelecting = true;
				selectingByWord = true;
				// Capture keeps mouse moves coming while the drag leaves the control.
				Capture = true;
			}
			else
			{
				ClearSelection();
				selAnchorLine = line;
				selAnchorCol = col;
				isSelecting = true;
				selectingByWord = false;
				Capture = true;
			}

			HideCompletion();
			UpdateSignatureHelp();
			ResetCaretBlink();

			// A click ends a typing run, the next edit is a fresh undo step
			document.BreakHistoryGroup();

			SelectionChanged?.Invoke(this, EventArgs.Empty);
			Invalidate();
		}

		protected override void OnMouseMove(MouseEventArgs e)
		{
			base.OnMouseMove(e);

			// Hover tracking runs before the selection check, so it sees every move. It hides
			// itself while a selection is dragged.
			HandleHoverMouseMove(e);

			if (!isSelecting)
				return;

			HitTest(e.X, e.Y, out int line, out int col);

			if (selectingByWord)
			{
				ExtendSelectionByWord(line, col);
				Invalidate();
				return;
			}

			document.CaretLine = line;
			document.CaretColumn = col;
			UpdateSelection();

			Invalidate();
		}

		#region Hover

		/// <summary>
		/// Tracks the mouse dwell position. A new position hides a shown hover and
		/// restarts the timer - the popup only appears once the symbol under the
		/// cursor has been left alone for the whole dwell interval.
		/// </summary>
		private void HandleHoverMouseMove(MouseEventArgs e)
		{
			// no hover while dragging a selection or while a popup already covers the code
			if (isSelecting
				|| completionWindow.Visible
				|| signatureWindow.Visible)
			{
				HideHover();
				return;
			}

			HitTest(e.X, e.Y, out int line, out int col);
			// The timer restarts only when the line or column under the mouse changes, so small
			// movements inside one character keep the dwell running.
			if (line == hoverLine && col == hoverCol)
				return;

			hoverLine = line;
			hoverCol = col;
			// anchor of the popup is the screen point under the cursor - read before
			// the timer restarts, so the popup does not move with the mouse
			Point clientPoint = new Point(e.X, (Math.Max(0, e.Y) / Math.Max(1, lineHeight) + 1) * lineHeight);
			hoverScreenPoint = PointToScreen(clientPoint);

			HideHover();
			hoverTimer.Start();
		}

		private void HoverTimer_Tick(object sender, System.EventArgs e)
		{
			hoverTimer.Stop();

			// dwell passed - show only when nothing else took over meanwhile
			if (completionWindow.Visible
				|| signatureWindow.Visible)
				return;

			// no hover during IME composition
			if (imeComposing)
				return;

			if (StiSyntaxHighlighter.IsHighlightOnly(highlighter.Language))
				return;

			// a word outside the code part of an expression is not looked up
			if (!IsExpressionCodeAt(hoverLine, hoverCol))
				return;

			if (!TryGetHoverSymbol(hoverLine, hoverCol, out string word, out string qualifier))
				return;

			StiCompletionItem item = completionProvider.ResolveSymbol(word, qualifier);
			if (item == null || string.IsNullOrEmpty(item.Description))
				return;

			EnsureHostFormHooked();
			hoverWindow.ShowDescription(this, hoverScreenPoint, item);
		}

		private void HideHover()
		{
			hoverTimer.Stop();
			hoverWindow?.HidePopup();
		}

		/// <summary>
		/// Reads the word under the mouse and the name it is accessed through.
		/// Declines anything painted as a string, a char, a number or a comment.
		/// </summary>
		private bool TryGetHoverSymbol(int lineIndex, int col, out string word, out string qualifier)
		{
			word = null;
			qualifier = null;

			if (lineIndex < 0 || lineIndex >= document.LineCount)
				return false;

			string line = document.GetLine(lineIndex);
			// The mouse must be on a word character. A column at the line end is outside the text.
			if (col < 0 || col >= line.Length || !IsWordChar(line[col]))
				return false;

			StiTokenType tokenType = GetTokenTypeAt(lineIndex, line, col);
			if (tokenType != StiTokenType.Identifier && tokenType != StiTokenType.Method && tokenType != StiTokenType.Type)
				return false;

			// Grow around the caret cell, GetWordBeforeCaret only looks backward -
			// hovering on the middle of a word has to return the whole word
			int wordStart = col;
			int wordEnd = col;
			while (wordStart > 0 && IsWordChar(line[wordStart - 1]))
				wordStart--;
			while (wordEnd < line.Length && IsWordChar(line[wordEnd]))
				wordEnd++;

			// A word starting with a digit is a number literal and gets no description.
			if (char.IsDigit(line[wordStart]))
				return false;

			word = line.Substring(wordStart, wordEnd - wordStart);

			// The character directly before the word is a '.' - read what the member
			// is accessed through
			if (wordStart > 0 && line[wordStart - 1] == '.')
			{
				int qualifierEnd = wordStart - 1;
				int qualifierStart = qualifierEnd;
				while (qualifierStart > 0 && (IsWordChar(line[qualifierStart - 1]) || line[qualifierStart - 1] == '.'))
					qualifierStart--;

				// An unqualified word reports an empty qualifier, not null.
				qualifier = line.Substring(qualifierStart, qualifierEnd - qualifierStart).Trim('.');
			}
			else
			{
				qualifier = string.Empty;
			}

			return true;
		}

		private StiTokenType GetTokenTypeAt(int lineIndex, string line, int col)
		{
			List<StiSyntaxToken> tokens;
			if (UsesExpressionBraces)
			{
				// a line inside a multiline expression carries the string state
				// of the lines above it - seed the scanner from the preceding lines
				// (same loop as OnPaint) or a wrapped string reads as plain code.
				bool inString = false;
				for (int i = 0; i < lineIndex; i++)
					inString = StiExpressionScanner.Advance(document.GetLine(i), inString);

				tokens = highlighter.TokenizeExpressionLine(line, ref inString);
			}
			else
			{
				bool blockCommentState = false;
				for (int i = 0; i < lineIndex; i++)
					blockCommentState = highlighter.UpdateBlockCommentState(document.GetLine(i), blockCommentState);

				tokens = highlighter.TokenizeLine(line, blockCommentState);
			}

			// The token texts together make up the line, so a running offset maps a column to its
			// token. A column past the last token counts as whitespace.
			int tokenStart = 0;
			foreach (StiSyntaxToken token in tokens)
			{
				int tokenLength = token.Text.Length;
				if (col >= tokenStart && col < tokenStart + tokenLength)
					return token.TokenType;

				tokenStart += tokenLength;
			}

			return StiTokenType.Whitespace;
		}

		#endregion

		protected override void OnMouseUp(MouseEventArgs e)
		{
			base.OnMouseUp(e);
			if (isSelecting)
			{
				bool wasWordMode = selectingByWord;
				isSelecting = false;
				selectingByWord = false;
				Capture = false;
				if (!wasWordMode)
					UpdateSelection();
				SelectionChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Handlers run in the order added: scroll bars first, then the modified flag, then this.
		/// InitCompat adds the control's TextChanged last.
		/// </summary>
		private void Document_TextChanged(object sender, System.EventArgs e)
		{
			// Changing the text (undo/redo or programmatically) makes the
			// captured selection state meaningless - drop any in-flight drag.
			// Without this OnMouseUp may keep firing selection events after
			// replaying an undo snapshot.
			if (!isSelecting)
				return;

			isSelecting = false;
			selectingByWord = false;
			Capture = false;
		}

		protected override void OnKeyDown(KeyEventArgs e)
		{
			HideHover();

			// Route keys into the completion popup first. Without this, typing
			// Enter / Escape / arrow keys while the popup is open goes directly
			// to the editor which inserts the literal character.
			if (completionWindow.Visible && completionWindow.ProcessCompletionKey(e.KeyCode))
			{
				e.Handled = true;
				e.SuppressKeyPress = true;
				return;
			}

			// base raises the host KeyDown handlers. A key they mark Handled is not processed by
			// the editor.
			base.OnKeyDown(e);
			if (e.Handled)
				return;

			switch (e.KeyCode)
			{
				#region Navigation (Up/Down/Left/Right/Home/End/PageUp/PageDown)
				case Keys.Up:
					if (IsSignatureOverloadSwitch(e))
					{
						signatureWindow.PreviousOverload();
						e.Handled = true;
					}
					else
					{
						BeginSelectionIfNeeded(e.Shift);
						MoveCaretByRows(-1);
						FinishCaretMove(e.Shift);
						e.Handled = true;
					}
					break;

				case Keys.Down:
					if (IsSignatureOverloadSwitch(e))
					{
						signatureWindow.NextOverload();
						e.Handled = true;
					}
					else
					{
						BeginSelectionIfNeeded(e.Shift);
						MoveCaretByRows(1);
						FinishCaretMove(e.Shift);
						e.Handled = true;
					}
					break;

				case Keys.Left:
					BeginSelectionIfNeeded(e.Shift);

					if (e.Control)
					{
						MoveCaretWordLeft();
					}
					else
					{
						// At column 0 Left moves to the end of the previous line, and Right at a
						// line end moves to the next line start.
						if (document.CaretColumn > 0)
							document.CaretColumn--;
						else if (document.CaretLine > 0)
						{
							document.CaretLine--;
							document.CaretColumn = document.GetLine(document.CaretLine).Length;
						}
					}

					FinishCaretMove(e.Shift);
					e.Handled = true;
					break;

				case Keys.Right:
					BeginSelectionIfNeeded(e.Shift);

					if (e.Control)
					{
						MoveCaretWordRight();
					}
					else
					{
						string rightLine = document.GetLine(document.CaretLine);
						if (document.CaretColumn < rightLine.Length)
							document.CaretColumn++;
						else if (document.CaretLine < document.LineCount - 1)
						{
							document.CaretLine++;
							document.CaretColumn = 0;
						}
					}

					FinishCaretMove(e.Shift);
					e.Handled = true;
					break;

				case Keys.Home:
					BeginSelectionIfNeeded(e.Shift);

					if (e.Control)
					{
						document.CaretLine = 0;
						document.CaretColumn = 0;
					}
					else
					{
						document.CaretColumn = 0;
					}

					FinishCaretMove(e.Shift);
					e.Handled = true;
					break;

				case Keys.End:
					BeginSelectionIfNeeded(e.Shift);

					if (e.Control)
					{
						document.CaretLine = document.LineCount - 1;
						document.CaretColumn = document.GetLine(document.CaretLine).Length;
					}
					else
					{
						document.CaretColumn = document.GetLine(document.CaretLine).Length;
					}

					FinishCaretMove(e.Shift);
					e.Handled = true;
					break;

				case Keys.PageUp:
					BeginSelectionIfNeeded(e.Shift);

					MoveCaretByRows(-GetVisibleLinesCount());

					FinishCaretMove(e.Shift);
					e.Handled = true;
					break;

				case Keys.PageDown:
					BeginSelectionIfNeeded(e.Shift);

					MoveCaretByRows(GetVisibleLinesCount());

					FinishCaretMove(e.Shift);
					e.Handled = true;
					break;
				#endregion Navigation (Up/Down/Left/Right/Home/End/PageUp/PageDown)

				#region Editing (Backspace/Delete/Enter/Tab)
				case Keys.Back:
					if (!isReadOnly)
					{
						if (hasSelection)
						{
							document.RecordSnapshot("delete-selection");
							DeleteSelectedText();
							document.BreakHistoryGroup();
						}
						else if (e.Control)
						{
							// delete the word before the caret
							document.RecordSnapshot("delete-word-back");
							// Ctrl+Backspace reuses the selection code: the anchor is set at the
							// caret, the caret moves a word left, and the range is deleted. At
							// column 0 this joins the line to the previous one.
							selAnchorLine = document.CaretLine;
							selAnchorCol = document.CaretColumn;
							MoveCaretWordLeft();
							UpdateSelection();
							DeleteSelectedText();
							document.BreakHistoryGroup();
						}
						else
						{
							// Unlike the other branches this leaves the history group open.
							document.RecordSnapshot("delete-back");
							document.DeleteBackward(document.CaretLine, document.CaretColumn);
						}
						EnsureCaretVisible();
						TextModified?.Invoke(this, EventArgs.Empty);
						RefreshCompletionFilter();
					}
					e.Handled = true;
					break;

				case Keys.Delete:
					// Shift+Delete behaves as Cut (Visual Studio style)
					if (e.Shift && !e.Control)
					{
						Cut();
						e.Handled = true;
						e.SuppressKeyPress = true;
						break;
					}
					if (!isReadOnly)
					{
						if (hasSelection)
						{
							document.RecordSnapshot("delete-selection");
							DeleteSelectedText();
							document.BreakHistoryGroup();
						}
						else if (e.Control)
						{
							// delete the word after the caret
							document.RecordSnapshot("delete-word-forward");
							selAnchorLine = document.CaretLine;
							selAnchorCol = document.CaretColumn;
							MoveCaretWordRight();
							UpdateSelection();
							DeleteSelectedText();
							document.BreakHistoryGroup();
						}
						else
						{
							document.RecordSnapshot("delete-forward");
							document.DeleteChar(document.CaretLine, document.CaretColumn);
						}
						TextModified?.Invoke(this, EventArgs.Empty);
						RefreshCompletionFilter();
					}
					e.Handled = true;
					break;

				case Keys.Enter:
					if (!isReadOnly)
					{
						document.RecordSnapshot("newline");
						if (e.Control)
						{
							// Ctrl+Enter opens a line above, and Ctrl+Shift+Enter a line below.
							OpenLine(e.Shift);
						}
						else
						{
							if (hasSelection)
								DeleteSelectedText();
							string indent = GetAutoIndent();
							document.InsertText(document.CaretLine, document.CaretColumn, "\n" + indent);
						}
						document.BreakHistoryGroup();
						EnsureCaretVisible();
						UpdateScrollBars();
						TextModified?.Invoke(this, EventArgs.Empty);
					}
					e.Handled = true;
					break;

				case Keys.Tab:
					if (e.Shift)
					{
						// Shift+Tab: unindent the selected lines, or drop back to
						// the previous indent unit boundary when nothing is selected.
						if (hasSelection)
							ShiftSelectedLines(unindent: true);
						else
							MoveCaretToPreviousIndentStop();

						e.Handled = true;
						e.SuppressKeyPress = true;
					}
					else if (hasSelection && selStartLine != selEndLine)
					{
						// Tab with a multi line selection indents the selected lines
						ShiftSelectedLines(unindent: false);
						e.Handled = true;
						e.SuppressKeyPress = true;
					}
					// A single line selection falls through to OnKeyPress, which
					// replaces it with the inserted character (VS Code style).
					break;
				#endregion Editing (Backspace/Delete/Enter/Tab)

				#region Commands (Ctrl+Space/A/C/X/V/Z/Y/F)
				case Keys.Space:
					if (e.Control)
					{
						ShowCompletion();
						e.Handled = true;
						e.SuppressKeyPress = true;
					}
					break;

				case Keys.A:
					if (e.Control)
					{
						SelectAll();
						e.Handled = true;
						e.SuppressKeyPress = true;
					}
					break;

				case Keys.C:
					if (e.Control && hasSelection)
					{
						Copy();
						e.Handled = true;
						e.SuppressKeyPress = true;
					}
					break;

				case Keys.X:
					if (e.Control && hasSelection && !isReadOnly)
					{
						Cut();
						e.Handled = true;
						e.SuppressKeyPress = true;
					}
					break;

				case Keys.V:
					if (e.Control && !isReadOnly)
					{
						Paste();
						e.Handled = true;
						e.SuppressKeyPress = true;
					}
					break;

				case Keys.Insert:
					// Visual Studio style: Ctrl+Insert copies, Shift+Insert pastes
					if (e.Control && !e.Shift)
					{
						Copy();
						e.Handled = true;
						e.SuppressKeyPress = true;
					}
					else if (e.Shift && !e.Control)
					{
						Paste();
						e.Handled = true;
						e.SuppressKeyPress = true;
					}
					break;

				case Keys.Z:
					if (e.Control && !isReadOnly)
					{
						// Ctrl+Shift+Z is redo as well as Ctrl+Y.
						if (e.Shift)
						{
							if (document.Redo())
								AfterHistoryChange();
						}
						else if (document.Undo())
						{
							AfterHistoryChange();
						}
						e.Handled = true;
						e.SuppressKeyPress = true;
					}
					break;

				case Keys.Y:
					if (e.Control && !isReadOnly)
					{
						if (document.Redo())
							AfterHistoryChange();
						e.Handled = true;
						e.SuppressKeyPress = true;
					}
					break;

				case Keys.F:
					if (e.Control)
					{
						OpenSearchForm(false);
						e.Handled = true;
						e.SuppressKeyPress = true;
					}
					break;

				case Keys.H:
					// Ctrl+H opens the search form with the replace field focused
					if (e.Control && !isReadOnly)
					{
						OpenSearchForm(true);
						e.Handled = true;
						e.SuppressKeyPress = true;
					}
					break;

				case Keys.F3:
					// Works only while a search form exists. After CloseSearchForm it is null and
					// F3 does nothing.
					if (searchForm != null && !string.IsNullOrEmpty(searchForm.SearchText))
					{
						if (e.Shift)
							FindPrevious(searchForm.SearchText, searchForm.MatchCase, searchForm.WholeWord);
						else
							FindNext(searchForm.SearchText, searchForm.MatchCase, searchForm.WholeWord);

						e.Handled = true;
						e.SuppressKeyPress = true;
					}
					break;
				#endregion Commands (Ctrl+Space/A/C/X/V/Z/Y/F)
			}

			// Runs for every key that reaches the switch, including the ones it ignores, so the
			// signature popup follows caret moves and typed characters.
			ResetCaretBlink();
			UpdateSignatureHelp();
			Invalidate();
		}

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			base.OnKeyPress(e);

			if (isReadOnly || e.Handled)
				return;

			// Control characters are ignored except tab. Enter, Backspace and the shortcuts are
			// handled in OnKeyDown.
			if (e.KeyChar < ' ' && e.KeyChar != '\t')
				return;

			string beforeText = document.Text;

			// the history groups typed characters by their kind: spaces, word
			// characters and punctuation
			string nextKind = e.KeyChar == '\t' || e.KeyChar == ' ' ? "type-space"
				: char.IsLetterOrDigit(e.KeyChar) || e.KeyChar == '_' ? "type-word"
				: "type-punct";

			if (e.KeyChar == '.')
				CommitCompletionForDot();

			// Typing a closing auto pair char with an empty selection and the same
			// char already right after the caret only steps the caret over it, the
			// same way the pair was entered
			if (!hasSelection && IsAutoPairCloser(e.KeyChar))
			{
				string line = document.GetLine(document.CaretLine);
				if (document.CaretColumn < line.Length && line[document.CaretColumn] == e.KeyChar)
				{
					document.RecordSnapshot(nextKind);
					document.CaretColumn++;
					document.BreakHistoryGroup();
					EnsureCaretVisible();
					HideCompletion();
					UpdateSignatureHelp();
					Invalidate();
					e.Handled = true;
					return;
				}
			}

			document.RecordSnapshot(nextKind);

			if (hasSelection)
				DeleteSelectedText();

			// A { ( [ or " typed with an empty selection inserts the closing pair
			// and parks the caret between the two, the same way Visual Studio works
			if (TryGetAutoPairCloser(e.KeyChar, out char closer) && !ShouldSkipQuotePairing(e.KeyChar))
			{
				string pair = new string(new[] { e.KeyChar, closer });
				document.InsertText(document.CaretLine, document.CaretColumn, pair);
				document.CaretColumn--;

				EnsureCaretVisible();
				TextModified?.Invoke(this, EventArgs.Empty);
				Invalidate();
				HideCompletion();
				UpdateSignatureHelp();

				e.Handled = true;
				return;
			}

			string insertText = e.KeyChar.ToString();

			// a typed tab is inserted as the editor indent unit
			if (e.KeyChar == '\t')
				insertText = IndentUnit;

			document.InsertText(document.CaretLine, document.CaretColumn, insertText);

			EnsureCaretVisible();
			TextModified?.Invoke(this, EventArgs.Empty);
			Invalidate();

			// '.' after an identifier or method starts member access - show completion
			if (e.KeyChar == '.')
			{
				ShowCompletion();
			}
			else if (completionWindow.Visible)
			{
				// Popup already open: letters, digits, underscore and any keystroke inside
				// a string literal update the filter; any other keystroke closes the popup.
				// Keycode paths (Enter, Escape, Arrow keys, Tab) are already handled by
				// ProcessCompletionKey.
				if (char.IsLetterOrDigit(e.KeyChar) || e.KeyChar == '_' || IsInsideStringAtCaret())
				{
					completionPrefix = document.GetWordBeforeCaret();
					completionWindow.Filter(completionPrefix);
				}
				else
				{
					HideCompletion();
				}
			}
			else if (ShouldTriggerCompletion(e.KeyChar))
			{
				ShowCompletion();
			}

			UpdateSignatureHelp();

			e.Handled = true;
		}

		private static bool IsAutoPairCloser(char c)
		{
			return c == ')' || c == ']' || c == '}' || c == '"' || c == '\'';
		}

		private static bool TryGetAutoPairCloser(char ch, out char closer)
		{
			switch (ch)
			{
				case '{': closer = '}'; return true;
				case '(': closer = ')'; return true;
				case '[': closer = ']'; return true;
				case '"': closer = '"'; return true;
				case '\'': closer = '\''; return true;
			}

			closer = '\0';
			return false;
		}

		private bool ShouldSkipQuotePairing(char ch)
		{
			switch (ch)
			{
				case '"':
				case '\'':
				{
					if (document.CaretColumn <= 0)
						return false;
					string line = document.GetLine(document.CaretLine);
					if (document.CaretColumn > line.Length)
						return false;
					char prev = line[document.CaretColumn - 1];
					// A quote right after a word character is not paired, so typing it's leaves a
					// single apostrophe.
					return IsWordChar(prev);
				}
			}
			return false;
		}

		/// <summary>
		/// Tells the host the editor consumes Tab, Enter and the navigation keys.
		/// Without this ProcessDialogKey -> ProcessTabKey steps the host dialog focus
		/// to the next control.
		/// </summary>
		protected override bool IsInputKey(Keys keyData)
		{
			Keys key = keyData & Keys.KeyCode;

			switch (key)
			{
				case Keys.Tab:
					return AcceptTabs;

				case Keys.Enter:
					return AcceptReturns;

				case Keys.Up:
				case Keys.Down:
				case Keys.Left:
				case Keys.Right:
				case Keys.Home:
				case Keys.End:
				case Keys.PageUp:
				case Keys.PageDown:
					return true;
			}

			return base.IsInputKey(keyData);
		}

		/// <summary>
		/// Lets printable characters through every dialog level. The host dialog's
		/// default (Return) button or a button mnemonic would otherwise consume a
		/// keystroke before the control sees it.
		/// </summary>
		protected override bool IsInputChar(char charCode)
		{
			if (charCode >= ' ')
				return true;

			return base.IsInputChar(charCode);
		}

		/// <summary>
		/// Claims character mnemonics for the focused editor so the host dialog's
		/// mnemonic search does not consume a keystroke before the control sees it.
		/// </summary>
		protected override bool ProcessDialogChar(char charCode)
		{
			if (Focused && charCode >= ' ')
				return true;

			return base.ProcessDialogChar(charCode);
		}

		/// <summary>
		/// Lets the visible popups handle nav and selection keys before the dialog
		/// key pipeline or the default command keys get a chance to steal them.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
		{
			// Keys are offered to the completion popup before dialog processing, where Enter,
			// Escape or Tab could trigger a default button or move the focus.
			if (completionWindow != null && completionWindow.Visible)
			{
				Keys key = keyData & Keys.KeyCode;
				switch (key)
				{
					case Keys.Tab:
					case Keys.Enter:
					case Keys.Escape:
					case Keys.Up:
					case Keys.Down:
					case Keys.PageUp:
					case Keys.PageDown:
					case Keys.Home:
					case Keys.End:
						if (completionWindow.ProcessCompletionKey(key))
							return true;
						break;
				}
			}

			// Masking with 0xFFFF removes the modifier bits, so Escape with any modifier closes
			// the signature popup. It is handled here only when the completion popup is not open,
			// which gets Escape first.
			if (((int)keyData & 0xFFFF) == (int)Keys.Escape
				&& signatureWindow != null && signatureWindow.Visible
				&& (completionWindow == null || !completionWindow.Visible))
			{
				HideSignatureHelp();
				return true;
			}

			return base.ProcessCmdKey(ref msg, keyData);
		}

		#endregion Input

		#region Mouse Wheel

		protected override void OnMouseWheel(MouseEventArgs e)
		{
			base.OnMouseWheel(e);

			// scroll the content directly by three rows per notch
			int delta = e.Delta > 0 ? -3 : 3;
			int maxScroll = Math.Max(0, VisualRowCount() - 1);
			scrollOffsetY = Math.Max(0, Math.Min(maxScroll, scrollOffsetY + delta));
			vScrollBar.Value = Math.Min(scrollOffsetY, vScrollBar.Maximum);
			Invalidate();
		}

		#endregion Mouse Wheel

		#region Drawing Helpers

		private void DrawLineNumber(Graphics g, int lineIndex, int y)
		{
			if (!showLineNumbers)
				return;

			string number = (lineIndex + 1).ToString();
			// Stay inside the gutter cell so the digits keep off the separator line
			var cellRect = new Rectangle(0, y, LineNumberWidth - LeftPadding, lineHeight);
			using (var numBrush = new SolidBrush(StiUX.InputForegroundHint))
			{
				var sf = new StringFormat
				{
					Alignment = StringAlignment.Far,
					LineAlignment = StringAlignment.Center
				};
				g.DrawString(number, codeFont, numBrush, cellRect, sf);
			}
			using (Pen separatorPen = new Pen(StiUX.Separator))
			{
				g.DrawLine(separatorPen, LineNumberWidth - 1, y, LineNumberWidth - 1, y + lineHeight);
			}
		}

		/// <summary>
		/// col and endCol are zero based columns within the logical line, endCol exclusive.
		/// A token is drawn into whatever cells of its characters fall inside the range,
		/// in word wrap mode each visual row calls this separately with its own range.
		/// A tab takes one column in the line text.
		/// </summary>
		private void DrawTokenRange(Graphics g, List<StiSyntaxToken> tokens, int startCol, int endCol, int y)
		{
			int gutter = LineNumberWidth + LeftPadding;
			int rightLimit = ClientSize.Width - rightPadding;
			int charCol = 0;
			int cellCol = 0;
			foreach (StiSyntaxToken token in tokens)
			{
				string ttext = token.Text;
				int tokenLength = ttext.Length;

				// Tokens are walked from column 0 even for later rows, so charCol counts from the
				// line start. cellCol grows only from startCol, which makes x relative to the row
				// start.
				for (int k = 0; k < tokenLength; k++)
				{
					char ch = ttext[k];
					int thisCharCol = charCol;
					charCol++;

					if (thisCharCol < startCol)
						continue;
					if (thisCharCol >= endCol)
						return;

					int cells = CellCountOf(ch);
					int xPos = gutter + (cellCol - scrollOffsetX) * charWidth;
					cellCol += cells;

					// Whitespace is not drawn, but it has already used its cells, so the
					// characters after it stay on the grid.
					if (token.TokenType == StiTokenType.Whitespace || ch == ' ' || ch == '\t')
						continue;
					// fully outside the visible text area horizontally, and always cut at
					// the right side so the glyph tail does not spill under the scroll bar
					if (xPos + cells * charWidth < gutter || xPos > rightLimit)
						continue;

					// A wide glyph is drawn centered inside its cell pair, so it never
					// overlaps a narrow symbol on its left or right
					int drawX = xPos;
					// The glyph is centred in its two cells. With a cell width of 8 and a measured
					// glyph of 12, it is drawn 2 px into the 16 px slot.
					if (cells == 2)
						drawX += (cells * charWidth - GetWideGlyphWidth(ch)) / 2;

					// Each character is drawn on its own at its grid position, so the columns stay
					// aligned with the caret and hit test maths.
					TextRenderer.DrawText(g, ch.ToString(), codeFont,
						new Point(drawX, y), token.Color, CodeTextFlags);
				}
			}
		}

		private void DrawCaret(Graphics g)
		{
			Point caretPos = GetCaretScreenPosition();
			using (var caretBrush = new SolidBrush(StiUX.Foreground))
			{
				g.FillRectangle(caretBrush, caretPos.X, caretPos.Y, CaretWidth, lineHeight);
			}
		}

		private void ResetCaretBlink()
		{
			// Restarts the timer so the caret stays visible for a full interval after input
			// instead of blinking off at once.
			caretVisible = true;
			caretTimer.Stop();
			caretTimer.Start();
		}

		#endregion Drawing Helpers

		#region Selection Helpers

		private void ClearSelection()
		{
			hasSelection = false;
			selStartLine = selEndLine = selStartCol = selEndCol = 0;
		}

		// Returns true when the given position lies inside the active selection range
		private bool IsWithinSelection(int line, int col)
		{
			if (!hasSelection)
				return false;

			// Both ends are inclusive, so a right click exactly at a selection edge keeps the
			// selection.
			bool afterStart = line > selStartLine || (line == selStartLine && col >= selStartCol);
			bool beforeEnd = line < selEndLine || (line == selEndLine && col <= selEndCol);

			return afterStart && beforeEnd;
		}

		private void UpdateSelection()
		{
			int anchorLine = selAnchorLine;
			int anchorCol = selAnchorCol;
			int caretLine = document.CaretLine;
			int caretCol = document.CaretColumn;

			if (anchorLine < caretLine || (anchorLine == caretLine && anchorCol < caretCol))
			{
				selStartLine = anchorLine;
				selStartCol = anchorCol;
				selEndLine = caretLine;
				selEndCol = caretCol;
			}
			else
			{
				selStartLine = caretLine;
				selStartCol = caretCol;
				selEndLine = anchorLine;
				selEndCol = anchorCol;
			}

			// Start and end are ordered so start comes first. Equal positions mean no selection.
			hasSelection = (selStartLine != selEndLine || selStartCol != selEndCol);
		}

		private void DeleteSelectedText()
		{
			if (!hasSelection)
				return;

			document.CaretLine = selStartLine;
			document.CaretColumn = selStartCol;

			// These offsets index document.Text only while its lines are joined by a two-character
			// separator, because GetAbsoluteOffset counts two characters per break.
			int absoluteStart = GetAbsoluteOffset(selStartLine, selStartCol);
			int absoluteEnd = GetAbsoluteOffset(selEndLine, selEndCol);

			string text = document.Text;
			document.Text = text.Remove(absoluteStart, absoluteEnd - absoluteStart);

			// The caret is set again after the text is replaced, so it ends at the start of the
			// removed range wherever reloading the text left it.
			document.CaretLine = selStartLine;
			document.CaretColumn = selStartCol;

			ClearSelection();
		}

		/// <summary>
		/// Counts every earlier line as its length plus two, the same CR LF rule as
		/// OffsetToPosition. For lines "ab" and "cde", position (1, 2) gives 2 + 2 + 2 = 6. The
		/// column is added without clamping, so a column past the line end gives an offset past
		/// that line.
		/// </summary>
		private int GetAbsoluteOffset(int line, int col)
		{
			int positionCount = 0;

			for (int i = 0; i < line && i < document.LineCount; i++)
			{
				positionCount += document.GetLine(i).Length + 2;
			}

			positionCount += col;

			return positionCount;
		}

		public string GetSelectedText()
		{
			if (!hasSelection)
				return string.Empty;

			int absoluteStart = GetAbsoluteOffset(selStartLine, selStartCol);
			int absoluteEnd = GetAbsoluteOffset(selEndLine, selEndCol);
			string text = document.Text;

			if (absoluteStart >= text.Length)
				return string.Empty;

			if (absoluteEnd > text.Length)
				absoluteEnd = text.Length;

			return text.Substring(absoluteStart, absoluteEnd - absoluteStart);
		}

		#endregion Selection Helpers

		public void Copy()
		{
			if (!hasSelection)
				return;

			// The hasSelection guard keeps an empty string away from Clipboard.SetText, which
			// rejects it.
			Clipboard.SetText(GetSelectedText());
		}

		public void Cut()
		{
			if (isReadOnly || !hasSelection)
				return;

			document.RecordSnapshot("cut");
			Clipboard.SetText(GetSelectedText());
			DeleteSelectedText();
			document.BreakHistoryGroup();
			EnsureCaretVisible();
			UpdateScrollBars();
			TextModified?.Invoke(this, EventArgs.Empty);
			Invalidate();
		}

		public void Paste()
		{
			if (isReadOnly || !Clipboard.ContainsText())
				return;

			InsertText(Clipboard.GetText());
		}

		public void InsertText(string text)
		{
			if (isReadOnly || string.IsNullOrEmpty(text))
				return;

			document.RecordSnapshot("paste");

			if (hasSelection)
				DeleteSelectedText();

			document.InsertText(document.CaretLine, document.CaretColumn, text);
			document.BreakHistoryGroup();
			EnsureCaretVisible();
			UpdateScrollBars();
			TextModified?.Invoke(this, EventArgs.Empty);
			Invalidate();
		}

		public void SelectAll()
		{
			if (document.LineCount == 0)
				return;

			selAnchorLine = 0;
			selAnchorCol = 0;
			int lastLine = document.LineCount - 1;
			document.CaretLine = lastLine;
			document.CaretColumn = document.GetLine(lastLine).Length;
			UpdateSelection();
			Invalidate();
		}

		public void SetCaret(int line, int col)
		{
			if (document.LineCount == 0)
				return;

			// The line and column are clamped into the document, so out-of-range input lands at
			// the nearest valid position.
			line = Math.Max(0, Math.Min(line, document.LineCount - 1));
			col = Math.Max(0, Math.Min(col, document.GetLine(line).Length));
			document.CaretLine = line;
			document.CaretColumn = col;
			ClearSelection();
			EnsureCaretVisible();
			Invalidate();
		}

		public void MoveCaretToEnd()
		{
			if (document.LineCount == 0)
				return;

			int lastLine = document.LineCount - 1;
			SetCaret(lastLine, document.GetLine(lastLine).Length);
		}

		#region Selection by word

		private void SelectWord(int line, int col)
		{
			string text = document.GetLine(line);
			if (string.IsNullOrEmpty(text) || col >= text.Length)
			{
				selAnchorLine = selStartLine = selEndLine = line;
				selAnchorCol = selStartCol = selEndCol = col;
				hasSelection = false;
				return;
			}

			int start = col;
			int end = col;

			while (start > 0 && IsWordChar(text[start - 1]))
				start--;

			while (end < text.Length && IsWordChar(text[end]))
				end++;

			selAnchorLine = line;
			selAnchorCol = start;
			selStartLine = line;
			selStartCol = start;
			selEndLine = line;
			selEndCol = end;
			// On a non-word character start equals end and no selection is left, but the caret
			// still moves.
			hasSelection = (start != end);

			document.CaretLine = line;
			document.CaretColumn = end;
		}

		private static bool IsWordChar(char c)
		{
			return char.IsLetterOrDigit(c) || c == '_';
		}

		private void GetWordBounds(int line, int col, out int wordStart, out int wordEnd)
		{
			string text = document.GetLine(line);
			if (string.IsNullOrEmpty(text))
			{
				wordStart = wordEnd = 0;
				return;
			}

			if (col >= text.Length)
			{
				wordStart = wordEnd = text.Length;
				return;
			}

			if (col < 0)
				col = 0;

			// clicked on a non word character - use the cursor position only
			if (!IsWordChar(text[col]))
			{
				// On a non-word character both bounds are the column itself, so the selection edge
				// follows the mouse exactly.
				wordStart = wordEnd = col;
				return;
			}

			wordStart = col;
			wordEnd = col + 1;

			while (wordStart > 0 && IsWordChar(text[wordStart - 1]))
				wordStart--;

			while (wordEnd < text.Length && IsWordChar(text[wordEnd]))
				wordEnd++;
		}

		private void ExtendSelectionByWord(int line, int col)
		{
			GetWordBounds(line, col, out int newWordStart, out int newWordEnd);

			bool draggingBackward = IsPositionBefore(line, col, wordAnchorStartLine, wordAnchorStartCol);
			bool draggingForward = IsPositionAfter(line, col, wordAnchorEndLine, wordAnchorEndCol);

			// Dragging before the anchor word selects from the start of the word under the mouse
			// to the anchor's end. Dragging after it selects from the anchor's start to the end of
			// that word. Inside the anchor word the anchor alone stays selected.
			if (draggingBackward)
			{
				selStartLine = line;
				selStartCol = newWordStart;
				selEndLine = wordAnchorEndLine;
				selEndCol = wordAnchorEndCol;
				document.CaretLine = selStartLine;
				document.CaretColumn = selStartCol;
			}
			else if (draggingForward)
			{
				selStartLine = wordAnchorStartLine;
				selStartCol = wordAnchorStartCol;
				selEndLine = line;
				selEndCol = newWordEnd;
				document.CaretLine = selEndLine;
				document.CaretColumn = selEndCol;
			}
			else
			{
				selStartLine = wordAnchorStartLine;
				selStartCol = wordAnchorStartCol;
				selEndLine = wordAnchorEndLine;
				selEndCol = wordAnchorEndCol;
				document.CaretLine = selEndLine;
				document.CaretColumn = selEndCol;
			}

			hasSelection = (selStartLine != selEndLine || selStartCol != selEndCol);
		}

		private static bool IsPositionBefore(int aLine, int aCol, int bLine, int bCol)
		{
			if (aLine < bLine) return true;
			if (aLine > bLine) return false;
			return aCol < bCol;
		}

		private static bool IsPositionAfter(int aLine, int aCol, int bLine, int bCol)
		{
			if (aLine > bLine) return true;
			if (aLine < bLine) return false;
			return aCol > bCol;
		}

		#endregion Selection by word

		#region Selection Drawing

		/// <summary>
		/// Highlights the selected part of one visual row. rowStartCol and rowEndCol
		/// are zero based columns within the logical line, rowEndCol exclusive.
		/// A row which does not extend to the end of its line also paints the line
		/// break area past the last character, the way a selected newline shows.
		/// </summary>
		private void DrawSelectionRow(Graphics g, int lineIndex, int rowStartCol, int rowEndCol, bool lastRow, int y)
		{
			if (!hasSelection)
				return;
			if (lineIndex < selStartLine || lineIndex > selEndLine)
				return;

			string text = document.GetLine(lineIndex);
			int lineLength = text.Length;

			int selStart = (lineIndex == selStartLine) ? selStartCol : 0;
			int selEnd = (lineIndex == selEndLine) ? selEndCol : lineLength;

			if (selStart > lineLength)
				selStart = lineLength;
			if (selEnd > lineLength)
				selEnd = lineLength;

			// an empty selection on an empty line still shows the line break highlight
			if (lastRow && selStart == selEnd && lineIndex != selEndLine)
				selEnd = lineLength + 1;

			int visibleStart = Math.Max(selStart, rowStartCol);
			// The last row extends to the selection end. Earlier rows stop at their own end
			// column.
			int visibleEnd = Math.Min(selEnd, lastRow ? int.MaxValue : rowEndCol);
			if (visibleEnd <= visibleStart)
				return;

			int x1 = LineNumberWidth + LeftPadding + (CellsBetween(text, rowStartCol, visibleStart) - scrollOffsetX) * charWidth;
			int x2 = LineNumberWidth + LeftPadding + (CellsBetween(text, rowStartCol, visibleEnd) - scrollOffsetX) * charWidth;

			int contentRight = ClientSize.Width - rightPadding;

			if (x2 > contentRight)
				x2 = contentRight;
			if (x2 <= x1)
				return;

			Color baseColor = StiUX.ItemSelection;
			// The selection colour with alpha 140 of 255. The text is painted after it.
			Color highlightColor = Color.FromArgb(140, baseColor.R, baseColor.G, baseColor.B);

			using (var highlightBrush = new SolidBrush(highlightColor))
			{
				g.FillRectangle(highlightBrush, x1, y, x2 - x1, lineHeight);
			}
		}

		#endregion Selection Drawing

		#region Completion Helpers

		private void CommitCompletionForDot()
		{
			if (completionWindow == null)
				return;
			if (!completionWindow.Visible)
				return;

			StiCompletionItem selected = completionWindow.SelectedItem;
			if (selected == null)
				return;
			if (selected.IsSnippet)
				return;
			if (selected.Kind == StiCompletionItemKind.Keyword)
				return;

			// Only commit if the selected item starts with the prefix typed so far,
			// compared case-insensitively.
			string prefix = document.GetWordBeforeCaret();
			if (string.IsNullOrEmpty(prefix))
				return;

			// The typed prefix must begin the display text, ignoring case. "da" commits
			// "DataSources" but not "UpdateData".
			if (selected.DisplayText.IndexOf(prefix, StringComparison.OrdinalIgnoreCase) != 0)
				return;

			completionWindow.CommitSelected();
		}

		private void CompletionWindow_ItemSelected(object sender, StiCompletionItemEventArgs e)
		{
			if (e.Item == null)
				return;

			if (isReadOnly)
				return;

			// Replaces the word before the caret on the current line with the item's insert text.
			// The caret ends after the inserted text unless a snippet placeholder is selected.
			document.RecordSnapshot("autocomplete");

			string wordBeforeCaret = document.GetWordBeforeCaret();
			int caretCol = document.CaretColumn;
			int lineStartCol = caretCol - wordBeforeCaret.Length;
			string lineText = document.GetLine(document.CaretLine);

			string insertText = e.Item.InsertText ?? string.Empty;
			string updatedLine = lineText.Substring(0, lineStartCol) + insertText + lineText.Substring(caretCol);
			document.SetLine(document.CaretLine, updatedLine);

			document.CaretColumn = lineStartCol + insertText.Length;

			// A snippet that has a placeholder leaves the first one selected,
			// so typing replaces it as the user expects
			SelectSnippetPlaceholder(e.Item, lineStartCol);

			document.BreakHistoryGroup();

			TextModified?.Invoke(this, EventArgs.Empty);
			EnsureCaretVisible();
			Invalidate();
			Focus();
		}

		/// <summary>
		/// Selects the first snippet placeholder so it is replaced by the next typed character.
		/// </summary>
		private void SelectSnippetPlaceholder(StiCompletionItem item, int insertStartCol)
		{
			if (item == null || !item.IsSnippet || string.IsNullOrEmpty(item.InsertText))
				return;

			// "IDENT" is the marker for the placeholder. Only its first occurrence is selected,
			// and its offset is counted from where the insert text starts on the caret line.
			int placeholderOffset = item.InsertText.IndexOf("IDENT", StringComparison.Ordinal);
			if (placeholderOffset < 0)
				return;

			int line = document.CaretLine;
			int startCol = insertStartCol + placeholderOffset;
			int endCol = startCol + "IDENT".Length;

			selAnchorLine = line;
			selAnchorCol = startCol;
			selStartLine = line;
			selStartCol = startCol;
			selEndLine = line;
			selEndCol = endCol;
			hasSelection = true;

			document.CaretColumn = endCol;
			SelectionChanged?.Invoke(this, EventArgs.Empty);
		}

		#endregion Completion Helpers

		/// <summary>
		/// Refreshes the editor surface colors, the syntax highlighter palette
		/// and the scroll bars.
		/// </summary>
		public void ApplyTheme()
		{
			BackColor = StiUX.InputBackground;
			ForeColor = StiUX.InputForeground;

			// highlighter may not exist yet while the constructor runs
			highlighter?.ApplyTheme();

			// repaint the scroll bars with the current colors
			vScrollBar?.InvalidateCore();
			hScrollBar?.InvalidateCore();
			Invalidate();
		}

		/// <summary>
		/// Refreshes the editor and the popups it owns after a theme switch.
		/// </summary>
		public void RefreshThemeColors()
		{
			ApplyTheme();
			completionWindow?.ApplyTheme();
			signatureWindow?.Invalidate();
			hoverWindow?.Invalidate();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (completionDismissFilter != null)
				{
					// Removes the thread-wide filter added in the constructor.
					Application.RemoveMessageFilter(completionDismissFilter);
					completionDismissFilter = null;
				}

				// release the host form subscription
				SubscribeHostForm(null);

				caretTimer?.Dispose();
				hoverTimer?.Dispose();
				codeFont?.Dispose();
				completionWindow?.Dispose();
				signatureWindow?.Dispose();
				hoverWindow?.Dispose();
				DisposeDefaultContextMenu();

				if (searchForm != null && !searchForm.IsDisposed)
				{
					searchForm.Dispose();
					searchForm = null;
				}
			}
			base.Dispose(disposing);
		}

		#region Win32 mouse / IME messages

		protected override void WndProc(ref Message m)
		{
			switch (m.Msg)
			{
				case 0x0007: // WM_SETFOCUS
					// base runs first so the normal focus handling is done before IME is enabled
					// on the handle.
					base.WndProc(ref m);
					// enable IME input for the editor window
					StiImeInterop.EnableForWindow(Handle);
					break;

				case 0x010D: // WM_IME_STARTCOMPOSITION
					// While this flag is set, ShowCompletion, UpdateSignatureHelp and the hover
					// tick do nothing, so preedit text cannot open popups.
					imeComposing = true;
					// preedit characters must not trigger completion popups
					HideCompletion();
					HideSignatureHelp();
					HideHover();
					UpdateImeWindowPosition();
					base.WndProc(ref m);
					break;

				case 0x010F: // WM_IME_COMPOSITION
					// the committed result string is inserted here, otherwise the
					// composition window follows the caret
					if ((m.LParam.ToInt64() & 0x800) != 0) // GCS_RESULTSTR
						InsertImeText(StiImeInterop.GetResultString(Handle));
					else
					{
						UpdateImeWindowPosition();
						base.WndProc(ref m);
					}
					break;

				case 0x010E: // WM_IME_ENDCOMPOSITION
					imeComposing = false;
					base.WndProc(ref m);
					break;

				case 0x0286: // WM_IME_CHAR
					// single committed characters
					InsertImeText(((char)m.WParam.ToInt32()).ToString());
					break;

				default:
					base.WndProc(ref m);
					break;
			}
		}

		private void UpdateImeWindowPosition()
		{
			if (!IsHandleCreated)
				return;

			// place the composition window at the caret cell
			StiImeInterop.SetWindowPosition(Handle, GetCaretScreenPosition(), lineHeight);
		}

		private void InsertImeText(string text)
		{
			if (isReadOnly || string.IsNullOrEmpty(text))
				return;

			// Each committed IME string is its own undo step.
			document.RecordSnapshot("ime");

			if (hasSelection)
				DeleteSelectedText();

			document.InsertText(document.CaretLine, document.CaretColumn, text);
			document.BreakHistoryGroup();

			EnsureCaretVisible();
			UpdateScrollBars();
			TextModified?.Invoke(this, EventArgs.Empty);
			Invalidate();
		}

		#endregion Win32 mouse / IME messages

		#endregion Methods

		private struct CallContext
		{
			/// <summary>
			/// A default value means no call was found, and InCall stays false.
			/// </summary>
			public bool InCall;
			public string MethodName;
			public string Qualifier;
			public bool IsConstructor;
			public int ActiveParameter;
			public int OpenParenColumn;
		}
	}
}
