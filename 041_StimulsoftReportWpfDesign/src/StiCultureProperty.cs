/*
 * Culture picker for a report. It lists each specific culture with a non-empty name as
 * "DisplayName  (Name)", sorted, with an empty first entry meaning no culture. A static Hashtable
 * maps each display string back to its culture name. Changing SelectedValue looks up that name and
 * writes it to the first target's Culture, or writes an empty string for the blank entry. The
 * constructor preselects the entry that matches the report's current culture.
 */
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Stimulsoft.Base;
using Stimulsoft.Controls.Wpf;
using Stimulsoft.Controls.Wpf.Helpers;
using Stimulsoft.Report;
using Stimulsoft.Report.Dialogs;
using Stimulsoft.Report.Chart;
using Stimulsoft.Report.Components;


namespace Stimulsoft.Report.WpfDesign
{
	public class StiCultureProperty : StiProperty
    {
		#region DependencyProperty
        public static readonly DependencyProperty SelectedValueProperty = DependencyProperty.Register(
            "SelectedValue",
            typeof(string),
            typeof(StiCultureProperty),
            new FrameworkPropertyMetadata((string)null, OnPropertyChanged));
		public string SelectedValue
		{
			get
			{
				return GetValue(SelectedValueProperty) as string;
			}
			set
			{
				SetValue(SelectedValueProperty, value);
			}
		}
		#endregion
                
        #region Properties

        public List<string> Items { get; private set; }
        #endregion

        private static void OnPropertyChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
			var property = sender as StiCultureProperty;

			var cultureName = string.Empty;
			// The blank entry maps to an empty culture name; any other value must be a key the
			// constructor put in the table.
			if (property.SelectedValue != string.Empty)
			{
				cultureName = hashtableCultures[property.SelectedValue].ToString();
			}
            var report = property.values[0] as StiReport;
            report.Culture = cultureName;
		}
		
        /// <summary>
        /// Static, so each constructor call replaces the table shared by all instances, and lookups
        /// use whichever instance built it last.
        /// </summary>
        private static Hashtable hashtableCultures;

		public StiCultureProperty(object[] values, List<PropertyDescriptor> properties)
			: base(values, properties)
		{
            var report = values[0] as StiReport;
            
			Items = new List<string>();
			var cultures = System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.SpecificCultures);
			hashtableCultures = new Hashtable();

			foreach (var culture in cultures)
			{
				if (culture.Name.Length <= 0)
				{
					continue;
				}

				// Two spaces separate the display name from the code, e.g. "English (United
				// States)  (en-US)"; this string is both the list text and the table key.
				var cultureName = culture.DisplayName + "  (" + culture.Name + ")";
				hashtableCultures.Add(cultureName, culture.Name);

				// Setting SelectedValue here already fires OnPropertyChanged, which writes the
				// same culture name back to the report.
				if (report.Culture == culture.Name)
				{
					SelectedValue = cultureName;
				}
			}

			if (SelectedValue == null)
			{
				// No match: the blank entry is selected, and the change from null to empty fires
				// the callback, which sets the report's Culture to an empty string.
				SelectedValue = string.Empty;
			}
			
			// OrderBy uses the default culture-sensitive string comparer. The blank entry is
			// inserted after sorting so it stays first.
			this.Items = hashtableCultures.Keys.Cast<string>().OrderBy(x => x).ToList();
			this.Items.Insert(0, string.Empty);
		}
    }
}
