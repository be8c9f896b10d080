/*
 * Expression editor control that turns a designer tree node dropped onto it into expression text
 * and appends that text to the editor. OnOpened stores the editor mode and subscribes to the
 * designer's static drag-drop completion event and to the editor's preview drag events. OnClosed
 * detaches the same handlers, so each open must be paired with a close. On a drop, GetDragDropText
 * builds text from the node's Tag and wraps it in braces when it has none. It removes the outer
 * characters again when the mode lacks the Expression flag, and the inserted text ends up
 * selected.
 */
using System;
using System.Windows;
using System.Windows.Documents;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Stimulsoft.Report.Wpf.ControlsV2;
using Stimulsoft.Report;
using ObtaFen.Animation;
using ObtaFen.Dictionary;
using Stimulsoft.Report.Controls;
using System.Reflection;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Editor.Wpf.Highlighting;
using Stimulsoft.Report.Wpf.Designer;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Helpers;
using Stimulsoft.Data;

namespace ObtaFen.Editors
{
    [DesignTimeVisible(false)]
    public partial class StiCloudExpressionControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Flags stored by OnOpened; GetDragDropText tests the Expression bit to decide whether
        /// outer braces are kept.
        /// </summary>
        private StiCodeEditorMode editorMode;

        /// <summary>
        /// Text produced by the latest drop; cleared when the designer reports that drag-drop is
        /// complete.
        /// </summary>
        private string textDrag;
        
        /// <summary>
        /// Pointer position over the editor, recorded during drag-over.
        /// </summary>
        private Point codeEditorOldCurrentPosition;
        
        /// <summary>
        /// Adorner shown while a string is dragged; null when none is attached.
        /// </summary>
        private StiCloudStringAdorner stringAdorner;
        #endregion

        #region Properties
        public StiReport Report
        {
            set
            {
                if (value != null)
                {
                    // C# and JavaScript reports both get ".cs" highlighting and every other language gets
                    // ".vb"; a null report leaves the current highlighting as it is.
                    var extression = value.ScriptLanguage == StiReportLanguageType.CSharp || value.ScriptLanguage == StiReportLanguageType.JS ? ".cs" : ".vb";
                    Editor.SyntaxHighlighting = HighlightingManager.Instance.GetDefinitionByExtension(extression);
                }
            }
        }
        #endregion

        #region Methods
        public void Localize()
        {
        }

        /// <summary>
        /// Must be matched by OnClosed, because the static designer event otherwise keeps holding a
        /// reference to this control.
        /// </summary>
        public void OnOpened(StiCodeEditorMode editorMode)
        {
            this.editorMode = editorMode;

            StiWpfDesignerDragDrop.DragDropComplete += Window_DragDropComplete;

            Editor.PreviewDragOver += Editor_PreviewDragOver;
            // Drag-enter shares the drag-over handler, so the Move effect applies from the moment
            // the pointer enters.
            Editor.PreviewDragEnter += Editor_PreviewDragOver;
            Editor.PreviewDrop += Editor_PreviewDrop;
        }

        public void OnClosed()
        {
            StiWpfDesignerDragDrop.DragDropComplete -= Window_DragDropComplete;

            Editor.PreviewDragOver -= Editor_PreviewDragOver;
            Editor.PreviewDragEnter -= Editor_PreviewDragOver;
            Editor.PreviewDrop -= Editor_PreviewDrop;
        }

        private void StringDragAnimationStop()
        {
            // Removes the adorner from its layer if one is still attached, then clears the field
            // so a repeated call does nothing.
            if (stringAdorner != null)
            {
                var layer = AdornerLayer.GetAdornerLayer(stringAdorner.AdornedElement);
                if (layer != null) layer.Remove(stringAdorner);
                stringAdorner = null;
            }
        }

        private void StringDragAnimationStarted(double height)
        {
            // Not hit-test visible, so the adorner does not intercept drag events aimed at the
            // editor.
            stringAdorner = new StiCloudStringAdorner(Editor, height) {IsHitTestVisible = false};
            var layer = AdornerLayer.GetAdornerLayer(Editor);
            layer.Add(stringAdorner);
        }

        private string GetDragDropText(StiTreeViewItem treeItem)
        {
            // Each type check below overwrites this value, so the last matching check decides the
            // result.
            string resultDragDrop = null;

            if (treeItem.Tag is string)
                resultDragDrop = treeItem.Tag.ToString();

            if (treeItem.Tag is StiDataColumn)
                resultDragDrop = "{" + StiCloudDataBuilderEx.GetColumnPathFromNode(treeItem, false) + "}";

            if (treeItem.Tag is StiDataParameter)
                resultDragDrop = StiCloudDataBuilderEx.GetParameterPathFromNode(treeItem);

            if (treeItem.Tag is PropertyInfo)
                resultDragDrop = StiCloudDataBuilderEx.GetPropertyInfoPathFromNode(treeItem);

            var aggregateFunctionService = treeItem.Tag as StiAggregateFunctionService;
            if (aggregateFunctionService != null)
                resultDragDrop = aggregateFunctionService.ServiceName + "()";

            var variable = treeItem.Tag as StiVariable;
            if (variable != null)
                resultDragDrop = StiVariable.GetExpressionString(variable);

            var function = treeItem.Tag as StiFunction;
            if (function != null)
                resultDragDrop = $"{function.FunctionName}({(function.ArgumentNames == null || function.ArgumentNames.Length == 0 ? string.Empty : new string(',', function.ArgumentNames.Length - 1))})";

            var format = treeItem.Tag as StiFormatService;
            // A native format string of 0.00 yields Format("0.00", "").
            if (format != null)
                resultDragDrop = $"Format(\"{format.NativeFormatString}\", \"\")";

            var resource = treeItem.Tag as StiResource;
            if (resource != null)
                resultDragDrop = (StiHyperlinkProcessor.CreateResourceName(resource.Name));

            // Unknown tags or empty paths give an empty string, which the drop handler treats as
            // nothing to insert.
            if (string.IsNullOrEmpty(resultDragDrop)) return string.Empty;

            // Resource hyperlinks are returned as they are, skipping all brace handling.
            if (StiHyperlinkProcessor.IsResourceHyperlink(resultDragDrop))
                return resultDragDrop;
            
            // Text containing no brace has "IDENT" removed and is wrapped, so "Total" becomes
            // "{Total}".
            if (resultDragDrop.IndexOf("{", StringComparison.InvariantCulture) == -1)
                resultDragDrop = "{" + resultDragDrop.Replace("IDENT", "") + "}";

            // Outside Expression mode, text starting with a brace loses its first and last
            // characters, so "{Orders.Name}" becomes "Orders.Name".
            if ((editorMode & StiCodeEditorMode.Expression) == 0 && resultDragDrop[0] == '{')
                resultDragDrop = resultDragDrop.Substring(1, resultDragDrop.Length - 2);

            return resultDragDrop;
        }
        #endregion

        #region Events
        private void Window_DragDropComplete(object sender, EventArgs e)
        {
            // Runs after any designer drag-drop, including one that ended outside this editor.
            StringDragAnimationStop();
            textDrag = null;
        }

        private void Editor_PreviewDragOver(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.Move;
            // Marked handled so that later handlers on the route do not process this drag.
            e.Handled = true;

            var newCurrentPosition = e.GetPosition(Editor);

            if (newCurrentPosition != codeEditorOldCurrentPosition)
                codeEditorOldCurrentPosition = newCurrentPosition;
        }

        internal void Editor_PreviewDrop(object sender, DragEventArgs e)
        {
            // Only drops started through the designer's drag-drop helper are processed; any other
            // drop is left unhandled.
            if (!StiWpfDesignerDragDrop.ActivateDragDrop) return;
            e.Handled = true;

            textDrag = GetDragDropText(StiWpfDesignerDragDrop.DragDropNode);

            if (string.IsNullOrEmpty(textDrag))
                return;

            // The text is always appended at the end of the editor, not inserted at the drop
            // point.
            Editor.Text += textDrag;

            var offset = textDrag.Length;
            // Selecting the last textDrag.Length characters highlights exactly the inserted text.
            Editor.Select(Editor.Text.Length - offset, offset);
        }
        #endregion

        public StiCloudExpressionControl()
        {
            InitializeComponent();
        }
    }
}
