/*
 * Runs a modal-style window for editing one report expression as text, with an optional data
 * dictionary tree beside it and optional sample buttons built from hints. The constructor stores
 * the input text, builds the dictionary from the report and locks the designer's panels. The
 * Loaded handler moves the text into the editor. Double-click or drag from the dictionary inserts
 * generated text at the caret. OK copies the unpacked editor text to TextValue and closes with
 * ResDialogResult true, and the switch button closes with SwitchToBlocks true. The Closed handler
 * undoes the subscriptions, unlocks the designer and saves the window state.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Designer;
using ObtaFen.Dictionary;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Editor.Wpf;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Help;

namespace ObtaFen.Editors
{
	public sealed partial class StiTextEditorWindow : StiWindow
	{
		#region Properties
		/// <summary>
		/// Holds the starting text from Loaded onward and is replaced by the editor content only in
		/// ButtonOK_Click, so Cancel or Escape leave it unchanged.
		/// </summary>
		public string TextValue { get; private set; } = string.Empty;

		/// <summary>
		/// Set to true only by the switch button just before it closes the window, so callers read
		/// it after the window has closed.
		/// </summary>
		public bool SwitchToBlocks { get; set; }

		/// <summary>
		/// The editor holds the packed form of the expression while this property exposes the
		/// unpacked form, but only when a report exists and packing is allowed; otherwise text
		/// passes through both ways unchanged.
		/// </summary>
		private string CodeEditorText
		{
			get
			{
				var text = expressionControl.Editor.Text;
				if (report == null || !allowPackExpression)
					return text;

				return StiExpressionPacker.UnPackExpression(text, report, true);
			}
			set
			{
                expressionControl.Editor.Text =
                    report != null && allowPackExpression ? StiExpressionPacker.PackExpression(value, report.Designer, true) : value;
            }
		}

		/// <summary>
		/// Assigning this also closes the window, so setting it ends the dialog.
		/// </summary>
		public bool ResDialogResult
		{
			get
			{
				return this.resDialogResult;
			}
			set
			{
				this.resDialogResult = value;
				Close();
			}
		}
        #endregion

        #region Fields
        /// <summary>
        /// Returned by Lock in the constructor and handed back to Unlock on close; the two calls
        /// must stay paired.
        /// </summary>
        private StiPanelsState windowState;

        private StiDesignerControl designerControl;

        private StiReport report;

        private bool allowPackExpression;

        /// <summary>
        /// Holds the input text only from the constructor until Loaded, which sets it to null after
        /// use.
        /// </summary>
        private string text;

        private StiCodeEditorMode editorMode;

        /// <summary>
        /// Mouse-down position and tree item, saved so that PreviewMouseMove can measure drag
        /// distance and know what is being dragged.
        /// </summary>
        private Point dictionaryMouseDownPoint;

        private StiTreeViewItem? dictionaryDragItem;

        private bool resDialogResult;
		#endregion

		#region Methods
		public void Localize()
		{
			Title = StiLocalization.Get("FormSystemTextEditor", "pageExpression");

            // Removes the access-key marker from the localized captions.
            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            // Puts "Blockly" into the localized "switch to" template.
            buttonSwitchToBlocks.Content = string.Format(StiLocalization.Get("Buttons", "SwitchTo"), "Blockly");

            expressionControl.Localize();
		}

        public void HideSwitchToBlockly()
        {
            this.buttonSwitchToBlocks.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Trims whitespace, then drops one trailing comma; for example " Sum, " becomes "Sum".
        /// </summary>
        private static string RemoveCommaAtEnd(string text)
        {
            text = text.Trim();
            if (text.EndsWith(","))
                text = text.Substring(0, text.Length - 1);
            return text;
        }
        #endregion

        #region Constructors
        public StiTextEditorWindow(StiDesignerControl designerControl, StiReport report, string text, StiCodeEditorMode editorMode, bool allowPackExpression = true, string[] hints = null)
        {
            // After InitializeComponent, the design-mode return lets the visual designer show the
            // layout without a report or designer control.
            InitializeComponent();

            // If in design-time mode then return immediately
            if (DesignerProperties.GetIsInDesignMode(this)) return;

            Icon = StiDesignerIconHelper.Get();
            this.HelpUrl = StiHelpProvider.Report.Expressions;
            this.Name = StiWindowHelper.GetName(this);

            // 600 by 400 is the default size used when no saved window state applies; the same
            // size is passed when saving on close.
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(600, 400), true);

            this.designerControl = designerControl;
            this.report = report;
            this.text = text;
            this.editorMode = editorMode;
            this.allowPackExpression = allowPackExpression;

            // Every hint but the last is shown with a trailing comma, so ["A","B"] gives buttons
            // "A," and "B". A click replaces the whole editor text with the label minus that
            // comma, through the packing setter. An empty array adds no buttons but keeps the
            // panel visible.
            if (hints == null)
                this.panelSamples.Visibility = Visibility.Collapsed;
            else
            {
                int index = 0;
                foreach (string item in hints)
                {
                    string itemText = item;
                    if (index != hints.Length - 1)
                        itemText += ",";

                    StiSampleLabelButton labelSample = new()
                    {
                        Content = itemText,
                        Margin = new Thickness(0, 0, 4, 0)
                    };

                    labelSample.Click += (sender, e) =>
                    {
                        CodeEditorText = RemoveCommaAtEnd((sender as StiSampleLabelButton)?.Content as string);
                    };

                    panelSamples.Children.Add(labelSample);

                    index++;
                }
            }

            // Locks the designer with the dictionary panel selected while this window is open;
            // This_Closed releases it with the returned state.
            windowState = this.designerControl.Lock(false, true, StiLockPanelsState.Dictionary, StiLockSelectedPanel.Dictionary, false, true);

            // Build the data tree
            this.expressionControl.Report = report;
            this.dictionaryControl.Designer = designerControl;
            this.dictionaryControl.Build(report, false);
            this.dictionaryControl.PreviewMouseDoubleClick += DictionaryControl_PreviewMouseDoubleClick;
            this.dictionaryControl.PreviewMouseLeftButtonDown += DictionaryControl_PreviewMouseLeftButtonDown;
            this.dictionaryControl.PreviewMouseMove += DictionaryControl_PreviewMouseMove;

            // Drag & drop
            this.expressionControl.Editor.AllowDrop = true;
            this.expressionControl.Editor.Drop += Editor_Drop;

            // The dictionary column is shown only when the ShowDictionary flag is set in
            // editorMode.
            if ((editorMode & StiCodeEditorMode.ShowDictionary) == 0)
                HideDictionary();

            Localize();

            Loaded += This_Loaded;
            Closed += This_Closed;
        }
        #endregion

        #region Controls event handlers
        private void HideDictionary()
        {
            this.gridSplitterDictionary.Visibility = Visibility.Collapsed;
            this.dictionaryControl.Visibility = Visibility.Collapsed;
            this.columnDictionary.Width = new GridLength(0);
        }

        /// <summary>
        /// Replaces the current selection, or inserts at the caret when the selection is empty,
        /// then puts the caret after the new text: a selection at 5 of length 3 replaced by "abcd"
        /// leaves the caret at 9.
        /// </summary>
        private void InsertTextToExpressionEditor(string text)
        {
            var expr = expressionControl.Editor;
            var startOffset = expr.SelectionStart;
            var length = expr.SelectionLength;

            expr.Document.Replace(startOffset, length, text);
            expr.Select(startOffset + text.Length, 0);
            expr.Focus();
        }
        
        /// <summary>
        /// Walks up the visual tree from the hit element to the nearest enclosing StiTreeViewItem,
        /// returning null when the start is null or no such item is found.
        /// </summary>
        private static StiTreeViewItem? GetTreeViewItem(DependencyObject item)
        {
            for (; item != null; item = VisualTreeHelper.GetParent(item))
            {
                if (item is StiTreeViewItem sti)
                    return sti;
            }
            return null;
        }
        #endregion

        #region Event handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes first so the setup runs only once.
            this.Loaded -= This_Loaded;
			// The editor gets the text before TextValue is set to it, so a cancelled dialog
			// returns the original text.
			CodeEditorText = this.text;
            TextValue = this.text;
			this.text = null;
			expressionControl.OnOpened(editorMode);
			expressionControl.Editor.Focus();
		}

		/// <summary>
		/// Escape closes without assigning ResDialogResult, so it stays false.
		/// </summary>
		private void This_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Escape)
			{
				e.Handled = true;
				Close();
			}
		}

		/// <summary>
		/// Reverses the constructor's subscriptions and lock.
		/// </summary>
		private void This_Closed(object sender, EventArgs e)
		{
            this.dictionaryControl.PreviewMouseDoubleClick -= DictionaryControl_PreviewMouseDoubleClick;
            this.dictionaryControl.PreviewMouseLeftButtonDown -= DictionaryControl_PreviewMouseLeftButtonDown;
            this.dictionaryControl.PreviewMouseMove -= DictionaryControl_PreviewMouseMove;
            expressionControl.Editor.Drop -= Editor_Drop;
            expressionControl.OnClosed();
            this.designerControl.Unlock(windowState);
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(600, 400));
        }

        /// <summary>
        /// Asks for confirmation only when the editor has content; an empty editor switches at
        /// once, and Cancel in the message box keeps the window open.
        /// </summary>
        private void ButtonSwitchToBlocks_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;

            if (!string.IsNullOrEmpty(CodeEditorText))
            {
                var result = StiMessageBox.Show(this, StiLocalization.Get("Messages", "SwitchingBetweenModes"),
                    StiOptions.Designer.GetDesignerTitle(), MessageBoxButton.OKCancel);

                if (result == MessageBoxResult.Cancel)
                    return;
            }

            SwitchToBlocks = true;

            Close();
        }
        
        /// <summary>
        /// Marks the report modified even when the text is unchanged. TextValue must be read before
        /// ResDialogResult is set, because that setter closes the window.
        /// </summary>
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            if (designerControl.Report != null)
                designerControl.Report.IsModified = true;

            TextValue = CodeEditorText;
            ResDialogResult = true;
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            Close();
        }

        /// <summary>
        /// Marks the event handled only when text was inserted, so other double-clicks keep their
        /// normal tree behavior.
        /// </summary>
        private void DictionaryControl_PreviewMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            var treeViewItem = GetTreeViewItem(e.OriginalSource as DependencyObject);
            if (treeViewItem == null)
                return;

            var text = StiCodeEditor.GetTextFromDictionaryTree(report, treeViewItem, editorMode);
            if (string.IsNullOrEmpty(text))
                return;

            InsertTextToExpressionEditor(text);
            e.Handled = true;
        }

        private void DictionaryControl_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            dictionaryMouseDownPoint = e.GetPosition(this.dictionaryControl);
            dictionaryDragItem = GetTreeViewItem(e.OriginalSource as DependencyObject);
        }

        /// <summary>
        /// A drag starts only while the left button is down, an item with a parent was pressed, and
        /// the pointer has moved at least the system drag distance on one axis.
        /// </summary>
        private void DictionaryControl_PreviewMouseMove(object sender, MouseEventArgs e)
        {
            if (e.LeftButton != MouseButtonState.Pressed) 
                return;

            if (dictionaryDragItem == null || dictionaryDragItem.Parent == null)
                return;

            var p = e.GetPosition(this.dictionaryControl);
            if (Math.Abs(p.X - dictionaryMouseDownPoint.X) < SystemParameters.MinimumHorizontalDragDistance &&
                Math.Abs(p.Y - dictionaryMouseDownPoint.Y) < SystemParameters.MinimumVerticalDragDistance) 
                return;

            var text = StiCodeEditor.GetTextFromDictionaryTree(report, dictionaryDragItem, editorMode);
            if (string.IsNullOrEmpty(text))
                return;

            // The item is cleared before DoDragDrop so that one press starts at most one drag.
            dictionaryDragItem = null;
            var dataObject = new DataObject(DataFormats.Text, text);
            DragDrop.DoDragDrop(this.dictionaryControl, dataObject, DragDropEffects.Move);
        }

        /// <summary>
        /// Does nothing while the designer's own drag-drop is active, and accepts only non-empty
        /// text data, which is then inserted at the caret.
        /// </summary>
        private void Editor_Drop(object sender, DragEventArgs e)
        {
            if (Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.ActivateDragDrop) return;

            if (!e.Data.GetDataPresent(DataFormats.Text))
                return;

            var text = e.Data.GetData(DataFormats.Text) as string;
            if (string.IsNullOrEmpty(text))
                return;

            InsertTextToExpressionEditor(text);
            e.Handled = true;
        }
        #endregion
    }
}
