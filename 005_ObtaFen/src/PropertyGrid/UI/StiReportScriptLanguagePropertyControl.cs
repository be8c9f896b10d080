/*
 * Presents a report's script language as a four-entry combo box and writes the choice back to the
 * report. The first entry, Platform, stands for C# with UsePlatformDependentScript set; the others
 * map to plain C#, VB and JavaScript with that flag cleared. The constructor selects the entry
 * matching the report's current state and only then hooks SelectionChanged. The handler sets both
 * report properties, refreshes the designer and raises a change notification from the previous
 * language to the new one.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using Stimulsoft.Base.Localization;
using ObtaFen.Components;
using Stimulsoft.Report;
using Stimulsoft.Report.Components;

namespace ObtaFen.PropertyGrid.UI
{
    [System.ComponentModel.DesignTimeVisible(false)]
    public partial class StiReportScriptLanguagePropertyControl : UserControl
    {

        /// <summary>
        /// Row model for the combo box entries. The one-argument constructor hides the description;
        /// the two-argument one makes it visible.
        /// </summary>
        private class ScriptItem
		{
            #region Properties
            public string Title { get; set; }
            public string Description { get; set; }
            public FontWeight FontWeight { get; set; }
            public Visibility ShowDescription { get; set; }
            #endregion

			public ScriptItem(string title)
			{
                this.Title = title;
                this.FontWeight = FontWeights.Normal;
                this.ShowDescription = Visibility.Collapsed;
			}

			public ScriptItem(string title, string description)
            {
                this.Title = title;
                this.Description = description;
                this.FontWeight = FontWeights.Normal;
                this.ShowDescription = Visibility.Visible;
            }
        }

        #region Fields
        private StiPropertyState propertyState;
        private StiPropertyDetails property;
        private object[] objs;

        private StiReport report;
        private StiReportLanguageType oldValue;
        #endregion

        public StiReportScriptLanguagePropertyControl(StiPropertyState propertyState, StiPropertyDetails property, object[] objs)
        {
            InitializeComponent();
            this.propertyState = propertyState;
            this.property = property;
            this.objs = objs;
            // Only the first selected object is treated as the report whose language is edited.
            this.report = objs[0] as StiReport;
            this.oldValue = report.ScriptLanguage;

            var itemsList = new List<ScriptItem>
            {
				new ScriptItem(Stimulsoft.Base.Localization.Loc.GetMain("Platform"), Stimulsoft.Base.Localization.Loc.GetReport("LabelPlatform"))
				{
					// The Platform entry is drawn semi-bold to set it apart from the plain
					// language entries.
					FontWeight = FontWeights.SemiBold
				},
                new ScriptItem("C#"),
                new ScriptItem("Visual Basic"),
                new ScriptItem("JavaScript")
            };
            comboBox.ItemsSource = itemsList;
            var scriptLanguage = this.oldValue;
            // Platform takes precedence: C# with the platform flag selects index 0, while C#
            // without it selects 1. A language outside these three leaves the combo box with no
            // selection.
            if (this.report.UsePlatformDependentScript == true && scriptLanguage == StiReportLanguageType.CSharp)
                this.comboBox.SelectedIndex = 0;

            else if (scriptLanguage == StiReportLanguageType.CSharp)
                this.comboBox.SelectedIndex = 1;

            else if (scriptLanguage == StiReportLanguageType.VB)
                this.comboBox.SelectedIndex = 2;

            else if (scriptLanguage == StiReportLanguageType.JS)
                this.comboBox.SelectedIndex = 3;
            
            // The handler is attached after the initial SelectedIndex is set, so that first
            // selection neither writes back to the report nor raises a change notification.
            this.comboBox.SelectionChanged += new SelectionChangedEventHandler(this.ComboBox_SelectionChanged);

            PropertyGridV2Helper.ApplyLocalizeName(this.labelName, this.property, this.propertyState.Shell);
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            e.Handled = true;

            // Each case sets the language and the platform flag, refreshes the report, notifies
            // with the previous language, then stores the new one. Switching between Platform and
            // C# reports CSharp as both old and new value, since only the flag differs.
            switch (comboBox.SelectedIndex)
            {
                case 0:
                    this.report.ScriptLanguage = StiReportLanguageType.CSharp;
                    this.report.UsePlatformDependentScript = true;
                    this.propertyState.Shell.UpdateReport(this.propertyState, false);
                    this.propertyState.Shell.OnGlobalChangeValue(this.property.Name, this.oldValue, StiReportLanguageType.CSharp, null);
                    this.oldValue = StiReportLanguageType.CSharp;
                    break;

                case 1:
                    this.report.ScriptLanguage = StiReportLanguageType.CSharp;
                    this.report.UsePlatformDependentScript = false;
                    this.propertyState.Shell.UpdateReport(this.propertyState, false);
                    this.propertyState.Shell.OnGlobalChangeValue(this.property.Name, this.oldValue, StiReportLanguageType.CSharp, null);
                    this.oldValue = StiReportLanguageType.CSharp;
                    break;

                case 2:
                    this.report.ScriptLanguage = StiReportLanguageType.VB;
                    this.report.UsePlatformDependentScript = false;
                    this.propertyState.Shell.UpdateReport(this.propertyState, false);
                    this.propertyState.Shell.OnGlobalChangeValue(this.property.Name, this.oldValue, StiReportLanguageType.VB, null);
                    this.oldValue = StiReportLanguageType.VB;
                    break;

                case 3:
                    this.report.ScriptLanguage = StiReportLanguageType.JS;
                    this.report.UsePlatformDependentScript = false;
                    this.propertyState.Shell.UpdateReport(this.propertyState, false);
                    this.propertyState.Shell.OnGlobalChangeValue(this.property.Name, this.oldValue, StiReportLanguageType.JS, null);
                    this.oldValue = StiReportLanguageType.JS;
                    break;
            }
        }
    }
}
