/*
 * Edits a data parameter's name, type and value expression, and offers a variables tab whose
 * selection writes "{Name}" into the value box. The constructor locks the designer's dictionary
 * panels and OnWindowClosed unlocks them with the saved state. Handlers hooked on Loaded and
 * removed on Closed let tree nodes be dragged into the value box: drag-over tracks a character
 * index and draws a caret adorner, drop inserts text built from the dragged node, and the
 * designer's DragDropComplete event clears that state. OK, Save Copy and a variable double-click
 * all end the window by setting ResDialogResult, which closes it.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using ObtaFen.Animation;
using Stimulsoft.Report;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report.Wpf.Designer;
using Localization = Stimulsoft.Base.Localization;

namespace ObtaFen.Dictionary
{
    public sealed partial class StiCloudDataParameterEditWindow : StiWindow
    {
        #region Fields
        /// <summary>
        /// Panel state returned by designerControl.Lock; OnWindowClosed hands it back to Unlock.
        /// </summary>
        private StiPanelsState windowState;

        private StiDesignerControl designerControl;

        private StiReport report;

        /// <summary>
        /// Set only by the Save Copy button, so a caller can tell a copy from a plain OK.
        /// </summary>
        private bool copyModeActivated;

        private bool resDialogResult;

        /// <summary>
        /// Last drag point seen, so the character index is recomputed only when the pointer
        /// actually moves.
        /// </summary>
        private Point codeEditorOldCurrentPosition;

        /// <summary>
        /// Reset to -99 by WindowDragDropComplete; EditorPreviewDrop ignores a drop while it still
        /// holds -99, because no drag-over has placed a position yet.
        /// </summary>
        private int indexChar = -99;

        private string textDrag;

        /// <summary>
        /// Caret-like marker drawn over textBoxValue during a drag; created lazily by SetIndexChar
        /// and removed by StringDragAnimationStop.
        /// </summary>
        private StiCloudStringAdorner stringAdorner;
        #endregion

        #region Properies
        public bool CopyModeActivated => copyModeActivated;

        /// <summary>
        /// Escape and Cancel close without setting this, so it keeps its default of false in those
        /// cases.
        /// </summary>
        public bool ResDialogResult
        {
            get
            {
                return resDialogResult;
            }
            // Setting any value closes the window at once.
            set
            {
                resDialogResult = value;
                Close();
            }
        }
        #endregion

        #region Methods        
        public StiCloudDataParameterEditWindow(StiDesignerControl designerControl, StiReport report, bool isEditMode)
        {
            this.InitializeComponent();

            // Inside a visual designer, setup stops here, so no designer lock is taken and nothing
            // needs unlocking.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.HelpUrl = "user-manual/data_data_dictionary_datasources_queries_parameters.htm";

            this.designerControl = designerControl;
            this.report = report;

            this.windowState = this.designerControl.Lock(
                false, true, StiLockPanelsState.Dictionary, StiLockSelectedPanel.Dictionary);

            this.Localize();
            this.DoScale();

            // Save Copy appears only when an existing parameter is being edited.
            this.buttonSaveCopy.Visibility = isEditMode ? Visibility.Visible : Visibility.Collapsed;
        }

        public void Localize()
        {
            // Ampersands are stripped from the localized button captions.
            this.buttonOK.Content = Localization.StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = Localization.StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.buttonSaveCopy.Content = Localization.StiLocalization.Get("Buttons", "SaveCopy");

            this.pageExpressionLabel.Text = Localization.StiLocalization.Get("FormSystemTextEditor", "pageExpression");
            this.tabItemVariableLabel.Text = Localization.StiLocalization.Get("PropertyMain", "Variable");

            // Trailing colons are removed from the localized label texts.
            this.labelName.Text = Localization.StiLocalization.Get("Report", "LabelName").Replace(":", "");
            this.labelType.Text = Localization.StiLocalization.Get("Report", "LabelType").Replace(":", "");
            this.labelValue.Text = Localization.StiLocalization.Get("Report", "LabelExpression").Replace(":", "");

            this.labelVariables.Text = Localization.StiLocalization.Get("PropertyMain", "Variables").Replace(":", "");            
        }

        private void DoScale()
        {
            Images.StiDesignerWpfImages.InitImage(this.pageExpressionImage, Images.StiDesignerWpfImages.Tasks.ParametersExpression(), false);
            Images.StiDesignerWpfImages.InitImage(this.tabItemVariableImage, Images.StiDesignerWpfImages.Tasks.ParametersVariable(), false);
        }

        public void BuildVeriables(string expression = null)
        {
            // With no variables, the method returns before hooking the double-click and selection
            // handlers, so the variables tree stays inert.
            if (this.report.Dictionary.Variables.Count == 0)
                return;

            this.treeViewVariables.MouseDoubleClick += new MouseButtonEventHandler(treeViewVariables_MouseDoubleClick);

            foreach (StiVariable variable in this.report.Dictionary.Variables)
            {
                var item = new StiTreeViewItem
                {
                    Header = StiCloudDataBuilderEx.GetNodeContent(variable.ToString(), StiCloudDataBuilderEx.GetImageFromVariable(variable)),
                    Tag = variable,
                    HideColumnExpander = true
                };
                
                this.treeViewVariables.Items.Add(item);
            }

            // Preselects the variable named by an expression, e.g. "{Price}" is trimmed to "Price"
            // and matched by name.
            if (expression != null)
            {
                var str = expression;
                if (str.StartsWith("{"))
                    str = str.Remove(0, 1);
                if (str.EndsWith("}"))
                    str = str.Remove(str.Length - 1, 1);

                // Counter n matches the tree item index because items were added in the same order
                // as the dictionary's variables.
                int n = 0;
                foreach (StiVariable variable in this.report.Dictionary.Variables)
                {
                    if (variable.Name == str)
                    {
                        ((StiTreeViewItem)this.treeViewVariables.Items[n]).IsSelected = true;
                        // Switches the tab control to its second tab so the preselected variable
                        // is visible.
                        this.tabControl.SelectedIndex = 1;
                        break;
                    }
                    n++;
                }
            }

            // Subscribed after preselection, so preselecting does not overwrite textBoxValue.
            this.treeViewVariables.SelectedItemChanged += this.OnTreeViewVariablesSelectedItemChanged;
        }
        #endregion

        #region Handlers
        /// <summary>
        /// Replaces the whole value text with the chosen variable wrapped in braces.
        /// </summary>
        private void OnTreeViewVariablesSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (this.treeViewVariables.SelectedItem != null)
            {
                var variable = (StiVariable)((StiTreeViewItem)this.treeViewVariables.SelectedItem).Tag;
                this.textBoxValue.Text = "{" + variable.Name + "}";
            }
        }

        private void treeViewVariables_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            StiTreeViewItem nodeSelect = this.treeViewVariables.SelectedItem as StiTreeViewItem;
            if (nodeSelect == null)
                return;

            // Position relative to the selected item decides whether the double-click hit its own
            // row.
            var point = e.GetPosition(nodeSelect);

            if (point.X < 0 || point.Y < 0)
                return;

            // Only the item's first 24 units of height count; e.g. Y = 30 falls below the row and
            // is ignored, as does anything wider than the tree.
            if (point.X > this.treeViewVariables.ActualWidth || point.Y >= 24)
                return;

            this.ResDialogResult = true;
        }

        private void OnWindowLoaded(object sender, RoutedEventArgs e)
        {
            // Unsubscribes itself so the drag-drop setup runs once per window.
            this.Loaded -= this.OnWindowLoaded;

            StiWpfDesignerDragDrop.DragDropComplete += this.WindowDragDropComplete;

            this.textBoxValue.AllowDrop = true;
            this.textBoxValue.PreviewDragOver += this.EditorPreviewDragOver;
            // Drag-enter shares the drag-over handler, so the caret appears as soon as a drag
            // enters the box.
            this.textBoxValue.PreviewDragEnter += this.EditorPreviewDragOver;
            this.textBoxValue.PreviewDrop += this.EditorPreviewDrop;

            this.textBoxName.Focus();
        }

        private void OnWindowClosed(object sender, System.EventArgs e)
        {
            StiWpfDesignerDragDrop.DragDropComplete -= this.WindowDragDropComplete;

            this.textBoxValue.PreviewDragOver -= this.EditorPreviewDragOver;
            this.textBoxValue.PreviewDragEnter -= this.EditorPreviewDragOver;
            this.textBoxValue.PreviewDrop -= this.EditorPreviewDrop;

            this.designerControl.Unlock(windowState);
        }

        private void ThisKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void buttonCancelClick(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void buttonOKClick(object sender, RoutedEventArgs e)
        {
            var isError = false;
            string error = null;
            // Name is checked before type, so only the first missing field is reported; focus
            // returns to the name box in either case.
            if (this.textBoxName.Text.Length == 0)
            {
                isError = true;
                error = string.Format(Localization.StiLocalization.Get("Errors", "FieldRequire"), Localization.StiLocalization.Get("PropertyMain", "Name"));
            }
            else if (this.comboBoxType.Text.Length == 0)
            {
                isError = true;
                error = string.Format(Localization.StiLocalization.Get("Errors", "FieldRequire"), Localization.StiLocalization.Get("PropertyMain", "Type"));
            }
            if (isError)
            {
                this.error.Text = error;
                this.error.Visibility = Visibility.Visible;

                this.textBoxName.Focus();
                return;
            }
            else
            {
                this.error.Visibility = Visibility.Collapsed;
            }

            if (this.designerControl.Report != null)
            {
                // Marks the designer's report as modified before the window closes.
                this.designerControl.Report.IsModified = true;
            }
            this.ResDialogResult = true;
        }

        private void buttonSaveCopyClick(object sender, RoutedEventArgs e)
        {
            this.copyModeActivated = true;
            this.ResDialogResult = true;
        }

        private void StringDragAnimationStop()
        {
            if (this.stringAdorner != null)
            {
                // A missing adorner layer is tolerated; the reference is cleared either way so the
                // next drag creates a fresh adorner.
                var layer = AdornerLayer.GetAdornerLayer(this.stringAdorner.AdornedElement);
                if (layer != null)
                    layer.Remove(this.stringAdorner);
                this.stringAdorner = null;
            }
        }

        /// <summary>
        /// Stores the index and moves the caret adorner there; -1 places it after the last
        /// character, and empty text gives a zero rectangle.
        /// </summary>
        private void SetIndexChar(int index)
        {
            this.indexChar = index;
            Rect pos;
            if (index != -1)
            {
                pos = this.textBoxValue.GetRectFromCharacterIndex(index);
            }
            else if (this.textBoxValue.Text.Length > 0)
            {
                pos = this.textBoxValue.GetRectFromCharacterIndex(this.textBoxValue.Text.Length);
            }
            else
            {
                pos = new Rect(0, 0, 0, 0);
            }

            // The adorner's height is fixed on its first creation; later calls only shift its
            // offsets.
            if (this.stringAdorner == null)
                this.StringDragAnimationStarted(pos.Height);

            // Shifted one unit left so the caret sits just before the character.
            this.stringAdorner.SetOffsets(pos.X - 1, pos.Y);
        }

        private void StringDragAnimationStarted(double height)
        {
            this.stringAdorner = new StiCloudStringAdorner(textBoxValue, height);
            this.stringAdorner.IsHitTestVisible = false;
            AdornerLayer layer = AdornerLayer.GetAdornerLayer(this.textBoxValue);
            layer.Add(this.stringAdorner);
        }

        /// <summary>
        /// Scans leftward from the drop point; true only if the nearest brace is '{'. E.g. "a{b"
        /// gives true, "{a}b" gives false.
        /// </summary>
        private bool CheckedLeftString(string str)
        {
            if (str.Length == 0)
            {
                return false;
            }

            char[] charsArray = str.ToCharArray();
            for (int i = charsArray.Length - 1; i >= 0; i--)
            {
                if (charsArray[i] == '}')
                {
                    return false;
                }
            
                if (charsArray[i] == '{')
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Mirror of CheckedLeftString scanning rightward; true only if the nearest brace is '}'.
        /// Together they detect a drop inside an open {...} expression.
        /// </summary>
        private bool CheckedRightString(string str)
        {
            if (str.Length == 0)
            {
                return false;
            }

            char[] charsArray = str.ToCharArray();
            for (int i = 0; i < charsArray.Length; i++)
            {
                if (charsArray[i] == '{')
                {
                    return false;
                }
            
                if (charsArray[i] == '}')
                {
                    return true;
                }
            }
            return false;
        }

        private string GetDragDropText(StiTreeViewItem treeItem)
        {
            // Checks run in sequence, so a later matching type overwrites an earlier result; an
            // unrecognized Tag yields an empty string.
            string data = null;

            if (treeItem.Tag is string)
                data = treeItem.Tag.ToString();
            if (treeItem.Tag is StiDataColumn)
                data = StiCloudDataBuilderEx.GetColumnPathFromNode(treeItem, false);
            if (treeItem.Tag is StiDataParameter)
                data = StiCloudDataBuilderEx.GetParameterPathFromNode(treeItem);
            if (treeItem.Tag is System.Reflection.PropertyInfo)
                data = StiCloudDataBuilderEx.GetPropertyInfoPathFromNode(treeItem);

            var aggregate = treeItem.Tag as StiAggregateFunctionService;
            if (aggregate != null)
                data = aggregate.ServiceName + "()";

            var variable = treeItem.Tag as StiVariable;
            if (variable != null)
                data = StiVariable.GetExpressionString(variable);

            var function = treeItem.Tag as StiFunction;
            // Adds one comma fewer than the argument count, e.g. three arguments give "Name(,,)".
            if (function != null)
                data = string.Format("{0}({1})", function.FunctionName,
                    function.ArgumentNames == null || function.ArgumentNames.Length == 0 ? string.Empty : new string(',', function.ArgumentNames.Length - 1));

            var format = treeItem.Tag as StiFormatService;
            if (format != null)
                data = "Format(\"" + format.NativeFormatString + "\", \"\")";

            if (data == null)
                return string.Empty;

            // "IDENT" is removed only from text that contains no '{'.
            if (data.Length > 0 && data.IndexOf("{", StringComparison.InvariantCulture) == -1)
                data = data.Replace("IDENT", "");

            // Drops the first and last characters when text begins with '{', e.g. "{Total}"
            // becomes "Total"; "{}" is kept because it is only two characters.
            if (data.Length > 2 && data[0] == '{')
                data = data.Substring(1, data.Length - 2);

            return data;
        }

        /// <summary>
        /// Runs when the designer finishes any drag, clearing the caret, the cached text and the
        /// index back to -99.
        /// </summary>
        private void WindowDragDropComplete(object sender, System.EventArgs e)
        {
            this.StringDragAnimationStop();
            this.textDrag = null;
            this.indexChar = -99;
        }

        private void EditorPreviewDragOver(object sender, DragEventArgs e)
        {
            // Marks the event handled with a Move effect so the text box's own drag behavior does
            // not run.
            e.Effects = DragDropEffects.Move;
            e.Handled = true;

            Point currentPosition = e.GetPosition(this.textBoxValue);
            if (currentPosition != this.codeEditorOldCurrentPosition)
            {
                this.codeEditorOldCurrentPosition = currentPosition;

                // Gives -1 when the point is not over a character, which SetIndexChar maps to the
                // end of the text.
                var currentIndexChar = this.textBoxValue.GetCharacterIndexFromPoint(currentPosition, false);
                if (currentIndexChar != this.indexChar)
                    this.SetIndexChar(currentIndexChar);
            }
        }        

        internal void EditorPreviewDrop(object sender, DragEventArgs e)
        {
            // When the designer's drag-drop is not active, the event is left unhandled so normal
            // text-box dropping proceeds.
            if (!StiWpfDesignerDragDrop.ActivateDragDrop)
                return;

            e.Handled = true;

            if (this.indexChar == -99)
                return;

            this.textDrag = GetDragDropText(StiWpfDesignerDragDrop.DragDropNode);
            if (string.IsNullOrEmpty(this.textDrag))
                return;

            // The unknown-position index and the last-character index both append the dragged
            // text.
            if (this.indexChar == -1 || this.indexChar == this.textBoxValue.Text.Length - 1)
            {
                this.textBoxValue.Text += this.textDrag;
                return;
            }

            if (this.indexChar == 0)
            {
                this.textBoxValue.Text = this.textDrag + this.textBoxValue.Text;
                return;
            }

            // Splits the text at the drop index so the brace scans can test whether the point lies
            // inside braces.
            string textLeft = this.textBoxValue.Text.Substring(0, (int)this.indexChar);
            string textRight = this.textBoxValue.Text.Substring((int)this.indexChar, this.textBoxValue.Text.Length - (int)this.indexChar);

            bool isLeft = CheckedLeftString(textLeft);
            bool isRight = CheckedRightString(textRight);

            // Inside an expression the dragged text loses its braces, e.g. dropping "{Qty}" inside
            // "{Price * }" inserts "Qty".
            if (isLeft && isRight)
            {
                string str = this.textDrag.Replace("{", string.Empty);
                str = str.Replace("}", string.Empty);
                this.textBoxValue.Text = this.textBoxValue.Text.Insert((int)this.indexChar, str);
            }
            else
            {
                this.textBoxValue.Text = this.textBoxValue.Text.Insert((int)this.indexChar, this.textDrag);
            }
        }
        #endregion
    }
}
