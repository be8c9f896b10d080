/*
 * Runs a modal dialog for entering a data parameter's name, type and expression, and accepts items
 * dragged from the designer's dictionary tree into the expression box. Opening the window locks
 * designer panels, and closing it unlocks them with the saved state. During a drag, the character
 * index under the pointer is kept in indexChar and shown by an adorner. On drop, the dragged node
 * is turned into text and inserted at that index. The outcome is left in ResDialogResult and
 * CopyModeActivated, which are set just before Close.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Stimulsoft.Report;
using ObtaFen.Animation;
using Stimulsoft.Report.Check;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Report.Dictionary;
using ObtaFen.Designer;
using Stimulsoft.Data.Engine;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Design;
using System.Reflection;
using System.Windows.Media.Effects;
using ObtaFen.Helpers;
using Stimulsoft.Report.Events;
using Stimulsoft.Report.Helper;
using Stimulsoft.Base;
using Stimulsoft.Base.Services;
using Stimulsoft.Report.Components.TextFormats;

namespace ObtaFen.Dictionary
{
    public sealed partial class StiDataParameterEditWindow : StiWindow
    {
        #region Fields

        /// <summary>
        /// Lock state returned by the designer in the constructor and handed back to Unlock when
        /// the window closes.
        /// </summary>
        private StiPanelsState windowState;

        private StiDesignerControl designerControl;

        private StiReport report;

        /// <summary>
        /// Last pointer position seen during drag-over; repeated events at the same point skip the
        /// character-index lookup.
        /// </summary>
        private Point codeEditorOldCurrentPosition = new Point();

        private string textDrag = null;

        /// <summary>
        /// Caret-like marker drawn over the expression box during a drag; null when no marker is on
        /// screen.
        /// </summary>
        private StiStringAdorner stringAdorner = null;

        /// <summary>
        /// Character index under the pointer, or -1 when the pointer is not over a character; -99
        /// means no position has been tracked, and a drop is ignored in that state.
        /// </summary>
        private int indexChar = -99;
        #endregion

        #region Properties
        public bool CopyModeActivated { get; private set; }

        /// <summary>
        /// True after OK passes validation or Save Copy is pressed; stays false on Cancel or a
        /// plain close.
        /// </summary>
        public bool ResDialogResult { get; private set; }

        #endregion


        public StiDataParameterEditWindow(StiDesignerControl designerControl, StiReport report, bool isEditMode)
        {
            InitializeComponent();
            // In the XAML designer the constructor stops here, so no designer lock is taken and no
            // fields are set.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this)) return;

            this.Icon = StiDesignerIconHelper.Get();
            this.HelpUrl = Stimulsoft.Report.Help.StiHelpProvider.Designer.DictionaryDataQueriesParameters;
            this.designerControl = designerControl;
            this.report = report;
            // The returned state must reach Unlock in This_Closed, or the dictionary panels stay
            // locked.
            this.windowState = designerControl.Lock(false, true, StiLockPanelsState.Dictionary, StiLockSelectedPanel.Dictionary);
            Localize();
            // Hidden rather than Collapsed, so the button keeps its layout space when isEditMode
            // is false.
            this.buttonSaveCopy.Visibility = isEditMode ? Visibility.Visible : Visibility.Hidden;
        }

        #region Methods
        public void Localize()
        {
            // Ampersands are stripped from button captions and colons from label texts before
            // display.
            this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);
            this.buttonSaveCopy.Content = StiLocalization.Get("Buttons", "SaveCopy");
            this.labelName.Text = StiLocalization.Get("Report", "LabelName").Replace(":", "");
            this.labelType.Text = StiLocalization.Get("Report", "LabelType").Replace(":", "");
            this.labelValue.Text = StiLocalization.Get("Report", "LabelExpression").Replace(":", "");
        }

        private void This_Loaded(object sender, RoutedEventArgs e)
        {
            // Detaching itself makes the drag-drop wiring below run only once, even if Loaded
            // fires again.
            this.Loaded -= this.This_Loaded;

            // This is a static event, so the subscription keeps the window reachable until
            // This_Closed removes it.
            Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragDropComplete += new EventHandler(Window_DragDropComplete);

            this.textBoxValue.AllowDrop = true;
            this.textBoxValue.PreviewDragOver += new DragEventHandler(this.Editor_PreviewDragOver);
            // DragEnter shares the DragOver handler, so the marker appears as soon as the pointer
            // enters the box.
            this.textBoxValue.PreviewDragEnter += new DragEventHandler(this.Editor_PreviewDragOver);
            this.textBoxValue.PreviewDrop += new DragEventHandler(this.Editor_PreviewDrop);

            this.textBoxName.Focus();
        }

        private void This_Closed(object sender, EventArgs e)
        {
            // A new delegate still removes the earlier subscription, because delegate equality
            // compares target and method.
            Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragDropComplete -= new EventHandler(Window_DragDropComplete);

            this.textBoxValue.PreviewDragOver -= new DragEventHandler(this.Editor_PreviewDragOver);
            this.textBoxValue.PreviewDragEnter -= new DragEventHandler(this.Editor_PreviewDragOver);
            this.textBoxValue.PreviewDrop -= new DragEventHandler(this.Editor_PreviewDrop);

            this.designerControl.Unlock(windowState);
        }

        /// <summary>
        /// Enter acts like the OK button: it validates the fields and sets ResDialogResult before
        /// closing.
        /// </summary>
        private void This_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                e.Handled = true;
                ButtonOK_Click(this.buttonOK, new RoutedEventArgs());
            }
        }

        private void ButtonCancel_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void ButtonOK_Click(object sender, RoutedEventArgs e)
        {
            bool isError = false;
            string errorString = null;

            // Name is checked before type, so only the first missing field is reported; with both
            // empty, the Name message is shown.
            if (this.textBoxName.Text.Length == 0)
            {
                isError = true;
                errorString = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Name"));
            }

            else if (this.comboBoxType.Text.Length == 0)
            {
                isError = true;
                errorString = string.Format(StiLocalization.Get("Errors", "FieldRequire"), StiLocalization.Get("PropertyMain", "Type"));
            }

            if (isError)
            {
                this.error.Text = errorString;
                this.error.Visibility = Visibility.Visible;
                this.textBoxName.Focus();
                return;
            }

            this.error.Visibility = Visibility.Hidden;

            // The report is marked modified only on a successful OK; Save Copy does not set it.
            if (this.designerControl.Report != null) this.designerControl.Report.IsModified = true;

            this.ResDialogResult = true;
            this.Close();
        }

        private void ButtonSaveCopy_Click(object sender, RoutedEventArgs e)
        {
            // Save Copy skips the empty-field checks that OK performs.
            this.CopyModeActivated = true;
            this.ResDialogResult = true;
            this.Close();
        }
        #endregion

        private void StringDragAnimationStop()
        {
            // Removing the adorner and nulling the field lets SetIndexChar create a fresh marker
            // on the next drag.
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

        private void SetIndexChar(int index)
        {
            this.indexChar = index;

            Rect rectCurrent;
            if (index != -1)
            {
                // The rectangle of the character at index gives the marker's position and height.
                rectCurrent = this.textBoxValue.GetRectFromCharacterIndex(index);
            }
            else
            {
                // For -1 the marker goes after the last character; with empty text, a zero
                // rectangle places it at the origin with zero height.
                rectCurrent = this.textBoxValue.Text.Length > 0 ? this.textBoxValue.GetRectFromCharacterIndex(this.textBoxValue.Text.Length) : new Rect(0, 0, 0, 0);
            }

            // The adorner is created lazily on the first index change of a drag, sized to the
            // height of that rectangle.
            if (this.stringAdorner == null) StringDragAnimationStarted(rectCurrent.Height);
            // X is shifted left by one pixel so the marker sits just before the character.
            this.stringAdorner.SetOffsets(rectCurrent.X - 1, rectCurrent.Y);
        }

        private void StringDragAnimationStarted(double height)
        {
            this.stringAdorner = new StiStringAdorner(this.textBoxValue, height)
            {
                IsHitTestVisible = false
            };

            AdornerLayer layer = AdornerLayer.GetAdornerLayer(this.textBoxValue);
            layer.Add(this.stringAdorner);
        }

        private bool CheckedLeftString(string str)
        {
            // Walks backward through the text before the drop point and returns true if a '{' is
            // met before any '}'. Examples: "a{b" gives true, "a{b}c" gives false, and an empty
            // string gives false.
            if (str.Length == 0) return false;
            char[] mas = str.ToCharArray();

            for (int index = mas.Length - 1; index >= 0; index--)
            {
                if (mas[index] == '}') return false;
                if (mas[index] == '{') return true;
            }
            return false;
        }

        private bool CheckedRightString(string str)
        {
            // Forward mirror of CheckedLeftString: returns true if a '}' comes before any '{'.
            // Examples: "c}d" gives true, "c{d}" gives false.
            if (str.Length == 0) return false;
            char[] mas = str.ToCharArray();

            for (int index = 0; index < mas.Length; index++)
            {
                if (mas[index] == '{') return false;
                if (mas[index] == '}') return true;
            }
            return false;
        }

        private string GetDragDropText(Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem treeItem)
        {
            // Each recognised Tag type overwrites text; an unrecognised Tag leaves it null, and an
            // empty string is returned.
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

            if (treeItem.Tag is PropertyInfo)
            {
                text = StiCloudDataBuilderEx.GetPropertyInfoPathFromNode(treeItem);
            }

            var service = treeItem.Tag as StiAggregateFunctionService;
            if (service != null)
            {
                text = service.ServiceName + "()";
            }

            var varible = treeItem.Tag as StiVariable;
            if (varible != null)
            {
                text = StiVariable.GetExpressionString(varible);
            }

            var func = treeItem.Tag as StiFunction;
            if (func != null)
            {
                // Commas mark argument slots: three ArgumentNames give "Name(,,)", while one or
                // none give "Name()".
                text = string.Format("{0}({1})", func.FunctionName, func.ArgumentNames == null || func.ArgumentNames.Length == 0 ? string.Empty : new string(',', func.ArgumentNames.Length - 1));
            }

            var formatService = treeItem.Tag as StiFormatService;
            if (formatService != null)
            {
                // Builds a Format call with the service's native format string and an empty value
                // argument.
                text = "Format(\"" + formatService.NativeFormatString + "\", \"\")";
            }

            if (text == null) return string.Empty;

            if (text.Length > 0)
            {
                // The IDENT marker is removed only when the text contains no '{'.
                if (text.IndexOf("{", System.StringComparison.InvariantCulture) == -1)
                    text = text.Replace("IDENT", "");
            }

            // Drops the first and last characters of braced text longer than two characters, e.g.
            // "{Customers.Name}" becomes "Customers.Name".
            if (text[0] == '{' && text.Length > 2) text = text.Substring(1, text.Length - 2);
            return text;
        }

        private void Window_DragDropComplete(object sender, EventArgs e)
        {
            // Any completed designer drag clears the marker and resets the tracked index to the
            // -99 sentinel.
            this.StringDragAnimationStop();
            this.textDrag = null;
            this.indexChar = -99;
        }

        private void Editor_PreviewDragOver(object sender, DragEventArgs e)
        {
            // Setting Move and Handled stops the TextBox's own drag handling from taking over.
            e.Effects = DragDropEffects.Move;
            e.Handled = true;

            Point positionMouse = e.GetPosition(this.textBoxValue);

            if (positionMouse != this.codeEditorOldCurrentPosition)
            {
                this.codeEditorOldCurrentPosition = positionMouse;

                // With snapToText false, a point outside any character yields -1, which
                // SetIndexChar treats as the end of the text.
                int nindex = this.textBoxValue.GetCharacterIndexFromPoint(positionMouse, false);
                if (nindex != this.indexChar) SetIndexChar(nindex);
            }
        }

        internal void Editor_PreviewDrop(object sender, DragEventArgs e)
        {
            // Drops not started by the designer's drag-drop helper return before Handled is set,
            // so default handling still applies.
            if (!Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.ActivateDragDrop) return;
            e.Handled = true;
            if (this.indexChar == -99) return;
            this.textDrag = GetDragDropText(Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragDropNode);
            if (string.IsNullOrEmpty(this.textDrag)) return;

            // Index -1 or the last index appends, index 0 prepends, and any other index splits the
            // text at indexChar.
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

            string strLeft = this.textBoxValue.Text.Substring(0, this.indexChar);
            string strRight = this.textBoxValue.Text.Substring(this.indexChar, this.textBoxValue.Text.Length - this.indexChar);

            bool left = CheckedLeftString(strLeft);
            bool right = CheckedRightString(strRight);

            // When both sides show the point inside a {...} pair, braces are stripped from the
            // inserted text. Example: in "a{bc}d" at index 3, left "a{b" and right "c}d" are both
            // true, so "X" gives "a{bXc}d".
            if (left & right)
            {
                string text = this.textDrag.Replace("{", string.Empty);
                text = text.Replace("}", string.Empty);
                this.textBoxValue.Text = this.textBoxValue.Text.Insert(this.indexChar, text);
            }
            else
            {
                this.textBoxValue.Text = this.textBoxValue.Text.Insert(this.indexChar, this.textDrag);
            }
        }
    }
}
