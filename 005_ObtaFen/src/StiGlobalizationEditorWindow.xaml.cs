/*
 * Constructs the globalization editor and builds its lists. The constructor restores the window
 * size and splitter sizes, localizes captions, locks the designer, hooks drag-drop, builds the
 * culture lookup table, fills the report's strings and builds the lists. BuildCultures calls
 * BuildComponents, and the selection handlers continue from there. Components are found by
 * grouping item property names by prefix, with "Report" first and "Common" last. SelectedCulture
 * depends on the culture list keeping the same order as GlobalizationStrings.
 */
using System.Windows.Controls;
using Stimulsoft.Base.Localization;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Exceptions;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Controls.Wpf.Images;
using Stimulsoft.Controls.Wpf.ControlsV3;
using System.Windows.Forms.Integration;
using System;
using System.Windows;
using System.Windows.Documents;
using Stimulsoft.Report;
using ObtaFen;
using Stimulsoft.Report.Design;
using System.Collections;
using System.Globalization;
using Stimulsoft.Base;
using Stimulsoft.Base.Drawing;
using ObtaFen.Images;
using Microsoft.Win32;
using Stimulsoft.Report.Components;
using System.Data;
using System.Linq;
using ObtaFen.Globalization;
using ObtaFen.Helpers;
using ObtaFen.Designer;
using Stimulsoft.Report.Help;
using System.Collections.Generic;
using System.ComponentModel;

namespace ObtaFen
{
	public partial class StiGlobalizationEditorWindow : StiWindow
	{
        public StiGlobalizationEditorWindow(StiDesignerControl designerControl, StiReport report)
		{
			InitializeComponent();
            // In the XAML designer the window is only drawn, so no report or settings work runs.
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(this))return;

            this.Icon = StiDesignerIconHelper.Get();
			this.HelpUrl = StiHelpProvider.Designer.GlobalizationEditor;          

            this.designerControl = designerControl;
            this.report = report;

            StiWindowHelper.LoadStateWindow(this, new System.Drawing.Size(720, 443), true);

            StiSettings.Load();
            
            // A stored value of -1 means nothing was saved, so the XAML size is kept.
            int width = StiSettings.GetInt("StiGlobalizationEditorWindow", "Spl1", -1);          
			if (width != -1) this.columnCultureAndGroups.Width = new GridLength(width, GridUnitType.Pixel);
            
            width = StiSettings.GetInt("StiGlobalizationEditorWindow", "Spl2", -1);         
			if (width != -1) this.columnProperties.Width = new GridLength(width, GridUnitType.Pixel);
            
            width = StiSettings.GetInt("StiGlobalizationEditorWindow", "Spl3", -1);         
			if (width != -1) this.rowCulture.Height = new GridLength(width, GridUnitType.Pixel);

			Localize();
			this.DoScaling();

            this.buttonAutoLocalizeReportOnRun.IsChecked = report.AutoLocalizeReportOnRun;

            this.expressionCodeEditor.Report = report;
            this.expressionCodeEditor.Init(report, StiCodeEditorMode.EditorExpression);
            this.expressionCodeEditor.editor.TextChanged += new TextChangedEventHandler(this.CodeEditorExpression_TextChanged);

            // The returned state is kept so This_Closed can release the lock.
            this.windowState = designerControl.Lock(false, true, StiLockPanelsState.Dictionary,
				StiLockSelectedPanel.Dictionary);

			Stimulsoft.Report.Wpf.Designer.StiWpfDesignerDragDrop.DragDropComplete += new EventHandler(this.Window_DragDropComplete);

			this.expressionCodeEditor.PreviewDragOver += new DragEventHandler(this.Editor_PreviewDragOver);
			this.expressionCodeEditor.PreviewDragEnter += new DragEventHandler(this.Editor_PreviewDragOver);
			this.expressionCodeEditor.PreviewDrop += new DragEventHandler(this.Editor_PreviewDrop);  

            // An option hook may supply the culture list; if it returns null, every specific
            // culture is used.
            CultureInfo[] cultures = StiOptions.Designer.InvokeGetCulturesListForGlobalizationEditor();
            if (cultures == null) cultures = CultureInfo.GetCultures(CultureTypes.SpecificCultures);

            this.cultures = new Hashtable();
            foreach (CultureInfo ci in cultures)
            {
                // Cultures with an empty name are skipped; for the name "no", entries for nn-NO
                // and nb-NO are added from StiCultureInfo as well.
                if (ci.Name.Length > 0)
                {
                    this.cultures[ci.Name] = ci;
                    if (ci.Name == "no")
                    {
                        this.cultures["nn-NO"] = StiCultureInfo.GetNN(true);
                        this.cultures["nb-NO"] = StiCultureInfo.GetNB(true);
                    }
                }
            }

            report.GlobalizationStrings.FillItemsFromReport();
            this.BuildCultures();

            // Both buttons start disabled; the handler call below enables them once a culture is
            // selected.
            this.buttonGetCulture.IsEnabled = false;
            this.buttonSetCulture.IsEnabled = false;
            this.ListBoxCultures_SelectedIndexChanged(null, null);
		}

        /// <summary>
        /// The list index can index GlobalizationStrings directly because BuildCultures adds one
        /// entry per container in collection order.
        /// </summary>
        private StiGlobalizationContainer SelectedCulture
        {
            get
            {
                if (this.listBoxCultures.SelectedIndex == -1)
                    return null;

                else return this.report.GlobalizationStrings[this.listBoxCultures.SelectedIndex];
            }
        }

		private StiGlobalizationItem SelectedProperty
		{
			get
			{
				var exItem = this.listBoxProperties.SelectedItem as StiGlobalizationItemEx;
				return exItem?.Item;
			}
		}

		private string SelectedComponent
		{
			get
			{
				return this.listBoxComponents.SelectedItem as string;
			}
		}

		/// <summary>
		/// Removes "&amp;" accelerator markers and ":" from localized strings before using them as
		/// captions and headers.
		/// </summary>
		private void Localize()
		{
            this.Title = StiLocalization.Get("FormGlobalizationEditor", "title");
            this.buttonAddCulture.Content = StiLocalization.Get("FormGlobalizationEditor", "AddCulture").Replace("&", "");                      
            this.buttonAutoLocalizeReportOnRun.Content = StiLocalization.Get("FormGlobalizationEditor", "AutoLocalizeReportOnRun");           
            this.buttonSetCulture.ToolTip = StiLocalization.Get("FormGlobalizationEditor", "SetCulture");
			this.buttonGetCulture.ToolTip = StiLocalization.Get("FormGlobalizationEditor", "GetCulture");

            this.groupBoxCulture.Header = Loc.GetMain("Culture").Replace(":", "");
			this.groupBoxComponents.Header = Loc.Get("Report", "Components").Replace(":", "");
			this.groupBoxProperties.Header = Loc.GetCleaned("FormCrossTabDesigner", "Properties").Replace(":","");
            this.groupBoxEditor.Header = Loc.Get("FormViewer", "Editor").Replace(":", "");

            this.buttonSave.Header = StiLocalization.Get("Buttons", "Save");
            this.buttonOpen.Header = StiLocalization.Get("Buttons", "Open");
            this.buttonActionsLabel.Text = StiLocalization.Get("FormDictionaryDesigner", "Actions");
        }

        private void DoScaling()
        {
            this.buttonGetCulture.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.GetCulture());
            this.buttonSetCulture.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.SetCulture());
            this.buttonRemoveCulture.Content = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.Remove());
            this.buttonOpen.Icon = StiControlsWpfImages.ToImage(StiControlsWpfImages.Actions.OpenFile());
            this.buttonSave.Icon = StiControlsWpfImages.ToImage(StiDesignerWpfImages.Actions.SaveFile());
        }

        /// <summary>
        /// Refills the list with "DisplayName (name)", or the bare name when the culture is not in
        /// the lookup table. Clearing resets the selection, so the first culture is selected at
        /// once, which raises the selection handler. The old index is then restored with the same
        /// clamping as in BuildProperties: an old index of 2 with 2 cultures becomes 1.
        /// </summary>
        private void BuildCultures()
		{
			int index = this.listBoxCultures.SelectedIndex;

			this.listBoxCultures.Items.Clear();

			foreach (StiGlobalizationContainer container in this.report.GlobalizationStrings)
            {
                var culture = this.cultures[container.CultureName] as CultureInfo;
				if (culture != null)
					this.listBoxCultures.Items.Add(culture.DisplayName + " (" + container.CultureName + ")");
                else
                    this.listBoxCultures.Items.Add(container.CultureName);
            }
			
			if (this.listBoxCultures.Items.Count > 0 && this.listBoxCultures.SelectedIndex == -1)
				this.listBoxCultures.SelectedIndex = 0;

			this.panelSettings.Visibility = (this.listBoxCultures.Items.Count > 0).ToVisibility();

			this.UpdateNoCultureState();

			// Sorts only the selected culture's items.
			this.SelectedCulture?.Items.Sort();
			
			BuildComponents();	
			
			if (this.listBoxCultures.Items.Count > 0 && index == -1)index = 0;
			if (this.listBoxCultures.Items.Count <= index)index = this.listBoxCultures.Items.Count - 1;
			this.listBoxCultures.SelectedIndex  = index;
		}

		/// <summary>
		/// Refills the component list with the same keep-and-clamp rule; with no culture selected,
		/// the list stays empty at index -1.
		/// </summary>
		private void BuildComponents()
		{
			int index = this.listBoxComponents.SelectedIndex;
			this.listBoxComponents.Items.Clear();
			this.componentKeys = GetComponentKeys();

            if (this.componentKeys != null)
            {
                foreach (var componentItem in componentKeys)
                {
                    this.listBoxComponents.Items.Add(componentItem.Key);
                }
            }

			if (this.listBoxComponents.Items.Count > 0 && index == -1) index = 0;
			if (this.listBoxComponents.Items.Count <= index) index = this.listBoxComponents.Items.Count - 1;
			this.listBoxComponents.SelectedIndex = index;
		}

		/// <summary>
		/// Groups items by component key, sorted by key, then moves "Report" to the front and
		/// "Common" to the end. For example "Text1.Text" and "Text1.Tag" share the group "Text1".
		/// </summary>
		private List<IGrouping<string, StiGlobalizationItem>> GetComponentKeys()
		{
			if (this.SelectedCulture == null) return null;

			var keys = this.SelectedCulture.Items.ToList().
				GroupBy(r => GetComponentKey(r.PropertyName)).
				OrderBy(c => c.Key).
				ToList();

			var reportKeys = keys.FirstOrDefault(g => g.Key == "Report");
			if (reportKeys != null)
			{
				keys.Remove(reportKeys);
				keys.Insert(0, reportKeys);
			}

			var commonKeys = keys.FirstOrDefault(g => g.Key == "Common");
			if (commonKeys != null)
			{
				keys.Remove(commonKeys);
				keys.Add(commonKeys);
			}

			return keys;
		}

		/// <summary>
		/// Any name beginning with "Report" counts as Report, even "ReportTitle1.Text". Otherwise
		/// the part before the first dot is used, and a name without a dot goes to "Common".
		/// </summary>
		private string GetComponentKey(string propertyName)
		{
			if (propertyName.StartsWith("Report"))return "Report";
			if (propertyName.Contains(".")) return propertyName.Substring(0, propertyName.IndexOf("."));
			return "Common";
		}

		/// <summary>
		/// Adds the overlay to rootGrid the first time this runs, then shows it only while no
		/// culture is listed.
		/// </summary>
		private void UpdateNoCultureState()
        {
            if (this.noCultureControl == null)
            {
                this.noCultureControl = new ObtaFen.Globalization.StiNoCultureControl(this)
                {
                    Visibility = System.Windows.Visibility.Hidden
                };
                this.rootGrid.Children.Add(this.noCultureControl);
            }

            this.noCultureControl.Visibility = (this.listBoxCultures.Items.Count == 0).ToVisibility();
        }
	}
}
