/*
 * Edits the collapsing settings of a band interaction: two check boxes and an expression editor
 * are filled from the StiBandInteraction in the constructor and written back only by Save. While
 * the control is loaded, it listens to the designer's dictionary tree and to dictionary
 * drag-and-drop. GetDragDropText turns a selected or dropped tree item into expression text, which
 * is put into the editor wrapped in braces. Subscriptions are made in ThisLoaded and removed in
 * ThisUnloaded, so they exist only while the control is in the visual tree.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using ObtaFen;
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
using System.Reflection;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.Editors.Interaction
{
    /// <summary>
    /// Interaction logic for StiInteractionCollapsingControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiInteractionCollapsingControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Designer whose dictionary tree and report script language this control reads; set once
        /// in the constructor.
        /// </summary>
        private StiDesignerControl designerControl;
        /// <summary>
        /// Interaction being edited; it is read in the constructor and changed only by Save.
        /// </summary>
        private StiBandInteraction bandInteraction;

        /// <summary>
        /// Last pointer position over the editor during a drag, updated by EditorPreviewDragOver.
        /// </summary>
        private Point codeEditorOldCurrentPosition;
        /// <summary>
        /// Expression text built from the last dropped or picked dictionary item; cleared when a
        /// designer drag-and-drop completes.
        /// </summary>
        private string textDrag;
        /// <summary>
        /// Adorner shown over the editor while a string is dragged, or null when none is shown.
        /// </summary>
        private StiCloudStringAdorner stringAdorner;
        #endregion

        #region Handlers
        private void ThisLoaded(object sender, RoutedEventArgs e)
        {
            // Each handler attached here is detached in ThisUnloaded; the static DragDropComplete
            // event holds a reference to this control until its handler is removed.
            StiWpfDesignerDragDrop.DragDropComplete += WindowDragDropComplete;
            this.designerControl.DictionaryPanelService.DictionaryControl.tvData.SelectedItemChanged += this.tvDataSelectedItemChanged;
            this.textBoxExpression.PreviewDragOver += new DragEventHandler(EditorPreviewDragOver);
            this.textBoxExpression.PreviewDragEnter += new DragEventHandler(EditorPreviewDragOver);
            this.textBoxExpression.PreviewDrop += new DragEventHandler(EditorPreviewDrop);
            // Called once with null arguments to set the button's initial state for the item
            // already selected; the handler does not use its arguments.
            tvDataSelectedItemChanged(null, null);
        }

        private void ThisUnloaded(object sender, RoutedEventArgs e)
        {
            StiWpfDesignerDragDrop.DragDropComplete -= WindowDragDropComplete;
            this.designerControl.DictionaryPanelService.DictionaryControl.tvData.SelectedItemChanged -= this.tvDataSelectedItemChanged;
            this.textBoxExpression.PreviewDragOver -= new DragEventHandler(EditorPreviewDragOver);
            this.textBoxExpression.PreviewDragEnter -= new DragEventHandler(EditorPreviewDragOver);
            this.textBoxExpression.PreviewDrop -= new DragEventHandler(EditorPreviewDrop);
        }

        private void tvDataSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var node = this.designerControl.DictionaryPanelService.DictionaryControl.tvData.SelectedItem as StiTreeViewItem;
            if (node != null)
            {
                var tag = ((FrameworkElement)node).Tag;

                // The button is enabled only for the tag kinds GetDragDropText turns into text;
                // any other tag, or a selection that is not a StiTreeViewItem, disables it.
                if (tag is string || tag is StiDataColumn || tag is StiDataParameter || tag is PropertyInfo || tag is StiAggregateFunctionService
                    || tag is StiVariable || tag is StiFunction || tag is StiFormatService)
                    this.buttonGetFromDictionary.IsEnabled = true;
                else
                    this.buttonGetFromDictionary.IsEnabled = false;
            }
            else
                this.buttonGetFromDictionary.IsEnabled = false;
        }

        #endregion

        #region Methods.AnimationString
        /// <summary>
        /// Останавливает анимацию перетаскивания строки.
        /// </summary>
        private void StringDragAnimationStop()
        {
            // Does nothing when no adorner is shown, so it can run on every drag completion.
            if (this.stringAdorner != null)
            {
                // The layer is found through the element the adorner decorates; if no layer is
                // found, the reference is still cleared.
                var adornerLayer = AdornerLayer.GetAdornerLayer(this.stringAdorner.AdornedElement as Visual);
                if (adornerLayer != null) adornerLayer.Remove(this.stringAdorner);

                this.stringAdorner = null;
            }
        }

        /// <summary>
        /// Начинает анимировать перетаскивание указанной строки.
        /// </summary>
        private void StringDragAnimationStarted(double height)
        {            
            // Hit testing is off so the adorner does not take mouse or drop input from the editor
            // beneath it.
            this.stringAdorner = new StiCloudStringAdorner(this.textBoxExpression, height) {IsHitTestVisible = false};
            var adornerLayer = AdornerLayer.GetAdornerLayer(this.textBoxExpression);
            adornerLayer.Add(this.stringAdorner);
        }
        #endregion

        #region Methods.DragDrop
        /// <summary>
        /// Builds expression text from the item's Tag; the checks run in order and a later match
        /// overwrites an earlier one.
        /// </summary>
        private string GetDragDropText(StiTreeViewItem treeItem)
        {
            string text = null;

            if (((FrameworkElement)treeItem).Tag is string)
                text = ((FrameworkElement)treeItem).Tag.ToString();

            if (((FrameworkElement)treeItem).Tag is StiDataColumn)
                text = "{" + StiCloudDataBuilderEx.GetColumnPathFromNode(treeItem, false) + "}";

            if (((FrameworkElement)treeItem).Tag is StiDataParameter)
                text = StiCloudDataBuilderEx.GetParameterPathFromNode(treeItem);

            if (((FrameworkElement)treeItem).Tag is System.Reflection.PropertyInfo)
                text = StiCloudDataBuilderEx.GetPropertyInfoPathFromNode(treeItem);

            var service = ((FrameworkElement)treeItem).Tag as StiAggregateFunctionService;
            if (service != null)
                text = service.ServiceName + "()";

            var variable = ((FrameworkElement)treeItem).Tag as StiVariable;
            if (variable != null)
                text = StiVariable.GetExpressionString(variable);

            var function = ((FrameworkElement)treeItem).Tag as StiFunction;
            if (function != null)
                text = $"{function.FunctionName}({(function.ArgumentNames == null || function.ArgumentNames.Length == 0 ? string.Empty : new string(',', function.ArgumentNames.Length - 1))})";

            var formatter = ((FrameworkElement)treeItem).Tag as StiFormatService;
            if (formatter != null)
                text = "Format(\"" + formatter.NativeFormatString + "\", \"\")";

            // A tag of no handled kind yields an empty string, not null.
            if (text == null) return string.Empty;

            // Text with no opening brace is wrapped in braces with every "IDENT" removed, and the
            // next step strips those braces again, so the net effect is only that removal; for
            // example, "Sum()" stays "Sum()".
            if (text.Length > 0 && text.IndexOf("{", StringComparison.InvariantCulture) == -1)
                text = "{" + text.Replace("IDENT", "") + "}";

            // Text that starts with a brace loses its first and last characters, so
            // "{Orders.Name}" becomes "Orders.Name"; callers add the braces back when inserting.
            if (text[0] == '{')
                text = text.Substring(1, text.Length - 2);

            return text;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Scans from the end backward and returns true when an opening brace is met before any
        /// closing brace; "a{b" gives true, "a{b}c" gives false, and empty gives false.
        /// </summary>
        private bool CheckedLeftString(string str)
        {
            if (str.Length == 0) return false;
            char[] cr = str.ToCharArray();
            for (int indexSymbol = cr.Length - 1; indexSymbol >= 0; indexSymbol--)
            {
                if (cr[indexSymbol] == '}') return false;
                if (cr[indexSymbol] == '{') return true;
            }

            return false;
        }

        /// <summary>
        /// Scans from the start and returns true when a closing brace is met before any opening
        /// brace; "x}y" gives true, "{x}" gives false.
        /// </summary>
        private bool CheckedRightString(string str)
        {
            if (str.Length == 0) return false;
            char[] cr = str.ToCharArray();
            for (int indexSymbol = 0; indexSymbol < cr.Length; indexSymbol++)
            {
                if (cr[indexSymbol] == '{') return false;
                if (cr[indexSymbol] == '}') return true;
            }

            return false;
        }
        #endregion

        #region EventHandlers.DragDrop
        private void WindowDragDropComplete(object sender, System.EventArgs e)
        {
            // Once the designer reports that the drag has finished, any adorner is removed and the
            // dropped text is forgotten.
            StringDragAnimationStop();
            textDrag = null;
        }
        private void EditorPreviewDragOver(object sender, DragEventArgs e)
        {
            // Marking the preview event handled with a Move effect keeps the editor's own drag
            // handling from running, so only EditorPreviewDrop decides what is inserted.
            e.Effects = DragDropEffects.Move;
            e.Handled = true;
            Point newCurrentPosition = e.GetPosition(this.textBoxExpression);
            if (newCurrentPosition != this.codeEditorOldCurrentPosition)
            {
                codeEditorOldCurrentPosition = newCurrentPosition;
            }
            return;
        }

        internal void EditorPreviewDrop(object sender, DragEventArgs e)
        {
            // Drops that are not designer dictionary drags are ignored and left unhandled for the
            // editor.
            if (!StiWpfDesignerDragDrop.ActivateDragDrop) return;
            e.Handled = true;
            textDrag = GetDragDropText(StiWpfDesignerDragDrop.DragDropNode);
            if (string.IsNullOrEmpty(textDrag)) return;
            // A drop appends to the existing expression, while the dictionary button replaces it.
            this.textBoxExpression.Text += "{" + textDrag + "}";
        }
        #endregion

        #region Methods
		/// <summary>
		/// In design mode nothing is bound; otherwise the controls are filled from the interaction
		/// before the load handlers are attached.
		/// </summary>
		public StiInteractionCollapsingControl(StiDesignerControl designerControl, StiBandInteraction bandInteraction)
		{
			this.InitializeComponent();

			if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;
            this.bandInteraction = bandInteraction;

			this.checkBoxCollapsingEnabled.IsChecked = bandInteraction.CollapsingEnabled;
			this.checkBoxCollapseGroupFooter.IsChecked = bandInteraction.CollapseGroupFooter;
			this.textBoxExpression.Text = bandInteraction.Collapsed.Value;

            // C# and JS reports get C# highlighting; every other script language gets Visual Basic
            // highlighting.
            string scriptExtention = ((designerControl.Report.ScriptLanguage == StiReportLanguageType.CSharp) || (designerControl.Report.ScriptLanguage == StiReportLanguageType.JS)) ? ".cs" : ".vb";
		    this.textBoxExpression.SyntaxHighlighting = HighlightingManager.Instance.GetDefinitionByExtension(scriptExtention);

			this.Loaded += new RoutedEventHandler(ThisLoaded);
			this.Unloaded += new RoutedEventHandler(ThisUnloaded);

			Localize();
		}

		public void Localize()
		{
            this.checkBoxCollapsingEnabled.Content = StiLocalization.Get("PropertyMain", "CollapsingEnabled");
            this.checkBoxCollapseGroupFooter.Content = StiLocalization.Get("PropertyMain", "CollapseGroupFooter");
		}

		public void Save()
		{
			// An unset (null) check state is saved as false.
			this.bandInteraction.CollapsingEnabled = this.checkBoxCollapsingEnabled.IsChecked.GetValueOrDefault();
			this.bandInteraction.CollapseGroupFooter = this.checkBoxCollapseGroupFooter.IsChecked.GetValueOrDefault();
			// The expression is stored exactly as typed, without validation.
			this.bandInteraction.Collapsed.Value = this.textBoxExpression.Text;
		}
		#endregion

        private void buttonGetFromDictionaryClick(object sender, RoutedEventArgs e)
        {
            var node = this.designerControl.DictionaryPanelService.DictionaryControl.tvData.SelectedItem as StiTreeViewItem;
            if (node != null)
            {
                textDrag = GetDragDropText(node);
                if (textDrag == null)
                    return;
                // Replaces the whole expression with the selected item's text in braces.
                this.textBoxExpression.Text = "{" + textDrag + "}";
            }
        }
	}
}
