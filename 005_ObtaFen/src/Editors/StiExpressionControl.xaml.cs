/*
 * A WPF control around a code editor that takes drops of report dictionary tree items and appends
 * expression text for each dropped item. Setting Report picks syntax highlighting from the
 * report's script language. OnOpened hooks the editor's drag events and the designer's static
 * drag-complete event, and OnClosed unhooks them, so the two must be called in pairs. On a drop,
 * GetDragDropText turns the dragged node's Tag into text, which is added to the end of the editor
 * text and then selected.
 */
using ObtaFen.Animation;
using ObtaFen.Dictionary;
using ObtaFen.Designer;
using Stimulsoft.Controls.Wpf.ControlsV3;
using StiTreeViewItem = Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem;
using Stimulsoft.Report;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Helpers;
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Controls;
using System.Reflection;
using Stimulsoft.Editor.Wpf.Highlighting;

namespace ObtaFen.Editors
{
    /// <summary>
    /// Interaction logic for StiExpressionControl.xaml
    /// </summary>

    [DesignTimeVisible(false)]
    public partial class StiExpressionControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Set by OnOpened. GetDragDropText uses it to decide whether the returned text keeps its
        /// enclosing braces.
        /// </summary>
        StiCodeEditorMode editorMode;
        string textDrag;
        Point codeEditorOldCurrentPosition;
        StiStringAdorner stringAdorner;
        #endregion

        public StiExpressionControl()
        {
            this.InitializeComponent();
        }

        public StiReport Report
        {
            set
            {
                if (value != null)
                {
                    // C# and JS reports both use ".cs" highlighting, and every other language gets
                    // ".vb". A null report leaves the current highlighting in place.
                    string type = (value.ScriptLanguage == StiReportLanguageType.CSharp || value.ScriptLanguage == StiReportLanguageType.JS) ? ".cs" : ".vb";
                    Editor.SyntaxHighlighting = HighlightingManager.Instance.GetDefinitionByExtension(type);
                }
            }
        }

        public void Localize()
        {
        }

        public void OnOpened(StiCodeEditorMode editorMode)
        {
            this.editorMode = editorMode;
            // The static event keeps a reference to this control until OnClosed removes the
            // handler.
            Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragDropComplete += Window_DragDropComplete;

            Editor.PreviewDragOver += Editor_PreviewDragOver;
            // Enter and over share one handler, so the Move effect is set from the first moment
            // the drag is over the editor.
            Editor.PreviewDragEnter += Editor_PreviewDragOver;
            Editor.PreviewDrop += Editor_PreviewDrop;
        }

        public void OnClosed()
        {
            Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragDropComplete -= Window_DragDropComplete;

            Editor.PreviewDragOver -= Editor_PreviewDragOver;
            Editor.PreviewDragEnter -= Editor_PreviewDragOver;
            Editor.PreviewDrop -= Editor_PreviewDrop;
        }

        private void StringDragAnimationStop()
        {
            if (stringAdorner != null)
            {
                // The adorner is removed from the layer of the element it decorates, and the field
                // is cleared even when no layer is found.
                AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(stringAdorner.AdornedElement);
                if (adornerLayer != null)
                {
                    adornerLayer.Remove(stringAdorner);
                }
                stringAdorner = null;
            }
        }

        private string GetDragDropText(StiTreeViewItem treeItem)
        {
            string text = null;
            // Each check below may overwrite text, so when a Tag matches more than one type, the
            // last matching check decides the result.
            if (treeItem.Tag is string) text = treeItem.Tag.ToString();            

            if (treeItem.Tag is StiDataColumn)
                text = "{" + StiCloudDataBuilderEx.GetColumnPathFromNode(treeItem, false) + "}";

            if (treeItem.Tag is StiDataParameter)
                text = StiCloudDataBuilderEx.GetParameterPathFromNode(treeItem);

            if (treeItem.Tag is PropertyInfo)
                text = StiCloudDataBuilderEx.GetPropertyInfoPathFromNode(treeItem);

            StiAggregateFunctionService aggrFunc = treeItem.Tag as StiAggregateFunctionService;
            if (aggrFunc != null)
                text = aggrFunc.ServiceName + "()";

            StiVariable variable = treeItem.Tag as StiVariable;
            if (variable != null)
                text = StiVariable.GetExpressionString(variable);

            StiFunction func = treeItem.Tag as StiFunction;
            if (func != null)
                text = string.Format("{0}({1})", func.FunctionName, (func.ArgumentNames == null || func.ArgumentNames.Length == 0) ? string.Empty : new string(',', func.ArgumentNames.Length - 1));

            StiFormatService format = treeItem.Tag as StiFormatService;
            if (format != null)
                text = "Format(\"" + format.NativeFormatString + "\", \"\")";

            StiResource resource = treeItem.Tag as StiResource;
            if (resource != null)
                text = StiHyperlinkProcessor.CreateResourceName(resource.Name);

            if (string.IsNullOrEmpty(text)) return string.Empty;

            // Resource hyperlinks are returned unchanged, without braces.
            if (StiHyperlinkProcessor.IsResourceHyperlink(text)) return text;
            // Text with no brace is wrapped, so "Name(,,)" becomes "{Name(,,)}".
            if (text.IndexOf("{", StringComparison.InvariantCulture) == -1)
                text = "{" + text.Replace("IDENT", "") + "}";

            // Outside Expression mode, the first and last characters are dropped, which turns
            // "{Name(,,)}" back into "Name(,,)".
            if (((editorMode & StiCodeEditorMode.Expression) == 0) && (text[0] == '{'))
            {
                text = text.Substring(1, text.Length - 2);
            }
            return text;
        }

        private void Window_DragDropComplete(object sender, EventArgs e)
        {
            this.StringDragAnimationStop();
            this.textDrag = null;
        }

        private void Editor_PreviewDragOver(object sender, DragEventArgs e)
        {
            // Marking the event handled stops the editor's own drag handling from replacing the
            // Move effect.
            e.Effects = DragDropEffects.Move;
            e.Handled = true;

            // Records the last pointer position over the editor during the drag.
            Point point = e.GetPosition(Editor);
            if (point != this.codeEditorOldCurrentPosition)
            {
                this.codeEditorOldCurrentPosition = point;
            }
        }

        internal void Editor_PreviewDrop(object sender, DragEventArgs e)
        {
            // If no designer drag is active, the event is left unhandled, so the editor's normal
            // drop behaviour runs.
            if (!Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.ActivateDragDrop) return;
            e.Handled = true;

            textDrag = GetDragDropText(Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragDropNode);
            if (string.IsNullOrEmpty(textDrag)) return;

            // The text is always appended at the end, not at the drop point. With "ab" plus "{X}",
            // the text becomes "ab{X}" and the selection starts at 2 with length 3.
            Editor.Text += textDrag;
            int pos = textDrag.Length;
            Editor.Select(Editor.Text.Length - pos, pos);
        }
    }
}
