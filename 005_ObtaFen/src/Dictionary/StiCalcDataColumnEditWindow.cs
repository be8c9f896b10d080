/*
 * Shows a dialog where the user enters a calculated data column's name, alias, type and value
 * expression, and reports the choice through ResDialogResult and CopyModeActivated after it
 * closes. While open it locks the designer's dictionary panel and releases that lock on close. OK
 * checks that all four fields are filled and marks the report modified; Save Copy closes without
 * those checks. The value box takes drops from the designer's dictionary tree: drag-over tracks
 * the character under the pointer and draws a caret adorner, and drop turns the dragged node into
 * expression text and inserts it there. Loaded subscribes the drag handlers and the static
 * DragDropComplete event, and Closed removes them.
 */
using Stimulsoft.Base;
using Stimulsoft.Base.Localization;
using ObtaFen.Animation;
using ObtaFen.Designer;
using ObtaFen.Helpers;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Help;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace ObtaFen.Dictionary
{
    /// <summary>
    /// Interaction logic for StiCalcDataColumnEditWindow.xaml
    /// </summary>
    [SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Guid.TryParse(System.String,System.Guid@)", Scope = "member", Target = "Stimulsoft.Designer.Dictionary.StiCalcDataColumnEditWindow.#.cctor()")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Guid.TryParse(System.String,System.Guid@)", Scope = "member", Target = "Stimulsoft.Designer.Dictionary.StiCalcDataColumnEditWindow.#BindData()")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Guid.TryParse(System.String,System.Guid@)", Scope = "member", Target = "Stimulsoft.Designer.Dictionary.StiCalcDataColumnEditWindow.#Properties_Changed(System.Object,System.EventArgs)")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Usage", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.Guid.TryParse(System.String,System.Guid@)", Scope = "member", Target = "Stimulsoft.Designer.Dictionary.StiCalcDataColumnEditWindow.#This_Loaded(System.Object,System.Windows.RoutedEventArgs)")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "OK", Scope = "member", Target = "Stimulsoft.Designer.Dictionary.StiCalcDataColumnEditWindow.#ButtonOK_Click(System.Object,System.Windows.RoutedEventArgs)")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1709:IdentifiersShouldBeCasedCorrectly", MessageId = "Ok", Scope = "member", Target = "Stimulsoft.Designer.Dictionary.StiCalcDataColumnEditWindow.#ButtonOK_Click(System.Object,System.Windows.RoutedEventArgs)")]
    public sealed partial class StiCalcDataColumnEditWindow : StiWindow
    {
        /// <summary>
        /// Gets a value indicating whether the user have performed copy mode after dialog closing.
        /// </summary>
        public bool CopyModeActivated { get; private set; }

        /// <summary>
        /// Gets or sets a value this dialog property.
        /// </summary>
        /// <returns>The result value of this dialog.</returns>
        public bool ResDialogResult { get; set; }

        // State returned by designerControl.Lock in the constructor; it is handed back to Unlock
        // in This_Closed so the panels return to how they were.
        private StiPanelsState windowState;
        internal StiDesignerControl designerControl;
        // Captured when the name box gets focus: true if name and alias were equal then, which
        // makes the alias follow the name when focus leaves.
        bool isEqualNameAlias = false;

        // isEditMode only decides whether Save Copy is shown.
        public StiCalcDataColumnEditWindow(StiDesignerControl designerControl, Stimulsoft.Report.StiReport report, bool isEditMode)
        {
            this.InitializeComponent();

            // Inside the XAML designer none of this setup runs, so no lock is taken and
            // designerControl stays null.
            if (!DesignerProperties.GetIsInDesignMode(this))
            {
                this.Icon = StiDesignerIconHelper.Get();

                this.HelpUrl = StiHelpProvider.Designer.DictionaryCalculatedDataColumn;
                this.designerControl = designerControl;
                this.windowState = this.designerControl.Lock(false, true, StiLockPanelsState.Dictionary, StiLockSelectedPanel.Dictionary);
                this.Localize();
                this.buttonSaveCopy.Visibility = isEditMode ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        #region Methods
        public void Localize()
        {
            // Button captions have '&' removed and label texts have ':' removed from the localized
            // strings.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.buttonSaveCopy.Content = StiLocalization.Get("Buttons", "SaveCopy");
            this.labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            this.labelAlias.Text = StiLocalization.Get("Report", "LabelAlias").Replace(":", "");
            this.labelType.Text = StiLocalization.Get("Report", "LabelType").Replace(":", "");
            this.labelValue.Text = StiLocalization.Get("Report", "LabelValue").Replace(":", "");
        }
        #endregion

        #region Handlers
        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Unhooking itself keeps this setup to a single run even if Loaded is raised again, so
            // handlers are never attached twice.
            this.Loaded -= new RoutedEventHandler(This_Loaded);
            // A static event holds a reference to this window until This_Closed removes the
            // handler.
            Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragDropComplete += new EventHandler(Window_DragDropComplete);

            this.textBoxValue.AllowDrop = true;
            this.textBoxValue.PreviewDragOver += this.Editor_PreviewDragOver;
            // DragEnter shares the DragOver handler so the caret appears as soon as a drag enters
            // the box.
            this.textBoxValue.PreviewDragEnter += this.Editor_PreviewDragOver;
            this.textBoxValue.PreviewDrop += this.Editor_PreviewDrop;
            this.textBoxName.Focus();
        }

        private void This_Closed(object sender, EventArgs e)
        {
            Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragDropComplete -= new EventHandler(Window_DragDropComplete);

            this.textBoxValue.PreviewDragOver -= this.Editor_PreviewDragOver;
            this.textBoxValue.PreviewDragEnter -= this.Editor_PreviewDragOver;
            this.textBoxValue.PreviewDrop -= this.Editor_PreviewDrop;
            // Releases the lock taken in the constructor with the same saved state.
            this.designerControl.Unlock(windowState);
        }

        // Escape closes without touching ResDialogResult, so it stays false and the caller sees a
        // cancel.
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Escape)
            {
                e.Handled = true;
                this.Close();
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        // Fields are checked in order name, alias, type, value; the first empty one shows its
        // localized error, takes focus and keeps the dialog open. Only zero length fails, so
        // whitespace passes.
        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            if (this.textBoxName.Text.Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Name"));
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            if (this.textBoxAlias.Text.Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Alias"));
                this.error.Visibility = Visibility.Visible;
                this.textBoxAlias.Focus();
                return;
            }

            if (this.comboBoxType.Text.Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Type"));
                this.error.Visibility = Visibility.Visible;
                this.comboBoxType.Focus();
                return;
            }

            if (this.textBoxValue.Text.Length == 0)
            {
                this.error.Text = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Value"));
                this.error.Visibility = Visibility.Visible;
                this.textBoxValue.Focus();
                return;
            }

            this.error.Visibility = Visibility.Collapsed;
            // The modified flag is set only when the designer has a report loaded.
            if (this.designerControl.Report != null) this.designerControl.Report.IsModified = true;

            this.ResDialogResult = true;
            this.Close();
        }

        // Save Copy skips the required-field checks and does not set IsModified; both flags become
        // true so the caller can tell it apart from OK.
        private void ButtonSaveCopy_Click(object sender, RoutedEventArgs e)
        {
            this.CopyModeActivated = true;
            this.ResDialogResult = true;
            this.Close();
        }

        // Example: name "Col1" and alias "Col1" on focus gives true; if the user then types
        // "Total", LostFocus copies it to the alias. Had the alias been "Price", it is left alone.
        private void TextBoxName_GotFocus(object sender, RoutedEventArgs e)
        {
            this.isEqualNameAlias = this.textBoxName.Text == this.textBoxAlias.Text;
        }

        private void TextBoxName_LostFocus(object sender, RoutedEventArgs e)
        {
            if (this.isEqualNameAlias)
                this.textBoxAlias.Text = this.textBoxName.Text;
        }
        #endregion

        #region Drag&DropAnimation
        // Caret adorner shown during a drag, or null when none is displayed.
        private StiStringAdorner stringAdorner = null;
        // Last pointer position, so repeated DragOver events at the same point do no work.
        private Point codeEditorOldCurrentPosition = new Point();
        // -99 means no drop position has been tracked since the last drag ended; -1 is what
        // GetCharacterIndexFromPoint returns when the pointer is not over a character.
        private int indexChar = -99;
        private string textDrag = null;

        // Clearing the reference lets the next SetIndexChar create a fresh adorner.
        private void StringDragAnimationStop()
        {
            if (this.stringAdorner != null)
            {
                AdornerLayer layer = AdornerLayer.GetAdornerLayer(this.stringAdorner.AdornedElement);
                if (layer != null)
                {
                    layer.Remove(this.stringAdorner);
                }
                this.stringAdorner = null;
            }
        }

        // For -1 the caret goes after the last character (rect at Text.Length); for an empty box a
        // zero rect puts it at the top-left. The adorner is created lazily with that rect's height
        // and shifted one unit left of the character.
        private void SetIndexChar(int index)
        {
            this.indexChar = index;

            Rect characterRect;
            if (index != -1)
            {
                characterRect = this.textBoxValue.GetRectFromCharacterIndex(index);
            }
            else if (this.textBoxValue.Text.Length > 0)
            {
                characterRect = this.textBoxValue.GetRectFromCharacterIndex(this.textBoxValue.Text.Length);
            }
            else
            {
                characterRect = new Rect(0.0, 0.0, 0.0, 0.0);
            }

            if (this.stringAdorner == null)
            {
                StringDragAnimationStarted(characterRect.Height);
            }

            this.stringAdorner.SetOffsets(characterRect.X - 1, characterRect.Y);
        }

        // Not hit-testable so the adorner does not take the drag events meant for the text box.
        private void StringDragAnimationStarted(double height)
        {
            this.stringAdorner = new StiStringAdorner(this.textBoxValue, height);
            this.stringAdorner.IsHitTestVisible = false;

            AdornerLayer layer = AdornerLayer.GetAdornerLayer(this.textBoxValue);
            layer.Add(this.stringAdorner);
        }

        // Scans right to left and returns true when the nearest brace is '{', meaning the split
        // point lies inside an open expression. Example: "a {b" gives true, "{a} b" gives false,
        // "" gives false.
        private bool CheckedLeftString(string str)
        {
            if (str.Length == 0)
            {
                return false;
            }

            char[] chars = str.ToCharArray();
            for (int index = chars.Length - 1; index >= 0; index--)
            {
                if (chars[index] == '}')
                {
                    return false;
                }

                if (chars[index] == '{')
                {
                    return true;
                }
            }

            return false;
        }

        // Scans left to right and returns true when the first brace is '}'. Example: " c} d" gives
        // true, " {c}" gives false.
        private bool CheckedRightString(string str)
        {
            if (str.Length == 0)
            {
                return false;
            }

            char[] chars = str.ToCharArray();
            for (int index = 0; index < chars.Length; index++)
            {
                if (chars[index] == '{')
                {
                    return false;
                }
                if (chars[index] == '}')
                {
                    return true;
                }
            }

            return false;
        }

        // Each Tag type is tested in turn by separate ifs, so a later match would overwrite an
        // earlier one; a Tag matching none returns an empty string.
        string GetDragDropText(Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem treeItem)
        {
            string text = null;

            if (treeItem.Tag is string)
            {
                text = treeItem.Tag.ToString();
            }

            if (treeItem.Tag is StiDataColumn)
            {
                text = StiCloudDataBuilderEx.GetColumnPathFromNode(treeItem, false);
            }

            if (treeItem.Tag is StiDataParameter)
            {
                text = StiCloudDataBuilderEx.GetParameterPathFromNode(treeItem);
            }

            if (treeItem.Tag is System.Reflection.PropertyInfo)
            {
                text = StiCloudDataBuilderEx.GetPropertyInfoPathFromNode(treeItem);
            }

            if (treeItem.Tag is StiAggregateFunctionService aggregate)
            {
                text = aggregate.ServiceName + "()";
            }

            if (treeItem.Tag is StiVariable variable)
            {
                text = StiVariable.GetExpressionString(variable);
            }

            if (treeItem.Tag is StiFunction function)
            {
                // One comma per extra argument: a function with 3 argument names gives "Name(,,)",
                // and none or null gives "Name()".
                text = $"{function.FunctionName}({(function.ArgumentNames == null || function.ArgumentNames.Length == 0 ? string.Empty : new string(',', function.ArgumentNames.Length - 1))})";
            }

            if (treeItem.Tag is Stimulsoft.Report.Components.TextFormats.StiFormatService format)
            {
                text = "Format(\"" + format.NativeFormatString + "\", \"\")";
            }

            if (text == null)
                return string.Empty;

            // "IDENT" is removed only when the text contains no '{'.
            if (text.Length > 0 && text.IndexOf("{", StringComparison.InvariantCulture) == -1)
                text = text.Replace("IDENT", "");

            // Drops the first and last characters when the text opens with '{': "{Orders.Id}"
            // becomes "Orders.Id"; a text of length 2 or less is kept.
            if (text.Length > 2 && text[0] == '{')
                text = text.Substring(1, text.Length - 2);

            return text;
        }

        // Raised by the designer when any drag ends; removes the caret and resets indexChar to -99
        // so a later drop with no drag-over is ignored.
        private void Window_DragDropComplete(object sender, EventArgs e)
        {
            StringDragAnimationStop();
            this.textDrag = null;
            this.indexChar = -99;
        }

        // Marking the event handled with a Link effect stops the text box's own drop handling; the
        // index is recomputed only when the pointer moved and the caret moves only when the index
        // changed.
        private void Editor_PreviewDragOver(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.Link;
            e.Handled = true;

            Point newCurrentPosition = e.GetPosition(this.textBoxValue);
            if (newCurrentPosition != this.codeEditorOldCurrentPosition)
            {
                this.codeEditorOldCurrentPosition = newCurrentPosition;
                int newIndexChar = this.textBoxValue.GetCharacterIndexFromPoint(newCurrentPosition, false);
                if (newIndexChar != indexChar)
                {
                    SetIndexChar(newIndexChar);
                }
            }
        }

        // Drops are ignored unless the designer's own drag is active, and also when no position
        // was tracked or the node yields no text.
        internal void Editor_PreviewDrop(object sender, DragEventArgs e)
        {
            if (!Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.ActivateDragDrop)
                return;

            e.Handled = true;

            if (this.indexChar == -99)
                return;

            this.textDrag = GetDragDropText(Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragDropNode);
            if (string.IsNullOrEmpty(this.textDrag))
                return;
            
            // Pointer over no character or over the last character appends at the end; index 0
            // prepends.
            if (this.indexChar == -1 || this.indexChar == this.textBoxValue.Text.Length - 1)
            {
                this.textBoxValue.Text += this.textDrag;
            }
            else if (this.indexChar == 0)
            {
                this.textBoxValue.Text = this.textDrag + this.textBoxValue.Text;
            }
            else
            {
                string leftString = this.textBoxValue.Text.Substring(0, this.indexChar);
                string rightString = this.textBoxValue.Text.Substring(this.indexChar, this.textBoxValue.Text.Length - this.indexChar);
                bool isLeft = CheckedLeftString(leftString);
                bool isRight = CheckedRightString(rightString);

                // When both sides show the point is inside braces, braces are stripped from the
                // dragged text. Example: "{a + }" at index 4 with "Orders.Id" gives "{a +
                // Orders.Id}".
                if (isLeft && isRight)
                {
                    string newDragText = this.textDrag.Replace("{", string.Empty);
                    newDragText = newDragText.Replace("}", string.Empty);
                    this.textBoxValue.Text = this.textBoxValue.Text.Insert(this.indexChar, newDragText);
                }
                else
                {
                    this.textBoxValue.Text = this.textBoxValue.Text.Insert(this.indexChar, this.textDrag);
                }
            }
        }
        #endregion
    }
}
