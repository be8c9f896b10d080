/*
 * Dialog for editing a calculated data column's name, alias, type and value expression. The
 * constructor locks the designer's dictionary panel and This_Closed unlocks it. The value box
 * accepts nodes dragged from the designer's tree: drag-over tracks the character index under the
 * pointer and moves an adorner marker there, and drop turns the node's Tag into expression text
 * and inserts it at that index. OK requires all four fields to be non-empty, marks the report
 * modified and sets ResDialogResult, whose setter closes the window. Save Copy skips the checks
 * and also sets CopyModeActivated.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Documents;
using System.ComponentModel;

using Stimulsoft.Report;
using Stimulsoft.Base.Localization;
using ObtaFen.Animation;
using Stimulsoft.Report.Wpf.Designer;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Base.Services;
using System.Windows.Controls;
using System.Reflection;

namespace ObtaFen.Dictionary {
    /// <summary>
    /// Interaction logic for StiCloudCalcDataColumnEditWindow.xaml
    /// </summary>
    public sealed partial class StiCloudCalcDataColumnEditWindow : StiWindow {
        #region Fields
        /// <summary>
        /// Panel state returned by designerControl.Lock in the constructor; This_Closed hands it
        /// back to Unlock.
        /// </summary>
        private StiPanelsState windowState;
        internal StiDesignerControl designerControl;
        /// <summary>
        /// Character index where a drop would insert. -99 means no drag-over since the last
        /// completed drag, and EditorPreviewDrop ignores the drop then. -1 is what
        /// GetCharacterIndexFromPoint returns when the pointer is not over a character, and it
        /// means append at the end.
        /// </summary>
        private int indexChar = -99;
        /// <summary>
        /// Whether name and alias were equal when the name box got focus, so that editing the name
        /// keeps the alias in step.
        /// </summary>
        private bool isEqualNameAlias = false;
        private bool resDialogResult = false;
        /// <summary>
        /// Last pointer position seen during drag-over, used to skip index lookups while the
        /// pointer has not moved.
        /// </summary>
        private Point codeEditorOldCurrentPosition;
        private string textDrag;
        #endregion

        #region Properties
        public bool CopyModeActivated { get; private set; }

        /// <summary>
        /// Setting this closes the window, so the value is final once the window is gone. It is
        /// only ever set to true here, and it stays false after Cancel, Escape or closing the
        /// window frame.
        /// </summary>
        public bool ResDialogResult {
            get {
                return resDialogResult;
            }
            set {
                resDialogResult = value;
                Close();
            }
        }
        #endregion

        public void Localize() {
            // Removes "&" from the button captions and ":" from the label captions.
            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            buttonSaveCopy.Content = StiLocalization.Get("Buttons", "SaveCopy");
            this.labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");
            this.labelType.Text = StiLocalization.Get("Report", "LabelType").Replace(":", "");
            this.labelValue.Text = StiLocalization.Get("Report", "LabelValue").Replace(":", "");
        }

        public StiCloudCalcDataColumnEditWindow(StiDesignerControl designerControl, StiReport report, bool isEditMode) {
            InitializeComponent();

            // At design time the window is only rendered, so locking, help and localization are
            // skipped.
            if (DesignerProperties.GetIsInDesignMode(this) == true)
                return;

            this.HelpUrl = "user-manual/data_data_dictionary_datasources_calculated_data_column.htm";

            this.designerControl = designerControl;
            // The designer stays locked while the dialog is open; the returned state is released
            // in This_Closed.
            this.windowState = this.designerControl.Lock(false, true, StiLockPanelsState.Dictionary, StiLockSelectedPanel.Dictionary);

            this.Localize();
            // Save Copy is offered only when an existing column is being edited.
            this.buttonSaveCopy.Visibility = isEditMode ? Visibility.Visible : Visibility.Collapsed;
        }

        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e) {
            // Detaches itself so the subscriptions below are added only once even if Loaded fires
            // again.
            this.Loaded -= This_Loaded;

            // Static event; This_Closed removes this handler, otherwise the static event would
            // keep a reference to the closed window.
            StiWpfDesignerDragDrop.DragDropComplete += WindowDragDropComplete;

            this.textBoxValue.AllowDrop = true;
            this.textBoxValue.PreviewDragOver += EditorPreviewDragOver;
            // DragEnter shares the drag-over handler so the insertion marker appears as soon as
            // the drag enters the box.
            this.textBoxValue.PreviewDragEnter += EditorPreviewDragOver;
            this.textBoxValue.PreviewDrop += EditorPreviewDrop;

            this.textBoxName.Focus();
        }

        private void This_Closed(object sender, System.EventArgs e) {
            StiWpfDesignerDragDrop.DragDropComplete -= WindowDragDropComplete;

            this.textBoxValue.PreviewDragOver -= EditorPreviewDragOver;
            this.textBoxValue.PreviewDragEnter -= EditorPreviewDragOver;
            this.textBoxValue.PreviewDrop -= EditorPreviewDrop;

            this.designerControl.Unlock(this.windowState);
        }

        /// <summary>
        /// Enter acts like the OK button: it validates the fields and sets ResDialogResult. Escape
        /// closes without a result, as Cancel does.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e) {
            if (e.Key == Key.Enter) {
                e.Handled = true;
                // The OK handler does not read its arguments, so a fresh RoutedEventArgs is
                // enough.
                this.ButtonOK_Click(this.buttonOK, new RoutedEventArgs());
            }
            else if (e.Key == Key.Escape) {
                e.Handled = true;
                this.Close();
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e) {
            this.Close();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e) {
            // The four checks run in order and stop at the first empty field, showing its error
            // and focusing it; with both name and alias empty, only the name is reported.
            if (this.textBoxName.Text.Length == 0) {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Name"));
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            if (this.textBoxAlias.Text.Length == 0) {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Alias"));
                this.error.Visibility = Visibility.Visible;
                this.textBoxAlias.Focus();
                return;
            }

            if (this.comboBoxType.Text.Length == 0) {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Type"));
                this.error.Visibility = Visibility.Visible;
                this.comboBoxType.Focus();
                return;
            }

            if (this.textBoxValue.Text.Length == 0) {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Value"));
                this.error.Visibility = Visibility.Visible;
                this.textBoxValue.Focus();
                return;
            }

            this.error.Visibility = Visibility.Collapsed;

            if (this.designerControl.Report != null) {
                // Nothing is written to the column here; the dialog only flags the report as
                // changed and leaves the field values for the caller.
                this.designerControl.Report.IsModified = true;
            }

            // Must stay the last step, because the setter closes the window.
            this.ResDialogResult = true;
        }

        private void ButtonSaveCopy_Click(object sender, RoutedEventArgs e) {
            // Set before ResDialogResult, because that setter closes the window immediately.
            this.CopyModeActivated = true;
            this.ResDialogResult = true;
        }

        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e) {
            // With name "Col1" and alias "Col1", renaming the name to "Total" also sets the alias
            // to "Total"; with alias "My Column" the alias is left alone.
            isEqualNameAlias = this.textBoxName.Text == this.textBoxAlias.Text;
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e) {
            if (isEqualNameAlias) {
                this.textBoxAlias.Text = this.textBoxName.Text;
            }
        }

        #region CodeEditor
        /// <summary>
        /// Marker adorner on the value box that shows the drop position; null whenever no drag
        /// feedback is shown.
        /// </summary>
        private StiCloudStringAdorner stringAdorner;

        private void StringDragAnimationStop() {
            if (stringAdorner != null) {
                // GetAdornerLayer returns null when no adorner layer is found above the element,
                // so removal is skipped then.
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(this.stringAdorner.AdornedElement);
                if (layer != null) 
                    layer.Remove(this.stringAdorner);

                stringAdorner = null;
            }
        }

        private void SetIndexChar(int index) {
            this.indexChar = index;

            Rect rect;
            // With index -1 the marker goes after the last character; with empty text it sits at
            // the origin with zero height.
            if (index != -1)
                rect = this.textBoxValue.GetRectFromCharacterIndex(index);
            else
                if (this.textBoxValue.Text.Length > 0)
                    rect = this.textBoxValue.GetRectFromCharacterIndex(this.textBoxValue.Text.Length);
                else 
                    rect = new Rect(0, 0, 0, 0);
             
            // The adorner is created on the first index change and takes its height from that
            // character's rectangle; later moves only change its offsets.
            if (this.stringAdorner == null)
                StringDragAnimationStarted(rect.Height);

            // Shifted one pixel left so the marker sits just before the character.
            this.stringAdorner.SetOffsets(rect.X - 1, rect.Y);
        }

        private void StringDragAnimationStarted(double height) {
            this.stringAdorner = new StiCloudStringAdorner(this.textBoxValue, height) { IsHitTestVisible = false };
            var layer = AdornerLayer.GetAdornerLayer(this.textBoxValue);
            layer.Add(this.stringAdorner);
        }


        /// <summary>
        /// Scans backwards and returns true if "{" comes before any "}", meaning the text left of
        /// the drop point has an open brace. "a{b" gives true, "{a}b" false, "" false.
        /// </summary>
        private bool CheckedLeftString(string str) {
            if (str.Length == 0) return false;
            char[] chrs = str.ToCharArray();
            for (int index = chrs.Length - 1; index >= 0; index--) {
                if (chrs[index] == '}') return false;
                if (chrs[index] == '{') return true;
            }
            return false;
        }

        /// <summary>
        /// Mirror of CheckedLeftString scanning forwards: true if "}" comes before any "{". "c}d"
        /// gives true, "c{d}" false.
        /// </summary>
        private bool CheckedRightString(string str) {
            if (str.Length == 0) return false;
            char[] chrs = str.ToCharArray();
            for (int index = 0; index <= chrs.Length - 1; index++) {
                if (chrs[index] == '{') return false;
                if (chrs[index] == '}') return true;
            }
            return false;
        }

        /// <summary>
        /// The checks are independent, so a later matching Tag type overwrites an earlier result. A
        /// Tag of none of these types yields an empty string, which the drop handler ignores.
        /// </summary>
        private string GetDragDropText(StiTreeViewItem treeItem) {
            string str = null;

            if (treeItem.Tag is string)
                str = treeItem.Tag.ToString();

            if (treeItem.Tag is StiDataColumn)
                str = StiCloudDataBuilderEx.GetColumnPathFromNode(treeItem, false);

            if (treeItem.Tag is StiDataParameter)
                str = StiCloudDataBuilderEx.GetParameterPathFromNode(treeItem);

            if (treeItem.Tag is PropertyInfo)
                str = StiCloudDataBuilderEx.GetPropertyInfoPathFromNode(treeItem);

            var aggr = treeItem.Tag as StiAggregateFunctionService;
            if (aggr != null) {
                str = string.Concat(aggr.ServiceName, "()");
            }

            var variable = treeItem.Tag as StiVariable;
            if (variable != null) {
                str = StiVariable.GetExpressionString(variable);
            }

            var func = treeItem.Tag as StiFunction;
            if (func != null) {
                // N argument names give N-1 commas as placeholders: three arguments give
                // "Name(,,)", none give "Name()".
                str = string.Format("{0}({1})", func.FunctionName, func.ArgumentNames == null || func.ArgumentNames.Length == 0 ? string.Empty : new string(',', func.ArgumentNames.Length - 1));
            }

            var formatArr = treeItem.Tag as StiFormatService;
            if (formatArr != null) {
                // Produces a Format call using the service's native format string with an empty
                // value argument.
                str = "Format(\"" + formatArr.NativeFormatString + "\", \"\")";
            }

            if (null == str)
                return string.Empty;


            //drag table and table.column text 
            if (( str.Length > 0 ) && ( str.IndexOf("{", System.StringComparison.InvariantCulture) == -1 ))
                str = str.Replace("IDENT", "");

            //drag column text 
            if (str[0] == '{' && str.Length > 2)
                str = str.Substring(1, str.Length - 2);

            return str;
        }

        /// <summary>
        /// Raised when a designer drag ends. It clears the marker and resets indexChar to -99, so a
        /// later drop without a drag-over inserts nothing.
        /// </summary>
        private void WindowDragDropComplete(object sender, System.EventArgs e) {
            StringDragAnimationStop();
            textDrag = null;
            indexChar = -99;
        }

        private void EditorPreviewDragOver(object sender, DragEventArgs e) {
            // Marked handled so the event does not go on to the TextBox's own drag handling.
            e.Effects = DragDropEffects.Move;
            e.Handled = true;

            Point newPos = e.GetPosition(this.textBoxValue);
            if (newPos != codeEditorOldCurrentPosition) {
                codeEditorOldCurrentPosition = newPos;
                int index = this.textBoxValue.GetCharacterIndexFromPoint(newPos, false);
                // The marker is moved only when the pointer reaches a different character.
                if (index != indexChar) {
                    SetIndexChar(index);
                }
            }
        }

        internal void EditorPreviewDrop(object sender, DragEventArgs e) {
            // Drops that are not designer drags are left unhandled and pass on to the TextBox.
            if (!StiWpfDesignerDragDrop.ActivateDragDrop)
                return;

            e.Handled = true;

            if (indexChar == -99) return;

            textDrag = GetDragDropText(StiWpfDesignerDragDrop.DragDropNode);
            if (string.IsNullOrEmpty(textDrag)) return;

            // Index -1 or the last character both append: text "abc" with index 2 becomes "abcX",
            // not "abXc". Index 0 prepends.
            if ((this.indexChar == -1) || (this.indexChar == this.textBoxValue.Text.Length - 1)) {
                this.textBoxValue.Text += this.textDrag;
            }
            else if (this.indexChar == 0) {
                this.textBoxValue.Text = this.textDrag + this.textBoxValue.Text;
            }
            else {
                string leftText = this.textBoxValue.Text.Substring(0, this.indexChar);
                string rightText = this.textBoxValue.Text.Substring(this.indexChar, this.textBoxValue.Text.Length - this.indexChar);

                bool existsLeftString = CheckedLeftString(leftText);
                bool existsRightString = CheckedRightString(rightText);

                // A drop point inside a brace pair drops the dragged text's braces: text "{ab}" at
                // index 2 with "{T.C}" dragged gives left "{a" and right "b}", both true, and the
                // result is "{aT.Cb}".
                if (existsLeftString && existsRightString) {
                    string text = this.textDrag.Replace("{", string.Empty);
                    text = text.Replace("}", string.Empty);

                    this.textBoxValue.Text = this.textBoxValue.Text.Insert(this.indexChar, text);
                    return;
                }

                // Outside a brace pair the dragged text is inserted unchanged.
                this.textBoxValue.Text = this.textBoxValue.Text.Insert(this.indexChar, this.textDrag);
            }
        }
        #endregion
        #endregion
    }
}
