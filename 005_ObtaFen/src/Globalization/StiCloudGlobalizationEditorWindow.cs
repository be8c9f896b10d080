/*
 * Edits a report's translated strings, grouped into one container per culture. The constructor
 * locks the designer, builds a table from culture name to CultureInfo, refreshes the report's
 * globalization strings and calls Build. Build fills the culture list. BuildWords fills the
 * property list for the selected culture and sets lastContainer. Selecting a property sets
 * lastItem and loads its text into one of three editors, and those editors write their text back.
 * The locked flag stops selection events raised during a rebuild from running BuildWords again.
 * OnClosed stores the auto-localize flag, drops unlocalized items, saves the list widths and
 * unlocks the designer.
 */
#region Imports

using System;
using System.Xml;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls;
using System.Windows.Threading;
using System.ComponentModel;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;

using Stimulsoft.Report;
using Stimulsoft.Report.Dictionary;
using Stimulsoft.Report.Design;
using Stimulsoft.Report.Components;
using Stimulsoft.Base;
using Stimulsoft.Report.Export;
using Stimulsoft.Base.Localization;
using Stimulsoft.Base.Licenses;
using Stimulsoft.Report.Wpf;
using Stimulsoft.Base.Drawing;

using FormsKeys = System.Windows.Forms.Keys;
using Stimulsoft.Base.Design;
using ObtaFen.Helpers;
using Stimulsoft.Report.Wpf.ControlsV2;

#endregion

namespace ObtaFen.Globalization
{
    #region StiCloudGlobalizationEditorWindow
	public sealed partial class StiCloudGlobalizationEditorWindow : CloudMainWindow
	{
		#region Fields
        /// <summary>
        /// State from LockAll; OnClosed passes it back to Unlock.
        /// </summary>
        private StiPanelsState windowState;
        private StiDesignerControl designerControl;
		
		/// <summary>
		/// While true, the culture selection handler skips BuildWords; it is set by that handler
		/// and by culture removal.
		/// </summary>
		private bool locked;
		private StiReport report;
		/// <summary>
		/// Maps culture Name to CultureInfo; Build looks up display names here.
		/// </summary>
		private Hashtable cultures;
		/// <summary>
		/// Container of the selected culture, set by BuildWords; editors index into its Items by
		/// the property list's selected position.
		/// </summary>
		private StiGlobalizationContainer lastContainer;
		/// <summary>
		/// Item currently shown in an editor, set when a property is selected; the text-changed
		/// handlers write into it.
		/// </summary>
		private StiGlobalizationItem lastItem;
		#endregion

        #region IStiCloudMainWindow
        public override bool IsSecondaryWindow
        {
            get
            {
                return true;
            }
        }
        #endregion

		#region methods
        public override void Localize()
        {
            pageTitle.Header = StiLocalization.Get("FormGlobalizationEditor", "title");
            buttonOK.Content = StiLocalization.Get("Buttons", "Ok").Replace("&", string.Empty);
            buttonCancel.Content = StiLocalization.Get("Buttons", "Cancel").Replace("&", string.Empty);

            this.labelAddCulture.Text = StiLocalization.Get("FormGlobalizationEditor", "AddCulture").Replace("&", string.Empty);
            this.labelRemoveCulture.Text = StiLocalization.Get("FormGlobalizationEditor", "RemoveCulture").Replace("&", string.Empty);                    
            checkBoxAutoLocalizeReportOnRun.Content = StiLocalization.Get("FormGlobalizationEditor", "AutoLocalizeReportOnRun");
            
            this.buttonSetCulture.ToolTip = StiLocalization.Get("FormGlobalizationEditor", "SetCulture");
            this.buttonGetCulture.ToolTip = StiLocalization.Get("FormGlobalizationEditor", "GetCulture");
        }

        protected override void OnClosed()
        {
            // IsChecked is nullable, and a null (indeterminate) state is stored as false.
            report.AutoLocalizeReportOnRun = checkBoxAutoLocalizeReportOnRun.IsChecked.GetValueOrDefault();
            report.GlobalizationStrings.RemoveUnlocalizedItemsFromReport();
            
            // Settings are loaded first, then the two list widths are stored under the same keys
            // the constructor reads back.
            StiSettings.Load();
            StiSettings.Set("StiGlobalizationEditorForm", "Spl1", this.listBoxCultures.Width);
            StiSettings.Set("StiGlobalizationEditorForm", "Spl2", this.listBoxComponents.Width);
            StiSettings.Save();
            
            this.designerControl.Unlock(this.windowState, false);
        }

        public StiCloudGlobalizationEditorWindow(StiDesignerControl designerControl, StiReport report)
		{					
			InitializeComponent();
			if (DesignerProperties.GetIsInDesignMode(this)) return;

            this.designerControl = designerControl;
            this.report = report;
            this.windowState = this.designerControl.LockAll(false);

            HelpUrl = "User-Manual/reports_designer_globalization_editor.htm";
            Localize();

			checkBoxAutoLocalizeReportOnRun.IsChecked = report.AutoLocalizeReportOnRun;
			
			// Uses the same "no", nn-NO and nb-NO handling as the add-culture window, so any name
			// that window returns is a key here.
			CultureInfo[] infos = CultureInfo.GetCultures(CultureTypes.NeutralCultures);
			cultures = new Hashtable();
			foreach (CultureInfo info in infos)
			{
				cultures[info.Name] = info;
				if (info.Name == "no")
				{
					cultures["nn-NO"] = new CultureInfo("nn-NO");
					cultures["nb-NO"] = new CultureInfo("nb-NO");
				}
			}
			this.codeEditorExpression.TextChanged += new TextChangedEventHandler(this.EditorTextChanged);
			
			// Called before Build, which reads report.GlobalizationStrings.
			report.GlobalizationStrings.FillItemsFromReport();
			Build();

			StiSettings.Load();
			// -1 means no width was stored, so the width set in the layout is kept.
			int splitterWidth = StiSettings.GetInt("StiGlobalizationEditorForm", "Spl1", -1);
			if (splitterWidth != -1) this.listBoxCultures.Width = (double)splitterWidth;
			splitterWidth = StiSettings.GetInt("StiGlobalizationEditorForm", "Spl2", -1);
			if (splitterWidth != -1) this.listBoxComponents.Width = (double)splitterWidth;

            // Simple mode uses a plain text box; otherwise the code editor stays visible and the
            // rich text box is shown or hidden per item.
            if (StiOptions.Designer.UseSimpleGlobalizationEditor)
            {
                textBoxEditor.Visibility = Visibility.Visible;
                codeEditorExpression.Visibility = Visibility.Hidden;
            }
            else
            {
                textBoxEditor.Visibility = Visibility.Hidden;
            }

			// The buttons start disabled; the direct call below enables them when a culture is
			// selected.
			buttonGetCulture.IsEnabled = false;
			buttonSetCulture.IsEnabled = false;

			// Passes null arguments; the handler checks e for null.
			this.listBoxCulturesSelectedIndexChanged(null, null);
        }
		#endregion

		#region Event Handlers
		private void buttonAddCultureClick(object sender, RoutedEventArgs e)
		{
			// The window is added to the main control rather than shown modally, so its result is
			// handled in the Closed event.
			StiCloudAddCultureWindow form = new StiCloudAddCultureWindow(this.designerControl);
            form.Closed += this.AddCultureWindowClosed;
			this.designerControl.Parameters.Navigator.FlatMainControl.AddWindow(form);
		}

        void AddCultureWindowClosed(object sender, RoutedEventArgs e)
        {
            StiCloudAddCultureWindow window = (StiCloudAddCultureWindow)sender;
            if (window.DialogResult)
            {
                // The new container is appended to GlobalizationStrings, so after Build it is the
                // last list entry and gets selected.
                StiGlobalizationContainer cont = new StiGlobalizationContainer(window.SelectedCultureName);
                cont.FillItemsFromReport(report);
                report.GlobalizationStrings.Add(cont);

                Build();
                this.listBoxCultures.SelectedIndex = this.listBoxCultures.Items.Count - 1;
            }
        }

		private void buttonRemoveCultureClick(object sender, RoutedEventArgs e)
		{
			if (this.listBoxCultures.SelectedIndex != -1)
			{
				MessageBoxResult result = CloudMessageBox.Show(this.designerControl.Parameters.Navigator, StiLocalization.Get("Questions", "qnRemove"), 
                    this.pageTitle.Header.ToString(), MessageBoxButton.YesNo, MessageBoxImage.Question);
				if (result == MessageBoxResult.Yes)
				{
                    // Suppresses the selection handler while the list is changed by hand, so
                    // BuildWords never runs against a half-updated index; it runs again once the
                    // final selection is set.
                    locked = true;
                    // List position i matches GlobalizationStrings[i], because Build adds entries
                    // in that order, so one index removes from both.
                    int currIndex = this.listBoxCultures.SelectedIndex;
					report.GlobalizationStrings.RemoveAt(currIndex);
					this.listBoxCultures.Items.RemoveAt(currIndex);
					// Selection moves to the previous entry. Removing index 2 of 4 selects 1;
					// removing index 0 of 3 keeps 0, now the old second entry; removing the only
					// entry gives Count-1 = -1.
					if (currIndex > 0) currIndex--;
					if (currIndex >= this.listBoxCultures.Items.Count) currIndex = this.listBoxCultures.Items.Count - 1;
					Build();
					this.listBoxCultures.SelectedIndex = currIndex;
					BuildWords();
					locked = false;
				}
			}
		}

		private void buttonCancelClick(object sender, RoutedEventArgs e)
		{
            this.Close();
		}

		private void buttonOKClick(object sender, RoutedEventArgs e)
        {            
            this.DialogResult = true;
        }

		private void codeEditorExpressionLeave(object sender, MouseEventArgs e)
		{
            if ((this.lastContainer != null) && (this.listBoxComponents.SelectedIndex != -1) && (this.listBoxComponents.SelectedIndex < this.lastContainer.Items.Count))
            {
                // When the mouse leaves the code editor, the selected item's text is replaced by
                // the unpacked expression; the bounds check keeps the index inside Items.
                this.lastContainer.Items[this.listBoxComponents.SelectedIndex].Text = StiExpressionPacker.UnPackExpression(this.codeEditorExpression.Text, this.report.Designer, false);
            }
		}

		private void richBoxEditorMouseLeave(object sender, MouseEventArgs e)
		{
            if ((this.lastContainer != null) && (this.listBoxComponents.SelectedIndex != -1) && (this.listBoxComponents.SelectedIndex < this.lastContainer.Items.Count))
            {
                // Rich text is stored as packed RTF, encoded with XmlConvert.EncodeName; the
                // property selection handler reverses this with DecodeName and UnpackRtf.
                this.lastContainer.Items[this.listBoxComponents.SelectedIndex].Text = XmlConvert.EncodeName(StiRichText.PackRtf(StiRtfHelper.GetRtf(richBoxEditor)));
            }
		}

		private void buttonGetCultureClick(object sender, RoutedEventArgs e)
		{
			MessageBoxResult result = CloudMessageBox.Show(this.designerControl.Parameters.Navigator, StiLocalization.Get("FormGlobalizationEditor", "qnGetCulture"), 
                this.pageTitle.Header.ToString(), MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
			if (result == MessageBoxResult.Yes)
			{
				// Build clears the list, so the index is saved here and restored afterwards.
				int currIndex = this.listBoxCultures.SelectedIndex;
				StiGlobalizationContainer container = report.GlobalizationStrings[this.listBoxCultures.SelectedIndex];
				// Discards the container's texts and refills them from the report's current
				// values.
				container.Items.Clear();
				container.FillItemsFromReport(report);
				Build();
				this.listBoxCultures.SelectedIndex = currIndex;
			}
		}

		private void buttonSetCultureClick(object sender, RoutedEventArgs e)
		{
			MessageBoxResult result = CloudMessageBox.Show(this.designerControl.Parameters.Navigator, StiLocalization.Get("FormGlobalizationEditor", "qnSetCulture"),
                this.pageTitle.Header.ToString(), MessageBoxButton.YesNo, MessageBoxImage.Asterisk);
			if (result == MessageBoxResult.Yes)
			{
				StiGlobalizationContainer container = report.GlobalizationStrings[this.listBoxCultures.SelectedIndex];
				// Applies the selected container's strings to the report through its culture name.
				report.LocalizeReport(container.CultureName);
			}
		}
		#endregion

		#region Build
		/// <summary>
		/// Rebuilds the culture list as "DisplayName [CultureName]" entries. If entries exist and
		/// none is selected, it selects the first, and callers that need a different selection set
		/// it afterwards. It then refills the property list.
		/// </summary>
		private void Build()
		{
			this.listBoxCultures.Items.Clear();
			foreach (StiGlobalizationContainer container in report.GlobalizationStrings)
			{
				// Each container's CultureName must be a key of cultures for culture to be
				// non-null here.
				var culture = cultures[container.CultureName] as System.Globalization.CultureInfo;
				this.listBoxCultures.Items.Add(string.Format("{0} [{1}]", culture.DisplayName, container.CultureName));
			}
			if ((this.listBoxCultures.Items.Count > 0) && (this.listBoxCultures.SelectedIndex == -1))
                this.listBoxCultures.SelectedIndex = 0;
			
			BuildWords();
		}

        /// <summary>
        /// Copies the raw code-editor text into lastItem on every change; codeEditorExpressionLeave
        /// later overwrites it with the unpacked form.
        /// </summary>
        private void EditorTextChanged(object sender, TextChangedEventArgs e)
		{
			if (this.lastItem != null)
			{
				this.lastItem.Text = codeEditorExpression.Text;
			}
		}

		/// <summary>
		/// Saves the property index, refills the list from the selected container and restores the
		/// index within range. A saved 5 with 3 items becomes 2; -1 with items becomes 0; an empty
		/// list gives -1.
		/// </summary>
		private void BuildWords()
		{
			int index = this.listBoxComponents.SelectedIndex;
			this.listBoxComponents.Items.Clear();
			if (this.listBoxCultures.Items.Count > 0)
			{
				if (this.listBoxCultures.SelectedIndex == -1) 
                    this.listBoxCultures.SelectedIndex = 0;

				lastContainer = report.GlobalizationStrings[this.listBoxCultures.SelectedIndex];
				// The container's own Items are sorted in place, so list positions match the Items
				// indexes the editors use.
				lastContainer.Items.Sort();

				foreach (StiGlobalizationItem item in lastContainer.Items)
				{
					this.listBoxComponents.Items.Add(item.PropertyName);
				}
			}

			if ((this.listBoxComponents.Items.Count > 0) && (index == -1)) index = 0;
			if (this.listBoxComponents.Items.Count <= index)
				index = this.listBoxComponents.Items.Count - 1;
			this.listBoxComponents.SelectedIndex = index;
		}

		private void listBoxCulturesSelectedIndexChanged(object sender, SelectionChangedEventArgs e)
		{
            // e is null when the constructor calls this method directly.
            if (e != null) e.Handled = true;
			if (!this.locked)
			{
				// BuildWords can set listBoxCultures.SelectedIndex, which raises this handler
				// again; the flag stops that nested call.
				this.locked = true;
				this.BuildWords();
				this.locked = false;
			}
			// Remove, get and set are enabled only when a culture is selected.
			bool flag = ((this.listBoxCultures.Items.Count > 0) && (this.listBoxCultures.SelectedIndex != -1));
			this.buttonRemoveCulture.IsEnabled = flag;
			this.buttonGetCulture.IsEnabled = flag;
			this.buttonSetCulture.IsEnabled = flag;
		}

		private void listBoxComponentsSelectedIndexChanged(object sender, SelectionChangedEventArgs e)
		{
            e.Handled = true;
			// A position of -1, as right after BuildWords clears the list, falls back to the
			// container's first item.
			int index = (this.listBoxComponents.SelectedIndex == -1) ? 0 : this.listBoxComponents.SelectedIndex;
			this.lastItem = (StiGlobalizationItem)this.lastContainer.Items[index];

			if (StiOptions.Designer.UseSimpleGlobalizationEditor)
			{
				this.textBoxEditor.Text = this.lastItem.Text;
			}
			else
			{
				// Text starting with "__LP__" is treated as packed rich text and shown in the rich
				// text box; any other text goes to the code editor.
				if (this.lastItem.Text.StartsWith("__LP__"))
				{
                    this.richBoxEditor.Visibility = Visibility.Visible;
                    StiRtfHelper.SetRtf(richBoxEditor, StiRichText.UnpackRtf(XmlConvert.DecodeName(this.lastItem.Text)));
				}
				else
				{
                    this.richBoxEditor.Visibility = Visibility.Hidden;
					this.codeEditorExpression.Text = this.lastItem.Text;
				}
			}

		}
        
		/// <summary>
		/// Used in simple mode: every edit is mirrored into lastItem.
		/// </summary>
		private void textBoxEditorTextChanged(object sender, TextChangedEventArgs e)
		{
			if (this.lastItem != null)
			{
				this.lastItem.Text = this.textBoxEditor.Text;
			}
		}

		private void textBoxEditorLeave(object sender, MouseEventArgs e)
		{
			// When the mouse leaves, the selected item stores the unpacked expression instead of
			// the raw text.
			if ((this.lastContainer != null) && (this.listBoxComponents.SelectedIndex != -1) && (this.listBoxComponents.SelectedIndex < this.lastContainer.Items.Count))
			{
                this.lastContainer.Items[this.listBoxComponents.SelectedIndex].Text = StiExpressionPacker.UnPackExpression(this.textBoxEditor.Text, this.report.Designer, false);
			}
		}
		#endregion
	}
	#endregion
}
