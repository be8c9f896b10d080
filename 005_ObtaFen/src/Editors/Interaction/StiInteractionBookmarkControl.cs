/*
 * Edits the bookmark expression of a report interaction in a syntax-highlighted text box that can
 * take items from the designer's dictionary tree. The constructor fills the box from
 * interaction.Bookmark.Value and picks highlighting from the report's script language; Save writes
 * the text back. While loaded, the control follows tree selection to enable the dictionary button
 * and handles drag events on the box; Unloaded removes those handlers. A drop and the button both
 * turn the tree node's Tag into an expression with GetDragDropText and wrap it in braces. A drop
 * appends it to the text, while the button replaces the whole text.
 */
using Stimulsoft.Base.Localization;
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
using System.ComponentModel;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Drawing = System.Drawing;
using StiTreeViewItem = Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem;

namespace ObtaFen.Editors.Interaction
{
    [DesignTimeVisible(false)]
    public partial class StiInteractionBookmarkControl : UserControl
    {
        #region Fields
        private StiDesignerControl designerControl = null;
        private StiInteraction interaction = null;

        /// <summary>
        /// Last pointer position inside the text box during a drag; only the drag-over handler
        /// writes it.
        /// </summary>
        private Point codeEditorOldCurrentPosition;
        /// <summary>
        /// Expression built from the last dropped or chosen tree item; it is cleared when a
        /// designer drag completes.
        /// </summary>
        private string textDrag = null;
        /// <summary>
        /// Drag feedback adorner over the text box; StringDragAnimationStop removes it and sets it
        /// back to null.
        /// </summary>
        private StiCloudStringAdorner stringAdorner;
        #endregion

        #region Methods
        /// <summary>
        /// Empty; the editor window calls it together with the other page controls.
        /// </summary>
        public void Localize()
        {
        }

        /// <summary>
        /// Overwrites Bookmark.Value with the current text; the editor window calls it only when OK
        /// is pressed.
        /// </summary>
        public void Save()
        {
            this.interaction.Bookmark.Value = this.textBoxExpression.Text;
        }

        #region Drag-Drop        
        private void StringDragAnimationStop()
        {
            if (this.stringAdorner != null)
            {
                // The adorner is removed from the layer of the element it adorns; if that element
                // no longer has an adorner layer, only the field is cleared.
                var asm = AdornerLayer.GetAdornerLayer(this.stringAdorner.AdornedElement); 
                if (asm != null)
                    asm.Remove(this.stringAdorner);

                this.stringAdorner = null;
            }
        }

        private void StringDragAnimationStarted(double height)
        {
            // The adorner does not take hit tests, so drag events keep reaching the text box
            // underneath.
            this.stringAdorner = new StiCloudStringAdorner(this.textBoxExpression, height);
            this.stringAdorner.IsHitTestVisible = false;
            var asm = AdornerLayer.GetAdornerLayer(this.textBoxExpression);
            asm.Add(this.stringAdorner);
        }

        /// <summary>
        /// Checks the node's Tag against each known type in turn and returns the expression without
        /// its outer braces, or an empty string for an unknown tag.
        /// </summary>
        private string GetDragDropText(StiTreeViewItem treeItem)
        {
            string expression = null;
            
            if (treeItem.Tag is string)
                expression = treeItem.Tag.ToString();

            if (treeItem.Tag is StiDataColumn)
                expression = "{" + StiCloudDataBuilderEx.GetColumnPathFromNode(treeItem, false) + "}";

            if (treeItem.Tag is StiDataParameter)
                expression = StiCloudDataBuilderEx.GetParameterPathFromNode(treeItem);

            if (treeItem.Tag is PropertyInfo)
                expression = StiCloudDataBuilderEx.GetPropertyInfoPathFromNode(treeItem);

            StiAggregateFunctionService serviceFunction = treeItem.Tag as StiAggregateFunctionService;
            if (serviceFunction != null) expression = serviceFunction.ServiceName + "()";

            StiVariable varFunction = treeItem.Tag as StiVariable;
            if (varFunction != null) expression = StiVariable.GetExpressionString(varFunction);

            StiFunction function = treeItem.Tag as StiFunction;
            // A function with three argument names becomes "Name(,,)", and one with none becomes
            // "Name()".
            if (function != null)
                expression = string.Format("{0}({1})",
                    function.FunctionName,
                    (function.ArgumentNames == null || function.ArgumentNames.Length == 0)
                        ? string.Empty
                        : new string(',', function.ArgumentNames.Length - 1));

            StiFormatService formatService = treeItem.Tag as StiFormatService;
            // A format item becomes Format("<native format string>", "").
            if (formatService != null)
                expression = "Format(\"" + formatService.NativeFormatString + "\", \"\")";

            // Callers treat the empty result as nothing to insert.
            if (expression == null)
                return string.Empty;

            // An expression without a brace is wrapped and has "IDENT" removed; for example
            // "Sum()" becomes "{Sum()}".
            if ((expression.Length > 0) && (expression.IndexOf("{", StringComparison.InvariantCulture) == -1))
                expression = "{" + expression.Replace("IDENT", "") + "}";

            // A leading brace causes the first and last characters to be cut, so "{Sum()}" returns
            // "Sum()" and "{Customers.Name}" returns "Customers.Name".
            if (expression[0] == '{')
                expression = expression.Substring(1, expression.Length - 2);

            return expression;
        }

        /// <summary>
        /// Scans backward from the end and returns true when the nearest brace is '{'. For example
        /// "a{b" gives true, while "{a}b" and an empty string give false.
        /// </summary>
        private bool CheckedLeftString(string str)
        {
            if (str.Length == 0) return false;
            char[] symbols = str.ToCharArray();
            for (int index = symbols.Length - 1; index >= 0; index--)
            {
                if (symbols[index] == '}') return false;
                if (symbols[index] == '{') return true;
            }
            return false;
        }

        /// <summary>
        /// Mirror of CheckedLeftString: scans forward and returns true when the first brace is '}'.
        /// For example "b}c" gives true and "{b}" gives false.
        /// </summary>
        private bool CheckedRightString(string str)
        {
            if (str.Length == 0) return false;
            char[] symbols = str.ToCharArray();
            for (int index = 0; index < symbols.Length; index++)
            {
                if (symbols[index] == '{') return false;
                if (symbols[index] == '}') return true;
            }
            return false;
        }

        /// <summary>
        /// Runs when a designer drag ends, whether or not it ended on this box.
        /// </summary>
        private void WindowDragDropComplete(object sender, EventArgs e)
        {
            StringDragAnimationStop();
            this.textDrag = null;
        }

        private void EditorPreviewDragOver(object sender, DragEventArgs e)
        {            
            // Reports a Move effect so the text box accepts the drop; this handler also serves
            // drag-enter.
            e.Effects = DragDropEffects.Move;
            e.Handled = true;

            var now = e.GetPosition(this.textBoxExpression);
            if (now != this.codeEditorOldCurrentPosition)
                this.codeEditorOldCurrentPosition = now;
        }

        /// <summary>
        /// Only handles drops while a designer dictionary drag is active; other drops are left
        /// unhandled and reach the text box's own handling.
        /// </summary>
        internal void EditorPreviewDrop(object sender, DragEventArgs e)
        {
            if (StiWpfDesignerDragDrop.ActivateDragDrop)
            {
                e.Handled = true;
                this.textDrag = GetDragDropText(StiWpfDesignerDragDrop.DragDropNode);
                if (string.IsNullOrEmpty(this.textDrag)) return;

                // Appends to the existing text; for example "Order " plus a Customers.Name column
                // gives "Order {Customers.Name}".
                this.textBoxExpression.Text += "{" + this.textDrag + "}";
            }
        }
        #endregion

        private void ThisLoaded(object sender, RoutedEventArgs e)
        {
            // These handlers are added on each Loaded event and removed on Unloaded, so the event
            // reached through the type does not keep calling a control that is no longer shown.
            StiWpfDesignerDragDrop.DragDropComplete += this.WindowDragDropComplete;
            this.designerControl.DictionaryPanelService.DictionaryControl.tvData.SelectedItemChanged += tvDataSelectedItemChanged;

            this.textBoxExpression.PreviewDragOver += EditorPreviewDragOver;
            this.textBoxExpression.PreviewDragEnter += EditorPreviewDragOver;
            this.textBoxExpression.PreviewDrop += EditorPreviewDrop;

            // Sets the button state for whatever tree item is already selected when the page
            // appears.
            this.tvDataSelectedItemChanged(null, null);
        }

        private void ThisUnloaded(object sender, RoutedEventArgs e)
        {
            StiWpfDesignerDragDrop.DragDropComplete -= this.WindowDragDropComplete;
            this.designerControl.DictionaryPanelService.DictionaryControl.tvData.SelectedItemChanged -= tvDataSelectedItemChanged;

            this.textBoxExpression.PreviewDragOver -= EditorPreviewDragOver;
            this.textBoxExpression.PreviewDragEnter -= this.EditorPreviewDragOver;
            this.textBoxExpression.PreviewDrop -= EditorPreviewDrop;
        }

        private void tvDataSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var treeView = this.designerControl.DictionaryPanelService.DictionaryControl.tvData;
            var treeItem = treeView.SelectedItem as StiTreeViewItem;
            if (treeItem != null)
            {
                var tag = treeItem.Tag;
                // These are the tag types GetDragDropText turns into an expression, so the button
                // is enabled only when it can produce text.
                if (tag is string || tag is StiDataColumn || tag is StiDataParameter ||
                    tag is PropertyInfo || tag is StiAggregateFunctionService || tag is StiVariable ||
                    tag is StiFunction || tag is StiFormatService)
                {
                    this.buttonGetFromDictionary.IsEnabled = true;
                }
                else
                {
                    this.buttonGetFromDictionary.IsEnabled = false;
                }
            }
            else
            {
                this.buttonGetFromDictionary.IsEnabled = false;
            }
        }

        /// <summary>
        /// Replaces the whole expression with the selected tree item, wrapped in braces.
        /// </summary>
        private void buttonGetFromDictionaryClick(object sender, RoutedEventArgs e)
        {
            var treeItem = this.designerControl.DictionaryPanelService.DictionaryControl.tvData.SelectedItem as StiTreeViewItem;
            if (treeItem != null)
            {
                this.textDrag = this.GetDragDropText(treeItem);
                if (string.IsNullOrEmpty(this.textDrag)) return;

                this.textBoxExpression.Text = "{" + this.textDrag + "}";
            }
        }
        #endregion

        #region Handlers
        public StiInteractionBookmarkControl(StiDesignerControl designerControl, StiInteraction interaction)
        {
            this.InitializeComponent();

            if (DesignerProperties.GetIsInDesignMode(this))
                return;

            this.designerControl = designerControl;
            this.interaction = interaction;            

            this.textBoxExpression.Text = interaction.Bookmark.Value;
            var cxtLang = designerControl.Report.ScriptLanguage;
            // C# and JS reports use the ".cs" highlighting definition, and every other script
            // language uses ".vb".
            var extension = cxtLang == StiReportLanguageType.CSharp ||
                cxtLang == StiReportLanguageType.JS ? ".cs" : ".vb";

            this.textBoxExpression.SyntaxHighlighting = HighlightingManager.Instance.GetDefinitionByExtension(extension);

            // Drag and dictionary handlers are attached only while the control is loaded; see
            // ThisLoaded and ThisUnloaded.
            this.Loaded += new RoutedEventHandler(this.ThisLoaded);
            this.Unloaded += new RoutedEventHandler(this.ThisUnloaded);

            this.Localize();
        }
        #endregion
    }
}
