/*
 * Hosts a dialog that edits the source text of a StiMarkdown component, with a toolbar of Markdown
 * shortcuts and a rendered preview beside the editor. Each edit restarts a short timer, and when
 * it fires the editor text is handed to the preview. The preview then reports new blocks, from
 * which a sorted list of (source line, preview Y) anchors is rebuilt. Scrolling either pane is
 * mapped through those anchors to scroll the other. Timestamps set before each programmatic scroll
 * mute the echo event it causes. OK writes the LF-normalized text back to the component after
 * recording an undo step.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Editor.Wpf;
using Stimulsoft.Editor.Wpf.Document;
using Stimulsoft.Editor.Wpf.Highlighting;
using Stimulsoft.Editor.Wpf.Search;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Help;
using Stimulsoft.Report.Markdown.Rendering;
using Stimulsoft.Report.WpfDesign.Images;
using Clipboard = System.Windows.Clipboard;
using DragEventArgs = System.Windows.DragEventArgs;

namespace Stimulsoft.Report.WpfDesign.Components
{
    /// <summary>
    /// WPF Markdown editor dialog: a live-preview editor for the <see cref="StiMarkdown"/>
    /// component's source text.
    /// </summary>
    public partial class StiWpfMarkdownEditorWindow : StiWindow
    {
        #region Constants

        private const int DefaultWidth = 1000;
        private const int DefaultHeight = 620;

        /// <summary>
        /// Debounce delay in milliseconds: the preview is re-rendered only after typing pauses this
        /// long.
        /// </summary>
        private const int PreviewDelay = 150;
        private const string HighlightingName = "MarkDown";

        /// <summary>
        /// Milliseconds after a programmatic scroll during which the target pane's own scroll event
        /// is treated as an echo and ignored.
        /// </summary>
        private const int SyncEchoWindow = 150;

        /// <summary>
        /// Shown in the editor when the component's text is null or empty, so the preview has
        /// something to render on first open.
        /// </summary>
        private const string DefaultMarkdown = "# Markdown\n\n" +
            "Hello, **world**! Edit me to render any *CommonMark* - even `inline code`.";

        #endregion

        #region Fields

        private readonly StiWpfDesignerControl designerControl;
        private readonly StiReport report;
        private readonly StiMarkdown markdown;
        /// <summary>
        /// Pairs of 0-based source line and preview Y offset. The line keys never decrease, which
        /// lets the two bisection helpers search the list. It is rebuilt each time the preview
        /// reports new blocks.
        /// </summary>
        private readonly List<KeyValuePair<int, float>> scrollAnchors = new List<KeyValuePair<int, float>>();
        /// <summary>
        /// One-shot debounce timer: it is restarted on every text change and stops itself on its
        /// first tick.
        /// </summary>
        private readonly DispatcherTimer previewTimer;
        private readonly SearchPanel searchPanel;
        /// <summary>
        /// Set just before the preview is scrolled by code, so the preview's resulting
        /// ScrollChanged is not mirrored back to the editor.
        /// </summary>
        private DateTime previewSyncedAt;
        /// <summary>
        /// Set just before the editor is scrolled by code, so the editor's resulting scroll-offset
        /// event is not mirrored back to the preview.
        /// </summary>
        private DateTime editorSyncedAt;
        /// <summary>
        /// Rebuilt on every click of the expression button, so its items follow the report
        /// dictionary as it is at that moment.
        /// </summary>
        private StiContextMenu menuExpression;

        #endregion

        public StiWpfMarkdownEditorWindow(StiWpfDesignerControl designerControl, StiReport report, StiMarkdown markdown)
        {
            InitializeComponent();
            // In the XAML designer the constructor stops here, leaving the report, component and
            // timer fields unset.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))
                return;

            this.Name = StiWindowHelper.GetName(this);
            this.HelpUrl = StiHelpProvider.Report.Markdown;

            this.designerControl = designerControl;
            this.report = report;
            this.markdown = markdown;

            this.previewTimer = new DispatcherTimer
            {
                Interval = TimeSpan.FromMilliseconds(PreviewDelay)
            };
            this.previewTimer.Tick += PreviewTimer_Tick;

            this.editor.SyntaxHighlighting = HighlightingManager.Instance.GetDefinition(HighlightingName);
            this.searchPanel = SearchPanel.Install(this.editor);

            DoScaling();
            Localize();
            // Restores saved window placement, falling back to 1000 by 620 when nothing is stored.
            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(DefaultWidth, DefaultHeight), true);
        }

        #region Localization

        private void Localize()
        {
            this.Title = StiLocalization.Get("Components", "StiMarkdown");

            // In WPF button content an underscore marks the access key, so the localized ampersand
            // marker is converted to one.
            this.buttonOk.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", "_");
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", "_");

            // Menu headers drop the ampersand entirely and get no access key.
            this.menuItemCut.Header = StiLocalization.Get("MainMenu", "menuEditCut").Replace("&", string.Empty);
            this.menuItemCopy.Header = StiLocalization.Get("MainMenu", "menuEditCopy").Replace("&", string.Empty);
            this.menuItemPaste.Header = StiLocalization.Get("MainMenu", "menuEditPaste").Replace("&", string.Empty);
            this.menuItemFind.Header = StiLocalization.Get("Editor", "Find").Replace("&", string.Empty);

            this.buttonBold.ToolTip = Loc.GetMain("Bold");
            this.buttonItalic.ToolTip = Loc.GetMain("Italic");
            this.buttonStrike.ToolTip = Loc.GetMain("Strikeout");
            this.buttonCodeInline.ToolTip = Loc.GetMain("Code");
            this.buttonHeading1.ToolTip = $"{Loc.GetMain("Heading")} 1";
            this.buttonHeading2.ToolTip = $"{Loc.GetMain("Heading")} 2";
            this.buttonHeading3.ToolTip = $"{Loc.GetMain("Heading")} 3";
            this.buttonBullet.ToolTip = StiLocalization.Get("FormRichTextEditor", "Bullets");
            this.buttonOrdered.ToolTip = StiLocalization.Get("Editor", "OrderedList");
            this.buttonTask.ToolTip = StiLocalization.Get("Editor", "TaskList");
            this.buttonQuote.ToolTip = StiLocalization.Get("Editor", "Blockquote");
            this.buttonLink.ToolTip = StiLocalization.Get("Editor", "InsertLink");
            this.buttonImage.ToolTip = StiLocalization.Get("Signature", "InsertImage");
            this.buttonCodeBlock.ToolTip = StiLocalization.Get("Editor", "CodeBlock");
            this.buttonThematic.ToolTip = StiLocalization.Get("Shapes", "HorizontalLine");
            this.buttonTable.ToolTip = Loc.GetMain("Table");
            this.buttonExpression.ToolTip = StiLocalization.Get("FormRichTextEditor", "Insert");
        }

        private void DoScaling()
        {
            this.buttonBold.Content = StiControlsWpfImages.Editor.FontStyleBold().ToInteractiveImage();
            this.buttonItalic.Content = StiControlsWpfImages.Editor.FontStyleItalic().ToInteractiveImage();
            this.buttonStrike.Content = StiControlsWpfImages.Editor.FontStyleStrikethrough().ToInteractiveImage();
            this.buttonCodeInline.Content = StiDesignerWpfImages.Editor.InlineCode().ToInteractiveImage();
            this.buttonHeading1.Content = StiDesignerWpfImages.Editor.Heading1().ToInteractiveImage();
            this.buttonHeading2.Content = StiDesignerWpfImages.Editor.Heading2().ToInteractiveImage();
            this.buttonHeading3.Content = StiDesignerWpfImages.Editor.Heading3().ToInteractiveImage();
            this.buttonBullet.Content = StiDesignerWpfImages.Editor.Bullets().ToInteractiveImage();
            this.buttonOrdered.Content = StiDesignerWpfImages.Editor.OrderedList().ToInteractiveImage();
            this.buttonTask.Content = StiDesignerWpfImages.Editor.TaskList().ToInteractiveImage();
            this.buttonQuote.Content = StiDesignerWpfImages.Editor.Blockquote().ToInteractiveImage();
            this.buttonLink.Content = StiDesignerWpfImages.Layout.Link().ToInteractiveImage();
            this.buttonImage.Content = StiControlsWpfImages.Toolbox.Image().ToInteractiveImage();
            this.buttonCodeBlock.Content = StiDesignerWpfImages.Actions.Code().ToInteractiveImage();
            this.buttonThematic.Content = StiDesignerWpfImages.Editor.ThematicBreak().ToInteractiveImage();
            this.buttonTable.Content = StiControlsWpfImages.Toolbox.Table().ToInteractiveImage();
            this.buttonExpression.Content = StiDesignerWpfImages.Editor.Function().ToInteractiveImage();

            this.menuItemCut.Icon = StiControlsWpfImages.Editor.ClipboardCut().ToInteractiveImage();
            this.menuItemCopy.Icon = StiControlsWpfImages.Editor.ClipboardCopy().ToInteractiveImage();
            this.menuItemPaste.Icon = StiControlsWpfImages.Editor.ClipboardPaste().ToInteractiveImage();
        }

        #endregion

        #region Helpers

        private void FocusEditor()
        {
            this.editor.Focus();
            // Focuses both the editor control and its inner text area, so keyboard input reaches
            // the text.
            this.editor.TextArea.Focus();
        }

        /// <summary>
        /// With no selection and a placeholder given, inserts prefix+placeholder+suffix and selects
        /// the placeholder so typing replaces it. Otherwise the selection is wrapped and stays
        /// selected inside the markers. Example: caret at 10 with Bold gives "**bold**" and selects
        /// offsets 12 to 16. Selecting "abc" at 10 gives "**abc**" with offset 12, length 3
        /// selected.
        /// </summary>
        private void Wrap(string prefix, string suffix, string placeholder)
        {
            int start = this.editor.SelectionStart;
            int length = this.editor.SelectionLength;

            if (length == 0 && !string.IsNullOrEmpty(placeholder))
            {
                this.editor.SelectedText = prefix + placeholder + suffix;
                this.editor.Select(start + prefix.Length, placeholder.Length);
            }
            else
            {
                this.editor.SelectedText = prefix + this.editor.SelectedText + suffix;
                this.editor.Select(start + prefix.Length, length);
            }
        }

        private void PrefixLine(string prefix)
        {
            PrefixSelectedLines(prefix, numbered: false);
        }

        /// <summary>
        /// Applies numbered-list prefixes (<c>1.</c>, <c>2.</c>, ...) to the selected lines.
        /// </summary>
        private void NumberSelectedLines()
        {
            PrefixSelectedLines(string.Empty, numbered: true);
        }

        /// <summary>
        /// Prefixes every line touched by the current selection with <paramref name="prefix"/>,
        /// or with a <c>N. </c> number when <paramref name="numbered"/> is <see langword="true"/>, in a
        /// single <see cref="TextDocument.BeginUpdate"/>/<see cref="TextDocument.EndUpdate"/> section.
        /// Lines are processed from the last one back to the first, and the selection is then
        /// extended over all prefixed lines.
        ///
        /// With an empty selection only the line under the caret gets the prefix.
        /// </summary>
        private void PrefixSelectedLines(string prefix, bool numbered)
        {
            TextDocument document = this.editor.Document;
            int selectionStart = this.editor.SelectionStart;
            int selectionLength = this.editor.SelectionLength;

            if (selectionLength == 0)
            {
                DocumentLine line = document.GetLineByOffset(selectionStart);
                string text = numbered ? "1. " : prefix;

                document.Insert(line.Offset, text);
                // Moves the caret forward by the inserted length, so it stays on the same
                // character it was on.
                this.editor.Select(selectionStart + text.Length, 0);
                return;
            }

            DocumentLine firstLine = document.GetLineByOffset(selectionStart);
            DocumentLine lastLine = document.GetLineByOffset(selectionStart + selectionLength - 1);
            int selectionFirstOffset = firstLine.Offset;

            document.BeginUpdate();
            try
            {
                DocumentLine current = lastLine;
                int number = lastLine.LineNumber - firstLine.LineNumber + 1;

                while (current != null && current.LineNumber >= firstLine.LineNumber)
                {
                    document.Insert(current.Offset, numbered ? $"{number}. " : prefix);
                    number--;
                    current = current.PreviousLine;
                }
            }
            finally
            {
                // Runs even if an insert throws, so the document is never left inside an open
                // update section.
                document.EndUpdate();
            }

            this.editor.Select(selectionFirstOffset,
                (lastLine.EndOffset - selectionFirstOffset));
        }

        private void InsertBlock(string text)
        {
            // Inserts after the end of any selection, leaving the selected text in place, and puts
            // the caret after the inserted block.
            int position = this.editor.SelectionStart + this.editor.SelectionLength;
            this.editor.Document.Insert(position, text);
            this.editor.Select(position + text.Length, 0);
        }

        private void InsertExpression(string text)
        {
            // Replaces the current selection with the expression, then moves the caret by the
            // inserted length from the selection start.
            this.editor.SelectedText = text;
            this.editor.Select(this.editor.SelectionStart + text.Length, 0);
            FocusEditor();
        }

        /// <summary>
        /// True when the report has at least one data source or at least one variable that is not a
        /// category. A null report or dictionary gives false.
        /// </summary>
        private bool HasExpressionItems()
        {
            StiDictionary dict = this.report?.Dictionary;
            if (dict == null)
                return false;

            if (dict.DataSources.Count > 0)
                return true;

            return dict.Variables.ToList().Any(v => !v.IsCategory);
        }

        private void BuildExpressionMenu()
        {
            // The menu is created before the dictionary check, so menuExpression is non-null after
            // any call, even if empty.
            this.menuExpression = new StiContextMenu();

            StiDictionary dict = this.report?.Dictionary;
            if (dict == null)
                return;

            if (dict.DataSources.Count > 0)
            {
                StiMenuItem rootData = new StiMenuItem
                {
                    Header = Loc.GetMain("DataSources"),
                    Icon = StiControlsWpfImages.Dictionary.DataSources().ToImage()
                };

                foreach (StiDataSource source in dict.DataSources)
                {
                    StiMenuItem miSource = new StiMenuItem
                    {
                        Header = source.ToString(),
                        Icon = StiControlsWpfImages.Dictionary.DataSource().ToImage()
                    };

                    foreach (StiDataColumn column in source.Columns)
                    {
                        StiMenuItem miColumn = new StiMenuItem
                        {
                            Header = column.ToString(),
                            Icon = StiControlsWpfImages.Dictionary.DataColumn().ToImage()
                        };

                        // Captured per column so each menu item inserts its own "{Source.Column}"
                        // expression.
                        string expression = source.Name + "." + column.Name;
                        miColumn.Click += (sender, e) => InsertExpression("{" + expression + "}");
                        miSource.Items.Add(miColumn);
                    }

                    rootData.Items.Add(miSource);
                }

                this.menuExpression.Items.Add(rootData);
            }

            List<StiVariable> variables = dict.Variables.ToList().Where(v => !v.IsCategory).ToList();
            if (variables.Count > 0)
            {
                StiMenuItem rootVars = new StiMenuItem
                {
                    Header = Loc.GetMain("Variables"),
                    Icon = StiControlsWpfImages.Dictionary.Variables().ToImage()
                };

                foreach (StiVariable variable in variables)
                {
                    StiMenuItem miVariable = new StiMenuItem
                    {
                        Header = variable.ToString(),
                        Icon = StiControlsWpfImages.Dictionary.Variable().ToImage()
                    };

                    // Variables use their expression string from StiVariable, wrapped in braces
                    // like the column items.
                    string expression = StiVariable.GetExpressionString(variable);
                    miVariable.Click += (sender, e) => InsertExpression("{" + expression + "}");
                    rootVars.Items.Add(miVariable);
                }

                this.menuExpression.Items.Add(rootVars);
            }
        }

        /// <summary>
        /// Collapses the preview's blocks into anchors. Blocks without a source line (negative) are
        /// skipped. Consecutive blocks from the same line keep only the smallest Y. A block whose
        /// line is lower than the last anchor's is dropped, so the keys stay non-decreasing for
        /// BisectByLine.
        /// </summary>
        private void RebuildScrollAnchors()
        {
            this.scrollAnchors.Clear();

            int lastLine = int.MinValue;

            foreach (StiDrawBlock block in this.preview.Blocks)
            {
                if (block.SourceLine < 0)
                    continue;

                if (block.SourceLine == lastLine)
                {
                    KeyValuePair<int, float> last = this.scrollAnchors[this.scrollAnchors.Count - 1];
                    if (block.Bounds.Y < last.Value)
                        this.scrollAnchors[this.scrollAnchors.Count - 1] =
                            new KeyValuePair<int, float>(block.SourceLine, block.Bounds.Y);
                }
                else if (block.SourceLine >= lastLine)
                {
                    this.scrollAnchors.Add(new KeyValuePair<int, float>(block.SourceLine, block.Bounds.Y));
                    lastLine = block.SourceLine;
                }
            }
        }

        private int GetEditorFirstVisibleLine()
        {
            Stimulsoft.Editor.Wpf.Rendering.TextView textView = this.editor.TextArea.TextView;
            DocumentLine line = textView.GetDocumentLineByVisualTop(textView.ScrollOffset.Y);
            // Returns a 0-based line to match the anchor keys, or 0 when no line is found at the
            // scroll offset.
            return line != null ? line.LineNumber - 1 : 0;
        }

        /// <summary>
        /// Maps the editor's first visible source line onto the preview's scroll position,
        /// interpolating between the scroll anchors that bracket that line.
        /// </summary>
        private void SyncPreviewToEditor()
        {
            if (this.scrollAnchors.Count == 0)
                return;

            int sourceLine = GetEditorFirstVisibleLine();
            // Before the first anchor the bisection returns index 0, and the fraction below clamps
            // to 0, so the preview goes to the first anchor's Y.
            int anchorIndex = BisectByLine(sourceLine);
            KeyValuePair<int, float> anchor = this.scrollAnchors[anchorIndex];
            bool hasNext = anchorIndex + 1 < this.scrollAnchors.Count;
            KeyValuePair<int, float> nextAnchor = hasNext ? this.scrollAnchors[anchorIndex + 1] : default(KeyValuePair<int,float>);
            int lineStart = anchor.Key;
            int lineEnd = hasNext ? nextAnchor.Key : lineStart + 1;
            int lineDelta = Math.Max(1, lineEnd - lineStart);
            float fraction = Math.Max(0f, Math.Min(1f, (float)(sourceLine - lineStart) / lineDelta));

            double yOffset = anchor.Value;
            if (hasNext)
                yOffset += (nextAnchor.Value - anchor.Value) * fraction;

            // Stamped before scrolling, so the ScrollChanged this causes falls inside the echo
            // window.
            this.previewSyncedAt = DateTime.Now;
            this.scrollViewerPreview.ScrollToVerticalOffset(Math.Max(0, yOffset));
        }

        /// <summary>
        /// Maps the preview's scroll position onto the editor's first visible source line,
        /// interpolating between the scroll anchors that bracket that scroll offset.
        /// </summary>
        private void SyncEditorToPreview()
        {
            if (this.scrollAnchors.Count == 0)
                return;

            float yOffset = (float)this.scrollViewerPreview.VerticalOffset;
            int anchorIndex = BisectByY(yOffset);
            KeyValuePair<int, float> anchor = this.scrollAnchors[anchorIndex];
            bool hasNext = anchorIndex + 1 < this.scrollAnchors.Count;
            KeyValuePair<int, float> nextAnchor = hasNext ? this.scrollAnchors[anchorIndex + 1] : default(KeyValuePair<int,float>);
            int lineStart = anchor.Key;
            int lineEnd = hasNext ? nextAnchor.Key : lineStart + 1;
            float yStart = anchor.Value;
            float yEnd = hasNext ? nextAnchor.Value : yStart + 1f;
            float yDelta = Math.Max(1f, yEnd - yStart);
            float fraction = Math.Max(0f, Math.Min(1f, (yOffset - yStart) / yDelta));
            int sourceLine = lineStart + (int)Math.Round((lineEnd - lineStart) * fraction);
            sourceLine = Math.Max(0, Math.Min(this.editor.LineCount - 1, sourceLine));

            this.editorSyncedAt = DateTime.Now;
            // Adds one because the text view takes 1-based line numbers, while anchors are
            // 0-based.
            this.editor.ScrollToVerticalOffset(this.editor.TextArea.TextView.GetVisualTopByDocumentLine(sourceLine + 1));
        }

        /// <summary>
        /// Binary search for the last anchor whose line is at or below sourceLine, returning 0 when
        /// none is.
        /// </summary>
        private int BisectByLine(int sourceLine)
        {
            int lo = 0;
            int hi = this.scrollAnchors.Count - 1;
            int result = 0;

            while (lo <= hi)
            {
                int mid = (lo + hi) >> 1;
                if (this.scrollAnchors[mid].Key <= sourceLine)
                {
                    result = mid;
                    lo = mid + 1;
                }
                else
                {
                    hi = mid - 1;
                }
            }

            return result;
        }

        /// <summary>
        /// Same search keyed on preview Y: the last anchor at or above y, or 0 when every anchor
        /// lies below it.
        /// </summary>
        private int BisectByY(float y)
        {
            int lo = 0;
            int hi = this.scrollAnchors.Count - 1;
            int result = 0;

            while (lo <= hi)
            {
                int mid = (lo + hi) >> 1;
                if (this.scrollAnchors[mid].Value <= y)
                {
                    result = mid;
                    lo = mid + 1;
                }
                else
                {
                    hi = mid - 1;
                }
            }

            return result;
        }

        /// <summary>
        /// True while less than SyncEchoWindow milliseconds have passed since the given stamp. An
        /// initial default stamp is far in the past, so it never counts as an echo.
        /// </summary>
        private static bool IsEcho(DateTime syncedAt)
        {
            return (DateTime.Now - syncedAt).TotalMilliseconds < SyncEchoWindow;
        }

        #endregion

        #region Toolbar handlers

        private void ButtonBold_Click(object sender, RoutedEventArgs e)
        {
            Wrap("**", "**", "bold");
            FocusEditor();
        }

        private void ButtonItalic_Click(object sender, RoutedEventArgs e)
        {
            Wrap("*", "*", "italic");
            FocusEditor();
        }

        private void ButtonStrike_Click(object sender, RoutedEventArgs e)
        {
            Wrap("~~", "~~", "text");
            FocusEditor();
        }

        private void ButtonCodeInline_Click(object sender, RoutedEventArgs e)
        {
            Wrap("`", "`", "code");
            FocusEditor();
        }

        private void ButtonHeading1_Click(object sender, RoutedEventArgs e)
        {
            PrefixLine("# ");
            FocusEditor();
        }

        private void ButtonHeading2_Click(object sender, RoutedEventArgs e)
        {
            PrefixLine("## ");
            FocusEditor();
        }

        private void ButtonHeading3_Click(object sender, RoutedEventArgs e)
        {
            PrefixLine("### ");
            FocusEditor();
        }

        private void ButtonBullet_Click(object sender, RoutedEventArgs e)
        {
            PrefixLine("- ");
            FocusEditor();
        }

        private void ButtonOrdered_Click(object sender, RoutedEventArgs e)
        {
            NumberSelectedLines();
            FocusEditor();
        }

        private void ButtonTask_Click(object sender, RoutedEventArgs e)
        {
            PrefixLine("- [ ] ");
            FocusEditor();
        }

        private void ButtonQuote_Click(object sender, RoutedEventArgs e)
        {
            PrefixLine("> ");
            FocusEditor();
        }

        private void ButtonLink_Click(object sender, RoutedEventArgs e)
        {
            // The link and image buttons insert a fixed placeholder URL, and the selected or
            // placeholder text becomes the label or alt text.
            Wrap("[", "](https://example.com)", "text");
            FocusEditor();
        }

        private void ButtonImage_Click(object sender, RoutedEventArgs e)
        {
            Wrap("![", "](https://picsum.photos/200)", "alt");
            FocusEditor();
        }

        private void ButtonCodeBlock_Click(object sender, RoutedEventArgs e)
        {
            // The surrounding line breaks put the fence markers on their own lines, which fenced
            // code blocks need.
            Wrap("\n```\n", "\n```\n", "code");
            FocusEditor();
        }

        private void ButtonThematic_Click(object sender, RoutedEventArgs e)
        {
            InsertBlock("\n\n---\n\n");
            FocusEditor();
        }

        private void ButtonTable_Click(object sender, RoutedEventArgs e)
        {
            // Inserts a two-column table skeleton with header, delimiter row and one data row
            // after the selection.
            InsertBlock("\n| Col 1 | Col 2 |\n|-------|-------|\n| A     | B     |\n");
            FocusEditor();
        }

        private void ButtonExpression_Click(object sender, RoutedEventArgs e)
        {
            // With nothing in the dictionary the button is disabled and no menu is shown. This
            // re-checks at click time, because the Loaded state may be out of date.
            if (!HasExpressionItems())
            {
                this.buttonExpression.IsEnabled = false;
                return;
            }

            BuildExpressionMenu();
            this.menuExpression.PlacementTarget = this.buttonExpression;
            this.menuExpression.Placement = PlacementMode.Bottom;
            this.menuExpression.IsOpen = true;
        }

        #endregion

        #region Editor handlers

        private void Editor_TextChanged(object sender, EventArgs e)
        {
            // Stop then Start restarts the interval, so only a pause of PreviewDelay after the
            // last edit refreshes the preview.
            this.previewTimer.Stop();
            this.previewTimer.Start();
        }

        private void Editor_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Only the Control bit is tested, so other modifiers held with Ctrl do not block these
            // shortcuts.
            if ((Keyboard.Modifiers & ModifierKeys.Control) == 0)
                return;

            switch (e.Key)
            {
                case Key.B:
                    Wrap("**", "**", "bold");
                    // Marking the key handled keeps the editor from also running its own binding
                    // for the same chord. Other keys pass through.
                    e.Handled = true;
                    break;

                case Key.I:
                    Wrap("*", "*", "italic");
                    e.Handled = true;
                    break;

                case Key.K:
                    Wrap("[", "](https://example.com)", "text");
                    e.Handled = true;
                    break;
            }
        }

        private void Editor_ScrollOffsetChanged(object sender, EventArgs e)
        {
            // Ignores the scroll produced by SyncEditorToPreview, preventing a loop between the
            // two panes.
            if (IsEcho(this.editorSyncedAt))
                return;

            SyncPreviewToEditor();
        }

        private void PreviewTimer_Tick(object sender, EventArgs e)
        {
            // Stopping first makes the timer fire once per pause. The preview is then given the
            // current text, which is expected to raise BlocksChanged.
            this.previewTimer.Stop();
            this.preview.Text = this.editor.Text;
        }

        private void Preview_BlocksChanged(object sender, EventArgs e)
        {
            RebuildScrollAnchors();
            // Deferred to Background priority so it runs after higher-priority dispatcher work,
            // such as layout of the new preview content.
            Dispatcher.BeginInvoke(DispatcherPriority.Background, new Action(SyncPreviewToEditor));
        }

        private void ScrollViewerPreview_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Skips events that change only the extent, viewport or horizontal position.
            if (Math.Abs(e.VerticalChange) == 0)
                return;

            if (IsEcho(this.previewSyncedAt))
                return;

            SyncEditorToPreview();
        }

        private void ContextMenu_Opened(object sender, RoutedEventArgs e)
        {
            bool hasSelection = this.editor.SelectionLength > 0;

            this.menuItemCut.IsEnabled = hasSelection;
            this.menuItemCopy.IsEnabled = hasSelection;

            // If the clipboard query throws, Paste is left enabled rather than failing the menu.
            try
            {
                this.menuItemPaste.IsEnabled = Clipboard.ContainsText();
            }
            catch
            {
                this.menuItemPaste.IsEnabled = true;
            }
        }

        private void MenuItemFind_Click(object sender, RoutedEventArgs e)
        {
            this.searchPanel.Open();
            // Opens the search panel and reactivates it so it takes focus, including when it was
            // already open.
            this.searchPanel.Reactivate();
        }

        #endregion

        #region Window lifecycle handlers

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes itself so the initial load runs only once, even if the window is loaded
            // again.
            this.Loaded -= This_Loaded;

            string source = this.markdown.Text;
            if (string.IsNullOrEmpty(source))
                source = DefaultMarkdown;

            // Line endings are normalized to LF, matching what OK writes back.
            this.editor.Text = source.Replace("\r\n", "\n");
            this.preview.Colors = this.markdown.Colors;
            // The first render is set directly rather than through the debounce timer. The
            // handlers are attached afterwards, so this load starts no timer.
            this.preview.Text = this.editor.Text;
            this.preview.BlocksChanged += Preview_BlocksChanged;
            this.editor.TextChanged += Editor_TextChanged;
            this.editor.PreviewKeyDown += Editor_PreviewKeyDown;
            this.editor.TextArea.TextView.ScrollOffsetChanged += Editor_ScrollOffsetChanged;
            this.buttonExpression.IsEnabled = HasExpressionItems();

            this.editor.Select(0, 0);
            FocusEditor();
        }

        private void This_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Persists window placement using the same default size as the constructor's restore.
            StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(DefaultWidth, DefaultHeight));
        }

        private void This_Closed(object sender, EventArgs e)
        {
            // Stops the timer and detaches every handler attached in This_Loaded, then frees the
            // preview's resources, so nothing fires after close.
            this.previewTimer.Stop();
            this.editor.TextChanged -= Editor_TextChanged;
            this.editor.PreviewKeyDown -= Editor_PreviewKeyDown;
            this.editor.TextArea.TextView.ScrollOffsetChanged -= Editor_ScrollOffsetChanged;
            this.preview.BlocksChanged -= Preview_BlocksChanged;
            this.preview.ReleaseResources();
        }

        private void ButtonOk_Click(object sender, RoutedEventArgs e)
        {
            // The undo step is recorded before the component's text changes, so undo restores the
            // earlier text. It is skipped when the report has no designer.
            this.report.Designer?.UndoRedoSave(this.markdown.LocalizedName);
            this.report.IsModified = true;

            string text = this.editor.Text ?? string.Empty;
            text = text.Replace("\r\n", "\n");
            this.markdown.Text = text;

            // Refreshes the designer surface so the component shows its new text.
            if (this.designerControl != null)
                StiWpfUpdater.SimpleUpdate(this.designerControl);

            // Setting DialogResult closes the dialog and reports acceptance to the caller.
            this.DialogResult = true;
        }

        #endregion
    }
}
