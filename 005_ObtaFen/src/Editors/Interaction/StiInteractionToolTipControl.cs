/*
 * Edits the ToolTip expression of a report interaction as text in a highlighted code editor hosted
 * by the designer. The expression value is loaded into the editor when the control is built. Save
 * copies the text back, so edits stay local until the host calls it. Dragging a dictionary item
 * onto the editor, or pressing the dictionary button, turns the item into expression text through
 * GetDragDropText and inserts it in braces. Event wiring is added on Loaded and removed on
 * Unloaded.
 */
using ObtaFen.Animation;
using ObtaFen.Dictionary;
using Stimulsoft.Editor.Wpf;
using Stimulsoft.Editor.Wpf.Highlighting;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Wpf.Designer;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using StiTreeViewItem = Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem;

namespace ObtaFen.Editors.Interaction
{
    #region StiInteractionToolTipControl
    [DesignTimeVisible(false)]
    public partial class StiInteractionToolTipControl : UserControl
    {
        #region Fields
        StiDesignerControl designerControl;
        /// <summary>
        /// Interaction being edited; its ToolTip must be a StiExpression, because the constructor
        /// and Save cast it without a check.
        /// </summary>
        StiInteraction interaction;
        private Point codeEditorOldCurrentPosition;
        private string textDrag;
        private StiCloudStringAdorner stringAdorner = null;
        #endregion

        public StiInteractionToolTipControl(StiDesignerControl designerControl, StiInteraction interaction)
        {
            InitializeComponent();
            // Design-time rendering has no host, so the control returns before using the arguments
            // and wires no events.
            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.designerControl = designerControl;
            this.interaction = interaction;

            this.textBoxExpression.Text = ((StiExpression)interaction.ToolTip).Value;

            // Reports in C# or JS use the .cs highlighting definition; any other script language
            // uses .vb.
            var definitionFileExtension = designerControl.Report.ScriptLanguage == StiReportLanguageType.CSharp || designerControl.Report.ScriptLanguage == StiReportLanguageType.JS ? ".cs" : ".vb";
            this.textBoxExpression.SyntaxHighlighting = HighlightingManager.Instance.GetDefinitionByExtension(definitionFileExtension);

            // Wiring to the designer's dictionary tree and drag-drop events is deferred to Loaded,
            // so Unloaded can reverse it and those objects do not keep this control alive.
            this.Loaded += ThisLoaded;
            this.Unloaded += ThisUnloaded;

            this.Localize();
        }

        public void Localize()
        {
        }

        public void Save()
        {
            ((StiExpression)interaction.ToolTip).Value = this.textBoxExpression.Text;
        }

        /// <summary>
        /// Takes the adorner off its element's adorner layer when one is set, then nulls the field
        /// so later calls are no-ops.
        /// </summary>
        private void StringDragAnimationStop()
        {
            if (this.stringAdorner != null)
            {
                var layer = AdornerLayer.GetAdornerLayer(stringAdorner.AdornedElement);
                if (layer != null) layer.Remove(this.stringAdorner);
                this.stringAdorner = null;
            }
        }

        /// <summary>
        /// Maps a dictionary tree item to expression text without surrounding braces, which the
        /// callers add. An unsupported tag yields an empty string.
        /// </summary>
        private string GetDragDropText(StiTreeViewItem treeItem)
        {
            #region If is Variables, Functions, Text Format, Global Variable, etc.
            string drText = null;

            // The checks run one after another, so if a tag matched two of them the later text
            // would win.
            if (treeItem.Tag is string)
                drText = treeItem.Tag.ToString();

            // The column path is braced here, and the stripping below takes the braces off again:
            // {Orders.Id} becomes Orders.Id.
            if (treeItem.Tag is StiDataColumn)
                drText = "{" + StiCloudDataBuilderEx.GetColumnPathFromNode(treeItem, false) + "}";

            if (treeItem.Tag is StiDataParameter)
                drText = StiCloudDataBuilderEx.GetParameterPathFromNode(treeItem);

            if (treeItem.Tag is PropertyInfo)
                drText = StiCloudDataBuilderEx.GetPropertyInfoPathFromNode(treeItem);

            var aggregateFunctionService = treeItem.Tag as StiAggregateFunctionService;
            if (aggregateFunctionService != null)
                drText = aggregateFunctionService.ServiceName + "()";

            var variable = treeItem.Tag as StiVariable;
            if (variable != null)
                drText = StiVariable.GetExpressionString(variable);

            var function = treeItem.Tag as StiFunction;
            if (function != null)
                drText = $"{function.FunctionName}({(function.ArgumentNames == null || function.ArgumentNames.Length == 0 ? string.Empty : new string(',', function.ArgumentNames.Length - 1))})";

            var format = treeItem.Tag as StiFormatService;
            if (format != null)
                drText = "Format(\"" + format.NativeFormatString + "\", \"\")";

            if (drText == null) return string.Empty;

            // Brace-free text loses every IDENT, is wrapped, and is then unwrapped below, so
            // Format("0", "") comes out as it went in. Text containing a brace is left alone here.
            if (drText.Length > 0 && drText.IndexOf("{", System.StringComparison.InvariantCulture) == -1)
                drText = "{" + drText.Replace("IDENT", "") + "}";

            // Removes the first and last characters when the text begins with a brace, expecting
            // the last one to close it.
            if (drText[0] == '{')
                drText = drText.Substring(1, drText.Length - 2);
            #endregion

            return drText;
        }

        private bool CheckedLeftString(string str)
        {
            if (str.Length == 0) return false;
            var charsArray = str.ToCharArray();

            for (int index = charsArray.Length - 1; index >= 0; index--)
            {
                if (charsArray[index] == '}') return false;
                if (charsArray[index] == '{') return true;
            }

            return false;
        }

        private bool CheckedRightString(string str)
        {
            if (str.Length == 0) return false;
            var charsArray = str.ToCharArray();

            for (int index = 0; index < charsArray.Length; index++)
            {
                if (charsArray[index] == '{') return false;
                if (charsArray[index] == '}') return true;
            }

            return false;
        }

        private void WindowDragDropComplete(object sender, EventArgs e)
        {
            StringDragAnimationStop();
            textDrag = null;
        }

        /// <summary>
        /// Shared by drag enter and drag over. It sets a move effect and handles the event in the
        /// preview phase so the editor will take the drop.
        /// </summary>
        private void EditorPreviewDragOver(object sender, DragEventArgs e)
        {
            e.Effects = DragDropEffects.Move;
            e.Handled = true;

            #region Drag Animation
            Point point = e.GetPosition(this.textBoxExpression);
            if (point != this.codeEditorOldCurrentPosition)
            {
                this.codeEditorOldCurrentPosition = point;
            }
            #endregion
        }

        /// <summary>
        /// The dropped node comes from the designer's drag-drop state rather than the event data.
        /// An inactive designer drag-drop leaves the event unhandled.
        /// </summary>
        internal void EditorPreviewDrop(object sender, DragEventArgs e)
        {
            if (!StiWpfDesignerDragDrop.ActivateDragDrop) return;
            e.Handled = true;

            textDrag = GetDragDropText(StiWpfDesignerDragDrop.DragDropNode);
            if (string.IsNullOrEmpty(textDrag)) return;

            // Adds to the end of the existing tooltip text regardless of where the mouse was; a
            // column item adds {Orders.Id}.
            this.textBoxExpression.Text += "{" + textDrag + "}";
        }

        private void ThisLoaded(object sender, RoutedEventArgs e)
        {
            // DragDropComplete is accessed through the type, so the subscription outlives this
            // control unless ThisUnloaded removes it.
            StiWpfDesignerDragDrop.DragDropComplete += this.WindowDragDropComplete;
            this.designerControl.DictionaryPanelService.DictionaryControl.tvData.SelectedItemChanged += tvDataSelectedItemChanged;
            this.textBoxExpression.PreviewDragOver += this.EditorPreviewDragOver;
            this.textBoxExpression.PreviewDragEnter += this.EditorPreviewDragOver;
            this.textBoxExpression.PreviewDrop += this.EditorPreviewDrop;
            // A single call with null arguments sets the button for whatever is already selected;
            // the handler reads the tree and ignores its arguments.
            this.tvDataSelectedItemChanged(null, null);
        }

        private void ThisUnloaded(object sender, RoutedEventArgs e)
        {
            StiWpfDesignerDragDrop.DragDropComplete -= this.WindowDragDropComplete;
            this.designerControl.DictionaryPanelService.DictionaryControl.tvData.SelectedItemChanged -= tvDataSelectedItemChanged;
            this.textBoxExpression.PreviewDragOver -= this.EditorPreviewDragOver;
            this.textBoxExpression.PreviewDragEnter -= this.EditorPreviewDragOver;
            this.textBoxExpression.PreviewDrop -= this.EditorPreviewDrop;
        }

        private void tvDataSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            // Keeps the dictionary button enabled only for the eight tag types GetDragDropText
            // handles; change both together.
            var item = this.designerControl.DictionaryPanelService.DictionaryControl.tvData.SelectedItem as StiTreeViewItem;
            if (item != null)
            {
                var tag = item.Tag;
                if (tag is string ||
                    tag is StiDataColumn ||
                    tag is StiDataParameter ||
                    tag is PropertyInfo ||
                    tag is StiAggregateFunctionService ||
                    tag is StiVariable ||
                    tag is StiFunction ||
                    tag is StiFormatService)
                    this.buttonGetFromDictionary.IsEnabled = true;
                else
                    this.buttonGetFromDictionary.IsEnabled = false;
            }
            else
                this.buttonGetFromDictionary.IsEnabled = false;
        }

        private void buttonGetFromDictionaryClick(object sender, RoutedEventArgs e)
        {
            var item = this.designerControl.DictionaryPanelService.DictionaryControl.tvData.SelectedItem as StiTreeViewItem;
            if (item != null)
            {
                textDrag = GetDragDropText(item);
                if (textDrag == null) return;
                // The button replaces the entire expression with the braced item, while a drop
                // appends to it.
                this.textBoxExpression.Text = "{" + textDrag + "}";
            }
        }
    }
    #endregion
}
