/*
 * Edits the hyperlink of an interaction, whose stored value encodes its kind by prefix: "#" marks
 * a bookmark, "##" a tag, and no prefix an external document. The constructor splits the prefix
 * into the combo box selection and puts the rest in the expression editor; Save joins them again.
 * Dictionary items can be picked with a button or dropped on the editor, and GetDragDropText turns
 * them into expression text. Event subscriptions exist only between Loaded and Unloaded.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Localization;
using ObtaFen;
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
    /// Interaction logic for StiInteractionHyperlinkControl.xaml
    /// </summary>
    [DesignTimeVisible(false)]
    public partial class StiInteractionHyperlinkControl : UserControl
    {
        #region Fields
        /// <summary>
        /// Designer supplying the dictionary tree and the script language; set in the constructor.
        /// </summary>
        private StiDesignerControl designerControl;
        /// <summary>
        /// Interaction whose Hyperlink value is edited; changed only by Save.
        /// </summary>
        private StiInteraction interaction;

        /// <summary>
        /// Last pointer position over the editor during a drag.
        /// </summary>
        private Point codeEditorOldCurrentPosition;
        /// <summary>
        /// Text from the last dropped or picked dictionary item; cleared when a designer drag
        /// completes.
        /// </summary>
        private string textDrag;
        #endregion

        #region Handlers
        private void ThisLoaded(object sender, RoutedEventArgs e)
        {
            StiWpfDesignerDragDrop.DragDropComplete += WindowDragDropComplete;
            this.designerControl.DictionaryPanelService.DictionaryControl.tvData.SelectedItemChanged += this.tvDataSelectedItemChanged;
            this.textBoxExpression.PreviewDragOver += new DragEventHandler(EditorPreviewDragOver);
            this.textBoxExpression.PreviewDragEnter += new DragEventHandler(EditorPreviewDragOver);
            this.textBoxExpression.PreviewDrop += new DragEventHandler(EditorPreviewDrop);
            // Sets the button state for the item already selected; the arguments are unused.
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

                // Only tag kinds that GetDragDropText can convert enable the button.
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

        #region Methods.DragDrop
        /// <summary>
        /// Converts the item's Tag to expression text; when several checks match, the last one
        /// wins.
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

            // Unknown tag kinds give an empty string.
            if (text == null) return string.Empty;

            // Without an opening brace, only the removal of "IDENT" has an effect, because the
            // braces added here are stripped below.
            if (text.Length > 0 && text.IndexOf("{", StringComparison.InvariantCulture) == -1)
                text = "{" + text.Replace("IDENT", "") + "}";

            // A leading brace and the last character are cut off, so "{Orders.Name}" becomes
            // "Orders.Name".
            if (text[0] == '{')
                text = text.Substring(1, text.Length - 2);

            return text;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns true when, scanning backward, an opening brace comes before any closing brace,
        /// as in "a{b".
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
        /// Returns true when, scanning forward, a closing brace comes before any opening brace, as
        /// in "x}y".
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
            textDrag = null;
        }
        private void EditorPreviewDragOver(object sender, DragEventArgs e)
        {
            // Handling the preview event with a Move effect keeps the editor's default drag
            // behaviour from running.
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
            // Only designer dictionary drags are processed; others stay unhandled.
            if (!StiWpfDesignerDragDrop.ActivateDragDrop) return;
            e.Handled = true;
            textDrag = GetDragDropText(StiWpfDesignerDragDrop.DragDropNode);
            if (string.IsNullOrEmpty(textDrag)) return;
            // Dropped text is appended in braces after any existing text.
            this.textBoxExpression.Text += "{" + textDrag + "}";
        }
        #endregion

		#region Methods
		public StiInteractionHyperlinkControl(StiDesignerControl designerControl, StiInteraction interaction)
		{
			this.InitializeComponent();

			if (DesignerProperties.GetIsInDesignMode(this)) return;

			this.designerControl = designerControl;
			this.interaction = interaction;

			// Overwritten below once the prefix has been split off.
			this.textBoxExpression.Text = interaction.Hyperlink.Value;
			// Localize fills the combo box with its three items here, before the prefix check
			// below selects one of them.
			Localize();

			this.Loaded += new RoutedEventHandler(ThisLoaded);
			this.Unloaded += new RoutedEventHandler(ThisUnloaded);

            // C# and JS map to C# highlighting; all other languages map to Visual Basic.
            string scriptExtention = ((designerControl.Report.ScriptLanguage == StiReportLanguageType.CSharp) || (designerControl.Report.ScriptLanguage == StiReportLanguageType.JS)) ? ".cs" : ".vb";
            this.textBoxExpression.SyntaxHighlighting = HighlightingManager.Instance.GetDefinitionByExtension(scriptExtention);

			var refValue = interaction.Hyperlink.Value;

			// "##" must be tested before "#" because a tag value also starts with "#"; for
			// example, "##Group1" selects index 1 with the text "Group1".
			if (refValue.StartsWith("##"))
			{
				comboBoxType.SelectedIndex = 1;
				this.textBoxExpression.Text = refValue.Remove(0, 2);
			}
			else if (refValue.StartsWith("#"))
			{
				comboBoxType.SelectedIndex = 0;
				this.textBoxExpression.Text = refValue.Remove(0, 1);
			}
			else
			{
				// A value with no prefix is treated as an external document and shown unchanged.
				comboBoxType.SelectedIndex = 2;
				this.textBoxExpression.Text = refValue;
			}
		}

		public void Localize()
		{
			this.groupBoxHyperlink.Header = StiLocalization.Get("PropertyMain", "Hyperlink");
            
			// Clearing the items drops the selection, so the old index is kept and restored; with
			// no selection yet it defaults to 2, external documents.
			var indexOld = this.comboBoxType.SelectedIndex;
			if (indexOld == -1) indexOld = 2;
			this.comboBoxType.Items.Clear();
			this.comboBoxType.Items.Add(StiLocalization.Get("FormInteraction", "HyperlinkUsingInteractionBookmark"));
			this.comboBoxType.Items.Add(StiLocalization.Get("FormInteraction", "HyperlinkUsingInteractionTag"));
			this.comboBoxType.Items.Add(StiLocalization.Get("FormInteraction", "HyperlinkExternalDocuments"));
			this.comboBoxType.SelectedIndex = indexOld;
		}

		public void Save()
		{
			// Index order matches the items added in Localize, so "Top" with index 0 is saved as
			// "#Top"; any other index, such as -1, leaves the hyperlink unchanged.
			switch (this.comboBoxType.SelectedIndex)
			{
				case 0:
					this.interaction.Hyperlink.Value = "#" + this.textBoxExpression.Text;
					break;

				case 1:
					this.interaction.Hyperlink.Value = "##" + this.textBoxExpression.Text;
                    break;

				case 2:
					this.interaction.Hyperlink.Value = this.textBoxExpression.Text;
                    break;
			}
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
