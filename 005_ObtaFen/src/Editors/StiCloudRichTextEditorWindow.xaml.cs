/*
 * Edits a report's rich-text component in a designer window that offers several content sources:
 * RTF typed into an embedded RichTextBox, a data column, a file path, a URL expression, and a
 * dictionary item attachment when the designer type is StimulsoftServer. The constructor locks the
 * designer panels and keeps the returned state, which OnClosed hands back to Unlock. OnActive
 * reads the component's current values to choose the starting tab and fill the fields. Toolbar
 * handlers push formatting into the editor selection, and RefreshParam pulls the selection's
 * formatting back into the toolbar under the locked flag so those handlers do not echo it.
 * buttonOKClick writes back only the source of the selected tab and sets DialogResult.
 */
using System;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;

using Stimulsoft.Base.Drawing;
using Stimulsoft.Base.Helpers;
using Stimulsoft.Base.Localization;
using Stimulsoft.Report;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using ObtaFen.Dictionary;
using ObtaFen.Panels;

using System.Windows.Media.Imaging;
using System.IO;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Check;
using Stimulsoft.Base;

using System.ComponentModel;
using Stimulsoft.Report.Export;
using System.Windows.Documents;
using Newtonsoft.Json;
using Stimulsoft.Report.Helpers;
using System.Xml;
using Stimulsoft.Report.Wpf.ControlsV2;

namespace ObtaFen.Editors
{
	#region StiCloudRichTextEditorWindow
	public sealed partial class StiCloudRichTextEditorWindow : CloudMainWindow
	{
		/// <summary>
		/// Panel state returned by designerControl.Lock in the constructor. OnClosed passes it to
		/// Unlock so the designer's panels return to the state they had before the window opened.
		/// </summary>
		private StiPanelsState windowState;

		private StiDesignerControl designerControl;
		private StiRichText richText;
		/// <summary>
		/// True only while RefreshParam copies selection formatting into the toolbar. The font,
		/// size, color and alignment handlers return early while it is set, so updating a toolbar
		/// control does not reapply that value to the selection.
		/// </summary>
		private bool locked;
		/// <summary>
		/// Makes tabControlSelectionChanged load the component's stored RTF into the editor only on
		/// the first visit to the Expression tab. Later visits keep whatever the user has typed
		/// since.
		/// </summary>
		private bool isInitExpression;

		/// <summary>
		/// In design mode the constructor returns before any field is set, so the window can render
		/// in the XAML designer without a designer control or component.
		/// </summary>
		public StiCloudRichTextEditorWindow(StiDesignerControl designerControl, StiRichText richText)
		{
			this.InitializeComponent();

			if (DesignerProperties.GetIsInDesignMode(this)) return;

			this.HelpUrl = "user-manual/report_internals_rich_text_output_rich_text_editor.htm";

            this.designerControl = designerControl;
			this.richText = richText;
            this.FocusableControl = this.richTextBoxCodeEditor;

            // Locks the designer's panels using the Dictionary lock values. The returned state is
            // stored so that OnClosed can undo exactly this lock.
            this.windowState = this.designerControl.Lock(false, false, StiLockPanelsState.Dictionary, StiLockSelectedPanel.Dictionary, false);

            // The cloud tab is collapsed for every other designer type. OnActive and buttonOKClick
            // test this visibility, not the designer type itself.
            if (this.designerControl.Parameters.DesignerType != StiDesingerType.StimulsoftServer)
                tabItemCloud.Visibility = Visibility.Collapsed;
            
            this.Localize();
		}

		public override bool IsSecondaryWindow
		{
			get
			{
				return true;
			}
		}

        #region Methods.Override
        /// <summary>
        /// Does its wiring only for the server designer. The dictionary tree's selection enables or
        /// disables the attach button, and double-clicked or dragged dictionary items become the
        /// attachment. The direct call with null arguments sets the button for the selection that
        /// already exists before any change event fires.
        /// </summary>
        protected override void OnOpened()
        {
            if (this.designerControl.Parameters.DesignerType == StiDesingerType.StimulsoftServer)
            {
                this.designerControl.DictionaryPanelService.DictionaryControl.tvData.SelectedItemChanged += new RoutedPropertyChangedEventHandler<object>(tvDataSelectedItemChanged);
                this.designerControl.DictionaryPanelService.DoubleClick += new StiDictionaryDoubleClick(DictionaryPanelServiceDoubleClick);
                this.tvDataSelectedItemChanged(null, null);

                this.panelAttachedItem.PreviewDragOver += new DragEventHandler(panelAttachedItemPreviewDragOver);
                this.panelAttachedItem.PreviewDragEnter += new DragEventHandler(panelAttachedItemPreviewDragOver);
                this.panelAttachedItem.PreviewDrop += new DragEventHandler(panelAttachedItemPreviewDrop);
                this.panelAttachedItem.AllowDrop = true;
            }
        }

        /// <summary>
        /// Detaches the handlers added in OnOpened. C# delegate removal matches on target and
        /// method, so the new delegate instances here remove the earlier ones. Without this step
        /// the dictionary control would keep referencing the closed window and calling its
        /// handlers.
        /// </summary>
        protected override void OnClosed()
        {
            if (this.designerControl.Parameters.DesignerType == StiDesingerType.StimulsoftServer)
            {
                this.designerControl.DictionaryPanelService.DictionaryControl.tvData.SelectedItemChanged -= new RoutedPropertyChangedEventHandler<object>(tvDataSelectedItemChanged);
                this.designerControl.DictionaryPanelService.DoubleClick -= new StiDictionaryDoubleClick(DictionaryPanelServiceDoubleClick);

                this.panelAttachedItem.PreviewDragOver -= new DragEventHandler(panelAttachedItemPreviewDragOver);
                this.panelAttachedItem.PreviewDragEnter -= new DragEventHandler(panelAttachedItemPreviewDragOver);
                this.panelAttachedItem.PreviewDrop -= new DragEventHandler(panelAttachedItemPreviewDrop);
            }

            // Runs for every designer type, matching the unconditional Lock in the constructor.
            this.designerControl.Unlock(this.windowState, false);
        }
        #endregion

		#region Methods
		public override
	 void Localize()
		{
			// Replace strips the access-key marker from the localized caption, so a text such as
			// "&Ok" shows as "Ok".
			this.buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
			this.buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            this.pageTitle.Header = StiLocalization.Get("Components", "StiRichText");

            this.tabItemExpressionLabel.Text = StiLocalization.Get("PropertyMain", "Expression");
            this.tabItemDataColumnLabel.Text = StiLocalization.Get("PropertyMain", "DataColumn");
            this.tabItemFileLabel.Text = StiLocalization.Get("PropertyMain", "File");

            // The cloud tab label comes from the designer parameters rather than the localization
            // tables. It is set only when that tab can be visible.
            if (this.designerControl.Parameters.DesignerType == StiDesingerType.StimulsoftServer)
                this.tabItemCloudLabel.Text = this.designerControl.Parameters.LabelCloud;

		    this.buttonOpen.ToolTip = StiHint.CreateHint(StiLocalization.Get("Buttons", "Open"));
            this.textBlockOpen.Text = StiLocalization.Get("Buttons", "Open");

		    this.buttonSave.ToolTip = StiHint.CreateHint(StiLocalization.Get("Buttons", "Save"));
            this.textBlockSave.Text = StiLocalization.Get("Buttons", "Save");

			this.buttonBold.ToolTip = StiHint.CreateHint(StiLocalization.Get("PropertyMain", "FontBold"));
			this.buttonItalic.ToolTip = StiHint.CreateHint(StiLocalization.Get("PropertyMain", "FontItalic"));
			this.buttonUnderline.ToolTip = StiHint.CreateHint(StiLocalization.Get("PropertyMain", "FontUnderline"));
            this.buttonSubscript.ToolTip = StiHint.CreateHint(StiLocalization.Get("PropertyMain", "FontSubscript"));
            this.buttonSuperscript.ToolTip = StiHint.CreateHint(StiLocalization.Get("PropertyMain", "FontSuperscript"));
			this.buttonUndo.ToolTip = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuEditUndo"));
			this.buttonRedo.ToolTip = StiHint.CreateHint(StiLocalization.Get("MainMenu", "menuEditRedo"));

			this.buttonLeft.ToolTip = StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignLeft"));
			this.buttonCenter.ToolTip = StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignCenter"));
			this.buttonRight.ToolTip = StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignRight"));
			this.buttonJustify.ToolTip = StiHint.CreateHint(StiLocalization.Get("Toolbars", "AlignWidth"));
			this.buttonBullets.ToolTip = StiHint.CreateHint(StiLocalization.Get("FormRichTextEditor", "Bullets"));
			this.dropDownButtonInsert.ToolTip = StiHint.CreateHint(StiLocalization.Get("PropertyMain", "Insert"));
			this.buttonColor.ToolTip = StiHint.CreateHint(StiLocalization.Get("PropertyMain", "Color"));
			this.buttonFont.ToolTip = StiHint.CreateHint(StiLocalization.Get("PropertyMain", "FontName"));
			this.comboBoxFontSize.ToolTip = StiHint.CreateHint(StiLocalization.Get("PropertyMain", "FontSize"));
		}





		/// <summary>
		/// Mirrors the current selection's formatting in the toolbar. TextRange.GetPropertyValue
		/// returns DependencyProperty.UnsetValue when the selection mixes values, and each check
		/// below treats that as "not set", clearing the toggle or leaving the field neutral.
		/// </summary>
		private void RefreshParam()
		{
			locked = true;

			object obj = this.richTextBoxCodeEditor.Selection.GetPropertyValue(TextElement.FontWeightProperty);
			this.buttonBold.IsChecked = obj != DependencyProperty.UnsetValue && (FontWeight)obj == FontWeights.Bold;

			obj = this.richTextBoxCodeEditor.Selection.GetPropertyValue(TextElement.FontStyleProperty);
			this.buttonItalic.IsChecked = obj != DependencyProperty.UnsetValue && (FontStyle)obj == FontStyles.Italic;

			// The underline toggle is checked if any decoration in the collection sits at the
			// Underline location. Strikethrough or overline alone leave it off.
			obj = this.richTextBoxCodeEditor.Selection.GetPropertyValue(Inline.TextDecorationsProperty);
			this.buttonUnderline.IsChecked = false;
			if (obj != DependencyProperty.UnsetValue)
			{
				TextDecorationCollection col = obj as TextDecorationCollection;
				if (col.Count > 0)
				{
					foreach (var td in col)
					{
						if (td.Location == TextDecorationLocation.Underline)
						{
							this.buttonUnderline.IsChecked = true;
						}
					}
				}
			}

            obj = this.richTextBoxCodeEditor.Selection.GetPropertyValue(TextElement.FontFamilyProperty);
            // A selection with mixed fonts shows an empty font name.
            this.buttonFont.SelectedFont = obj == DependencyProperty.UnsetValue ? "" : (obj as FontFamily).Source;
            
            obj = this.richTextBoxCodeEditor.Selection.GetPropertyValue(TextElement.FontSizeProperty);
			// Converts WPF device-independent pixels (1/96 inch) to points (1/72 inch) by
			// multiplying by 3/4 and rounding to one decimal. For example, 16 px shows as 12 and
			// 14.6667 px shows as 11. A mixed size leaves the combo text as it was.
			if (obj != null && obj != DependencyProperty.UnsetValue)
				this.comboBoxFontSize.Text = Math.Round((double)obj * 3 / 4, 1).ToString();
            
            obj = this.richTextBoxCodeEditor.Selection.GetPropertyValue(TextElement.ForegroundProperty);
            // Mixed colors and any brush that is not a SolidColorBrush show as Transparent.
            this.buttonColor.SelectedColor = obj == DependencyProperty.UnsetValue || !(obj is SolidColorBrush) ? Colors.Transparent : (obj as SolidColorBrush).Color;
            
            obj = this.richTextBoxCodeEditor.Selection.GetPropertyValue(TextBlock.TextAlignmentProperty);
			// Mixed paragraph alignment clears all four alignment toggles.
			if (obj == DependencyProperty.UnsetValue)
			{
				this.buttonLeft.IsChecked = false;
				this.buttonCenter.IsChecked = false;
				this.buttonRight.IsChecked = false;
				this.buttonJustify.IsChecked = false;
			}
			else
			{
			    var align = (TextAlignment) obj;
			    this.buttonLeft.IsChecked = align == TextAlignment.Left;
			    this.buttonCenter.IsChecked = align == TextAlignment.Center;
			    this.buttonRight.IsChecked = align == TextAlignment.Right;
			    this.buttonJustify.IsChecked = align == TextAlignment.Justify;
			}

			// The undo and redo buttons follow the editor's own undo stack, which is why they are
			// refreshed on every selection change.
			this.buttonUndo.IsEnabled = this.richTextBoxCodeEditor.CanUndo;
			this.buttonRedo.IsEnabled = this.richTextBoxCodeEditor.CanRedo;

			// Cleared at the end so that later user changes in the toolbar are applied to the
			// selection again.
			locked = false;
		}

		/// <summary>
		/// Replaces the whole editor document with RTF read from the file. A path that does not
		/// exist leaves the document unchanged.
		/// </summary>
		private void LoadFile(string fileName)
		{
			if (File.Exists(fileName))
			{
				var range = new TextRange(this.richTextBoxCodeEditor.Document.ContentStart, this.richTextBoxCodeEditor.Document.ContentEnd);
				FileStream fStream = new FileStream(fileName, FileMode.OpenOrCreate);
				range.Load(fStream, DataFormats.Rtf);
				fStream.Close();
                fStream.Dispose();
                fStream = null;
			}
		}

		/// <summary>
		/// Writes the whole document as RTF. FileMode.Create overwrites an existing file of the
		/// same name.
		/// </summary>
		private void SaveFile(string fileName)
		{
			var range = new TextRange(this.richTextBoxCodeEditor.Document.ContentStart, this.richTextBoxCodeEditor.Document.ContentEnd);
			FileStream fStream = new FileStream(fileName, FileMode.Create);
			range.Save(fStream, DataFormats.Rtf);
			fStream.Close();
            fStream.Dispose();
            fStream = null;
		}
      
        /// <summary>
        /// The delete button is enabled only while a thumbnail occupies the attachment panel.
        /// </summary>
        private void UpdateStates()
        {
            this.buttonDeleteAttachedItem.IsEnabled = this.panelAttachedItem.Child != null;
        }
        #endregion

		#region Handlers        
        private Thumbnail GetAttachedItem(StiCloudDesignerItemInfo item)
        {
            var imageItem = item.ItemType == StiCloudDesignerItemType.RichText
                ? "/ObtaFen;component/Images/Cloud/BigFileRTF.png" 
                : "/ObtaFen;component/Images/Cloud/BigFileTXT.png";

            var icon = new Image()
            {
                Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(imageItem, UriKind.RelativeOrAbsolute)),
                Stretch = Stretch.None,
                IsHitTestVisible = false
            };

            // IsChecked is true while ShowCheck is false, so the thumbnail is marked as checked
            // without drawing a check box.
            var thumbnail = new Thumbnail()
            {
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top,
                Orientation = StiThumbnailOrientaton.Above,
                Padding = new Thickness(0),
                Margin = new Thickness(13, 4, 4, 4),
                MaxWidth = 250,
                Text = item.Name,
                Icon = icon,
                ToolTip = this.GetItemToolTip(item),
                ShowCheck = false,
                Tag = item.Key,
                IsChecked = true
            };
            // Checking and unchecking both route to one handler, which only refreshes the delete
            // button.
            thumbnail.Checked += new RoutedEventHandler(ButtonThumbnailChecked);
            thumbnail.Unchecked += new RoutedEventHandler(ButtonThumbnailChecked);

            return thumbnail;
        }

        /// <summary>
        /// Builds the tooltip as bold caption and wrapped value pairs for file types and name. The
        /// description pair is added only when the item has a non-empty description.
        /// </summary>
        private ToolTip GetItemToolTip(StiCloudDesignerItemInfo item)
        {
            var stackPanel = new StackPanel() { Margin = new Thickness(4), MaxWidth = 250, IsHitTestVisible = false };
            var parameters = this.designerControl.Parameters;

            var label1 = new TextBlock() { Text = parameters.LabelLocFileTypesText, Margin = new Thickness(4), FontWeight = FontWeights.Bold };
            var label1a = new TextBlock() { Text = parameters.LabelLocReportTemplateToolTipInfoUsingAttachText, Margin = new Thickness(4, 0, 4, 4), TextWrapping = TextWrapping.Wrap };
            stackPanel.Children.Add(label1);
            stackPanel.Children.Add(label1a);

            var label2 = new TextBlock() { Text = parameters.LabelLocCommonLabelName, Margin = new Thickness(4), FontWeight = FontWeights.Bold };
            var label2a = new TextBlock() { Text = item.Name, Margin = new Thickness(4, 0, 4, 4), TextWrapping = TextWrapping.Wrap };
            stackPanel.Children.Add(label2);
            stackPanel.Children.Add(label2a);

            if (!string.IsNullOrEmpty(item.Description))
            {
                var label3 = new TextBlock() { Text = parameters.LabelLocCommonLabelDescription, Margin = new Thickness(4, 4, 4, 4), FontWeight = FontWeights.Bold };
                var label3a = new TextBlock() { Text = item.Description, Margin = new Thickness(4, 0, 4, 4), TextWrapping = TextWrapping.Wrap };
                stackPanel.Children.Add(label3);
                stackPanel.Children.Add(label3a);
            }

            var toolTip = new ToolTip() { VerticalOffset = 5, Content = stackPanel };

            return toolTip;
        }

        /// <summary>
        /// Marks the routed event handled so it stops bubbling past the thumbnail, then refreshes
        /// the delete button.
        /// </summary>
        private void ButtonThumbnailChecked(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.UpdateStates();
        }

        /// <summary>
        /// Expects the dictionary selection to be a tree item tagged with a cloud item.
        /// tvDataSelectedItemChanged enables this button only in that case, and only for the
        /// RichText or Text types.
        /// </summary>
        private void buttonGetAttachedItemClick(object sender, RoutedEventArgs e)
        {
            var node = this.designerControl.DictionaryPanelService.DictionaryControl.tvData.SelectedItem as StiTreeViewItem;
            var item = node.Tag as StiCloudDesignerItemInfo;

            this.panelAttachedItem.Child = this.GetAttachedItem(item);
            this.UpdateStates();
        }

        /// <summary>
        /// Empties the attachment. If OK is pressed on the cloud tab afterwards, an empty string is
        /// stored in the component's Text.
        /// </summary>
        private void buttonDeleteAttachedItemClick(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
            this.panelAttachedItem.Child = null;
            this.buttonDeleteAttachedItem.IsEnabled = false;
        }

        /// <summary>
        /// The attach button is enabled only for a selected tree item whose tag is a RichText or
        /// Text cloud item. No selection, a different tag, or any other item type disables it.
        /// </summary>
        private void tvDataSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            var selectedItem = this.designerControl.DictionaryPanelService.DictionaryControl.tvData.SelectedItem as StiTreeViewItem;
            bool isEnabled = false;

            if (selectedItem != null)
            {
                var item = selectedItem.Tag as StiCloudDesignerItemInfo;
                if (item != null)
                {
                    if (item.ItemType == StiCloudDesignerItemType.RichText || item.ItemType == StiCloudDesignerItemType.Text)
                        isEnabled = true;
                } 
            }

            this.buttonGetAttachedItem.IsEnabled = isEnabled;
        }

        /// <summary>
        /// Runs on the tunneling Preview phase and marks the event handled, so the panel's default
        /// handling does not override the effect chosen here. Move is offered for RichText and Text
        /// items, and None when no cloud item is being dragged.
        /// </summary>
        private void panelAttachedItemPreviewDragOver(object sender, DragEventArgs e)
        {
            e.Handled = true;

            if (StiCloudDesignerDragDrop.DragDropNode != null && StiCloudDesignerDragDrop.DragDropNode.Tag is StiCloudDesignerItemInfo)
            {
                StiCloudDesignerItemInfo repItem = (StiCloudDesignerItemInfo)StiCloudDesignerDragDrop.DragDropNode.Tag;
                if (repItem.ItemType == StiCloudDesignerItemType.RichText || repItem.ItemType == StiCloudDesignerItemType.Text)
                    e.Effects = DragDropEffects.Move;
            }
            else
                e.Effects = DragDropEffects.None;
        }

        /// <summary>
        /// Ignores the drop unless ActivateDragDrop is set. Otherwise it attaches the dragged item,
        /// subject to the same type check as the drag-over handler.
        /// </summary>
        private void panelAttachedItemPreviewDrop(object sender, DragEventArgs e)
        {
            if (!StiCloudDesignerDragDrop.ActivateDragDrop) return;

            e.Handled = true;

            if (StiCloudDesignerDragDrop.DragDropNode != null && StiCloudDesignerDragDrop.DragDropNode.Tag is StiCloudDesignerItemInfo)
            {
                StiCloudDesignerItemInfo repItem = (StiCloudDesignerItemInfo)StiCloudDesignerDragDrop.DragDropNode.Tag;
                
                if (repItem.ItemType != StiCloudDesignerItemType.RichText && repItem.ItemType != StiCloudDesignerItemType.Text)
                    return;

                this.panelAttachedItem.Child = this.GetAttachedItem(repItem);
                this.UpdateStates();
            }
        }

        /// <summary>
        /// Claims every dictionary double-click while the window is open. Only RichText or Text
        /// items replace the attachment.
        /// </summary>
        private void DictionaryPanelServiceDoubleClick(object sender, StiDictionaryDoubleClickArgs e)
        {
            e.Handled = true;

            var item = e.Node.Tag as StiCloudDesignerItemInfo;
            if (item != null)
            {
                if (item.ItemType == StiCloudDesignerItemType.RichText || item.ItemType == StiCloudDesignerItemType.Text)
                {
                    this.panelAttachedItem.Child = this.GetAttachedItem(item);
                    this.UpdateStates();
                }
            }
        }
        #endregion

		/// <summary>
		/// Makes the four alignment toggles act as a radio group by checking only the sender. Only
		/// the toggle states change here, not the selection's alignment.
		/// </summary>
		private void ButtonAlignChecked(object sender, RoutedEventArgs e)
		{
			if (this.locked)return;
			var button = sender as ToggleButton;
			this.buttonLeft.IsChecked = this.buttonLeft == button;
			this.buttonCenter.IsChecked = this.buttonCenter == button;
			this.buttonRight.IsChecked = this.buttonRight == button;
			this.buttonJustify.IsChecked = this.buttonJustify == button;
		}

		private void ButtonEditFilePathClick(object sender, RoutedEventArgs e)
		{
			using (System.Windows.Forms.OpenFileDialog openDialog = new System.Windows.Forms.OpenFileDialog())
			{
                openDialog.Filter = StiLocalization.Get("FileFilters", "RtfFiles") + "|" + StiLocalization.Get("FileFilters", "TxtFiles");
				openDialog.RestoreDirectory = true;
				if (openDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(openDialog.FileName))
				{
					this.buttonEditFilePath.Text = openDialog.FileName;
				}
			}
		}

		private async void OnActive(object sender, RoutedEventArgs e)
		{
            // Unsubscribes first, so the awaited lookup and the initial tab choice happen only
            // once, even if the window is activated again.
            this.Active -= new RoutedEventHandler(OnActive);
            var value = richText.Text.Value;

            #region Server
            if (this.tabItemCloud.Visibility == Visibility.Visible &&
                !string.IsNullOrEmpty(value) && value.StartsWith("stimulsoft-server://"))
            {
                value = value.Replace("stimulsoft-server://", string.Empty);
                var attachedItem = await this.designerControl.Parameters.GetItemAsync(value);
                
                if (attachedItem != null)
                    this.panelAttachedItem.Child = this.GetAttachedItem(attachedItem);

                this.tabControl.SelectedItem = this.tabItemCloud;
                this.UpdateStates();
            }
            #endregion

            else if (this.richText.DataUrl.Value.StartsWith("file://"))
            {
                this.buttonEditFilePath.Text = this.richText.DataUrl.Value.Remove(0, 7);
                this.tabControl.SelectedItem = tabItemFile;
            }
            else if (this.richText.DataUrl.Value.StartsWith("http://"))
            {
                this.codeEditorURL.Text = StiExpressionPacker.PackExpression(this.richText.DataUrl.Value, this.richText.Report.Designer, true);
                this.tabControl.SelectedItem = tabItemUrl;
            }
            else if (!string.IsNullOrEmpty(this.richText.DataColumn))
                this.tabControl.SelectedItem = this.tabItemDataColumn;
            else
                this.tabControl.SelectedItem = this.tabItemExpression;

            this.RefreshParam();
            // Subscribed after the first RefreshParam, so from this point on the toolbar follows
            // every selection change.
            this.richTextBoxCodeEditor.Selection.Changed += this.selectionChanged;
        }




		/// <summary>
		/// A double-click in the data-column tree confirms the dialog as if OK had been pressed.
		/// </summary>
		private void treeViewDataColumnMouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			this.buttonOKClick(null, null);
		}

		private void selectionChanged(object sender, EventArgs e)
		{
			this.RefreshParam();
		}

		private void buttonOpenClick(object sender, RoutedEventArgs e)
		{
			using (System.Windows.Forms.OpenFileDialog openDialog = new System.Windows.Forms.OpenFileDialog())
			{
                openDialog.Filter = StiLocalization.Get("FileFilters", "RtfFiles");
                openDialog.Title = StiLocalization.Get("Buttons", "Open");
				openDialog.RestoreDirectory = true;
				if (openDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(openDialog.FileName))
				{
					LoadFile(openDialog.FileName);
				}
			}
		}

		private void buttonSaveClick(object sender, RoutedEventArgs e)
		{
			using (System.Windows.Forms.SaveFileDialog saveDialog = new System.Windows.Forms.SaveFileDialog())
			{
                saveDialog.Filter = StiLocalization.Get("FileFilters", "RtfFiles");
                saveDialog.Title = StiLocalization.Get("Buttons", "Save");
				saveDialog.RestoreDirectory = true;
				saveDialog.DefaultExt = "rtf";
				if (saveDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK && !string.IsNullOrEmpty(saveDialog.FileName))
				{
					SaveFile(saveDialog.FileName);
				}
			}
		}

		/// <summary>
		/// Applies the chosen font to the selection. Skipped while RefreshParam is syncing the
		/// toolbar.
		/// </summary>
		private void buttonFontSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (this.locked)return;
			this.richTextBoxCodeEditor.Selection.ApplyPropertyValue(TextElement.FontFamilyProperty, new FontFamily(this.buttonFont.SelectedFont));
		}

		/// <summary>
		/// Takes the size from the chosen ComboBoxItem, or from the typed text when no item was
		/// added. The value is read as whole points and converted to pixels by multiplying by 4/3,
		/// so 12 becomes 16 and 11 becomes 14.7.
		/// </summary>
		private void comboBoxFontSizeSelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			if (this.locked)return;
			object value;
			if (e.AddedItems != null && e.AddedItems.Count > 0 && e.AddedItems[0] is System.Windows.Controls.ComboBoxItem)
			{
				value = ((System.Windows.Controls.ComboBoxItem)e.AddedItems[0]).Content;
			}
			else
			{
				value = this.comboBoxFontSize.Text;
			}
			if (value != null && value != DependencyProperty.UnsetValue)
			{
				try
				{
					// Non-string content or text that is not an integer, such as "10.5", throws
					// and is caught, which leaves the selection's size unchanged.
					double size = int.Parse((string)value);
					this.richTextBoxCodeEditor.Selection.ApplyPropertyValue(TextElement.FontSizeProperty, Math.Round(size * 4 / 3, 1));
				}
				catch { }
			}
			else
			{
				// Reached only when the value is null or UnsetValue, and passes that value on to
				// the selection as it is.
				this.richTextBoxCodeEditor.Selection.ApplyPropertyValue(TextElement.FontSizeProperty, value);
			}
		}

		private void buttonColorSelectedColorChanged(object sender, RoutedEventArgs e)
		{
            if (this.locked) return;
            // Applies the picked brush as the selection's foreground. Skipped during RefreshParam.
            this.richTextBoxCodeEditor.Selection.ApplyPropertyValue(TextElement.ForegroundProperty, this.buttonColor.SelectedBrush);
		}

		/// <summary>
		/// Writes back only the source that belongs to the selected tab. Other component properties
		/// keep their previous values, so choosing the File tab sets DataUrl but leaves Text and
		/// DataColumn as they were. Setting DialogResult closes a window shown with ShowDialog, and
		/// SimpleRedraw then updates the design surface.
		/// </summary>
		private void buttonOKClick(object sender, RoutedEventArgs e)
		{
            #region Server
            if (this.tabItemCloud.Visibility == Visibility.Visible &&
                this.tabItemCloud.IsSelected)
            {
                // With no thumbnail, the component's Text becomes an empty string, which detaches
                // any earlier server reference.
                string attachedItem = string.Empty;
                if (this.panelAttachedItem.Child != null)
                    attachedItem = "stimulsoft-server://" + (string)(this.panelAttachedItem.Child as Thumbnail).Tag;

                this.richText.Text.Value = attachedItem;
            }
            #endregion
            else if (this.tabItemDataColumn.IsSelected)
            {
                // Cleared first, so that having no selection, or choosing the "No" node, leaves no
                // column. Only a node tagged with a StiDataColumn sets a column path.
                this.richText.DataColumn = string.Empty;

                // Выбор значения из дерева
                if (this.treeViewDataColumn.SelectedItem != null)
                {
                    if (StiTreeViewHelper.GetTextFromNode(this.treeViewDataColumn.SelectedItem as StiTreeViewItem) == StiLocalization.Get("Report", "No"))
                        this.richText.DataColumn = string.Empty;

                    if ((this.treeViewDataColumn.SelectedItem as StiTreeViewItem).Tag is StiDataColumn)
                        this.richText.DataColumn = StiCloudDataBuilderEx.GetColumnPathFromNode(this.treeViewDataColumn.SelectedItem as StiTreeViewItem, true);
                }
            }
            else if (this.tabItemFile.IsSelected)
            {
                this.richText.DataUrl.Value = "file://" + this.buttonEditFilePath.Text;
            }
            else if (this.tabItemUrl.IsSelected)
            {
                this.richText.DataUrl.Value = StiExpressionPacker.UnPackExpression(this.codeEditorURL.Text, this.richText.Report.Designer, true);
            }
            else
            {
                // The Expression tab, which is also the fallback, stores the editor's RTF packed
                // by PackRtf and then encoded with XmlConvert.EncodeName.
                // tabControlSelectionChanged reverses the two steps in the opposite order,
                // DecodeName first and then UnpackRtf.
                string text = XmlConvert.EncodeName(StiRichText.PackRtf(StiRtfHelper.GetRtf(richTextBoxCodeEditor)));
                this.richText.Text.Value = text;
            }

            this.DialogResult = true;
            this.designerControl.SimpleRedraw();
		}

		/// <summary>
		/// Closes without setting DialogResult. OnClosed still runs and unlocks the designer.
		/// </summary>
		private void buttonCancelClick(object sender, RoutedEventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// On the cloud tab the Dictionary panel lock is applied so dictionary items can still be
		/// picked. Every other tab locks the whole designer through LockAll.
		/// </summary>
		private void tabControlSelectionChanged(object sender, RoutedEventArgs e)
		{
            e.Handled = true;

            if (this.tabItemCloud.IsSelected)
                this.designerControl.Lock(false, true, StiLockPanelsState.Dictionary, StiLockSelectedPanel.Dictionary, false);
            else
                this.designerControl.LockAll(true);

			if (this.tabItemExpression.IsSelected)
			{
				// Loads the stored RTF on the first visit only. Decoding or unpacking failures are
				// swallowed, which leaves the editor with its current content.
				if (!isInitExpression)
				{
                    this.isInitExpression = true;

					try
					{
						string text = StiRichText.UnpackRtf(XmlConvert.DecodeName(this.richText.Text.Value));
                        StiRtfHelper.SetRtf(this.richTextBoxCodeEditor, text);
					}
					catch { }
				};
			}
            else if (this.tabItemDataColumn.IsSelected)
            {
                // The data-column tree is built lazily, on the first visit while it has no items.
                // The component's current DataColumn is passed to the builder.
                if (this.treeViewDataColumn.Items.Count == 0)
                {
                    var builder = new StiCloudDataBuilderEx();
                    builder.BuildTreeView(this.designerControl.Report, this.treeViewDataColumn, this.richText.DataColumn);
                }
            }
		}
	}
	#endregion
}
