/*
 * Edits a report's per-culture translated strings. The window shows the report's cultures, then
 * the components whose strings a culture holds, then the properties of one component, then an
 * editor for the selected property's text. Selection changes cascade: picking a culture rebuilds
 * the component list, picking a component rebuilds the property list, and picking a property
 * chooses and fills one of four editors. Editor events write the text back into the selected
 * StiGlobalizationItem. The rich text box is a WinForms control that only exists after Loaded, so
 * text given to it earlier is held in fields. Closing unlocks the designer, detaches the drag-drop
 * handlers and saves the splitter sizes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Reflection;
using System.Xml;
using Stimulsoft.Report;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Components.TextFormats;
using Stimulsoft.Report.Check;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.ControlsV3;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Base;
using ObtaFen.Images;
using System.Windows.Controls;
using Microsoft.Win32;
using System.Data;
using ObtaFen.Animation;
using Stimulsoft.Base.Localization;
using ObtaFen.Dictionary;
using ObtaFen.Designer;
using ObtaFen.Globalization;
using ObtaFen.Helpers;
using Stimulsoft.Report.Help;

namespace ObtaFen
{
	/// <summary>
	/// Interaction logic for StiGlobalizationEditorWindow.xaml
	/// </summary>
	public partial class StiGlobalizationEditorWindow : StiWindow
	{
		#region StiGlobalizationItemEx

        /// <summary>
        /// Wraps an item so the list box shows its PropertyName through ToString, while
        /// SelectedProperty can still reach the item itself.
        /// </summary>
        private class StiGlobalizationItemEx
        {
            public StiGlobalizationItemEx(StiGlobalizationItem item)
            {
                this.Item = item;
            }

            public StiGlobalizationItem Item { get; set; }

            public override string ToString()
            {
                return Item.PropertyName;
            }
        }

		#endregion

        #region Fields
        /// <summary>
        /// Created once by UpdateNoCultureState and visible only while the culture list is empty.
        /// </summary>
        private StiNoCultureControl noCultureControl;
        private StiDesignerControl designerControl;
        /// <summary>
        /// State returned by designerControl.Lock in the constructor and handed back to Unlock in
        /// This_Closed.
        /// </summary>
        private StiPanelsState windowState;
        /// <summary>
        /// Set while a handler or a culture removal rebuilds the component list, so selection
        /// changes raised during that rebuild do not call BuildComponents again.
        /// </summary>
        private bool locked;
        private StiReport report;
        /// <summary>
        /// Maps a culture name to its CultureInfo, filled in the constructor; BuildCultures uses it
        /// for display names.
        /// </summary>
        private Hashtable cultures;
        /// <summary>
        /// The selected culture's items grouped by component key, rebuilt by BuildComponents and
        /// searched by the component selection handler.
        /// </summary>
        private List<IGrouping<string, StiGlobalizationItem>> componentKeys;
        private StiGdiRichTextBox richTextBoxEditor;
        /// <summary>
        /// Text handed to SetRtfText before This_Loaded creates the rich text box; This_Loaded
        /// applies textRtf first and otherwise text.
        /// </summary>
        private string textRtf;
        private string text;
        /// <summary>
        /// Last drag position over the code editor, updated on every drag-over event.
        /// </summary>
        private System.Windows.Point codeEditorOldCurrentPosition;
        /// <summary>
        /// Braced text of the current drop, cleared when the designer reports that the drag has
        /// ended.
        /// </summary>
        private string textDrag;
        private StiStringAdorner stringAdorner;
        #endregion

        #region ShowFromNoCultureControl
        /// <summary>
        /// Lets StiNoCultureControl, which is given this window, start the same add-culture flow as
        /// the button; the null arguments are never read by that handler.
        /// </summary>
        internal void ProcessAddCultureClick()
        {
            this.ButtonAddCulture_Click(null, null);
        }
        #endregion

        #region SetRtfText
        /// <summary>
        /// Any value containing "rtf1" after trimming and lowercasing goes to the Rtf property,
        /// otherwise to Text. For example "{\rtf1\ansi ...}" loads as RTF, while "Hello" loads as
        /// plain text. Exceptions from the assignment are swallowed, so the editor keeps its old
        /// content.
        /// </summary>
        private void SetRtfText(string value)
        {
            try
            {
                if (value.TrimStart().ToLowerInvariant().IndexOf("rtf1") != -1)
                {
                    if (this.richTextBoxEditor == null)
                        this.textRtf = value;

                    else this.richTextBoxEditor.Rtf = value;
                }
                else
                {
                    if (this.richTextBoxEditor == null)
                        this.text = value;

                    else this.richTextBoxEditor.Text = value;
                }
            }
            catch { }
        }
        #endregion

        #region GetSetRtfText
        /// <summary>
        /// Reads the box that This_Loaded creates.
        /// </summary>
        public string GetRtfText()
        {
            return this.richTextBoxEditor.Rtf;
        }
        #endregion

        #region DashboardTextKeys
        /// <summary>
        /// True only when the key has exactly two dot-separated parts, the first part is not blank,
        /// the second is exactly "Text", and a report component with that name is a dashboard text
        /// element. For example "Text1.Text" qualifies if Text1 is such an element, but "Text1.Tag"
        /// and "A.B.Text" never do.
        /// </summary>
        private bool IsDashboardTextElementTextKey(string key)
        {
            if (string.IsNullOrWhiteSpace(key) || !key.Contains("."))
                return false;

            var keys = key.Split('.');
            if (keys.Length != 2 || string.IsNullOrWhiteSpace(keys[0]) || keys[1] != "Text")
                return false;

            return report.GetComponents().ToList().Any(c => c != null && c.Name == keys[0] && c is Stimulsoft.Report.Dashboard.IStiTextElement);
        }
        #endregion

        #region BuildProperties
        /// <summary>
        /// Keeps the previous selection across the refill and clamps it to the new list. A saved
        /// index of -1 becomes 0 when there are items, and an index past the end becomes the last
        /// item: with an old index of 5 and 3 new items, the index becomes 2. An empty list ends
        /// with -1.
        /// </summary>
        private void BuildProperties(List<StiGlobalizationItem> items)
		{
			int index = this.listBoxProperties.SelectedIndex;
			this.listBoxProperties.Items.Clear();
				
			foreach (StiGlobalizationItem item in items)
			{
				this.listBoxProperties.Items.Add(new StiGlobalizationItemEx(item));
			}
			
			if (this.listBoxProperties.Items.Count > 0 && index == -1)index = 0;
			if (this.listBoxProperties.Items.Count <= index)index = this.listBoxProperties.Items.Count - 1;
			this.listBoxProperties.SelectedIndex  = index;
		}
		#endregion
		#region Files events
		[System.Security.SecuritySafeCritical]
		private void This_Loaded(object sender, RoutedEventArgs e)
		{
			// Detaches itself so the rich text host is built only once.
			this.Loaded -= new RoutedEventHandler(This_Loaded);

            this.richTextBoxEditor = new StiGdiRichTextBox
            {
                Dock = System.Windows.Forms.DockStyle.Fill,
                BorderStyle = System.Windows.Forms.BorderStyle.None,
                HideSelection = false
            };

            this.richTextBoxEditor.SelectionAlignment = StiRtfSelectionAlign.Left;
            this.richTextBoxEditor.LostFocus += new EventHandler(this.RichTextBoxEditor_LostFocus);

            // Hosts the WinForms rich text box inside WPF with a 150-pixel minimum in each
            // direction.
            var host = new System.Windows.Forms.Integration.WindowsFormsHost
            {
                MinWidth = 150,
                MinHeight = 150,
                Child = this.richTextBoxEditor
            };
            
            Grid.SetRow(host, 2);
            this.richBoxEditorPresenter.Content = host;

            // Applies text buffered by SetRtfText before the box existed; buffered RTF takes
            // precedence over plain text.
            if (this.textRtf != null)
                this.richTextBoxEditor.Rtf = this.textRtf;

            else if (this.text != null)
				this.richTextBoxEditor.Text = this.text;
		}

		private void This_Closed(object sender, EventArgs e)
		{
			// Releases the designer lock taken in the constructor, using the state saved then.
			this.designerControl.Unlock(this.windowState);
			
			// Detaches the handlers attached in the constructor. DragDropComplete is a static
			// event, so a handler left attached would keep this closed window referenced.
			Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragDropComplete -= this.Window_DragDropComplete;
			this.expressionCodeEditor.PreviewDragOver -= new DragEventHandler(this.Editor_PreviewDragOver);
			this.expressionCodeEditor.PreviewDragEnter -= new DragEventHandler(this.Editor_PreviewDragOver);
			this.expressionCodeEditor.PreviewDrop -= new DragEventHandler(this.Editor_PreviewDrop);
			// An indeterminate check box counts as unchecked.
			this.report.AutoLocalizeReportOnRun = this.buttonAutoLocalizeReportOnRun.IsChecked.GetValueOrDefault(false);
			this.report.GlobalizationStrings.RemoveUnlocalizedItemsFromReport();
			// Uses the same 720x443 default size that the constructor passes to LoadStateWindow.
			StiWindowHelper.SaveStateWindow(this, new System.Drawing.Size(720, 443));

			// Reloads the settings, then writes the three splitter sizes under the keys the
			// constructor reads back.
			StiSettings.Load();
			StiSettings.Set("StiGlobalizationEditorWindow", "Spl1", (int)this.columnCultureAndGroups.ActualWidth);
			StiSettings.Set("StiGlobalizationEditorWindow", "Spl2", (int)this.columnProperties.ActualWidth);
			StiSettings.Set("StiGlobalizationEditorWindow", "Spl3", (int)this.rowCulture.ActualHeight);
			StiSettings.Save();
		}

		private void This_KeyDown(object sender, KeyEventArgs e)
		{
			// Escape closes the window; marking the key handled stops it from going any further.
			if (e.Key == Key.Escape)
			{
				e.Handled = true;
				Close();
			}
		}

        #region Event

        #region Comboboxes
        /// <summary>
        /// Rebuilds the component list only when no rebuild is already running. The remove, get and
        /// set-culture buttons are updated on every call, even while locked. The constructor calls
        /// this with nulls to set the initial button state.
        /// </summary>
        private void ListBoxCultures_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
        {
            if (!this.locked)
            {
                this.locked = true;
                BuildComponents();
                this.locked = false;
			}

			bool isEnabled = this.listBoxCultures.Items.Count > 0 && this.listBoxCultures.SelectedIndex != -1;
			this.buttonRemoveCulture.IsEnabled = isEnabled;
			this.buttonGetCulture.IsEnabled = isEnabled;
			this.buttonSetCulture.IsEnabled = isEnabled;
		}

		private void ListBoxComponents_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
		{
            // The selection becomes null when BuildComponents clears the list.
            if (this.listBoxComponents.SelectedItem == null)return;

			var item = componentKeys.FirstOrDefault(g => g.Key == this.SelectedComponent);

            // The component's items are shown sorted by property name.
            BuildProperties(item.OrderBy(c => c.PropertyName).ToList());
		}
        #endregion        

        #region window - check and set localization
        /// <summary>
        /// Chooses one editor for the selected property and hides the other three. With the
        /// simple-editor option set, the plain text box is always used. Otherwise a dashboard text
        /// element's Text key uses the HTML editor, text beginning with "__LP__" uses the rich text
        /// box, and everything else uses the expression code editor.
        /// </summary>
        private void ListBoxProperties_SelectedIndexChanged(object sender, SelectionChangedEventArgs e)
		{
			// The index is -1 while BuildProperties refills the list.
			if(this.listBoxProperties.SelectedIndex == -1)return;

            if (StiOptions.Designer.UseSimpleGlobalizationEditor)
            {
                if (this.richTextBoxEditor != null)
                    this.richTextBoxEditor.Visible = false;

                this.expressionCodeEditor.Visibility = Visibility.Hidden;
                this.htmlTextEditor.Visibility = Visibility.Hidden;
                this.richBoxEditorPresenter.Visibility = Visibility.Hidden;
                this.textBoxEditor.Visibility = Visibility.Visible;
                this.textBoxEditor.Text = this.SelectedProperty.Text;

                return;
            }

            if (this.IsDashboardTextElementTextKey(this.SelectedProperty.PropertyName))
            {
                if (this.richTextBoxEditor != null)
                    this.richTextBoxEditor.Visible = false;

                this.textBoxEditor.Visibility = Visibility.Hidden;
                this.expressionCodeEditor.Visibility = Visibility.Hidden;
                this.richBoxEditorPresenter.Visibility = Visibility.Hidden;
                this.htmlTextEditor.Visibility = Visibility.Visible;
                this.htmlTextEditor.Text = this.SelectedProperty.Text;

                return;
            }

            // Text with this prefix is packed RTF. RichTextBoxEditor_LostFocus stores PackRtf
            // followed by XmlConvert.EncodeName, so here DecodeName runs first and UnpackRtf
            // second.
            if (this.SelectedProperty.Text.StartsWith("__LP__"))
			{
				this.textBoxEditor.Visibility = Visibility.Hidden;
				this.expressionCodeEditor.Visibility = Visibility.Hidden;
                this.htmlTextEditor.Visibility = Visibility.Hidden;
                this.richBoxEditorPresenter.Visibility = Visibility.Visible;

				// Before Loaded the rich box does not exist yet, so only the presenter is made
				// visible.
				if (this.richTextBoxEditor != null)
				{
					this.richTextBoxEditor.Visible = true;
					this.richTextBoxEditor.Rtf = StiRichText.UnpackRtf(XmlConvert.DecodeName(this.SelectedProperty.Text));
				}
			}
			else
			{
				if (this.richTextBoxEditor != null)
					this.richTextBoxEditor.Visible = false;

                this.textBoxEditor.Visibility = Visibility.Hidden;
                this.htmlTextEditor.Visibility = Visibility.Hidden;
                this.richBoxEditorPresenter.Visibility = Visibility.Hidden;
                this.expressionCodeEditor.ShowLineNumbers = false;
				this.expressionCodeEditor.Visibility = Visibility.Visible;
				this.expressionCodeEditor.Text = this.SelectedProperty.Text;
			}
		}
        #endregion

        #region Buttons
        /// <summary>
        /// On confirmation, creates a container for the chosen culture, fills it from the report's
        /// current values and appends it to GlobalizationStrings. The list is then rebuilt and its
        /// last entry selected, which is the new culture because the list mirrors the collection's
        /// order. Activate returns focus to this window whether or not a culture was added.
        /// </summary>
        private void ButtonAddCulture_Click(object sender, RoutedEventArgs e)
		{
			var addWindow = new StiCloudAddCultureWindow(this.designerControl)
            {
                Owner = StiWindowHelper.FindWindow(this.report.Designer.DesignerControl as StiDesignerControl)
			};

            if(addWindow.ShowDialog() == true)
            {
                StiGlobalizationContainer container = new StiGlobalizationContainer(addWindow.SelectedCultureName);
                container.FillItemsFromReport(this.report);
                this.report.GlobalizationStrings.Add(container);

                BuildCultures();

                listBoxCultures.SelectedIndex = listBoxCultures.Items.Count - 1;

                this.panelSettings.Visibility = System.Windows.Visibility.Visible;
                this.UpdateNoCultureState();
            }

            Activate();
		}

		/// <summary>
		/// Removes the culture from GlobalizationStrings and from the list at the same index so the
		/// two stay aligned. The new selection is the previous entry, clamped to the list. With 3
		/// cultures, removing index 2 selects 1, and removing index 0 keeps 0, which is now the
		/// next culture. Removing the only culture gives 0, which is clamped to -1. Locking stops
		/// the selection handler from rebuilding, so BuildComponents is called here explicitly.
		/// </summary>
		private void ButtonRemoveCulture_Click(object sender, RoutedEventArgs e)
		{
			if (listBoxCultures.SelectedIndex != -1)
			{
				if (StiMessageBox.Show(this, StiLocalization.Get("Questions", "qnRemove"), this.Title, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
				{
					this.locked = true;
					int index = listBoxCultures.SelectedIndex;
					this.report.GlobalizationStrings.RemoveAt(index);
					this.listBoxCultures.Items.RemoveAt(index);
                    if (index > 0) index--;
                    if (index >= this.listBoxCultures.Items.Count) index = this.listBoxCultures.Items.Count - 1;

					this.BuildCultures();
					this.listBoxCultures.SelectedIndex = index;
					this.BuildComponents();

					this.locked = false;
				}

				Activate();
			}
		}

		/// <summary>
		/// After confirmation, discards every item of the selected culture, refills it from the
		/// report's current property values, and then restores the culture selection after the
		/// rebuild.
		/// </summary>
		private void ButtonGetCulture_Click(object sender, RoutedEventArgs e)
		{
            if (StiMessageBox.Show(this, StiLocalization.Get("FormGlobalizationEditor", "qnGetCulture"), this.Title, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                int index = this.listBoxCultures.SelectedIndex;
                StiGlobalizationContainer container = this.SelectedCulture;
                container.Items.Clear();
                container.FillItemsFromReport(this.report);

                BuildCultures();
                listBoxCultures.SelectedIndex = index;
            }
		}

		/// <summary>
		/// After confirmation, localizes the report with the selected culture, then refills the
		/// whole collection from the report, as the constructor does.
		/// </summary>
		private void ButtonSetCulture_Click(object sender, RoutedEventArgs e)
		{
            if (StiMessageBox.Show(this, StiLocalization.Get("FormGlobalizationEditor", "qnSetCulture"), this.Title, MessageBoxButton.YesNo) == MessageBoxResult.Yes)
            {
                this.report.LocalizeReport(this.SelectedCulture.CultureName);
                this.report.GlobalizationStrings.FillItemsFromReport();
            }
        }

        /// <summary>
        /// Each edit in the expression editor is written to the item after passing through
        /// UnPackExpression.
        /// </summary>
        private void CodeEditorExpression_TextChanged(object sender, EventArgs e)
        {
            if (this.SelectedProperty != null)
            {
                this.SelectedProperty.Text = StiExpressionPacker.UnPackExpression(this.expressionCodeEditor.Text, this.report.Designer, false);
            }
        }

        /// <summary>
        /// Rich text is stored only when the box loses focus, packed and XML-name-encoded into the
        /// form that the "__LP__" branch decodes.
        /// </summary>
        private void RichTextBoxEditor_LostFocus(object sender, EventArgs e)
		{
			if (this.SelectedProperty != null)
			{
				this.SelectedProperty.Text = XmlConvert.EncodeName(StiRichText.PackRtf(this.richTextBoxEditor.Rtf));
			}
		}

		/// <summary>
		/// The plain text box writes its raw text on every change.
		/// </summary>
		private void TextBoxEditor_TextChanged(object sender, TextChangedEventArgs e)
		{
			if (this.SelectedProperty != null)
			{
				this.SelectedProperty.Text = this.textBoxEditor.Text;
			}
		}

		/// <summary>
		/// When the pointer leaves the plain text box, its text is written again, this time through
		/// UnPackExpression.
		/// </summary>
		private void TextBoxEditor_Leave(object sender, MouseEventArgs e)
		{
			if (this.SelectedProperty != null)
			{
				this.SelectedProperty.Text = StiExpressionPacker.UnPackExpression(this.textBoxEditor.Text, this.report.Designer, false);
			}
		}
        #endregion

        #region Action buttons
        /// <summary>
        /// Imports strings from an Excel 2007 file chosen by the user and rebuilds the culture
        /// list. A DataException is shown as a plain error message; any other exception goes to the
        /// exception provider.
        /// </summary>
        private void ButtonOpen_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog ofd = new OpenFileDialog
                {
                    Filter = StiLocalization.Get("FileFilters", "Excel2007Files"),
                    Title = StiHint.CreateHint(StiLocalization.Get("FormGlobalizationEditor", "title")),
                    RestoreDirectory = true
                };

                if (ofd.ShowDialog() == true && !string.IsNullOrEmpty(ofd.FileName))
                {
                    StiFileUtils.ProcessReadOnly(ofd.FileName);
                    this.report.GlobalizationStrings.LoadFromFile(ofd.FileName);
                    this.BuildCultures();
                    StiMessageBox.Show(this, "The information was succesfully imported.", this.Title, MessageBoxButton.OK, MessageBoxImage.Information);
                }
            }
            catch (DataException ex)
            {
                StiMessageBox.Show(this, ex.Message, this.Title, MessageBoxButton.OK, MessageBoxImage.Error);
            }
            catch (Exception ex)
            {
                StiWpfExceptionProvider.Show(ex, null, false);
            }
        }

        /// <summary>
        /// Exports the strings to an .xlsx file, with a localized default name, and then opens the
        /// saved file through the shell. Any failure goes to the exception provider.
        /// </summary>
        private void ButtonSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                SaveFileDialog savefile = new SaveFileDialog()
                {
                    Filter = StiLocalization.Get("FileFilters", "Excel2007Files"),
                    RestoreDirectory = true,
                    Title = StiHint.CreateHint(StiLocalization.Get("FormGlobalizationEditor", "title")),
                    FileName = Loc.GetMain("GlobalizationStrings"),
                    DefaultExt = "xlsx"
                };

                if (savefile.ShowDialog() == true && !string.IsNullOrEmpty(savefile.FileName))
                {
                    StiFileUtils.ProcessReadOnly(savefile.FileName);
                    this.report.GlobalizationStrings.SaveToFile(savefile.FileName);
                    System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(savefile.FileName) { UseShellExecute = true });
                }
            }
            catch (Exception ex)
            {
                StiWpfExceptionProvider.Show(ex, null, false);
            }
        }
        #endregion
        #endregion

		#region DragDrop
		/// <summary>
		/// Does nothing when no adorner is active, so it can be called at the end of every drag.
		/// </summary>
		private void StringDragAnimationStop()
		{
			if (this.stringAdorner != null)
			{
				AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(this.stringAdorner.AdornedElement);
				if (adornerLayer != null)
					adornerLayer.Remove(this.stringAdorner);

				this.stringAdorner = null;
			}
		}

		private void StringDragAnimationStarted(double height)
		{
			// The adorner ignores hit testing so it does not intercept the drag events over the
			// editor.
			this.stringAdorner = new StiStringAdorner(this.expressionCodeEditor.editor, height)
			{
				IsHitTestVisible = false
			};

            AdornerLayer adornerLayer = AdornerLayer.GetAdornerLayer(this.expressionCodeEditor.editor);
			adornerLayer.Add(this.stringAdorner);
		}

		/// <summary>
		/// Turns the dragged dictionary tree node into expression text. Later tag checks override
		/// earlier ones. A function with n arguments gets n-1 commas, so three arguments give
		/// "Func(,,)". Text without a brace is wrapped after "IDENT" is removed. The first and last
		/// characters are then stripped when the text starts with a brace, so the result is
		/// unbraced: a column "{Cust.Name}" yields "Cust.Name". A tag matching no case gives an
		/// empty string.
		/// </summary>
		private string GetDragDropText(Stimulsoft.Report.Wpf.ControlsV2.StiTreeViewItem treeItem)
		{
			string text = null;

			if (treeItem.Tag is string) text = treeItem.Tag.ToString();
			if (treeItem.Tag is StiDataColumn) text = "{" + StiCloudDataBuilderEx.GetColumnPathFromNode(treeItem) + "}";
			if (treeItem.Tag is StiDataParameter) text = StiCloudDataBuilderEx.GetParameterPathFromNode(treeItem);
            if (treeItem.Tag is PropertyInfo) text = StiCloudDataBuilderEx.GetPropertyInfoPathFromNode(treeItem);

            StiAggregateFunctionService aggregateService = treeItem.Tag as StiAggregateFunctionService;
            if (aggregateService != null) text = aggregateService.ServiceName + "()";

            StiVariable variable = treeItem.Tag as StiVariable;
            if (variable != null) text = StiVariable.GetExpressionString(variable);

            StiFunction function = treeItem.Tag as StiFunction;
            if (function != null) text = function.FunctionName + "(" + (function.ArgumentNames == null || function.ArgumentNames.Length == 0 ? 
                string.Empty : 
                new string(',', function.ArgumentNames.Length - 1)) + ")";
            
            var format = treeItem.Tag as StiFormatService;
            if (format != null)
                text = "Format(\"" + format.NativeFormatString + "\", \"\")";

            if (text == null) return string.Empty;

			if (text.Length > 0 && text.IndexOf("{") == -1)
				text = "{" + text.Replace("IDENT", "") + "}";

			if (text[0] == '{') text = text.Substring(1, text.Length - 2);

			return text;
		}

		/// <summary>
		/// Runs when a designer drag ends, dropped here or not, and clears the adorner and the
		/// pending text.
		/// </summary>
		private void Window_DragDropComplete(object sender, EventArgs e)
		{
			StringDragAnimationStop();
			this.textDrag = null;
		}

		/// <summary>
		/// Always offers Copy and marks the event handled, so the code editor accepts drags from
		/// the designer's tree; this also handles DragEnter.
		/// </summary>
		private void Editor_PreviewDragOver(object sender, DragEventArgs e)
		{
			e.Effects = DragDropEffects.Copy;
			e.Handled = true;

			var currentPosition = e.GetPosition(this.expressionCodeEditor.editor);
			if (currentPosition != this.codeEditorOldCurrentPosition)
            {
                this.codeEditorOldCurrentPosition = currentPosition;
            }
        }

        /// <summary>
        /// Acts only while a designer drag is active. The node's text is braced again and appended
        /// to the end of the editor's text rather than placed at the drop point, and then selected.
        /// For example "Cust.Name" becomes "{Cust.Name}", and the last 11 characters are selected.
        /// </summary>
        internal void Editor_PreviewDrop(object sender, DragEventArgs e)
		{
			if (!Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.ActivateDragDrop)
				return;

			e.Handled = true;
			this.textDrag = GetDragDropText(Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragDropNode);

			if (string.IsNullOrEmpty(this.textDrag))
				return;

			this.textDrag = "{" + this.textDrag + "}";

			this.expressionCodeEditor.editor.Text += this.textDrag;
            var length = this.textDrag.Length;

            expressionCodeEditor.editor.Select(expressionCodeEditor.editor.Text.Length - length, length);
		}
		#endregion

		#endregion
	}
}
